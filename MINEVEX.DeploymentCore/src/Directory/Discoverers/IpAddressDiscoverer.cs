using System.Linq;
using MINEVEX.DeploymentCore.Facade.Descent.Commands;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;

namespace MINEVEX.DeploymentCore.Directory.Discoverers
{
    /// <summary>
    /// One target per address the entered addresses stand for, each probed (in parallel).
    /// </summary>
    public class IpAddressDiscoverer : TargetsDiscoverer, IIpAddressDiscoverer
    {
        private readonly EndpointAddressCollection _addresses;
        private readonly IIPSelectionStrategyProvider _strategies;

        public IpAddressDiscoverer(EndpointAddressCollection addresses, IIPSelectionStrategyProvider strategies)
        {
            _addresses = addresses;
            _strategies = strategies;
        }

        public override DeploymentTargetsCollection Discover()
        {
            var targets = _addresses
                .SelectMany(address => _strategies.GetStrategy(address).GetIPs())
                .Distinct()
                .AsParallel().AsOrdered().WithDegreeOfParallelism(32)
                .Select(ip => TargetProbe.Probe(new DeploymentTarget { Uid = System.Guid.NewGuid(), IPAddress = ip.ToString(), EntryType = DomainEntryType.Computer }));
            return new DeploymentTargetsCollection(targets);
        }
    }
}

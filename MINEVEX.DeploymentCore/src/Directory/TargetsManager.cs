using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory.Discoverers;
using MINEVEX.DeploymentCore.Directory.Resolvers;
using MINEVEX.DeploymentCore.Facade.Descent.Commands;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;

namespace MINEVEX.DeploymentCore.Directory
{
    public class TargetsManager : ITargetsManager
    {
        private readonly IWorkgroupObserver _workgroupObserver;
        private readonly INetworkBrowser _networkBrowser;
        private readonly IIPSelectionStrategyProvider _strategies;

        public TargetsManager(IWorkgroupObserver workgroupObserver, INetworkBrowser networkBrowser, IIPSelectionStrategyProvider strategies)
        {
            _workgroupObserver = workgroupObserver;
            _networkBrowser = networkBrowser;
            _strategies = strategies;
        }

        /// <summary>
        /// The account is the one the directory was browsed with; resolving uses DNS and ping.
        /// </summary>
        public IDomainTargetsResolver GetDomainTargetsResolver(DeploymentTargetsCollection deploymentTargets, string admin, string password)
        {
            return new DomainTargetsResolver(deploymentTargets);
        }

        public IDomainDiscoverer GetDomainDiscoverer(string ldapPath, bool fromRoot, string domainController, string admin, string password)
        {
            return new DomainDiscoverer(ldapPath, fromRoot, domainController, admin, password);
        }

        public IWorkgroupDiscoverer GetWorkgroupDiscoverer(string workgroupName)
        {
            return new WorkgroupDiscoverer(workgroupName, _workgroupObserver, _networkBrowser);
        }

        public IIpAddressDiscoverer GetIpAddressDiscoverer(EndpointAddressCollection ipAddressCollection)
        {
            return new IpAddressDiscoverer(ipAddressCollection, _strategies);
        }
    }
}

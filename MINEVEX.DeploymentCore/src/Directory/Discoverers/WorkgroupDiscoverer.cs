using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;

namespace MINEVEX.DeploymentCore.Directory.Discoverers
{
    /// <summary>
    /// The computers the network browser lists in a workgroup, each probed.
    /// </summary>
    public class WorkgroupDiscoverer : TargetsDiscoverer, IWorkgroupDiscoverer
    {
        private readonly string _workgroupName;
        private readonly IWorkgroupObserver _observer;
        private readonly INetworkBrowser _networkBrowser;

        public WorkgroupDiscoverer(string workgroupName, IWorkgroupObserver observer, INetworkBrowser networkBrowser)
        {
            _workgroupName = workgroupName;
            _observer = observer;
            _networkBrowser = networkBrowser;
        }

        public override DeploymentTargetsCollection Discover()
        {
            var found = new List<IComputer>();
            _observer.EndSearch(_observer.BeginSearch(_workgroupName, computers => found.AddRange(computers)));
            return new DeploymentTargetsCollection(found.Cast<DeploymentTarget>().AsParallel().AsOrdered().Select(TargetProbe.Probe));
        }

        public Task<string[]> EnumerateWorkgroups()
        {
            return Task.Run(() => _networkBrowser.GetNetworkComputers(ServerType.DomainEnum, null).Computers.ToArray());
        }
    }
}

using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using System;
using System.Threading.Tasks;

namespace MINEVEX.DeploymentCore.Directory.Discoverers
{
    /// <summary>
    /// Three ways to run discovery: Discover blocks, DiscoverAwaitable returns a task, and
    /// BeginDiscover reports through Discovered, passing the optional state.
    /// </summary>
    public interface ITargetsDiscoverer
    {
        DeploymentTargetsCollection Discover ( );

        Task<TargetsDiscovererEventArgs> DiscoverAwaitable ( );

        void BeginDiscover ( object state = null );

        event EventHandler<TargetsDiscovererEventArgs> Discovered;
    }
    public interface IWorkgroupDiscoverer : ITargetsDiscoverer
    {
        Task<String[]> EnumerateWorkgroups ( );
    }
}

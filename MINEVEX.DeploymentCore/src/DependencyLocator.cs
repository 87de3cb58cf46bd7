using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Descent.Helpers;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Facade.Descent.Commands;
using MINEVEX.DeploymentCore.Transport;

namespace MINEVEX.DeploymentCore
{
    public class DependencyLocator : IDependencyLocatorModule
    {
        /// <summary>
        /// The descent subsystem and the target finders that Core and the UI resolve.
        /// </summary>
        public void RegisterDependencies(ICompositionHelper resolver)
        {
            resolver.RegisterSingleton<IDescentSubSystem, DescentSubSystem>();
            resolver.RegisterSingleton<IDescentWatcherFactory, DescentWatcherFactory>();
            resolver.RegisterSingleton<IDescentFactory, DescentFactory>();
            resolver.RegisterSingleton<INetworkObserver, NetworkObserver>();
            resolver.RegisterSingleton<INetworkBrowser, NetworkBrowser>();
            resolver.RegisterSingleton<IWorkgroupObserver, WorkgroupObserver>();
            resolver.RegisterSingleton<IIPSelectionStrategyProvider, IPSelectionStrategyProvider>();
            resolver.RegisterSingleton<ITargetsManager, TargetsManager>();
        }
    }
}

/*
 * Module that registers the change-tracking subsystem and the machine key provider as singletons,
 * and Scheduler with the per-dependency lifestyle.
 */
namespace MINEVEX.Common
{
using MINEVEX.Common.MachineKey;

public class DependencyLocator : IDependencyLocatorModule
{
    #region IDependencyLocatorModule Members

    public void RegisterDependencies(ICompositionHelper resolver)
    {
        resolver.RegisterSingleton<IChangeTrackingSubSystem, ChangeTrackingSubSystem>();
        // Providers.
        resolver.RegisterSingleton<IMachineKeyProvider, MachineKeyProvider>();
        // Helpers.
        resolver.Register<IScheduler, Scheduler>();
    }

    #endregion
}
}

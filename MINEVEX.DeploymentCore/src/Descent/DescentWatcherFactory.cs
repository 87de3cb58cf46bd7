using MINEVEX.Common;
using MINEVEX.DeploymentCore.Properties;

namespace MINEVEX.DeploymentCore.Descent
{
    public sealed class DescentWatcherFactory : IDescentWatcherFactory
    {
        public IDescentWatcher CreateDescentWatcher(System.Action<System.Guid> onDescentTimeout)
        {
            // The scheduler is resolved on every call, so each watcher gets whatever the container
            // returns at creation time.
            IScheduler scheduler = CompositionHelper.Instance.Resolve<IScheduler>();
            return new DescentWatcher(Settings.Default.AgentDescentingTimeout, onDescentTimeout, scheduler);
        }
    }
}

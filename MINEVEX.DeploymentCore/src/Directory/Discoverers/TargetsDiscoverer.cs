using System;
using System.Threading.Tasks;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;

namespace MINEVEX.DeploymentCore.Directory.Discoverers
{
    public class TargetsDiscovererEventArgs : EventArgs
    {
        public DeploymentTargetsCollection Targets { get; set; }
        public Exception Error { get; set; }
        public object State { get; set; }
    }

    public interface IDomainDiscoverer : ITargetsDiscoverer
    {
    }

    public interface IIpAddressDiscoverer : ITargetsDiscoverer
    {
    }

    /// <summary>
    /// Runs Discover in the background for BeginDiscover and DiscoverAwaitable; the result, or the
    /// error it threw, goes to Discovered.
    /// </summary>
    public abstract class TargetsDiscoverer : ITargetsDiscoverer
    {
        public event EventHandler<TargetsDiscovererEventArgs> Discovered;

        public abstract DeploymentTargetsCollection Discover();

        public Task<TargetsDiscovererEventArgs> DiscoverAwaitable()
        {
            return Task.Run(() => Run(null));
        }

        public void BeginDiscover(object state = null)
        {
            Task.Run(() => Run(state));
        }

        private TargetsDiscovererEventArgs Run(object state)
        {
            var args = new TargetsDiscovererEventArgs { State = state };
            try
            {
                args.Targets = Discover();
            }
            catch (Exception e)
            {
                args.Error = e;
            }
            Discovered?.Invoke(this, args);
            return args;
        }
    }
}

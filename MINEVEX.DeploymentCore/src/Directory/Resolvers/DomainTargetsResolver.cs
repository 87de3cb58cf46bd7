using System;
using System.Linq;
using System.Threading.Tasks;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;

namespace MINEVEX.DeploymentCore.Directory.Resolvers
{
    public class TargetsResolverEventArgs : EventArgs
    {
        public DeploymentTargetsCollection Targets { get; set; }
        public Exception Error { get; set; }
        public object State { get; set; }
    }

    public interface IDomainTargetsResolver : ITargetsResolver
    {
    }

    /// <summary>
    /// Completes the computers picked from the directory tree with their address and whether
    /// they are online.
    /// </summary>
    public class DomainTargetsResolver : IDomainTargetsResolver
    {
        private readonly DeploymentTargetsCollection _targets;

        public DomainTargetsResolver(DeploymentTargetsCollection targets)
        {
            _targets = targets;
        }

        public event EventHandler<TargetsResolverEventArgs> TargetsResolved;

        public DeploymentTargetsCollection Resolve()
        {
            return new DeploymentTargetsCollection(_targets.Where(t => t.EntryType == DomainEntryType.Computer).AsParallel().AsOrdered().Select(TargetProbe.Probe));
        }

        public void BeginResolve(object state = null)
        {
            ResolveAsync(state);
        }

        public Task<TargetsResolverEventArgs> ResolveAsync(object state = null)
        {
            return Task.Run(() =>
            {
                var args = new TargetsResolverEventArgs { State = state };
                try
                {
                    args.Targets = Resolve();
                }
                catch (Exception e)
                {
                    args.Error = e;
                }
                TargetsResolved?.Invoke(this, args);
                return args;
            });
        }
    }
}

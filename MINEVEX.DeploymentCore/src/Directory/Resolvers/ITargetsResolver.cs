using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using System;
using System.Threading.Tasks;

namespace MINEVEX.DeploymentCore.Directory.Resolvers
{
    /// <summary>
    /// Resolve blocks; BeginResolve reports through TargetsResolved; ResolveAsync returns a task
    /// instead.
    /// </summary>
    public interface ITargetsResolver
    {
        DeploymentTargetsCollection Resolve ( );

        void BeginResolve ( Object state = null );

        Task<TargetsResolverEventArgs> ResolveAsync ( Object state = null );

        event EventHandler<TargetsResolverEventArgs> TargetsResolved;
    }
}

using System;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// Disposable, so whoever creates a watcher also disposes it once descents end.
    /// </summary>
    public interface IDescentWatcher : IDisposable
    {
        void AddIdentity ( Guid agentIdentity );

        void ExcludeIdentity ( Guid agentIdentity );

        /// <summary>
        /// How long a descent may run without progress; NotifyProgress reports activity per agent.
        /// </summary>
        TimeSpan DescentTimeout { get; }

        void NotifyProgress ( Guid agentIdentity );

        void Start ( );
    }
}

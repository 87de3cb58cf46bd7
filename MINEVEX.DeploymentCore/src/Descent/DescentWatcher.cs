using System;
using System.Collections.Concurrent;
using System.Linq;
using MINEVEX.Common;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// Watches the targets of an operation: a target's clock starts with its first progress, and a
    /// target with no progress for DescentTimeout is taken out and reported through the timeout
    /// action. A target still waiting its turn has no clock.
    /// </summary>
    public sealed class DescentWatcher : IDescentWatcher
    {
        private readonly Action<Guid> _onDescentTimeout;
        private readonly IScheduler _scheduler;
        private readonly ConcurrentDictionary<Guid, DateTime> _lastProgress = new ConcurrentDictionary<Guid, DateTime>();

        public DescentWatcher(TimeSpan descentTimeout, Action<Guid> onDescentTimeout, IScheduler scheduler)
        {
            DescentTimeout = descentTimeout;
            _onDescentTimeout = onDescentTimeout;
            _scheduler = scheduler;
            // Checked ten times a timeout, at most once a second.
            _scheduler.SetInterval(TimeSpan.FromTicks(Math.Min(descentTimeout.Ticks / 10, TimeSpan.TicksPerSecond)) + TimeSpan.FromMilliseconds(1));
            _scheduler.TimeoutCallback += OnTick;
        }

        public TimeSpan DescentTimeout { get; }

        public void AddIdentity(Guid agentIdentity) => _lastProgress[agentIdentity] = DateTime.MaxValue;

        public void ExcludeIdentity(Guid agentIdentity) => _lastProgress.TryRemove(agentIdentity, out _);

        public void NotifyProgress(Guid agentIdentity)
        {
            if (_lastProgress.ContainsKey(agentIdentity))
            {
                _lastProgress[agentIdentity] = DateTime.UtcNow;
            }
        }

        public void Start() => _scheduler.Start();

        private void OnTick(object sender, EventArgs e)
        {
            var deadline = DateTime.UtcNow - DescentTimeout;
            foreach (var expired in _lastProgress.Where(p => p.Value <= deadline).Select(p => p.Key).ToArray())
            {
                if (_lastProgress.TryRemove(expired, out _))
                {
                    _onDescentTimeout(expired);
                }
            }
        }

        public void Dispose()
        {
            _scheduler.TimeoutCallback -= OnTick;
            _scheduler.Dispose();
        }
    }
}

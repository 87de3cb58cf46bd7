using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// The base of an operation's state. Each target reports once through OnDescendOperationEvent;
    /// when the last one has, the operation is completed and DescentCompleted is raised.
    /// </summary>
    public abstract class DescentResult : IDescentQueryResult, IDescentResult, IChangeTrackingListener, ITimeStampProvider
    {
        private readonly ConcurrentDictionary<Guid, IComputerDescentResultInternal> _computerResults = new ConcurrentDictionary<Guid, IComputerDescentResultInternal>();
        private readonly ConcurrentDictionary<Guid, bool> _reported = new ConcurrentDictionary<Guid, bool>();
        private readonly object _sync = new object();

        protected DescentResult(IEnumerable<IComputer> computers, IDevicesSourceDescription devicesSourceDescription)
        {
            OperationUid = Guid.NewGuid();
            DevicesSourceDescription = devicesSourceDescription;
            TotalTargetsCount = computers.Select(c => c.Uid).Distinct().Count();
        }

        public event EventHandler<IDescentResult> DescentCompleted;
        public event EventHandler<IComputerDescentResult> ComputerDescentCompleted;

        /// <summary>
        /// A target went too long without progress; its work is to be stopped.
        /// </summary>
        public event EventHandler<Guid> TargetTimedOut;

        protected void OnTargetTimedOut(Guid targetUid) => TargetTimedOut?.Invoke(this, targetUid);

        public Guid OperationUid { get; }
        public DateTime? CompletedTime { get; private set; }
        public int TotalTargetsCount { get; }
        public IDevicesSourceDescription DevicesSourceDescription { get; }
        public abstract Guid SessionId { get; }
        public DateTime Now => DateTime.UtcNow;

        protected IEnumerable<IComputerDescentResultInternal> ComputerResults => _computerResults.Values;

        protected void AddComputerDescentResult(IComputerDescentResultInternal result)
        {
            _computerResults.TryAdd(result.TargetUid, result);
        }

        public virtual IComputerDescentResult GetComputerDescentResultByTargetUid(Guid targetUid)
        {
            return _computerResults.TryGetValue(targetUid, out var result) ? result : null;
        }

        /// <summary>
        /// Only a target's first report counts; a later one (after a timeout, say) is ignored.
        /// </summary>
        public virtual void OnDescendOperationEvent(bool ok, Guid computerUid, FormattedText errorMessage, FormattedText shortStatusMessage, string errorCode, int systemCode, string systemMessage, bool isCanceled = false)
        {
            if (!_reported.TryAdd(computerUid, true))
            {
                return;
            }

            var result = _computerResults.TryGetValue(computerUid, out var found) ? found : null;
            result?.SetOperationDescentResult(new OperationDescentResult(ok, errorMessage, shortStatusMessage, errorCode, systemMessage, systemCode, isCanceled));
            if (result != null)
            {
                ComputerDescentCompleted?.Invoke(this, result);
            }

            bool completed;
            lock (_sync)
            {
                completed = CompletedTime == null && _reported.Count >= TotalTargetsCount;
                if (completed)
                {
                    CompletedTime = DateTime.UtcNow;
                }
            }
            if (completed)
            {
                DescentCompleted?.Invoke(this, this);
            }
        }

        public virtual void Changed(params ChangesTrackingItem[] items)
        {
        }

        void IChangeTrackingListener.Changed(params IChangesTrackingItem[] items)
        {
            Changed(items.OfType<ChangesTrackingItem>().ToArray());
        }
    }
}

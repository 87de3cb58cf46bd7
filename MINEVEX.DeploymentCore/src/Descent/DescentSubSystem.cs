using System;
using System.Collections.Concurrent;
using MINEVEX.Common;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// Runs scanners as operations: the operation's state listens to the progress of its targets,
    /// and DescentCompleted is raised with the scanner's completion arguments when the last target
    /// has reported.
    /// </summary>
    public sealed class DescentSubSystem : IDescentSubSystem
    {
        private readonly IChangeTrackingSubSystem _changeTracking;
        private readonly ConcurrentDictionary<Guid, IDescentQueryResult> _results = new ConcurrentDictionary<Guid, IDescentQueryResult>();
        private readonly ConcurrentDictionary<Guid, IScanner> _running = new ConcurrentDictionary<Guid, IScanner>();

        public DescentSubSystem(IChangeTrackingSubSystem changeTracking)
        {
            _changeTracking = changeTracking;
        }

        public event EventHandler<DescentEventArgs> DescentCompleted;

        public void StartScan(IScanner scanner, out Guid operationUid)
        {
            var result = scanner.ValidateAndGetResult();
            var uid = result.OperationUid;
            _results[uid] = result;
            _running[uid] = scanner;
            _changeTracking.RegisterListener(result as IChangeTrackingListener);
            ((IDescentResult)result).DescentCompleted += (sender, descentResult) => OnDescentCompleted(uid);
            // A timed-out target's work is stopped, as Stop does for one target.
            ((IDescentResult)result).TargetTimedOut += (sender, targetUid) => scanner.StopScan(targetUid);
            operationUid = uid;
            scanner.StartScan(_changeTracking, result);
        }

        public IDescentQueryResult GetDescentResultsByOperationUid(Guid operationUid)
        {
            return _results.TryGetValue(operationUid, out var result) ? result : null;
        }

        public void StopOperationForTargetUid(Guid[] targetUids)
        {
            foreach (var operation in _running)
            {
                foreach (var targetUid in targetUids)
                {
                    if (_results[operation.Key].GetComputerDescentResultByTargetUid(targetUid) != null)
                    {
                        operation.Value.StopScan(targetUid);
                    }
                }
            }
        }

        public void StopAllScans()
        {
            foreach (var scanner in _running.Values)
            {
                scanner.AbortAllThread();
            }
        }

        private void OnDescentCompleted(Guid operationUid)
        {
            if (!_running.TryRemove(operationUid, out var scanner))
            {
                return;
            }
            var result = _results[operationUid];
            _changeTracking.UnregisterListener(result as IChangeTrackingListener);
            DescentCompleted?.Invoke(this, scanner.GetDescentCompletedEventArgs(result));
            scanner.Dispose();
        }
    }
}

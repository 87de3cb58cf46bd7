using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Common;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Messages;
using MINEVEX.DeploymentCore.Properties;

namespace MINEVEX.Core.Descent
{
    /// <summary>
    /// One scan operation: a result per computer, the progress the computers report, and a
    /// watcher that ends a computer that stops reporting.
    /// </summary>
    public class AptScanOperationContext : DescentResult, IAptScanOperationContextInternal
    {
        private readonly Guid _sessionId = Guid.NewGuid();
        private readonly ConcurrentDictionary<Guid, IAptDescentProgressItem> _progress = new ConcurrentDictionary<Guid, IAptDescentProgressItem>();
        private readonly IDescentWatcher _watcher;

        public AptScanOperationContext(IEnumerable<IComputer> computers, IDevicesSourceDescription devicesSourceDescription,
            IComputerDescentResultFactory computerDescentResultFactory, IDescentWatcherFactory descentWatcherFactory)
            : base(computers = computers.ToArray(), devicesSourceDescription)
        {
            Started = DateTime.UtcNow;
            foreach (var computer in computers)
            {
                AddComputerDescentResult(computerDescentResultFactory.CreateComputerDescentResult(computer, OperationUid, this));
            }

            _watcher = descentWatcherFactory.CreateDescentWatcher(OnDescentTimeout);
            foreach (var computer in computers.Where(c => c.IsOnline))
            {
                _watcher.AddIdentity(computer.Uid);
            }
            _watcher.Start();
        }

        public event EventHandler<AptOperationProgressChangedEventArgs> OperationProgressChanged;

        public override Guid SessionId => _sessionId;
        public DateTime Started { get; }
        public ScanKind ScanMethod { get; private set; }
        public int SucceededTargetsCount { get; private set; }
        public int FailedTargetsCount { get; private set; }
        public int NotPerformedTargetsCount { get; private set; }
        public int CanceledTargetsCount { get; private set; }
        public IEnumerable<IAptScanResult> ScanResults => ComputerResults.Cast<IAptScanResult>();

        public void SetScanKind(ScanKind scanKind)
        {
            ScanMethod = scanKind;
        }

        public void SetCounters(int succeededTargetsCount, int failedTargetsCount, int notPerformedTargetsCount, int canceledTargetsCount)
        {
            SucceededTargetsCount = succeededTargetsCount;
            FailedTargetsCount = failedTargetsCount;
            NotPerformedTargetsCount = notPerformedTargetsCount;
            CanceledTargetsCount = canceledTargetsCount;
        }

        /// <summary>
        /// Progress of this operation's computers: the stage goes to the computer's result, the
        /// watcher hears from it, and the operation's progress is raised.
        /// </summary>
        public override void Changed(params ChangesTrackingItem[] items)
        {
            var own = items.Select(i => i.ChangedItem).OfType<IAptDescentProgressItem>().Where(p => p.OperationUid == OperationUid).ToArray();
            foreach (var item in own)
            {
                if (GetComputerDescentResultByTargetUid(item.ComputerUid) is IAptScanResult result)
                {
                    result.ScanStage = item.ScanStage;
                }
                _progress[item.ComputerUid] = item;
                _watcher.NotifyProgress(item.ComputerUid);
            }
            if (own.Length > 0)
            {
                RaiseOperationProgressChanged();
            }
        }

        /// <summary>
        /// A computer that has ended counts as done; the others count with their latest progress.
        /// </summary>
        private void RaiseOperationProgressChanged()
        {
            var percentage = TotalTargetsCount == 0 ? 100 : ScanResults.Sum(r => r.IsCompleted ? 100 : _progress.TryGetValue(r.TargetUid, out var p) ? p.ProgressPercentage : 0) / TotalTargetsCount;
            OperationProgressChanged?.Invoke(this, new AptOperationProgressChangedEventArgs { OperationUid = OperationUid, Percentage = percentage, ProgressItems = _progress.Values.ToArray<IDescentProgressItem>() });
        }

        public override void OnDescendOperationEvent(bool ok, Guid computerUid, FormattedText errorMessage, FormattedText shortStatusMessage, string errorCode, int systemCode, string systemMessage, bool isCanceled = false)
        {
            _watcher.ExcludeIdentity(computerUid);
            base.OnDescendOperationEvent(ok, computerUid, errorMessage, shortStatusMessage, errorCode, systemCode, systemMessage, isCanceled);
            RaiseOperationProgressChanged();
            if (CompletedTime.HasValue)
            {
                _watcher.Dispose();
            }
        }

        private void OnDescentTimeout(Guid computerUid)
        {
            var message = new FormattedText(ServerSideMessagesResources.AgentDescentTimeoutMessage);
            OnDescendOperationEvent(false, computerUid, message, message, DescentStatus.status_agent_timeout.ToString(), 0, message.ToString());
            OnTargetTimedOut(computerUid);
        }
    }
}

/*
 * Tracks a WMI BIOS scan across a set of computers: the constructor creates one WmiScanResult per
 * computer, keyed by its Uid and marked InProgress, and the scanner later writes into those same
 * objects. Change notifications copy per-computer progress percentages into the results, then
 * raise OperationProgressChanged with the average over all targets. Failed descent events mark the
 * matching result Failed or Canceled. Writes to result fields from these callbacks share one lock,
 * and both overrides also call the base class.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using MINEVEX.Common;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.Core.Descent.Wmi
{
    public class WmiScanOperationContext : DescentResult, IWmiScanOperationContext
    {
        /// <summary>
        /// Fixed once per instance and returned by SessionId, so each context keeps one id for its
        /// whole life.
        /// </summary>
        private readonly Guid _sessionId = Guid.NewGuid();
        /// <summary>
        /// Shared with WmiScanner.StartScan, which hands these same result objects to the scan
        /// workers; keys are computer Uids.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, WmiScanResult> _scanResults = new ConcurrentDictionary<Guid, WmiScanResult>();
        private readonly object _sync = new object();

        public WmiScanOperationContext(System.Collections.Generic.IEnumerable<IComputer> computers, IDevicesSourceDescription devicesSourceDescription) : base(computers, devicesSourceDescription)
        {
            var initialResult = ScanResultType.InProgress;

            foreach (var computer in computers)
            {
                // TryAdd keeps the first entry when two computers share a Uid, so the duplicate
                // gets no separate result; a null IPAddress is stored as an empty string.
                _scanResults.TryAdd(computer.Uid, new WmiScanResult {
                    HostName = computer.Name,
                    IpAddress = (computer.IPAddress != null ? computer.IPAddress.ToString() : string.Empty),
                    ResultType = initialResult,
                    TargetUid = computer.Uid,
                    OrganizationUnit = computer.OrganizationUnit,
                });
            }
        }

        public ConcurrentDictionary<Guid, WmiScanResult> ScanResults
        {
            get { return _scanResults; }
        }

        #region Overrided
        /// <summary>
        /// Base handling runs first; then only Changed items whose payload is a progress item are
        /// applied, and items for unknown Uids are ignored. The progress event fires once per call
        /// even when no item matched.
        /// </summary>
        public override void Changed(params ChangesTrackingItem[] items)
        {
            base.Changed(items);
            foreach (var item in items)
            {
                if (item.ChangeType == ChangeType.Changed && item.ChangedItem is IDescentProgressItem)
                { 
                    var item_ = (DescentProgressItem) item.ChangedItem;
                    WmiScanResult progress;
                    if (_scanResults.TryGetValue(item_.ComputerUid, out progress) && progress!=null)
                    {
                        lock (_sync)
                        {
                            progress.ProgressPercenage = item_.ProgressPercentage;
                        }
                    }
                }
            }
            OnOperationProgressChanged(new OperationProgressChangedEventArgs { Percentage = CalculateTotalPercentage(), OperationUid = OperationUid });
       }

        /// <summary>
        /// Only failures touch the result, so a success leaves ResultType as it was. Cancellation
        /// is recognised by the error code string rather than the isCanceled flag, and the system
        /// message, not the formatted error, becomes ResultErrorText. The base handler is called in
        /// every case.
        /// </summary>
        public override void OnDescendOperationEvent(bool ok, Guid computerUid, FormattedText errorMessage, FormattedText shortStatusMessage, string errorCode, int systemCode, string systemMessage, bool isCanceled = false)
        {
            WmiScanResult progress;
            if (!ok && _scanResults.TryGetValue(computerUid, out progress) && progress != null)
            {
                lock (_sync)
                {
                    var type = ScanResultType.Failed;
                    if (errorCode == "status_operation_canceled")
                    {
                        type = ScanResultType.Canceled;
                    }
                    progress.ResultErrorText = systemMessage;
                    progress.ResultType = type;
                }
            }
                 
            base.OnDescendOperationEvent(ok,computerUid,errorMessage,shortStatusMessage,errorCode,systemCode,systemMessage,isCanceled);
        }

        #endregion


        public override Guid SessionId
        {
            get { return _sessionId; }
        }

        /// <summary>
        /// Averages progress over every target, running ones included, e.g. 100 and 50 give 75.
        /// </summary>
        private double CalculateTotalPercentage()
        {
            // The values are copied once so the count and the sum see the same set, e.g. three
            // targets at 100, 50 and 0 give 150 / 300 * 100 = 50. With no targets the divisor is
            // zero and the result is NaN.
            var values = _scanResults.Values.ToArray();
            // Every scan result can return a max of 100%.
            var maxPossibleValue = values.Count()*100;
            // The actual value of progress so far.;
            return values.Sum(scanResult => scanResult.ProgressPercenage)/(double) maxPossibleValue*100;
        }

        

        #region Events

        public event EventHandler<OperationProgressChangedEventArgs> OperationProgressChanged; 
        /// <summary>
        /// The delegate is copied to a local first so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        private void OnOperationProgressChanged(OperationProgressChangedEventArgs args)
        {
            var handler = OperationProgressChanged;
            if (handler != null) handler(this, args);
        }
  
        #endregion

    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Descent;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Apt
{
    /// <summary>
    ///     Aggregated representation of several <see cref="IAptScanOperationContext" />
    /// </summary>
    public class AggregatedAptScanResult : IAggregatedAptScanResult
    {
        /// <summary>
        ///     Standard scan context.
        /// </summary>
        private readonly IAptScanOperationContext _baseOperationContext;

        /// <summary>
        /// Copies the starting statistics, then tracks the context until its DescentCompleted
        /// fires.
        /// </summary>
        public AggregatedAptScanResult(IAptScanOperationContext aptScanContext)
        {
            _baseOperationContext = aptScanContext;
            OperationUid = aptScanContext.OperationUid;
            SucceededTargetsCount = aptScanContext.SucceededTargetsCount;
            FailedTargetsCount = aptScanContext.FailedTargetsCount;
            NotPerformedTargetsCount = aptScanContext.NotPerformedTargetsCount;
            CanceledTargetsCount = aptScanContext.CanceledTargetsCount;
            TotalTargetsCount = aptScanContext.TotalTargetsCount;
            StartedTime = aptScanContext.Started;
            DeviceSourceDescription = aptScanContext.DevicesSourceDescription;
            CompletedTime = aptScanContext.CompletedTime;

            // The base operation counts as in progress until its completion event removes it; one
            // that has already ended is not waited for.
            if (aptScanContext.CompletedTime == null)
                lock (OperationsInProgress) OperationsInProgress.Add(aptScanContext.OperationUid);

            // ToDictionary throws if the context holds two results with the same TargetUid.
            _scanResults = new ConcurrentDictionary<Guid, IAptScanResult>(aptScanContext.ScanResults.ToDictionary(r => r.TargetUid));

            // Subscribed after the state is set, so an event raised early already finds the
            // collections ready.
            _baseOperationContext.DescentCompleted += OnOperationContextDescentCompleted;
            _baseOperationContext.ComputerDescentCompleted += OnOperationContextComputerDescentCompleted;
        }

        /// <summary>
        ///     Set UID's of other descriptions, that were merged into this one.
        ///     Use <see cref="MergeOperationContext" /> to merge other context into this representation.
        /// </summary>
        protected HashSet<Guid> AggregatedOperationUids { get; private set; } = new HashSet<Guid>();

        /// <summary>
        ///     Hash set of operations that are still in progress for the current context.
        /// </summary>
        protected HashSet<Guid> OperationsInProgress { get; private set; } = new HashSet<Guid>();

        /// <summary>
        ///     Scan results grouped by target UID.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IAptScanResult> _scanResults;

        /// <summary>
        ///     Unsubscribe from the context events and mark its operation as completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="descentResult"></param>
        private void OnOperationContextDescentCompleted(object sender, IDescentResult descentResult)
        {
            // Only the context that raised the event is unsubscribed, so the others keep
            // reporting.
            if (sender is IAptScanOperationContext aptScanContext)
            {
                aptScanContext.DescentCompleted -= OnOperationContextDescentCompleted;
                aptScanContext.ComputerDescentCompleted -= OnOperationContextComputerDescentCompleted;

                // The last context to finish sets the completion time, whatever order the runs end
                // in.
                CompletedTime = aptScanContext.CompletedTime;
                // Runs finish on their own threads, so the set is changed under its lock.
                lock (OperationsInProgress) OperationsInProgress.Remove(aptScanContext.OperationUid);
            }
        }

        /// <summary>
        ///     Recalculate description statistics.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="computerDescentResult"></param>
        private void OnOperationContextComputerDescentCompleted(object sender, IComputerDescentResult computerDescentResult)
        {
            // Recomputed from every merged result on each event, so the counts reflect the latest
            // result per target.
            CalculateOperationStatistics();
        }

        /// <summary>
        ///     Merge all available results from <paramref name="aptScanContext" /> into one <see cref="AggregatedAptScanResult" />.
        /// </summary>
        /// <param name="aptScanContext"></param>
        public void MergeOperationContext(IAptScanOperationContext aptScanContext)
        {
            foreach (var sr in aptScanContext.ScanResults)
            {
                // Later results replace earlier ones for the same target, so a rescanned computer
                // is counted once with its newest outcome.
                _scanResults.AddOrUpdate(sr.TargetUid, sr, (key, oldValue) => sr);
            }

            // The UID is recorded even if the same context is merged twice. Merging twice also
            // subscribes twice, so each of its events then runs twice. A context that has already
            // ended is not in progress.
            AggregatedOperationUids.Add(aptScanContext.OperationUid);
            if (aptScanContext.CompletedTime == null)
                lock (OperationsInProgress) OperationsInProgress.Add(aptScanContext.OperationUid);
            
            // Merged results are stored before subscribing, so recalculation triggered by events
            // always includes them.
            aptScanContext.DescentCompleted += OnOperationContextDescentCompleted;
            aptScanContext.ComputerDescentCompleted += OnOperationContextComputerDescentCompleted;
        }

        /// <summary>
        ///     Check whether the given operation is still in progress.
        /// </summary>
        /// <param name="operationUid"></param>
        /// <returns></returns>
        public bool IsOperationInProgress(Guid operationUid)
        {
            lock (OperationsInProgress) return OperationsInProgress.Contains(operationUid);
        }

        /// <summary>
        ///     Check is current aggregate representation of description is complete or not.
        /// </summary>
        /// <returns></returns>
        public bool IsOperationInProgress()
        {
            // True while any tracked run, base or merged, has not raised DescentCompleted.
            lock (OperationsInProgress) return OperationsInProgress.Any();
        }

        /// <summary>
        ///     Calculate suspicious and malware records for the whole scan result.
        /// </summary>
        /// <returns>Aggregated statistics.</returns>
        public IFilesStatistics CalculateFilesStatistics()
        {
            return StatisticsCalculator.CalculateFilesStatistics(ScanResults);
        }

        /// <summary>
        ///     Get only distinct files names. Essential because the same file can be detected on many computers at once.
        /// </summary>
        /// <returns>
        ///     Count of distinct bad files.
        /// </returns>
        public int GetDistinctFilesCount()
        {
            // Canceled scans are excluded, and Distinct relies on the equality defined for the
            // BadFiles elements. A file found on 3 computers counts as 1.
            return ScanResults
                        .Where(sr => !sr.IsCanceled)
                        .SelectMany(sr => sr.BadFiles).Distinct().Count();
        }





        #region Implementation of IDescentResult, IDescentStatistics


        /// <summary>
        ///     Description operation UID.
        /// </summary>
        public Guid OperationUid { get; private set; }

        /// <summary>
        ///     Succeeded checks count.
        /// </summary>
        public int SucceededTargetsCount { get; private set; }

        /// <summary>
        ///     Failed checks count.
        /// </summary>
        public int FailedTargetsCount { get; private set; }

        /// <summary>
        ///     Checks skipped count.
        /// </summary>
        public int NotPerformedTargetsCount { get; private set; }

        /// <summary>
        ///     Canceled targets count.
        /// </summary>
        public int CanceledTargetsCount { get; private set; }

        /// <summary>
        ///     Total targets count of the description.
        /// </summary>
        public int TotalTargetsCount { get; private set; }

        /// <summary>
        ///     When the description was started.
        /// </summary>
        public DateTime StartedTime { get; private set; }

        /// <summary>
        ///     Description source.
        /// </summary>
        public IDevicesSourceDescription DeviceSourceDescription { get; private set; }

        /// <summary>
        ///     Grouped description results for further presenting.
        /// </summary>
        public IEnumerable<IAptScanResult> ScanResults => _scanResults.Values;

        /// <summary>
        ///     When the description ends.
        /// </summary>
        public DateTime? CompletedTime { get; private set; }

        /// <summary>
        ///     Recalculate the description statistics.
        /// </summary>
        public void CalculateOperationStatistics()
        {
            // The total counts the merged runs' targets too.
            StatisticsCalculator.CalculateOperationStatistics(ScanResults, out var failed, out var notPerformed, out var succeeded, out var total, out var canceled);
            TotalTargetsCount = total;
            SucceededTargetsCount = succeeded;
            FailedTargetsCount = failed;
            NotPerformedTargetsCount = notPerformed;
            CanceledTargetsCount = canceled;
        }

        #endregion
    }
}

/*
 * Runs one remote scan per target computer and turns the remote helper's events into progress
 * items for the change tracker. StartAptScan builds a parameter object, stores it by agent
 * identity and starts a deployment thread. That thread reports Connecting and then hands off to
 * the base class, which calls CreateDescentHelper, ExecuteAction and ProcessResults, or
 * ProcessErrorOrCancel on failure. Each event handler finds its target's parameters in the shared
 * dictionary and sends a message through NotifyProgressChanged. NotifyProgressChanged is where
 * cancellation is checked. Handlers are attached when a helper is created and detached in
 * DescentHelperBeforeRelease.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.Core.Descent.Apt.Transport;
using MINEVEX.DeploymentCore.Descent.Exceptions.Transport;
using MINEVEX.DeploymentCore.Descent.Helpers;
using MINEVEX.DeploymentCore.Descent.Helpers.Transport;
using MINEVEX.DeploymentCore.Messages;
using MINEVEX.DeploymentCore.Properties;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent.Apt
{
    /// <summary>
    /// Drives one remote scan per target and turns the remote helper's events into progress items
    /// for the change tracker.
    /// </summary>
    public class AptDescentMod : DescentMod, IAptDescentMod
    {
        /// <summary>
        /// The task factory passed here supplies the CancellationToken that CreateDescentHelper
        /// gives to each helper and that NotifyProgressChanged checks before every notification.
        /// </summary>
        public AptDescentMod(TaskFactory taskFactory, IChangeTrackingSubSystem changeTrackingSubSystem) : base(taskFactory, changeTrackingSubSystem) { }
        /// <summary>
        /// Every event handler looks up its target here by uid, so StartAptScan must store the
        /// parameters before the deployment thread starts; an event for an unknown uid throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, AptInstallAgentThreadParams> _paramsPerTargetUid = new ConcurrentDictionary<Guid, AptInstallAgentThreadParams>();

        #region Events
        /// <summary>
        /// Reports enumeration counts with zero percentage. The zero-percentage filter in
        /// NotifyProgressChanged applies only to ScanInProgress, so these messages still reach the
        /// tracker.
        /// </summary>
        protected virtual void OnEnumerationProgressChanged(object sender, AptDescentHelper.AptEnumeratingEventArgs args)
        {
            // Only the four enumeration stages produce a message; any other stage is ignored.
            bool enumerationRangeChanged = true;

            string enumerationName = string.Empty;
            AptScanStage scanStage = AptScanStage.Pending;
            // Maps the helper's stage to the tracker's stage and to a plural noun used in the
            // message. The initial Pending and empty name are never sent, because the default
            // branch turns the flag off.
            switch (args.Stage)
            {
                case EnAptStage.EnApt_EnumeratingProcesses:
                    enumerationName = "processes";
                    scanStage = AptScanStage.EnumeratingProcesses;
                    break;
                case EnAptStage.EnApt_EnumeratingDrivers:
                    enumerationName = "drivers";
                    scanStage = AptScanStage.EnumeratingDrivers;
                    break;
                case EnAptStage.EnApt_EnumeratingAutoruns:
                    enumerationName = "autoruns";
                    scanStage = AptScanStage.EnumeratingAutoruns;
                    break;
                case EnAptStage.EnApt_EnumeratingFolder:
                    enumerationName = "folders";
                    scanStage = AptScanStage.EnumeratingFolders;
                    break;
                default:
                    enumerationRangeChanged = false;
                    break;
            }
            if (enumerationRangeChanged)
            {
                // For example, a drivers stage with 120 enumerated files gives "Enumerating
                // drivers: 120".
                ResourceText message = new ResourceText("null", $"Enumerating {enumerationName}: {args.EnumeratedFilesCount}");
                AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];
                NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, message, scanStage, 0D);
            }
        }

        protected virtual void OnScanCompleted(object sender, AptDescentHelper.ScanCompletedEventArgs args)
        {
            AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];
            // Lookup in progress is the sum of files that failed to analyze and files with no
            // verdict, as in the scan's progress.
            var analyzeFailedString = args.FailedToAnalyzeFilesCount + args.NoVerdictFilesCount > 0
                    ? $"Lookup in Progress: {args.FailedToAnalyzeFilesCount + args.NoVerdictFilesCount}."
                    : string.Empty;

            // The percentage is shown with two decimals and ".00" removed, so 42.00 shows as "42"
            // and 42.50 stays "42.50".
            ResourceText message = new ResourceText("null", $"{args.TotalFilesScanned} files scanned ({string.Format("{0:0.00}", args.Percentage).Replace(".00", string.Empty)}%). " +
                        $"Unknown files: {args.UnknownFilesFound}. " +
                        $"Malicious files: {args.MalwaresFound}. " +
                        $"{analyzeFailedString} {string.Empty}");

            // The tracker item always gets 100 here, whatever args.Percentage is. The message text
            // still shows args.Percentage, so 99.5 is sent as 100 but shown as "99.50%".
            NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, message, AptScanStage.ScanCompleted, args.TotalFilesScanned, args.UnknownFilesFound, args.MalwaresFound, args.SafeFilesFound, 100D, args.FailedToAnalyzeFilesCount, args.NoVerdictFilesCount);
        }

        /// <summary>
        /// Reports a failed scan with the helper's status in the text and the counts known at the
        /// time of failure. The int 100 is widened to the double percentage.
        /// </summary>
        protected virtual void OnScanFailed(object sender, AptDescentHelper.ScanFailedEventArgs args)
        {
            AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];
            ResourceText message = new ResourceText("null", $"Scan failed: {args.Status}.");

            NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, message, AptScanStage.ScanFailed,args.TotalFilesScanned, args.UnknownFilesFound, args.MalwaresFound, args.SafeFilesFound, 100, args.FailedToAnalyzeFilesCount, args.NoVerdictFilesCount);
        }

        /// <summary>
        /// Sends no notification. It only fills the shared result object, and ProcessResults later
        /// reads those counts for its first message and for parsing.
        /// </summary>
        protected virtual void OnScanResultsFileReceived(object sender, AptDescentHelper.ScanResultsFileReceivedEventArgs args)
        {
            AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];

            // Counts are copied only when the target has a result object; otherwise the received
            // file is ignored here.
            if (p.Result != null)
            {
                p.Result.FileName = args.FileName;
                p.Result.TotalFilesCount = args.TotalFilesScanned;
                p.Result.UnknownFilesCount = args.UnknownFilesFound;
                p.Result.SafeFilesCount = args.SafeFilesFound;
                p.Result.MalwareFilesCount = args.MalwaresFound;
                p.Result.EmptyFilesCount = args.EmptyFilesFound;
                p.Result.SkippedFilesCount = args.SkippedFilesCount;
                p.Result.FailedToAnalyzeFilesCount = args.FailedToAnalyzeFilesCount;
                p.Result.NoVerdictFilesCount = args.NoVerdictFilesCount;
            }
        }

        /// <summary>
        /// Uses the short overload, so every file count in this item is zero while the percentage
        /// is 100.
        /// </summary>
        protected virtual void OnResultsReceiving(object sender, DescentHelperEventArgs args)
        {
            ResourceText message = new ResourceText("null", "Obtaining results... ");

            AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];
            NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, message, AptScanStage.ScanResultsObtaning, 100D);
        }
        #endregion

        #region DescentMod overrides
        /// <summary>
        /// The cast requires the parameters to have been built by StartAptScan. Any other
        /// InstallAgentThreadParams type throws InvalidCastException.
        /// </summary>
        protected override DescentHelper CreateDescentHelper(InstallAgentThreadParams agentTp)
        {
            AptInstallAgentThreadParams p = (AptInstallAgentThreadParams)agentTp;
            // Each helper shares the factory's cancellation token, so canceling the factory stops
            // every target.
            AptDescentHelper result = new AptDescentHelper(p.RemoteHostInfo, p.Options, TaskFactory.CancellationToken);

            // Every subscription here has a matching removal in DescentHelperBeforeRelease. A new
            // event handler must be added in both places, or a released helper keeps calling into
            // this mod.
            result.ScanProgressChanged += OnScanProgressChanged;
            result.ScanCompleted += OnScanCompleted;
            result.ScanFailed += OnScanFailed;
            result.ScanResultsFileReceived += OnScanResultsFileReceived;
            result.ReceivingResults += OnResultsReceiving;
            result.EnumerationProgressChanged += OnEnumerationProgressChanged;

            return result;
        }

        /// <summary>
        /// The Connecting notification runs before base.DeploymentThread. If cancellation is
        /// already requested, it throws OperationCanceledException before any connection is made.
        /// </summary>
        protected override void DeploymentThread(object obj)
        {
            AptInstallAgentThreadParams p = (AptInstallAgentThreadParams)obj;
            NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, ServerSideMessagesResources.DescentProgressAgentInstallConnectingToTarget, AptScanStage.Connecting, 0);
            base.DeploymentThread(obj);
        }

        protected override void ExecuteAction(DescentHelper dh, InstallAgentThreadParams tp)
        {
            base.ExecuteAction(dh, tp);
            // The base action runs first, and the helper then starts with no command, no arguments
            // and zero.
            dh.ExecuteAction(string.Empty, new string[] { }, 0);
        }

        /// <summary>
        /// The base processing runs first. The rest of this method then depends on the counts that
        /// OnScanResultsFileReceived copied into the result.
        /// </summary>
        protected override void ProcessResults(InstallAgentThreadParams agentTp, DescentHelper dh)
        {
            base.ProcessResults(agentTp, dh);
            AptInstallAgentThreadParams atp = (AptInstallAgentThreadParams)agentTp;

            ScanResultsProcessor resultsProcessor = new ScanResultsProcessor();
            IAptScanResult result = atp.Result;
            // Without a result object there is nothing to parse, and no result notifications are
            // sent.
            if (result == null)
                return;

            // This first message uses the counts as received, before parsing. The Completed
            // message below may show different values once TryParse has updated the result.
            ResourceText message = new ResourceText("null", $"Scan results received. Total files scanned: {result.TotalFilesCount}. " +
                                                          $"Unknown files: {result.UnknownFilesCount}. Malicious files: {result.MalwareFilesCount}. Lookup in Progress: {result.LookupInProgressFilesCount}");
            NotifyProgressChanged(atp.OperationUid, atp.RemoteHostInfo.HostName, atp.AgentIdentity, message, AptScanStage.ScanResultsProcessing, result.TotalFilesCount, result.UnknownFilesCount, result.MalwareFilesCount, result.SafeFilesCount, 100, result.FailedToAnalyzeFilesCount, result.NoVerdictFilesCount);

            // A parse failure becomes a DescentException, which ends this target in the error path
            // rather than marking it Completed.
            if (resultsProcessor.TryParse(ref result) == false)
                throw new DescentException(DescentStatus.InternalSystemError, "Cannot process scan results.");

            // Completed is set only after parsing succeeds; the final counts then come from the
            // parsed result.
            result.ResultType = ScanResultType.Completed;

            // For example, 2000 files, 3 unknown, 1 malicious and 0 in lookup give "Completed:
            // Total files scanned: 2000. Unknown files: 3. Malicious files: 1." with no lookup
            // part.
            message =
                new ResourceText("null", $"Completed: Total files scanned: {result.TotalFilesCount}. Unknown files: {result.UnknownFilesCount}. " +
                                       $"Malicious files: {result.MalwareFilesCount}." +
                                       (result.LookupInProgressFilesCount > 0 ? $" Lookup in Progress: {result.LookupInProgressFilesCount}." : string.Empty));
            NotifyProgressChanged(atp.OperationUid, atp.RemoteHostInfo.HostName, atp.AgentIdentity, message, AptScanStage.RemoteOperationCompleted, result.TotalFilesCount, result.UnknownFilesCount, result.MalwareFilesCount, result.SafeFilesCount, 100, result.FailedToAnalyzeFilesCount, result.NoVerdictFilesCount);
        }
        #endregion

        #region Notification
        /// <summary>
        /// Serves stage-only updates such as connecting, copying, configuring, enumerating and
        /// obtaining results.
        /// </summary>
        private void NotifyProgressChanged(Guid operationUid, string hostName, Guid computerUid, ResourceText resourceMessage, AptScanStage scanStage, double percentage)
        {
            // Stage-only updates send zero for every file count.
            NotifyProgressChanged(operationUid, hostName, computerUid, resourceMessage, scanStage, 0, 0, 0, 0, percentage, 0, 0);
        }

        /// <summary>
        /// computerUid is the dictionary key, so callers pass the agent identity that StartAptScan
        /// stored. The last two count parameters receive the failed-to-analyze and no-verdict
        /// counts, in that order. The lookup runs before the cancellation check, so an unknown uid
        /// throws KeyNotFoundException even after a cancel.
        /// </summary>
        private void NotifyProgressChanged(Guid operationUid, string hostName, Guid computerUid, ResourceText resourceMessage, AptScanStage scanStage, int totalFilesCount, int unknownFilesCount, int malwaresCount, int safeFilesCount, double percentage, int errorFilesCount, int failedAtNodeCount)
        {
            AptInstallAgentThreadParams p = _paramsPerTargetUid[computerUid];

            // Every notification checks for cancellation and throws, so any handler or stage step
            // stops the target's thread once a cancel is requested.
            if (TaskFactory.CancellationToken.IsCancellationRequested || p.RemoteHostInfo.IsCancelled)
                throw new OperationCanceledException();

            // In-progress updates with zero or infinite percentage are dropped, so there are no
            // empty or broken progress ticks.
            if ((percentage == 0 || double.IsInfinity(percentage)) && scanStage == AptScanStage.ScanInProgress)
                return;

            FormattedText message = new FormattedText(resourceMessage);
            // With no tracker the item is not sent, but the cancellation check above has still
            // run, so cancellation works without a tracker.
            Tracker?.NotifyChanged(new ChangesTrackingItem(ChangeType.ItemPropertiesChanged, new AptDescentProgressItem(computerUid, hostName, operationUid, message, scanStage, totalFilesCount, unknownFilesCount, malwaresCount, safeFilesCount, percentage, errorFilesCount, failedAtNodeCount)), false);
        }
        #endregion

        #region DescentHelper IDescentHelper overrides

        /// <summary>
        /// Both copy events report the same configuring message and stage, so the tracker shows no
        /// difference between them.
        /// </summary>
        protected override void OnDescentHelperCopied(object sender, DescentHelperEventArgs args)
        {
            AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];
            NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, ServerSideMessagesResources.DescentProgressAgentInstallConfiguringHelperService, AptScanStage.ConfiguringScanner, 0);
        }

        protected override void OnDescentHelperParametersCopied(object sender, DescentHelperEventArgs args)
        {
            AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];
            NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, ServerSideMessagesResources.DescentProgressAgentInstallConfiguringHelperService, AptScanStage.ConfiguringScanner, 0);
        }

        /// <summary>
        /// Left empty, so the helper's start produces no progress item.
        /// </summary>
        protected override void OnDescentHelperStarted(object sender, DescentHelperEventArgs args)
        {
        }

        /// <summary>
        /// A successful connection is reported as the start of copying the scanner package, with
        /// zero percentage.
        /// </summary>
        protected override void OnRemotelyConnected(object sender, DescentHelperEventArgs args)
        {
            AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];
            NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, ServerSideMessagesResources.DescentProgressAgentInstallCopyingHelperServicePackage, AptScanStage.CopyingScanner, 0);
        }

        /// <summary>
        /// This is the only handler that sends ScanInProgress. Ticks with zero or infinite
        /// args.Percentage are dropped later in NotifyProgressChanged.
        /// </summary>
        protected virtual void OnScanProgressChanged(object sender, AptDescentHelper.ScanProgressChangedEventArgs args)
        {
            // Lookup in progress is the sum of files that failed to analyze and files with no
            // verdict, e.g. 3 + 2 = 5.
            int lookupInProgressCount = args.FailedToAnalyzeFilesCount + args.NoVerdictFilesCount;
            var analyzeFailedString = lookupInProgressCount > 0
                    ? $"Lookup in Progress: {lookupInProgressCount}."
                    : string.Empty;

            // For example, 1500 files at 37.25% with 4 unknown, 0 malicious and no lookup gives
            // "1500 files scanned (37.25%). Unknown files: 4. Malicious files: 0.  ", ending in
            // two spaces.
            ResourceText message = new ResourceText("null", $"{args.TotalFilesScanned} files scanned ({string.Format("{0:0.00}", args.Percentage).Replace(".00", string.Empty)}%). " +
                $"Unknown files: {args.UnknownFilesFound}. " +
                $"Malicious files: {args.MalwaresFound}. " +
                $"{analyzeFailedString} ");

            AptInstallAgentThreadParams p = _paramsPerTargetUid[args.TargetUid];
            NotifyProgressChanged(p.OperationUid, p.RemoteHostInfo.HostName, p.AgentIdentity, message, AptScanStage.ScanInProgress, args.TotalFilesScanned, args.UnknownFilesFound, args.MalwaresFound, args.SafeFilesFound, args.Percentage, args.FailedToAnalyzeFilesCount, args.NoVerdictFilesCount);
        }

        /// <summary>
        /// The cast holds only for helpers made by CreateDescentHelper. Removing the handlers here
        /// stops a released helper from sending events for its target.
        /// </summary>
        protected override void DescentHelperBeforeRelease(DescentHelper dh)
        {
            base.DescentHelperBeforeRelease(dh);
            AptDescentHelper adh = (AptDescentHelper)dh;
            adh.ScanProgressChanged -= OnScanProgressChanged;
            adh.ScanCompleted -= OnScanCompleted;
            adh.ScanFailed -= OnScanFailed;
            adh.ScanResultsFileReceived -= OnScanResultsFileReceived;
            adh.ReceivingResults -= OnResultsReceiving;
            adh.EnumerationProgressChanged -= OnEnumerationProgressChanged;
        }

        /// <summary>
        /// Records the outcome on the result before the base handling runs: OperationCanceled maps
        /// to Canceled and every other status to Failed. A result already reported (a timeout,
        /// say) keeps its outcome.
        /// </summary>
        protected override void ProcessErrorOrCancel(DescentStatus descentStatus, int win32ErrorCode, string errorMessage, InstallAgentThreadParams atp)
        {
            // Both the result update and the base call use this cast object, so a wrong parameter
            // type throws before any status is recorded.
            AptInstallAgentThreadParams p = (AptInstallAgentThreadParams)atp;

            if (p.Result != null && !p.Result.IsCompleted)
            {
                string errorString = errorMessage;
                ScanResultType operationStatus = ScanResultType.Failed;

                if (descentStatus == DescentStatus.OperationCanceled)
                    operationStatus = ScanResultType.Canceled;

                // The error text is stored for cancellations too, not only for failures.
                p.Result.ResultErrorText = errorString;
                p.Result.ResultType = operationStatus;
            }

            // The base handling runs even when the result was already completed or is null, so
            // only the result update is skipped in those cases.
            base.ProcessErrorOrCancel(descentStatus, win32ErrorCode, errorMessage, p);
        }
        #endregion

        /// <summary>
        /// A single instance per target carries the caller's result object and options from
        /// StartAptScan through the deployment thread, helper creation, event handlers, result
        /// processing and error handling.
        /// </summary>
        protected class AptInstallAgentThreadParams : InstallAgentThreadParams
        {
            /// <summary>
            /// May be null. Then the handlers skip copying counts, ProcessResults returns early and
            /// ProcessErrorOrCancel records nothing.
            /// </summary>
            public IAptScanResult Result { get; set; }
            /// <summary>
            /// Given to the AptDescentHelper constructor when the helper is created.
            /// </summary>
            public IScanOptions Options { get; set; }
        }
       
        /// <summary>
        /// The caller's result object is written to during the scan by the event handlers, result
        /// processing and error handling, so the caller sees counts and the outcome in place.
        /// </summary>
        public void StartAptScan(IRemoteHostInfo remoteHostInfo, IDescentCallback cb, Guid agentIdentity, IAptScanResult result, Guid operationUid, IScanOptions scanOptions)
        {
            // The host info is cast to the concrete RemoteHostInfo type, so any other
            // IRemoteHostInfo implementation throws InvalidCastException here.
            AptInstallAgentThreadParams atp = new AptInstallAgentThreadParams { RemoteHostInfo = (RemoteHostInfo)remoteHostInfo, DescentCallback = cb, AgentIdentity = agentIdentity, OperationUid = operationUid, Result = result, Options = scanOptions };
            // The indexer replaces any earlier entry for the same agent, so a rescan of a target
            // uses the newest parameters.
            _paramsPerTargetUid[agentIdentity] = atp;
            // Runs after the dictionary entry is stored, so the first notification from the thread
            // can already find this target.
            StartDeploymentThread(atp);
        }
    }
}

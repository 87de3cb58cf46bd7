/*
 * Runs an Apt scan across a set of target computers and summarizes the outcome.
 * ValidateAndGetResult builds the operation context through the factory and sets the scan kind
 * from the options on it. StartScan passes that context to a long-running task, which creates a
 * new descent mod and starts one scan per online target. Offline targets are marked as not
 * performed. GetDescentCompletedEventArgs counts the per-target result types and writes the
 * counters back into the context before wrapping it in the completion event. The descent mod is
 * the shared state: StopScan forwards to it, each scan run replaces it, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Common;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.Core.Descent.Apt
{
    public class AptDescentScanner : Scanner
    {
        /// <summary>
        /// Stays null until the scan thread first runs, is replaced on every scan run, and is
        /// released and cleared on Dispose.
        /// </summary>
        private IAptDescentMod _descentMod;
        private readonly IScanOptions _scanOptions;
        private IAptFactory _aptFactory;
        private IRemoteFactory _remoteFactory;

        public AptDescentScanner(IEnumerable<IComputer> targets, string login, string password,
            IDevicesSourceDescription devicesSourceDescription, IScanOptions scanOptions, IAptFactory aptFactory,IRemoteFactory remoteFactory)
            : base(targets, login, password, devicesSourceDescription)
        {
            _scanOptions = scanOptions;
            _aptFactory = aptFactory;
            _remoteFactory = remoteFactory;
        }

        public override IDescentQueryResult ValidateAndGetResult()
        {
            IDescentQueryResult result = _aptFactory.CreateContext(Targets, DevicesSourceDescription);
            // The factory's context must also implement the internal interface; if it does not,
            // this cast throws InvalidCastException.
            IAptScanOperationContextInternal context = (IAptScanOperationContextInternal)result;

            context.SetScanKind(_scanOptions.ScanKind);
            return context;
        }

        public override DescentEventArgs GetDescentCompletedEventArgs(IDescentQueryResult result)
        {
            IAptScanOperationContextInternal context = (IAptScanOperationContextInternal)result;
            int failedFilesCount, notPerformedFilesCount, succeededFilesCount, totalFilesCount, canceledFilesCount;
            CalculateOperationStatistics(context.ScanResults, out failedFilesCount, out notPerformedFilesCount, out succeededFilesCount, out totalFilesCount, out canceledFilesCount);

            context.SetCounters(succeededFilesCount, failedFilesCount, notPerformedFilesCount, canceledFilesCount);
            return new AptScanCompletedEventArgs { OperationUid = result.OperationUid, Context = context };
        }

        public override void StopScan(Guid targetUid)
        {
            // The mod is created on the scan thread; before that there is nothing running to stop.
            this._descentMod?.StopScan(targetUid);
        }

        public override void StartScan(IChangeTrackingSubSystem changeTrackingSubSystem, IDescentQueryResult result)
        {
            // StartNew takes a single state object, so the result and the change-tracking
            // subsystem are packed into a tuple and unpacked in StartScanThread.
            TaskFactory.StartNew(StartScanThread, new Tuple<IDescentQueryResult, IChangeTrackingSubSystem>(result, changeTrackingSubSystem), System.Threading.Tasks.TaskCreationOptions.LongRunning);
        }

        #region Scan methods

        private void StartScanThread(object parameters)
        {
            Tuple<IDescentQueryResult, IChangeTrackingSubSystem> tuple = (Tuple<IDescentQueryResult, IChangeTrackingSubSystem>)parameters;
            IChangeTrackingSubSystem changeTrackingSubSystem = tuple.Item2;
            IAptScanOperationContext context = (IAptScanOperationContext)tuple.Item1;

            // Releases any mod left from an earlier run before creating its replacement, so only
            // one mod is held at a time.
            this._descentMod?.Release();
            this._descentMod = _aptFactory.CreateDescentMode(TaskFactory, changeTrackingSubSystem);

            // One message object is built once and reused for every offline target.
            FormattedText notAccessibleText = new FormattedText(new ResourceText("null", "This computer is not accessible."));
            foreach (IComputer target in this.Targets)
            {
                IAptScanResult localResult = (IAptScanResult)context.GetComputerDescentResultByTargetUid(target.Uid);
                // Offline targets are never contacted: their result is set to NotPerformed, a
                // failure event is raised, and the loop moves on.
                if (!target.IsOnline)
                {
                    localResult.ResultType = ScanResultType.NotPerformed;
                    context.OnDescendOperationEvent(false, target.Uid, notAccessibleText, notAccessibleText, string.Empty, 0, string.Empty,false);
                    continue;
                }

                // Connects by IP address when one is set and falls back to the DNS name otherwise.
                DeploymentCore.Descent.Helpers.IRemoteHostInfo ri = _remoteFactory.CreateRemoteHostInfo(target.Uid, target.IPAddress ?? target.DnsName, Login, Password, target.IsLocalComputer);
                var agentThreadParams = _remoteFactory.CreateRemoteInstallerJob(context, tuple.Item2, this,target) ;
                this._descentMod.StartAptScan(ri, agentThreadParams, target.Uid, localResult, context.OperationUid, _scanOptions);
            }
        }

        private static void CalculateOperationStatistics(IEnumerable<IAptScanResult> results, out int failed, out int notPerformed,
            out int succeeded, out int total, out int canceled)
        {
            notPerformed = 0; succeeded = 0; failed = 0; canceled = 0;
            // Materializes the input once so that counting and grouping do not enumerate it twice.
            IAptScanResult[] collection = results as AptScanResult[] ?? results.ToArray();
            total = collection.Count();
            // Result types other than the four checked below add to the total but to none of the
            // counters. For example, results of 2 Completed, 1 Failed and 2 NotPerformed give
            // succeeded 2, failed 1, notPerformed 2, canceled 0 and total 5.
            IEnumerable<IGrouping<ScanResultType, IAptScanResult>> statistics = collection.GroupBy(result => result.ResultType).Select(temp => temp);
            foreach (var v in statistics)
            {
                if (v.Key == ScanResultType.NotPerformed)
                    notPerformed = v.Count();
                else if (v.Key == ScanResultType.Failed)
                    failed = v.Count();
                else if (v.Key == ScanResultType.Completed)
                    succeeded = v.Count();
                else if (v.Key == ScanResultType.Canceled)
                    canceled = v.Count();
            }
        }

        #endregion

        public override void Dispose()
        {
            base.Dispose();
            // Clearing the field after the release turns a later StopScan into a no-op.
            if (_descentMod != null)
            {
                _descentMod.Release();
                _descentMod = null;
            }
        }
    }
}

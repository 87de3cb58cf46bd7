/*
 * Builds a report of the most recent APT scan without blocking the caller. BeginLastBuildReport
 * checks that the manager's last scan context exists and has completed. It then copies the context
 * into an AptReportData and runs ReportBuilder.Build asynchronously through a delegate.
 * BuildReportCallback collects the file name or the failure and raises ReportCompleted with the
 * caller's state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MINEVEX.Common;
using MINEVEX.Core.Descent;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Reports
{
    internal class AptReportBuilder : IAptReportBuilder
    {
        private readonly IMineVexManagerInternal _mineVexManager;
        private readonly ReportBuilder _reportBuilder = new ReportBuilder();

        public event EventHandler<ReportCompletedEventArgs> ReportCompleted;
        public AptReportBuilder(IMineVexManagerInternal mineVexManager)
        {
            _mineVexManager = mineVexManager;
        }

        public void BeginLastBuildReport(ReportType reportType, object state = null)
        {
            var result = _mineVexManager.LastAptScanOperationContext;
            if (result!=null)
            {
                // A null or default completion time means the scan has not finished, so no report
                // is built.
                if (result.CompletedTime == null || result.CompletedTime.Value == DateTime.MinValue)
                    throw new DataNotReadyException();
                // Times are converted to local time, and the scan and analysis results are copied
                // into new collections, so later changes to the live context do not reach the
                // report. Analysis keys become case-insensitive, and two keys differing only in
                // case make ToDictionary throw.
                var report = new AptReportData
                {
                    OperationUid = result.OperationUid,
                    ScanStarted = result.Started.ToLocalTime(),
                    ScanFinished = result.CompletedTime.GetValueOrDefault().ToLocalTime(),
                    TargetsFailed = result.FailedTargetsCount,
                    TargetsNotPerformed = result.NotPerformedTargetsCount,
                    TotalTargetsCount = result.TotalTargetsCount,
                    TargetsSucceeded = result.SucceededTargetsCount,
                    Targets = result.ScanResults.ToArray(),
                    ValkyrieAnalysisResult = _mineVexManager.ValkyrieAnalysisResult.ToDictionary(k => k.Key, k => k.Value, StringComparer.OrdinalIgnoreCase),
                    ValkyrieOperationUid = _mineVexManager.ValkyrieOperationUid,
                    FlsLookupOperationUid = _mineVexManager.FlsLookupOperationUid,
                    DevicesSourceDescription = result.DevicesSourceDescription,
                };
                var action = new ReportBuilder.BuildReportDelegate(_reportBuilder.Build);
                var context = new Context
                {
                    Action = action,
                    State = state,
                };
                // Build runs on a thread-pool thread, and the Context travels as the async state
                // so the callback can end the same delegate call.
                action.BeginInvoke(report, reportType, BuildReportCallback, context);
            }
            else
                throw new InvalidOperationException("Scan results not found.");
        }

        private void BuildReportCallback(IAsyncResult ar)
        {
            // Without a Context there is no delegate to end, so no event is raised.
            var context = ar.AsyncState as Context;
            if (context == null)
                return;
            var args = new ReportCompletedEventArgs();
            try
            {
                // EndInvoke returns the file name or rethrows any exception from Build, which is
                // then logged and passed on in Error.
                var fileName = context.Action.EndInvoke(ar);

                args.FileName = fileName;
                args.State = context.State;
            }
            catch (Exception ex)
            {
                LogHelper.Trace(TraceEventType.Error, TraceCategory.ReportBuilder, "Report failed: {0}", ex);
                args.Error = ex;
                args.State = context.State;
            }
            finally
            {
                // Raised on the callback's thread whether the build succeeded or failed, followed
                // by a full optimized collection.
                OnReportCompleted(args);
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized);
            }
        }

        protected virtual void OnReportCompleted(ReportCompletedEventArgs args)
        {
            var handler = ReportCompleted;
            handler?.Invoke(this, args);
        }

        /// <summary>
        /// Pairs the delegate that started the build with the caller's state.
        /// </summary>
        internal class Context
        {
            internal ReportBuilder.BuildReportDelegate Action { get; set; }
            internal object State { get; set; }
        }
    }
}

/*
 * Declares one computer's Apt scan result: file name, per-verdict counters, scan stage, outcome,
 * the scanned and bad modules, and an attached report. Most counters are settable, while
 * LookupInProgressFilesCount and BadFilesCount are read-only through this interface.
 */
using MINEVEX.Core.Reports;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent.Apt
{
    public interface IAptScanResult : IComputerDescentResult, ITargetVerdicted
    {
        string FileName{ get; set; }
        int TotalFilesCount { get; set; }

        #region Statistics

        #region Flat

        int UnknownFilesCount { get; set; }

        int SafeFilesCount { get; set; }

        int MalwareFilesCount { get; set; }

        int EmptyFilesCount { get; set; }

        int LookupInProgressFilesCount { get; }

        int FailedToAnalyzeFilesCount { get; set; }

        int NoVerdictFilesCount { get; set; }

        #endregion

        int PendingAnalysisFilesCount { get; set; }

        int SkippedFilesCount { get; set; }

        int RunningProgramsCount { get; set; }

        int AutorunsCount { get; set; }

        #endregion Statistics

        string ResultErrorText{ get; set; }

        AptScanStage ScanStage{ get; set; }

        ScanResultType ResultType { get; set; }

        string TargetVerdictString { get; }

        IModule[] Files { get; }

        IModule[] BadFiles { get; }

        AptReport AptReport { get; }

        /// <summary>
        /// Recomputes the statistics counters above, so callers need not keep them in step by hand.
        /// </summary>
        void RecalculateStatistics();

        /// <summary>
        /// AptReport has only a getter, so this is the one way through the interface to attach a
        /// report.
        /// </summary>
        void SetAptReportInstance(AptReport report);
        int BadFilesCount { get; }
    }
}

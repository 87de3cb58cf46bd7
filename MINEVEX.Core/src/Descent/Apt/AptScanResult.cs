using System;
using System.Linq;
using MINEVEX.Core.Reports;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.Core.Descent.Apt
{
    /// <summary>
    /// The scan of one computer: its outcome, the agent's report with the files found, and the
    /// counts by verdict.
    /// </summary>
    public class AptScanResult : IAptScanResultInternal, IComputerDescentResultInternal
    {
        private IOperationDescentResult _descentResult;

        public AptScanResult(IComputer computer, Guid operationUid, ITimeStampProvider timeStampProvider)
        {
            Computer = computer;
            OperationUid = operationUid;
            Started = timeStampProvider.Now;
            ResultType = ScanResultType.InProgress;
            Files = new IModule[0];
        }

        public Guid TargetUid => Computer.Uid;
        public IComputer Computer { get; }
        public Guid OperationUid { get; }
        public DateTime Started { get; }
        public bool IsCompleted => _descentResult != null;
        public bool Succeeded => _descentResult?.Succeeded ?? false;
        public bool IsCanceled => _descentResult?.IsCanceled ?? false;
        public FormattedText StatusMessage => _descentResult?.StatusMessage ?? FormattedText.Empty;
        public FormattedText ShortStatusMessage => _descentResult?.ShortStatusMessage ?? FormattedText.Empty;

        public string FileName { get; set; }
        public int TotalFilesCount { get; set; }
        public int UnknownFilesCount { get; set; }
        public int SafeFilesCount { get; set; }
        public int MalwareFilesCount { get; set; }
        public int EmptyFilesCount { get; set; }
        public int LookupInProgressFilesCount => FailedToAnalyzeFilesCount + NoVerdictFilesCount;
        public int FailedToAnalyzeFilesCount { get; set; }
        public int NoVerdictFilesCount { get; set; }
        public int PendingAnalysisFilesCount { get; set; }
        public int SkippedFilesCount { get; set; }
        public int RunningProgramsCount { get; set; }
        public int AutorunsCount { get; set; }
        public string ResultErrorText { get; set; }
        public AptScanStage ScanStage { get; set; }
        public ScanResultType ResultType { get; set; }
        public IModule[] Files { get; private set; }
        public IModule[] BadFiles => Files.Where(f => f.IsBad).ToArray();
        public int BadFilesCount => Files.Count(f => f.IsBad);
        public AptReport AptReport { get; private set; }

        public TargetVerdict TargetVerdict
        {
            get
            {
                if (ResultType != ScanResultType.Completed)
                    return TargetVerdict.NotScanned;
                if (MalwareFilesCount > 0)
                    return TargetVerdict.Infected;
                return UnknownFilesCount + LookupInProgressFilesCount > 0 ? TargetVerdict.Vulnerable : TargetVerdict.Safe;
            }
        }

        public string TargetVerdictString => TargetVerdict.ToString();

        public void SetAptReportInstance(AptReport report)
        {
            AptReport = report;
            Files = report.Modules?.Cast<IModule>().ToArray() ?? new IModule[0];
            RunningProgramsCount = report.Processes?.Length ?? 0;
            AutorunsCount = report.Autoruns?.Length ?? 0;
        }

        /// <summary>
        /// The counts by verdict of the files in the report (the skipped and empty ones are the
        /// agent's counts).
        /// </summary>
        public void RecalculateStatistics()
        {
            TotalFilesCount = Files.Length;
            SafeFilesCount = Files.Count(f => f.Cloud == CloudVerdict.Safe);
            UnknownFilesCount = Files.Count(f => f.Cloud == CloudVerdict.Unknown || f.Cloud == CloudVerdict.FirstSeen);
            MalwareFilesCount = Files.Count(f => f.Cloud == CloudVerdict.Malware);
            FailedToAnalyzeFilesCount = Files.Count(f => f.Cloud == CloudVerdict.FailedToAnalyze || f.Cloud == CloudVerdict.NotAnalyzed);
            NoVerdictFilesCount = Files.Count(f => f.Cloud == CloudVerdict.NoVerdict);
        }

        public void SetCompleted()
        {
            ResultType = ScanResultType.Completed;
        }

        /// <summary>
        /// A failure that no stage recorded (a timeout, say) leaves the result Failed, or
        /// Canceled.
        /// </summary>
        public void SetOperationDescentResult(IOperationDescentResult result)
        {
            _descentResult = result;
            if (!result.Succeeded && ResultType == ScanResultType.InProgress)
            {
                ResultType = result.IsCanceled ? ScanResultType.Canceled : ScanResultType.Failed;
                ResultErrorText = result.SystemMessage;
            }
        }
    }
}

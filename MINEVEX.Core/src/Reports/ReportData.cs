using System;
using System.Collections.Generic;
using MINEVEX.Core.Apt;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core.Reports
{
    /// <summary>
    /// What a report is built from: the operation's results and the cloud verdicts.
    /// </summary>
    public class ReportData : IReportData
    {
        public IResultMergeHelper MergeHelper { get; set; }
        public IAggregatedAptScanResult OperationContext { get; set; }
        public string OperationUid { get; set; }
        public Dictionary<string, IValkyrieAnalysisResult> ValkyrieAnalysisResult { get; set; }
    }

    /// <summary>
    /// A rendered report, or the error that stopped it.
    /// </summary>
    public class ReportFile
    {
        public string FileName { get; set; }
        public byte[] DocumentBytes { get; set; }
        public bool IsGenerated { get; set; }
        public Exception Error { get; set; }
    }

    public class ItemRatingInfo
    {
        public int Count { get; set; }
        public string Value { get; set; }
    }

    public class VulnerableDeviceInfoEx
    {
        public int BadFilesCount { get; set; }
        public string BadFileType { get; set; }
        public string Name { get; set; }
        public Guid Uid { get; set; }
    }

    /// <summary>
    /// A bad file by the number of places it was found.
    /// </summary>
    public class MostWantedBadFileInfo
    {
        public string Name { get; set; }
        public string Sha1 { get; set; }
        public int InstancesCount { get; set; }
        public string FinalVerdict { get; set; }
    }

    public class MergedScanResults<T>
    {
        public IEnumerable<T> MergeUniqueResults { get; set; }
        public IEnumerable<T> MergeNonUniqueResults { get; set; }
        public IEnumerable<ScannedTarget> MergedTargets { get; set; }
    }

    /// <summary>
    /// A computer's row in a report.
    /// </summary>
    public class ScanResult : ITargetVerdicted
    {
        public string HostName { get; set; }
        public string IPAddress { get; set; }
        public string OsName { get; set; }
        public string OrganizationUnit { get; set; }
        public int RunningProgramsCount { get; set; }
        public int AutorunsCount { get; set; }
        public int TotalFilesCount { get; set; }
        public int SafeFilesCount { get; set; }
        public int UnknownFilesCount { get; set; }
        public int MalwareFilesCount { get; set; }
        public int FailedToAnalyzeFilesCount { get; set; }
        public int NoVerdictFilesCount { get; set; }
        public int PendingAnalysisFilesCount { get; set; }
        public ScanResultType ResultType { get; set; }
        public string ResultErrorText { get; set; }

        public TargetVerdict TargetVerdict
        {
            get
            {
                if (ResultType != ScanResultType.Completed)
                    return TargetVerdict.NotScanned;
                if (MalwareFilesCount > 0)
                    return TargetVerdict.Infected;
                return UnknownFilesCount + FailedToAnalyzeFilesCount + NoVerdictFilesCount + PendingAnalysisFilesCount > 0 ? TargetVerdict.Vulnerable : TargetVerdict.Safe;
            }
        }

        public string TargetVerdictString => TargetVerdict.ToString();
    }

    public static class ScanResultMapper
    {
        /// <summary>
        /// A scan still in progress is not performed yet, as far as a report goes.
        /// </summary>
        public static ScanResultType ToBusiness(MINEVEX.Core.ScanResultType resultType)
        {
            switch (resultType)
            {
                case MINEVEX.Core.ScanResultType.Completed: return ScanResultType.Completed;
                case MINEVEX.Core.ScanResultType.Failed: return ScanResultType.Failed;
                case MINEVEX.Core.ScanResultType.Canceled: return ScanResultType.Canceled;
                default: return ScanResultType.NotPerformed;
            }
        }
    }
}

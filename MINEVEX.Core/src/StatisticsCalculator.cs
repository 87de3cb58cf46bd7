using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Descent.Apt;

namespace MINEVEX.Core
{
    public class FilesStatistics : IFilesStatistics
    {
        public int EmptyFilesCount { get; set; }
        public int FailedToAnalyzeFilesCount { get; set; }
        public int MalwareFilesCount { get; set; }
        public int NoVerdictFilesCount { get; set; }
        public int PendingAnalysisFilesCount { get; set; }
        public int SafeFilesCount { get; set; }
        public int SkippedFilesCount { get; set; }
        public int TotalFilesCount { get; set; }
        public int UnknownFilesCount { get; set; }
    }

    public static class StatisticsCalculator
    {
        /// <summary>
        /// The file counts of the computers' results added up.
        /// </summary>
        public static IFilesStatistics CalculateFilesStatistics(IEnumerable<IAptScanResult> results)
        {
            var all = results.ToArray();
            return new FilesStatistics
            {
                EmptyFilesCount = all.Sum(r => r.EmptyFilesCount),
                FailedToAnalyzeFilesCount = all.Sum(r => r.FailedToAnalyzeFilesCount),
                MalwareFilesCount = all.Sum(r => r.MalwareFilesCount),
                NoVerdictFilesCount = all.Sum(r => r.NoVerdictFilesCount),
                PendingAnalysisFilesCount = all.Sum(r => r.PendingAnalysisFilesCount),
                SafeFilesCount = all.Sum(r => r.SafeFilesCount),
                SkippedFilesCount = all.Sum(r => r.SkippedFilesCount),
                TotalFilesCount = all.Sum(r => r.TotalFilesCount),
                UnknownFilesCount = all.Sum(r => r.UnknownFilesCount)
            };
        }

        /// <summary>
        /// The computers by outcome; results still in progress count only in the total.
        /// </summary>
        public static void CalculateOperationStatistics(IEnumerable<IAptScanResult> results, out int failed, out int notPerformed,
            out int succeeded, out int total, out int canceled)
        {
            var types = results.Select(r => r.ResultType).ToArray();
            total = types.Length;
            failed = types.Count(t => t == ScanResultType.Failed);
            notPerformed = types.Count(t => t == ScanResultType.NotPerformed);
            succeeded = types.Count(t => t == ScanResultType.Completed);
            canceled = types.Count(t => t == ScanResultType.Canceled);
        }
    }
}

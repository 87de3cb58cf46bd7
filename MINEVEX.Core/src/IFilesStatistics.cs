/*
 * Declares read-only file counts by outcome: empty, failed, malware, no verdict, pending, safe,
 * skipped, unknown and total.
 */
namespace MINEVEX.Core
{
    public interface IFilesStatistics
    {
        int EmptyFilesCount { get; }
        int FailedToAnalyzeFilesCount { get; }
        int MalwareFilesCount { get; }
        int NoVerdictFilesCount { get; }
        int PendingAnalysisFilesCount { get; }
        int SafeFilesCount { get; }
        int SkippedFilesCount { get; }
        int TotalFilesCount { get; }
        int UnknownFilesCount { get; }
    }
}

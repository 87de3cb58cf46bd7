using System;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core.Reports
{
    /// <summary>
    /// Joins the computers' files with the cloud verdicts: each bad file gets its final verdict,
    /// clean ones drop out, and the computers' counts follow the final verdicts.
    /// </summary>
    public class ResultMergeHelperValkyrie
    {
        private readonly IFinalVerdictCalculator _calculator;

        public ResultMergeHelperValkyrie(IFinalVerdictCalculator calculator)
        {
            _calculator = calculator;
        }

        public virtual FilesStatistics MergeResults(
            IEnumerable<IAptScanResult> flsResults,
            Dictionary<string, IValkyrieAnalysisResult> valkyrieResults,
            out IEnumerable<ScannedTarget> mergedTargets,
            out IEnumerable<DetailedBadFileWithValkyrie> uniqueBadFiles,
            out IEnumerable<DetailedBadFileWithValkyrie> nonUniqueBadFiles)
        {
            var targets = new List<ScannedTarget>();
            var files = new List<DetailedBadFileWithValkyrie>();
            foreach (var result in flsResults.Where(r => r.AptReport != null))
            {
                var target = new ScannedTarget(result);
                var badFiles = new List<DetailedBadFileWithValkyrie>();
                foreach (var module in result.BadFiles)
                {
                    IValkyrieAnalysisResult valkyrie = null;
                    valkyrieResults?.TryGetValue(module.Sha1, out valkyrie);
                    var verdict = _calculator.GetFinalVerdict(module.Cloud, valkyrie?.Verdict ?? ValkyrieVerdict.NotAnalyzed);
                    if (verdict == FinalVerdict.Clean)
                        continue;
                    badFiles.Add(new DetailedBadFileWithValkyrie(module, target, valkyrie, verdict, _calculator.GetVerdictString(verdict, valkyrie?.OperationStatus)));
                    target.BadFileInstances.Add(module.Path);
                }
                target.MalwareFilesCount = badFiles.Count(f => f.FileType == BadFileType.Infected);
                target.UnknownFilesCount = badFiles.Count(f => f.FileType == BadFileType.Unknown);
                target.PendingAnalysisFilesCount = badFiles.Count(f => f.FileType == BadFileType.Pending);
                target.FailedToAnalyzeFilesCount = badFiles.Count(f => f.FileType == BadFileType.NotAnalyzed);
                target.NoVerdictFilesCount = 0;
                target.SafeFilesCount = target.TotalFilesCount - badFiles.Count;
                targets.Add(target);
                files.AddRange(badFiles);
            }

            mergedTargets = targets;
            nonUniqueBadFiles = files;
            uniqueBadFiles = files.GroupBy(f => f.Sha1, StringComparer.OrdinalIgnoreCase).Select(group =>
            {
                var first = group.First();
                first.Targets.AddRange(group.Skip(1).SelectMany(f => f.Targets));
                first.InstancesTotalCount = group.Count();
                return first;
            }).ToArray();

            return new FilesStatistics
            {
                TotalFilesCount = targets.Sum(t => t.TotalFilesCount),
                SafeFilesCount = targets.Sum(t => t.SafeFilesCount),
                MalwareFilesCount = targets.Sum(t => t.MalwareFilesCount),
                UnknownFilesCount = targets.Sum(t => t.UnknownFilesCount),
                PendingAnalysisFilesCount = targets.Sum(t => t.PendingAnalysisFilesCount),
                FailedToAnalyzeFilesCount = targets.Sum(t => t.FailedToAnalyzeFilesCount)
            };
        }
    }
}

/*
 * Merges per-computer scan results with Valkyrie results keyed by string. It returns overall file
 * statistics and, as out values, the merged targets and the bad files in unique and non-unique
 * lists.
 */
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;
using System.Collections.Generic;

namespace MINEVEX.Core.Reports
{
    public interface IResultMergeHelper
    {
        FilesStatistics MergeResults(
            IEnumerable<IAptScanResult> flsResults,
            Dictionary<string, IValkyrieAnalysisResult> valkyrieResults,
            out IEnumerable<ScannedTarget> mergedTargets,
            out IEnumerable<DetailedBadFile> uniqueBadFiles,
            out IEnumerable<DetailedBadFile> nonUniqueBadFiles);
    }
}

/*
 * Inputs for building a report: the aggregated scan context, the helper that merges it with
 * Valkyrie results keyed by string, and the operation id.
 */
using System.Collections.Generic;
using MINEVEX.Core.Apt;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core.Reports
{
    public interface IReportData
    {
        IResultMergeHelper MergeHelper { get; set; }

        IAggregatedAptScanResult OperationContext { get; set; }

        string OperationUid { get; set; }

        Dictionary<string, IValkyrieAnalysisResult> ValkyrieAnalysisResult { get; set; }
    }
}

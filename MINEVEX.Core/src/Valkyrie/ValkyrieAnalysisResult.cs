using System;
using Valkyrie.WebApiProvider.Contracts;
using Valkyrie.WebApiProvider.Enums;

namespace MINEVEX.Core.Valkyrie
{
    /// <summary>
    /// The cloud service's answer for one file, or why the file was skipped.
    /// </summary>
    public class ValkyrieAnalysisResult : IValkyrieAnalysisResult
    {
        public ValkyrieAnalysisResult(string sha1, ValkyrieVerdict verdict)
        {
            Sha1 = sha1;
            Verdict = verdict;
            AnalysisDate = DateTime.UtcNow;
        }

        public bool IsRemoteNeeded { get; private set; }
        public DateTime AnalysisDate { get; private set; }
        public string AnalyzeId { get; private set; }
        public DateTime? FirstAnalysisDate { get; private set; }
        public bool IsSkipped { get; private set; }
        public bool IsSubmitted { get; private set; }
        public bool IsWhiteListed { get; private set; }
        public DateTime? LastAnalysisDate { get; private set; }
        public float? MalwareProbability { get; private set; }
        public string OperationStatus { get; private set; }
        public ErrorCodesEnum ReturnCode { get; private set; }
        public string Sha1 { get; }
        public string SkipReason { get; private set; }
        public SkippReasonEnum SkipReasonEnum { get; private set; }
        public ValkyrieVerdict Verdict { get; private set; }

        public static ValkyrieAnalysisResult Create(BasicInfoResponse basicInfo)
        {
            return new ValkyrieAnalysisResult(basicInfo.SHA1, basicInfo.Verdict.ToBusiness())
            {
                FirstAnalysisDate = basicInfo.FirstAnalysisDate,
                LastAnalysisDate = basicInfo.LastAnalysisDate,
                MalwareProbability = basicInfo.MalwareProbability,
                IsWhiteListed = basicInfo.IsWhiteListed,
                IsRemoteNeeded = basicInfo.Upload,
                ReturnCode = basicInfo.ReturnCode,
                OperationStatus = basicInfo.ReturnCode.ToString()
            };
        }

        /// <summary>
        /// A file that was uploaded, or is being analysed already: pending under its analysis id.
        /// </summary>
        public static ValkyrieAnalysisResult Create(BasicInfoResponse basicInfo, string analysisId, bool isSubmitted)
        {
            return new ValkyrieAnalysisResult(basicInfo.SHA1, ValkyrieVerdict.Pending)
            {
                AnalyzeId = analysisId,
                IsSubmitted = isSubmitted,
                ReturnCode = basicInfo.ReturnCode,
                OperationStatus = basicInfo.ReturnCode.ToString()
            };
        }

        public static ValkyrieAnalysisResult Create(CheckAnalysisResultResponse response)
        {
            return new ValkyrieAnalysisResult(response.SHA1, response.Verdict.ToBusiness())
            {
                FirstAnalysisDate = response.FirstAnalysisDate,
                LastAnalysisDate = response.LastAnalysisDate,
                MalwareProbability = response.MalwareProbability,
                IsWhiteListed = response.IsWhiteListed,
                IsSubmitted = true,
                ReturnCode = response.ReturnCode,
                OperationStatus = response.ReturnCode.ToString()
            };
        }

        public static ValkyrieAnalysisResult CreateSkipInfo(string sha1, string reason, SkippReasonEnum skipReason = SkippReasonEnum.Unknown)
        {
            return new ValkyrieAnalysisResult(sha1, ValkyrieVerdict.NotAnalyzed)
            {
                IsSkipped = true,
                SkipReason = reason,
                SkipReasonEnum = skipReason,
                OperationStatus = reason
            };
        }
    }

    public static class ValkyrieVerdictMapper
    {
        /// <summary>
        /// The service's verdict as the program's; Allow (not analysed yet) is pending.
        /// </summary>
        public static ValkyrieVerdict ToBusiness(this global::Valkyrie.WebApiProvider.Enums.ValkyrieVerdict verdict)
        {
            switch (verdict)
            {
                case global::Valkyrie.WebApiProvider.Enums.ValkyrieVerdict.Clean:
                    return ValkyrieVerdict.Clean;
                case global::Valkyrie.WebApiProvider.Enums.ValkyrieVerdict.Undetected:
                    return ValkyrieVerdict.Undetected;
                case global::Valkyrie.WebApiProvider.Enums.ValkyrieVerdict.Malware:
                    return ValkyrieVerdict.Malware;
                case global::Valkyrie.WebApiProvider.Enums.ValkyrieVerdict.FirstSeen:
                    return ValkyrieVerdict.FirstSeen;
                case global::Valkyrie.WebApiProvider.Enums.ValkyrieVerdict.PotentiallyUnwantedApplication:
                    return ValkyrieVerdict.PotentiallyUnwantedApplication;
                default:
                    return ValkyrieVerdict.Pending;
            }
        }
    }
}

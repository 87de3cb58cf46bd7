/*
 * One Valkyrie analysis result for a file, identified by Sha1. It holds the verdict, malware
 * probability, analysis dates and return code, flags for skipped, submitted, white-listed or
 * remote-needed, and the skip reason as both text and enum.
 */
using System;
using Valkyrie.WebApiProvider.Enums;

namespace MINEVEX.Core.Valkyrie
{
    public interface IValkyrieAnalysisResult
    {
        bool IsRemoteNeeded { get; }
        DateTime AnalysisDate { get; }
        string AnalyzeId { get; }
        /// <summary>
        /// First and last analysis dates are nullable, unlike AnalysisDate.
        /// </summary>
        DateTime? FirstAnalysisDate { get; }
        bool IsSkipped { get; }
        bool IsSubmitted { get; }
        bool IsWhiteListed { get; }
        DateTime? LastAnalysisDate { get; }
        float? MalwareProbability { get; }
        string OperationStatus { get; }
        /// <summary>
        /// Returned success code.
        /// </summary>
        ErrorCodesEnum ReturnCode { get; }
        string Sha1 { get; }
        string SkipReason { get; }
        /// <summary>
        /// Enum value, containing reason for skip.
        /// </summary>
        SkippReasonEnum SkipReasonEnum { get; }
        ValkyrieVerdict Verdict { get; }
    }
}

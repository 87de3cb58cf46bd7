/*
 * Builds the per-file analysis record from web API responses. One factory copies a basic-info
 * lookup, one records a freshly submitted file as Pending, one copies an analysis check, and
 * CreateSkipInfo marks files that were not analyzed. Each factory fills properties through an
 * object initializer, which can reach the private setters because it runs inside the class. API
 * verdicts pass through ToBusiness, so an unmapped verdict throws there. VerdictString turns the
 * stored verdict into display text.
 */
using System;
using System.Linq;
using Valkyrie.WebApiProvider.Contracts;
using Valkyrie.WebApiProvider.Enums;

namespace MINEVEX.Valkyrie
{
    public  class ValkyrieAnalysisResult
    {
        /// <summary>
        /// Copies the dates, probability, whitelist flag and return code from the lookup, and sets
        /// OperationStatus to the return code's enum name.
        /// </summary>
        public static ValkyrieAnalysisResult Create(BasicInfoResponse basicInfo)
        {
            return new ValkyrieAnalysisResult(basicInfo.SHA1, basicInfo.Verdict.ToBusiness())
            {
                FirstAnalysisDate = basicInfo.FirstAnalysisDate,
                LastAnalysisDate = basicInfo.LastAnalysisDate,
                MalwareProbability = basicInfo.MalwareProbability,
                Verdict = basicInfo.Verdict.ToBusiness(),
                IsWhiteListed = basicInfo.IsWhiteListed,
                ReturnCode = basicInfo.ReturnCode,
                OperationStatus = basicInfo.ReturnCode.ToString()
            };
        }

        /// <summary>
        /// Takes only the hash from basicInfo, then forces the verdict to Pending and the status to
        /// NoErrors whatever the lookup holds, and records the caller's analysis id and submitted
        /// flag.
        /// </summary>
        public static ValkyrieAnalysisResult Create(BasicInfoResponse basicInfo, string analyseId, bool submitted)
        {
            return new ValkyrieAnalysisResult(basicInfo.SHA1, ValkyrieVerdict.Pending)
            {
                AnalyzeId = analyseId,
                ReturnCode = ErrorCodesEnum.NoErrors,
                OperationStatus = ErrorCodesEnum.NoErrors.ToString(),
                IsSubmitted = submitted
            };
        }

        /// <summary>
        /// Works like the basic-info factory but reads an analysis check response; AnalyzeId and
        /// IsSubmitted keep their defaults.
        /// </summary>
        public static ValkyrieAnalysisResult Create(CheckAnalysisResultResponse automaticResponse)
        {
            return new ValkyrieAnalysisResult(automaticResponse.SHA1, automaticResponse.Verdict.ToBusiness())
            {
                FirstAnalysisDate = automaticResponse.FirstAnalysisDate,
                LastAnalysisDate = automaticResponse.LastAnalysisDate,
                IsWhiteListed = automaticResponse.IsWhiteListed,
                MalwareProbability = automaticResponse.MalwareProbability,
                ReturnCode = automaticResponse.ReturnCode,
                OperationStatus = automaticResponse.ReturnCode.ToString()
            };
        }

        /// <summary>
        /// Copies only the analysis id and hash; the verdict, dates and every other property keep
        /// their defaults.
        /// </summary>
        public ValkyrieAnalysisResult(ValkyrieAnalysisResult valkyrie)
        {
            AnalyzeId = valkyrie.AnalyzeId;
            SHA1 = valkyrie.SHA1;
        }

        public ValkyrieAnalysisResult(string sha1, ValkyrieVerdict verdict)
        {
            SHA1 = sha1;
            Verdict = verdict;
        }

        private ValkyrieAnalysisResult() { }
        
        public string AnalyzeId { get; private set; }
        /// <summary>
        /// The property is get-only, so the hash can be set only in a constructor and not in an
        /// object initializer.
        /// </summary>
        public string SHA1 { get;}
        public bool IsWhiteListed { get; private set; }
        public bool IsSubmitted { get; private set; }
        public DateTime? LastAnalysisDate { get; private set; }
        public ValkyrieVerdict Verdict { get; private set; }
        public float? MalwareProbability { get; private set; }
        public DateTime? FirstAnalysisDate { get; private set; }
        public ErrorCodesEnum ReturnCode { get; private set; }
        public string OperationStatus { get; private set; }
        public bool IsSkipped { get; private set; }
        public string SkipReason { get; private set; }
        public SkippReasonEnum? SkipReasonAsEnum { get; private set; }

        /// <summary>
        /// FirstSeen and Pending both read as In Analysis, and values without a case fall back to
        /// the enum name, for example Malware.
        /// </summary>
        public string VerdictString
        {
            get
            {
                switch (Verdict)
                {
                    case ValkyrieVerdict.NotAnalyzed:
                        // Strips line breaks from the status, so a status of Cancelled by user
                        // yields Not Analyzed (Cancelled by user) on one line.
                        return $"Not Analyzed ({OperationStatus.Replace(Environment.NewLine, "")})";
                    case ValkyrieVerdict.PotentiallyUnwantedApplication:
                        return "Potentially Unwanted";
                    case ValkyrieVerdict.FirstSeen:
                    case ValkyrieVerdict.Pending:
                        return "In Analysis";
                    case ValkyrieVerdict.Undetected:
                        return "No Threat Found";
                    case ValkyrieVerdict.PendingFls:
                        return "Lookup in Progress";
                    default:
                        return Verdict.ToString();
                }
            }
        }

        /// <summary>
        /// Starts every skip record as NotAnalyzed and skipped, with no whitelist flag or last
        /// date, and then lets the reason enum pick the status text.
        /// </summary>
        public static ValkyrieAnalysisResult CreateSkipInfo(string sha1, string reason, SkippReasonEnum skipReasonEnum)
        {
            var result = new ValkyrieAnalysisResult(sha1, ValkyrieVerdict.NotAnalyzed)
            {
                IsSkipped = true,
                SkipReasonAsEnum = skipReasonEnum,
                SkipReason = reason,
                IsWhiteListed = false,
                LastAnalysisDate = null
            };

            switch (skipReasonEnum)
            {
                case SkippReasonEnum.FileSize:
                    result.OperationStatus = "Exceed size limit (25 MB)";
                    break;
                case SkippReasonEnum.DbLongSubmitted:
                    result.OperationStatus = "Cancelled by user";
                    break;
                // Only this reason changes the verdict, to Pending, so VerdictString shows In
                // Analysis instead of Not Analyzed.
                case SkippReasonEnum.DbLongPending:
                    result.Verdict = ValkyrieVerdict.Pending;
                    result.OperationStatus = reason;
                    break;
                case SkippReasonEnum.SubmitToCloud:
                    result.OperationStatus = reason;
                    break;
                case SkippReasonEnum.InternalError:
                    result.OperationStatus = reason;
                    break;
                // Reason values without a case throw, so each skip reason needs a case here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(skipReasonEnum), skipReasonEnum, null);
            }

            return result;
        }
    }
}

using MINEVEX.Core.Descent.Apt;

namespace MINEVEX.Core.Internal
{
    public static class FlsResultExtensions
    {
        /// <summary>
        /// No verdict yet: the lookup is in progress on the computer (FailedToAnalyze, NoVerdict)
        /// or failed here (NotAnalyzed).
        /// </summary>
        public static bool IsNotAnalyzed(this IFlsResult result)
        {
            return result.Cloud.IsLookupInProgress() || result.Cloud == CloudVerdict.NotAnalyzed;
        }

        /// <summary>
        /// The lookup service does not know the file.
        /// </summary>
        public static bool IsUnknown(this IFlsResult result)
        {
            return result.Cloud.IsUnknown();
        }
    }
}

/*
 * Holds a nullable last-modified date and an array of analysis results, both set once by the
 * constructor and only readable from outside.
 */
using System;
using MINEVEX.Core.Storage;

namespace MINEVEX.Core.Valkyrie
{
    /// <summary>
    /// Valkyrie response evaluations, returned by GetTrackableInfo
    /// </summary>
    internal class ValkyrieTrackableInfo : IValkyrieTrackableInfo
    {
        public ValkyrieTrackableInfo(DateTime? lastModifiedDate, IValkyrieAnalysisResult[] results)
        {
            LastModifiedDate = lastModifiedDate;
            Results = results;
        }

        public DateTime? LastModifiedDate { get; private set; }

        public IValkyrieAnalysisResult[] Results { get; private set; }
    }
}

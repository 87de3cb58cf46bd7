/*
 * Valkyrie results paired with a nullable last-modified date.
 */
using System;

namespace MINEVEX.Core.Valkyrie
{
    public interface IValkyrieTrackableInfo
    {
        DateTime? LastModifiedDate { get; }

        IValkyrieAnalysisResult[] Results { get; }
    }
}

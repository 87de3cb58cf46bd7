/*
 * Valkyrie verdicts with display text in Description attributes. FirstSeen, Pending and InQueue
 * all show "In Analysis", while Clean and Malware have no Description.
 */
using System.ComponentModel;

namespace MINEVEX.Core.Valkyrie
{
    public enum ValkyrieVerdict
    {
        Clean,

        [Description("No Threat Found")]
        Undetected,

        [Description("In Analysis")]
        FirstSeen,

        Malware,

        [Description("Potentially Unwanted Application")]
        PotentiallyUnwantedApplication,

        [Description("Not Analyzed")]
        NotAnalyzed,

        [Description("In Analysis")]
        Pending,

        [Description("In Analysis")]
        InQueue,

        [Description("Lookup in Progress")]
        PendingFls,
    }
}

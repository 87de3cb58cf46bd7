using System.ComponentModel;

namespace MINEVEX.DAL.Entities
{
    /// <summary>
    /// Verdicts from the cloud file analysis; several values share the display text "In Analysis".
    /// </summary>
    public enum ValkyrieVerdict
    {
        Clean = 0,
		/// <summary>
		/// Description text is what users see, so values without one show their name.
		/// </summary>
		[Description("No Threat Found")]
		Undetected = 1,
		[Description("In Analysis")]
		FirstSeen = 2,
        Malware = 3,
		[Description("Potentially Unwanted Application")]
		PotentiallyUnwantedApplication = 4,
		[Description("Not Analyzed")]
		NotAnalyzed = 5,
		[Description("In Analysis")]
		Pending = 6,
		[Description("In Analysis")]
		InQueue = 7,
		[Description("Lookup in Progress")]
		PendingFls = 8
    }
}

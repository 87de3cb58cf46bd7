namespace MINEVEX.DAL.Enums
{
    /// <summary>
    /// Stored as int; reordering values changes the meaning of saved rows.
    /// </summary>
    public enum CloudVerdict
    {
        Safe = 0,
        Unknown = 1,
        Malware = 2,
        FirstSeen = 3,
        FailedToAnalyze = 4,
        NoVerdict = 5
    }
}

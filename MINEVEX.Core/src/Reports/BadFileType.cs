/*
 * Kinds of bad file, numbered from 0 (Unknown) to 3 (Pending).
 */
namespace MINEVEX.Core.Reports
{
    public enum BadFileType:int
    {
        Unknown,
        Infected,
        NotAnalyzed,
        Pending
    }
}

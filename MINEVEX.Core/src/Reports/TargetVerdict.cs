/*
 * Overall verdict for a scanned target; Unknown is the default value 0.
 */
namespace MINEVEX.Core.Reports
{
    public enum TargetVerdict
    {
        Unknown,
        Safe,
        Infected,
        Vulnerable,
        NotScanned
    }
}

/*
 * Outcome of a scan on one target, with NotPerformed as value 0.
 */
namespace MINEVEX.Core.Reports
{
    public enum ScanResultType
    {
        NotPerformed,
        Completed,
        Failed,
        Canceled
    }
}

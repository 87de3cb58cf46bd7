/*
 * Maps report keys to file names for finding built reports again.
 */
namespace MINEVEX.Core.Reports
{
    public interface IReportNamesCache
    {
        ReportFile TryGetReportFromCache(string reportKey);

        void Add(string reportKey, string fileName);
    }
}

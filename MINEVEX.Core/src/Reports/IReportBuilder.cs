/*
 * Builds a report file asynchronously; saveFile defaults to true.
 */
using System.Threading.Tasks;

namespace MINEVEX.Core.Reports
{
    public interface IReportBuilder
    {
        Task<ReportFile> BuildReportAsync(ReportData reportData, ReportType reportType, bool saveFile = true);
    }
}

/*
 * Picks a report builder for a scan stage, FlsScan or ValkyrieScan.
 */
namespace MINEVEX.Core.Reports
{
    public interface IReportBuilderFactory
    {
        IReportBuilder GetReportBuilder(ReportScanStage stage);
    }
}

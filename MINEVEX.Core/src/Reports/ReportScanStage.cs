/*
 * Scan stages a report is built for; IReportBuilderFactory chooses a builder by this.
 */
namespace MINEVEX.Core.Reports
{
    public enum ReportScanStage : int
    {
        FlsScan,
        ValkyrieScan
    }
}

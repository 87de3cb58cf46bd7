/*
 * Adds to a report-generated request whether the report was saved or printed.
 */
namespace MINEVEX.Core.CMC.Request
{
    public interface IReportPrintedOrSavedRequest : IReportGeneratedRequest
    {
        ReportAction ReportAction { get; set; }
    }
}

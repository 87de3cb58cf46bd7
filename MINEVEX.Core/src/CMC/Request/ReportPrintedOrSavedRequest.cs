/*
 * RequestBuilder sends these under "rp_kd" and "act", turning enum values into integers.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class ReportPrintedOrSavedRequest : IReportPrintedOrSavedRequest
    {
        public ReportKind ReportKind { get; set; }

        public ReportAction ReportAction { get; set; }
    }
}

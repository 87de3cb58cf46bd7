/*
 * RequestBuilder sends this under "rp_kd", turning an enum value into its integer.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class ReportGeneratedRequest : IReportGeneratedRequest
    {
        public ReportKind ReportKind { get; set; }
    }
}

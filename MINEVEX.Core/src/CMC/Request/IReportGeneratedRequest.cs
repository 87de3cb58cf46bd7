/*
 * Declares a request that carries which report kind was generated.
 */
namespace MINEVEX.Core.CMC.Request
{
    public interface IReportGeneratedRequest : IRequest
    {
        ReportKind ReportKind { get; set; }
    }
}

/*
 * Output formats for rendered reports: PDF (0) or CSV (1).
 */
namespace MINEVEX.Core.TelerikReports
{
    public enum ReportFormat:int{
        PDF,
        CSV
    }
}

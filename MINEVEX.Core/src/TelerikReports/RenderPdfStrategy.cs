/*
 * Renders a Telerik report to PDF: the given data is bound as the report's data source, then a
 * report processor renders the wrapped report to bytes.
 */
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Report = Telerik.Reporting.Report;

namespace MINEVEX.Core.TelerikReports
{
    /// <summary>
    /// Render Pdf Strategy
    /// </summary>
    public class RenderPdfStrategy : IRenderStrategy
    {
        /// <summary>
        /// Renders pdf
        /// </summary>
        public byte[] Render(Report report, object data)
        {
            InstanceReportSource instanceReportSource = new InstanceReportSource();
            report.DataSource = data;

            instanceReportSource.ReportDocument = report;

            ReportProcessor reportProcessor = new ReportProcessor();
            // Passes an empty hashtable, so rendering uses no extra device settings.
            RenderingResult renderingResult = reportProcessor.RenderReport("PDF", instanceReportSource, new System.Collections.Hashtable());

            return renderingResult.DocumentBytes;
        }
    }
}

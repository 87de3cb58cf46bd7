using System.Linq;
using Telerik.Reporting;

namespace MINEVEX.Core.TelerikReports
{
    /// <summary>
    /// The parts the report templates are made of: a title, lines of text and fields, and lists
    /// bound to a field of the data.
    /// </summary>
    internal static class ReportParts
    {
        public static Panel Row(params string[] values)
        {
            var row = new Panel();
            row.Items.AddRange(values.Select(v => new TextBox { Value = v }));
            return row;
        }

        public static SubReport List(string fieldsExpression, params ReportItemBase[] rowItems)
        {
            var rows = new Report();
            var detail = new DetailSection();
            detail.Items.AddRange(rowItems);
            rows.Items.Add(detail);
            var list = new SubReport { ReportSource = new InstanceReportSource { ReportDocument = rows } };
            list.Bindings.Add(new Binding("ReportSource.DataSource", fieldsExpression));
            return list;
        }

        public static void Build(Report report, string title, params ReportItemBase[] items)
        {
            report.Name = title;
            var header = new PageHeaderSection();
            header.Items.Add(new TextBox { Value = title });
            var detail = new DetailSection();
            detail.Items.AddRange(items);
            report.Items.Add(header);
            report.Items.Add(detail);
        }

        public static ReportItemBase[] Totals() => new ReportItemBase[]
        {
            Row("Scan started:", "=Fields.ScanStarted", "finished:", "=Fields.ScanFinished"),
            Row("Targets:", "=Fields.DevicesSourceDescriptionString"),
            Row("Computers:", "=Fields.TotalTargetsCount", "scanned:", "=Fields.TargetsScanned", "failed:", "=Fields.TargetsFailed", "not scanned:", "=Fields.TargetsNotPerformed"),
            Row("Files scanned:", "=Fields.TotalFilesScanned", "trusted:", "=Fields.SafeFilesCount", "unknown:", "=Fields.UnknownFilesFound", "malicious:", "=Fields.MalwareFilesFound"),
            Row("In analysis:", "=Fields.PendingAnalysisFilesCount", "lookup in progress:", "=Fields.LookupInProgressFilesCount"),
            Row("Risk level:", "=Fields.TargetsSafetyLevelString", "network trust level:", "=Fields.NetworkTrustLevelString")
        };
    }
}

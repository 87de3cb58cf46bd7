// Stand-in: renders a report as a small real PDF of its items' text, one item (or panel) a line,
// with "=Fields.X" values read from the data source. There is no layout engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Telerik.Reporting.Processing
{
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; set; }
    }

    public class ReportProcessor
    {
        private const int LinesPerPage = 60;

        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            if (format != "PDF")
                throw new NotSupportedException(format);
            var report = ((InstanceReportSource)reportSource).ReportDocument;
            var lines = new List<string>();
            Render(report, report.DataSource, lines);
            return new RenderingResult { DocumentBytes = WritePdf(lines) };
        }

        private static void Render(Report report, object data, List<string> lines)
        {
            foreach (var section in report.Items.OfType<ReportItemContainer>())
            {
                var rows = section is DetailSection && data is IEnumerable list && !(data is string) ? list.Cast<object>() : new[] { data };
                foreach (var row in rows)
                {
                    foreach (var item in section.Items)
                    {
                        RenderItem(item, row, lines);
                    }
                }
            }
        }

        private static void RenderItem(ReportItemBase item, object data, List<string> lines)
        {
            switch (item)
            {
                case TextBox textBox:
                    lines.Add(Evaluate(textBox.Value, data));
                    break;
                case Panel panel:
                    lines.Add(string.Join(" ", panel.Items.OfType<TextBox>().Select(t => Evaluate(t.Value, data))));
                    break;
                case SubReport subReport when subReport.ReportSource is InstanceReportSource source:
                    var binding = subReport.Bindings.FirstOrDefault(b => b.Path == "ReportSource.DataSource");
                    Render(source.ReportDocument, binding == null ? data : Value(binding.Expression, data), lines);
                    break;
            }
        }

        private static string Evaluate(string value, object data)
        {
            var result = Value(value, data);
            return result is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : result?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// "=Fields.A.B" reads the property path from the data; any other text is itself.
        /// </summary>
        private static object Value(string expression, object data)
        {
            var text = expression?.Trim() ?? string.Empty;
            if (!text.StartsWith("=", StringComparison.Ordinal))
                return expression;
            var path = text.Substring(1).Trim();
            if (!path.StartsWith("Fields.", StringComparison.Ordinal))
                return path;
            object current = data;
            foreach (var name in path.Substring("Fields.".Length).Split('.'))
            {
                current = current?.GetType().GetProperty(name)?.GetValue(current);
            }
            return current;
        }

        private static byte[] WritePdf(List<string> lines)
        {
            var pages = lines.Select((line, index) => (line, index)).GroupBy(l => l.index / LinesPerPage, l => l.line).Select(g => g.ToArray()).DefaultIfEmpty(new string[0]).ToArray();
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => $"{4 + 2 * i} 0 R")) + $"] /Count {pages.Length} >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
                foreach (var line in page)
                {
                    content.Append('(').Append(Escape(line)).Append(") '\n");
                }
                content.Append("ET");
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count + 2} 0 R >>");
                objects.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static string Escape(string text)
        {
            var ascii = new string(text.Select(c => c < 32 || c > 126 ? ' ' : c).ToArray());
            return ascii.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }
    }
}

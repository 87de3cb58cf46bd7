// Stand-in for the report object model of the report library the program uses: the members its
// report classes call. A report is a tree of sections and items; TextBox values are literal text
// or "=Fields.X" expressions read from the data source. ReportProcessor renders it (PDF.cs).
using System.Collections.Generic;

namespace Telerik.Reporting
{
    public abstract class ReportItemBase
    {
        public string Name { get; set; }
        public List<Binding> Bindings { get; } = new List<Binding>();
    }

    /// <summary>
    /// An item that holds other items.
    /// </summary>
    public abstract class ReportItemContainer : ReportItemBase
    {
        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
    }

    public class Report : ReportItemContainer
    {
        public object DataSource { get; set; }
    }

    public class PageHeaderSection : ReportItemContainer
    {
    }

    /// <summary>
    /// Repeated for each row when the data is a list.
    /// </summary>
    public class DetailSection : ReportItemContainer
    {
    }

    public class PageFooterSection : ReportItemContainer
    {
    }

    /// <summary>
    /// Its text items make one line.
    /// </summary>
    public class Panel : ReportItemContainer
    {
    }

    public class TextBox : ReportItemBase
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// A report inside a report; a binding of "ReportSource.DataSource" gives it its data.
    /// </summary>
    public class SubReport : ReportItemBase
    {
        public ReportSource ReportSource { get; set; }
    }

    public class Binding
    {
        public Binding(string path, string expression)
        {
            Path = path;
            Expression = expression;
        }

        public string Path { get; }
        public string Expression { get; }
    }

    public abstract class ReportSource
    {
    }

    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }
    }
}

/*
 * Holds a sub-report's name, file, data source name and data object, with no behavior of its own.
 */
namespace MINEVEX.Core.Reports
{
    //for populating subrepots
    public class SubReportContext
    {
        public string DataSourceName { get; set; }
        public object Data { get; set; }
        public string ReportName { get; set; }
        public string FileName { get; set; }
    }
}

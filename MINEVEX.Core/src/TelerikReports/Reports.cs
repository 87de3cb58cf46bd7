using System.Linq;
using Telerik.Reporting;
using static MINEVEX.Core.TelerikReports.ReportParts;

namespace MINEVEX.Core.TelerikReports
{
    /// <summary>
    /// The executive report of a scan: the most vulnerable computers, the computers and the bad
    /// files with their verdicts, then the totals, which the lists' merge with the cloud verdicts
    /// has brought up to date (the data is an AptReportDataValkyrie).
    /// </summary>
    public class ExecutiveValkyrieReport : Report
    {
        public ExecutiveValkyrieReport()
        {
            Build(this, "Executive Report", new ReportItemBase[]
            {
                new TextBox { Value = "Most vulnerable computers" },
                List("=Fields.Top10VulnerableDevices", Row("=Fields.Name", "=Fields.BadFileType", "=Fields.BadFilesCount")),
                new TextBox { Value = "Computers" },
                List("=Fields.SucceededTargets", Row("=Fields.HostName", "=Fields.IPAddress", "=Fields.TargetVerdictString")),
                new TextBox { Value = "Files" },
                List("=Fields.AllBadFilesSorted", Row("=Fields.Name", "=Fields.Sha1", "=Fields.FinalVerdict"))
            }.Concat(Totals()).ToArray());
        }
    }

    /// <summary>
    /// Each computer with its bad files and their verdicts.
    /// </summary>
    public class DetailedDevicesValkyrieReport : Report
    {
        public DetailedDevicesValkyrieReport()
        {
            Build(this, "Detailed Report per Device",
                List("=Fields.SucceededTargets",
                    Row("Computer:", "=Fields.HostName", "=Fields.IPAddress", "=Fields.OsName", "=Fields.TargetVerdictString"),
                    Row("Files:", "=Fields.TotalFilesCount", "malicious:", "=Fields.MalwareFilesCount", "unknown:", "=Fields.UnknownFilesCount"),
                    List("=Fields.EndPointFiles", Row("=Fields.Name", "=Fields.FinalVerdict", "=Fields.Path"))));
        }
    }

    /// <summary>
    /// Each bad file with its verdict and the computers it was found on.
    /// </summary>
    public class DetailedProgramsValkyrieReport : Report
    {
        public DetailedProgramsValkyrieReport()
        {
            Build(this, "Detailed Report per Program",
                List("=Fields.AllBadFilesSorted",
                    Row("File:", "=Fields.Name", "=Fields.Sha1", "=Fields.FinalVerdict", "found:", "=Fields.InstancesTotalCount"),
                    List("=Fields.Targets", Row("=Fields.HostName", "=Fields.IpAddress"))));
        }
    }

    /// <summary>
    /// The executive report of the lookup alone.
    /// </summary>
    public class ExecutiveReport : Report
    {
        public ExecutiveReport()
        {
            Build(this, "Executive Report", Totals().Concat(new ReportItemBase[]
            {
                new TextBox { Value = "Computers" },
                List("=Fields.SucceededTargets", Row("=Fields.HostName", "=Fields.IPAddress", "=Fields.TargetVerdictString")),
                new TextBox { Value = "Most found bad files" },
                List("=Fields.Top10PopularBadFiles", Row("=Fields.Name", "=Fields.Sha1", "=Fields.FinalVerdict", "=Fields.InstancesCount"))
            }).ToArray());
        }
    }

    public class DetailedDevicesReport : Report
    {
        public DetailedDevicesReport()
        {
            Build(this, "Detailed Report per Device",
                List("=Fields.SucceededTargets",
                    Row("Computer:", "=Fields.HostName", "=Fields.IPAddress", "=Fields.OsName", "=Fields.TargetVerdictString"),
                    Row("Files:", "=Fields.TotalFilesCount", "malicious:", "=Fields.MalwareFilesCount", "unknown:", "=Fields.UnknownFilesCount")));
        }

        /// <summary>
        /// Counts of five and less are drawn on a scale of one; this plain template has no chart,
        /// so there is nothing to rescale.
        /// </summary>
        public void ChangeScaleForOne()
        {
        }
    }

    public class DetailedPrograms : Report
    {
        public DetailedPrograms()
        {
            Build(this, "Detailed Report per Program",
                List("=Fields.Top10PopularBadFiles", Row("File:", "=Fields.Name", "=Fields.Sha1", "=Fields.FinalVerdict", "found:", "=Fields.InstancesCount")));
        }
    }
}

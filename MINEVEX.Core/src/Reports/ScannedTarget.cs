/*
 * Holds one scanned computer's summary for the reports: identity, address, OS text and file counts
 * by verdict, plus a list of bad file instance texts. The parameterized constructor copies these
 * from an IAptScanResult; the default one leaves everything for the setters to fill.
 * TargetVerdict, BadFilesCount and NotAnalyzedFilesCount are recomputed from the counts on each
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;

namespace MINEVEX.Core.Reports
{
    public class ScannedTarget : ITargetVerdicted
    {
        public ScannedTarget()
        {            
        }

        public ScannedTarget(IAptScanResult aptScanResult)
        {
            if (aptScanResult == null)
                throw new ArgumentNullException("aptScanResult");

            Computer = aptScanResult.Computer;
            TargetUid = aptScanResult.TargetUid;
            // The null-conditional reads leave HostName, IpAddress and OrganizationUnit null when
            // there is no Computer. OsName is null when the report, its Computer or its Os is
            // missing; otherwise it comes from OperatingSystem.ToString.
            HostName = aptScanResult.Computer?.Name;
            IpAddress = aptScanResult.Computer?.IPAddress;
            OsName = aptScanResult.AptReport?.Computer?.Os?.ToString();
            OrganizationUnit = aptScanResult.Computer?.OrganizationUnit;
            TotalFilesCount = aptScanResult.TotalFilesCount;
            UnknownFilesCount = aptScanResult.UnknownFilesCount;
            FailedToAnalyzeFilesCount = aptScanResult.FailedToAnalyzeFilesCount;
            NoVerdictFilesCount = aptScanResult.NoVerdictFilesCount;
            PendingAnalysisFilesCount = aptScanResult.PendingAnalysisFilesCount;
            SafeFilesCount = aptScanResult.SafeFilesCount;
            MalwareFilesCount = aptScanResult.MalwareFilesCount;
            RunningProgramsCount = aptScanResult.RunningProgramsCount;
            AutorunsCount = aptScanResult.AutorunsCount;
            TargetVerdictString = aptScanResult.TargetVerdictString;
            AptReport = aptScanResult.AptReport;
            ResultErrorText = aptScanResult.ResultErrorText;
            ResultType = aptScanResult.ResultType;
        }

        /// <summary>
        /// This property is get-only, so only the copying constructor sets it; a target built with
        /// the default constructor keeps a null Computer.
        /// </summary>
        public IComputer Computer { get; }
        public AptReport AptReport { get; set; }

        public string ResultErrorText { get; set; }
        public MINEVEX.Core.ScanResultType ResultType { get; set; }

        public Guid TargetUid { get; set; }

        public string HostName { get; set; }

        public string IpAddress { get; set; }

        public string OsName { get; set; }

        public string OrganizationUnit { get; set; }

        public int TotalFilesCount { get; set; }

        public int UnknownFilesCount { get; set; }

        public int SafeFilesCount { get; set; }

        public int MalwareFilesCount { get; set; }

        public int NotAnalyzedFilesCount
        {
            get { return FailedToAnalyzeFilesCount + NoVerdictFilesCount; }
        }

        public int FailedToAnalyzeFilesCount { get; set; }

        public int NoVerdictFilesCount { get; set; }

        public int RunningProgramsCount { get; set; }

        public int PendingAnalysisFilesCount { get; set; }

        public string TargetVerdictString { get; set; }

        /// <summary>
        /// Verdicts are checked by severity. Any malware makes the target Infected, whatever the
        /// other counts are. Otherwise any unknown, failed, no-verdict or pending file makes it
        /// Vulnerable, e.g. 0 malware and 1 pending. Only all zeros give Safe, and the safe count
        /// plays no part.
        /// </summary>
        public TargetVerdict TargetVerdict
        {
            get
            {
                if (MalwareFilesCount > 0)
                    return TargetVerdict.Infected;
                
                if (UnknownFilesCount > 0 || FailedToAnalyzeFilesCount > 0 || NoVerdictFilesCount > 0 || PendingAnalysisFilesCount > 0)
                    return TargetVerdict.Vulnerable;

                return TargetVerdict.Safe;
            }
        }

        public int AutorunsCount { get; set; }

        public int InstancesCount
        {
            get { return BadFileInstances.Count; }
        }

        /// <summary>
        /// Sums every non-safe kind, e.g. unknown 1, malware 2, pending 0, failed 3 and no verdict
        /// 1 give 7. InstancesCount instead counts the strings in BadFileInstances, and this class
        /// does not keep the two in step.
        /// </summary>
        public int BadFilesCount
        {
            get { return UnknownFilesCount + MalwareFilesCount + PendingAnalysisFilesCount + NotAnalyzedFilesCount; }
        }

        public List<string> BadFileInstances { get; } = new List<string>();

        public string InstancesHtml
        {
            get
            {
                var stringBuilder = new StringBuilder("<ul>");

                foreach (var instance in BadFileInstances)
                {
                    // Each entry goes between the list item tags unchanged, with fixed padding; an
                    // empty list still gives the opening and closing ul tags.
                    var line = "<li style=\"padding-bottom: 3; padding-top:3;\">" + instance + "</li>";
                    stringBuilder.AppendLine(line);
                }

                stringBuilder.Append("</ul>");
                var result = stringBuilder.ToString();

                return result;
            }
        }

        public string Instances
        {
            get
            {
                var stringBuilder = new StringBuilder();

                foreach (var instance in BadFileInstances)
                {
                    // The entry already ends with "\n" and AppendLine adds Environment.NewLine, so
                    // consecutive entries are separated by an empty line.
                    var line = string.Format("{0}\n", instance);
                    stringBuilder.AppendLine(line);
                }

                return stringBuilder.ToString();
            }
        }
    }
}

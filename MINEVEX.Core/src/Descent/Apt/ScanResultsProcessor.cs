using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using MINEVEX.Common;

namespace MINEVEX.Core.Descent.Apt
{
    /// <summary>
    /// Reads the agent's result file (out.xml, an AptReport) into the computer's scan result.
    /// </summary>
    public class ScanResultsProcessor
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(AptReport));

        public bool TryParse(ref IAptScanResult result)
        {
            try
            {
                AptReport report;
                using (var stream = File.OpenRead(result.FileName))
                {
                    report = (AptReport)Serializer.Deserialize(stream);
                }
                result.SetAptReportInstance(report);
                result.RecalculateStatistics();
                return true;
            }
            catch (Exception e) when (e is IOException || e is InvalidOperationException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                LogHelper.Trace(TraceEventType.Error, TraceCategory.Scan, "Cannot read the scan results of {0}: {1}", result.FileName, e);
                return false;
            }
        }
    }
}

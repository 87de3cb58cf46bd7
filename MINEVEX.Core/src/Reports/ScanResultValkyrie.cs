/*
 * Adds to ScanResult four file arrays kept per verdict, a numeric sort key derived from
 * TargetVerdict, and a further file list for the endpoint.
 */
using MINEVEX.DeploymentCore;

namespace MINEVEX.Core.Reports
{
    public class ScanResultValkyrie : ScanResult
    {
        /// <summary>
        /// These four arrays have internal setters, so only code in this assembly can fill them.
        /// </summary>
        public DetailedBadFileWithValkyrie[] PendingAnalysisFilesValkyrie { get; internal set; }
        public DetailedBadFileWithValkyrie[] MaliciousFilesValkyrie { get; internal set; }
        public DetailedBadFileWithValkyrie[] FailedToAnalyzeFilesValkyrie { get; internal set; }
        public DetailedBadFileWithValkyrie[] UnknownFilesValkyrie { get; internal set; }

        /// <summary>
        /// Sort key with the most severe verdict first: Infected 0, Vulnerable 1, Unknown 2, Safe
        /// 3, NotScanned 4, anything else 5.
        /// </summary>
        public int SeverityIndex
        {
            get
            {
                // The index is computed from TargetVerdict on every read and never cached, so it
                // always matches the current verdict.
                switch (TargetVerdict)
                {
                    case TargetVerdict.Infected:
                        return 0;
                    case TargetVerdict.Vulnerable:
                        return 1;
                    case TargetVerdict.Unknown:
                        return 2;
                    case TargetVerdict.Safe:
                        return 3;
                    case TargetVerdict.NotScanned:
                        return 4;
                    default:
                        return 5;
                }
            }
        }

        /// <summary>
        /// Unlike the four arrays above, this one has a public setter, so any caller can replace
        /// it.
        /// </summary>
        public DetailedBadFileWithValkyrie[] EndPointFiles { get; set; }
    }
}

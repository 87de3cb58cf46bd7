using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core.Reports
{
    /// <summary>
    /// A file's verdict from the lookup's and the cloud analysis' verdicts: a malicious verdict
    /// from either wins, then the cloud's, then the lookup's.
    /// </summary>
    public class FinalVerdictCalculator : IFinalVerdictCalculator
    {
        public FinalVerdict GetFinalVerdict(CloudVerdict cloud, ValkyrieVerdict valkyrie)
        {
            if (cloud == CloudVerdict.Malware || valkyrie == ValkyrieVerdict.Malware || valkyrie == ValkyrieVerdict.PotentiallyUnwantedApplication)
                return FinalVerdict.Malware;
            switch (valkyrie)
            {
                case ValkyrieVerdict.Clean:
                    return FinalVerdict.Clean;
                case ValkyrieVerdict.Undetected:
                    return FinalVerdict.Unknown;
                case ValkyrieVerdict.FirstSeen:
                case ValkyrieVerdict.Pending:
                case ValkyrieVerdict.InQueue:
                case ValkyrieVerdict.PendingFls:
                    return FinalVerdict.InProgress;
            }
            if (cloud == CloudVerdict.Safe)
                return FinalVerdict.Clean;
            return cloud.IsUnknown() ? FinalVerdict.Unknown : FinalVerdict.NotAnalyzed;
        }

        public string GetVerdictString(FinalVerdict finalVerdict, string operationStatus = null)
        {
            switch (finalVerdict)
            {
                case FinalVerdict.Clean:
                    return "Clean";
                case FinalVerdict.Malware:
                    return "Malicious";
                case FinalVerdict.Unknown:
                    return "Unknown";
                case FinalVerdict.InProgress:
                    return "In Analysis";
                default:
                    return string.IsNullOrEmpty(operationStatus) ? "Not Analyzed" : $"Not Analyzed ({operationStatus})";
            }
        }
    }
}

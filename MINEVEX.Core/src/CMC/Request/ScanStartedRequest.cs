/*
 * RequestBuilder sends these under "sc_trg_tp", "sc_tg", "sc_tp", "pc_cc" and "pc_sc", turning any
 * enum into its integer.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class ScanStartedRequest : IScanStartedRequest
    {
        public ScanTriggerType ScanTriggerType { get; set; }

        public ETargetsDiscovererTypeRequest ScanTarget { get; set; }

        public ScanType ScanType { get; set; }

        public int TotalCountOfDiscoveredComputers { get; set; }

        public int CountOfScannedComputers { get; set; }
    }
}

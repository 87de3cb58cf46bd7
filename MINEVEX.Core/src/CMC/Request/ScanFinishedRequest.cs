/*
 * RequestBuilder sends these under "sc_st", "pc_sc_s", "pc_sc_f", "u_fc" and "mlc_fc", turning an
 * enum status into its integer.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class ScanFinishedRequest : IScanFinishedRequest
    {
        public ScanStatus ScanStatus { get; set; }

        public int CountOfSuccessScans { get; set; }

        public int CountOfFailedScans { get; set; }

        public int CountOfUnknownFiles { get; set; }
     
        public int CountOfMaliciousFiles { get; set; }
    }
}

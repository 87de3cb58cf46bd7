/*
 * RequestBuilder sends these under "u_fc" and "mlc_fc", the keys ScanFinishedRequest also uses.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class ScanUpdatedRequest : IScanUpdatedRequest
    {
        public int CountOfNewUnknownFilesAfterTheScanWasFinished { get; set; }
        public int CountOfNewMaliciousFilesAfterTheScanWasFinished { get; set; }
    }
}

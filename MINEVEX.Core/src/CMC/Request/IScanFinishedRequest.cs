/*
 * Declares the scan-finished request: a status, success and failure counts, and counts of unknown
 * and malicious files.
 */
namespace MINEVEX.Core.CMC.Request
{
    public interface IScanFinishedRequest : IRequest
    {
        ScanStatus ScanStatus { get; set; }

        int CountOfSuccessScans { get; set; }

        int CountOfFailedScans { get; set; }

        int CountOfUnknownFiles { get; set; }

        int CountOfMaliciousFiles { get; set; }
    }
}

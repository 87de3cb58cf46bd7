/*
 * Declares the counts of unknown and malicious files found after the scan finished.
 */
namespace MINEVEX.Core.CMC.Request
{
    public interface IScanUpdatedRequest : IRequest
    {
        int CountOfNewUnknownFilesAfterTheScanWasFinished { get; set; }

        int CountOfNewMaliciousFilesAfterTheScanWasFinished { get; set; }
    }
}

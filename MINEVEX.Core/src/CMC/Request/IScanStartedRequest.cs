/*
 * Declares the scan-start request: its trigger, target discoverer and scan type, and the counts of
 * discovered and scanned computers.
 */
namespace MINEVEX.Core.CMC.Request
{
    public interface IScanStartedRequest : IRequest
    {
        ScanTriggerType ScanTriggerType { get; set; }

        ETargetsDiscovererTypeRequest ScanTarget { get; set; }

        ScanType ScanType { get; set; }

        int TotalCountOfDiscoveredComputers { get; set; }

        int CountOfScannedComputers { get; set; }
    }
}

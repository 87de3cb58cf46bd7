/*
 * Declares the discovery result: a status and the count of computers that may be scanned.
 */
namespace MINEVEX.Core.CMC.Request
{
    public interface IAutoDiscoveryFinishedRequest : IRequest
    {
        DiscoveryStatus DiscoveryStatus { get; set; }

        int CountOfPotentiallyScanableDiscoveredComputers { get; set; }
    }
}

/*
 * RequestBuilder sends these under "ds" and "pc_cc", turning an enum status into its integer.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class AutoDiscoveryFinishedRequest : IAutoDiscoveryFinishedRequest
    {
        public DiscoveryStatus DiscoveryStatus { get; set; }

        public int CountOfPotentiallyScanableDiscoveredComputers { get; set; }
    }
}

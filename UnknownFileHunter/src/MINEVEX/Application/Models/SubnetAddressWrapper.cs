/*
 * Wraps a SubnetAddress, kept in the inherited _address field, and exposes its IP address and
 * subnet mask as string properties that write straight through to the wrapped object.
 */
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;

namespace MINEVEX.Application.Models
{
    public class SubnetAddressWrapper : EndpointAddressWrapper<SubnetAddress>
    {
        public SubnetAddressWrapper(SubnetAddress subnetAddress) 
        {
            _address = subnetAddress;
        }

        /// <summary>
        /// IP Address
        /// </summary>
        public string IPAddress
        {
            get { return EndpointAddress.IPAddress; }
            set
            {
                // A same-value write returns early, so RaisePropertyChanged fires only when the
                // stored string differs.
                if (EndpointAddress.IPAddress == value) return;
                EndpointAddress.IPAddress = value;
                RaisePropertyChanged("IPAddress");
            }
        }

        /// <summary>
        /// Subnet Mask for the IP Address
        /// </summary>
        public string SubnetMask
        {
            get { return EndpointAddress.SubnetMask; }
            set
            {
                // The mask is stored as given, and this setter does not check it against
                // IPAddress.
                if (EndpointAddress.SubnetMask == value) return;
                EndpointAddress.SubnetMask = value;
                RaisePropertyChanged("SubnetMask");
            }
        }

    }
}

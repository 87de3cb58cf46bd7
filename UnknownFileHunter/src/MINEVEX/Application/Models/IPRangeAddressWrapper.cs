/*
 * Wraps an IPRangeAddress, kept in the inherited _address field, and exposes its start and end
 * addresses as string properties that write straight through to the wrapped object.
 */
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;

namespace MINEVEX.Application.Models
{
    public class IPRangeAddressWrapper : EndpointAddressWrapper<IPRangeAddress>
    {
        public IPRangeAddressWrapper(IPRangeAddress ipRangeAddress) 
        {
            _address = ipRangeAddress;
        }

        /// <summary>
        /// Start IP Address 
        /// </summary>
        public string StartAddress
        {
            get { return EndpointAddress.StartAddress; }
            set
            {
                // An unchanged value returns early, so no notification is raised for it.
                if (EndpointAddress.StartAddress == value) return;
                EndpointAddress.StartAddress = value;
                RaisePropertyChanged("StartAddress");
            }
        }

        /// <summary>
        /// End IP Address
        /// </summary>
        public string EndAddress
        {
            get { return EndpointAddress.EndAddress; }
            set
            {
                // Each end is set and reported on its own, so changing EndAddress raises no notice
                // for StartAddress.
                if (EndpointAddress.EndAddress == value) return;
                EndpointAddress.EndAddress = value;
                RaisePropertyChanged("EndAddress");
            }
        }

    }
}

/*
 * Wraps a DnsNameAddress, kept in the inherited _address field, and exposes its DnsName as a
 * property that reports each real change.
 */
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;

namespace MINEVEX.Application.Models
{
    public class DnsNameAddressWrapper : EndpointAddressWrapper<DnsNameAddress>
    {
        public DnsNameAddressWrapper(DnsNameAddress dnsNameAddress)
        {
            _address = dnsNameAddress;
        }

        /// <summary>
        /// The DNS Name
        /// </summary>
        public string DnsName
        {
            get { return EndpointAddress.DnsName; }
            set
            {
                // String == compares by value, so an equal string, or null over null, returns
                // before writing or raising a change.
                if (EndpointAddress.DnsName == value) return;
                EndpointAddress.DnsName = value;
                RaisePropertyChanged("DnsName");
            }
        }
    }

}

using System.Collections.Generic;

namespace MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress
{
    /// <summary>
    /// An address the user entered to find computers by.
    /// </summary>
    public abstract class BaseEndpointAddress
    {
    }

    public class SingleIPAddress : BaseEndpointAddress
    {
        public string IPAddress { get; set; }
    }

    public class IPRangeAddress : BaseEndpointAddress
    {
        public string StartAddress { get; set; }
        public string EndAddress { get; set; }
    }

    public class SubnetAddress : BaseEndpointAddress
    {
        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
    }

    public class DnsNameAddress : BaseEndpointAddress
    {
        public string DnsName { get; set; }
    }

    public class EndpointAddressCollection : List<BaseEndpointAddress>
    {
    }
}

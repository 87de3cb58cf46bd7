using System.Collections.Generic;
using System.Net;

namespace MINEVEX.DeploymentCore.Transport
{
    /// <summary>
    /// Gives the addresses chosen for one endpoint address.
    /// </summary>
    public interface IIPSelectionStrategy
    {
        IEnumerable<IPAddress> GetIPs();
    }
}

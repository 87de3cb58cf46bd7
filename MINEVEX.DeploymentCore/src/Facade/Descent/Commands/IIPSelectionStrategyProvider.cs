using MINEVEX.Common;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;
using MINEVEX.DeploymentCore.Transport;

namespace MINEVEX.DeploymentCore.Facade.Descent.Commands
{
    /// <summary>
    /// Chooses how a BaseEndpointAddress is turned into IP addresses.
    /// </summary>
    public interface IIPSelectionStrategyProvider : IService
    {
        IIPSelectionStrategy GetStrategy(BaseEndpointAddress address);
    }
}

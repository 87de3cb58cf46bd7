/*
 * Adapts a SingleIPAddress for binding: IPAddress reads and writes through the base
 * EndpointAddress and raises a change notification only when the value actually changes.
 */
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;

namespace MINEVEX.Application.Models
{
  public class SingleIPAddressWrapper : EndpointAddressWrapper<SingleIPAddress>
  {
    public SingleIPAddressWrapper(SingleIPAddress singleIpAddress)
    { 
      _address = singleIpAddress;
    }

    /// <summary>
    /// Without an argument, the wrapper starts from a newly constructed SingleIPAddress.
    /// </summary>
    public SingleIPAddressWrapper()
    {
      _address = new SingleIPAddress();
    }

    public string IPAddress
    {
      get
      {
        return EndpointAddress.IPAddress;
      }
      set
      {
        if (EndpointAddress.IPAddress == value) return;

        EndpointAddress.IPAddress = value;

        RaisePropertyChanged("IPAddress");
      }
    }
  }
}

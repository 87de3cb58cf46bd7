namespace MINEVEX.DeploymentCore.Directory
{
    public interface IDevicesSourceDescription
    {
        ETargetsDiscovererType Type { get; }
        string Description { get; }
    }

    public class DevicesSourceDescription : IDevicesSourceDescription
    {
        public ETargetsDiscovererType Type { get; set; }
        public string Description { get; set; }
    }
}

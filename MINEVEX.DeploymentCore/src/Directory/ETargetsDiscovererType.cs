namespace MINEVEX.DeploymentCore.Directory
{
    /// <summary>
    /// Where the targets of a scan came from; the same members as the stored one.
    /// </summary>
    public enum ETargetsDiscovererType
    {
        ActiveDirectory = 0,
        NetworkAddresses = 1,
        Workgroup = 2,
        AutoDiscovery = 3,
        LocalComputer = 4
    }
}

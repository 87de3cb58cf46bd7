namespace MINEVEX.DeploymentCore.Facade
{
    /// <summary>
    /// Explicit numbers keep values stable; Domain = 0 is the default.
    /// </summary>
    public enum DeploymentTargetSource
    {
        Domain = 0,
        Workgroup = 1,
        Ip = 2
    }
}

namespace MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets
{
    /// <summary>
    /// Values follow declaration order, so add new members at the end.
    /// </summary>
    public enum TargetStatus
    {
        AcceptableOnline,
        AcceptableOffline,
        AlreadyInstalled,
        Inacceptable
    }
}

namespace MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets
{
    /// <summary>
    /// Values follow declaration order, so add new members at the end.
    /// </summary>
    public enum DomainEntryType
    {
        Computer,
        OrganizationUnit,
        Root
    }
}

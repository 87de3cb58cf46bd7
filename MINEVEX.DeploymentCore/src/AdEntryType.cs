namespace MINEVEX.DeploymentCore
{
    public enum AdEntryType
    {
        Computer,
        OrganizationUnit,
        Container,
        Domain
    }
}

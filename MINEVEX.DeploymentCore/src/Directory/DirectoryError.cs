namespace MINEVEX.DeploymentCore.Directory
{
    /// <summary>
    /// Numbers are set explicitly so reordering members never changes them. Unknown = 0 is what an
    /// unset field holds.
    /// </summary>
    public enum DirectoryError
    {
        Unknown = 0,
        DefaultDomainNotFound = 1,
        SpecifiedDomainNotFound = 2,
        QueryError = 3,
        ParentEntryIsNotContainer = 4
    }
}

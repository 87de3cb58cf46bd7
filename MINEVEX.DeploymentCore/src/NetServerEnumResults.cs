namespace MINEVEX.DeploymentCore
{
    /// <summary>
    /// Values equal the Win32 codes NetServerEnum returns, so a returned code casts directly; don't
    /// renumber.
    /// </summary>
    public enum NetServerEnumResults
    {
        NERR_Success = 0,
        ERROR_NO_BROWSER_SERVERS_FOUND = 6118,
        ERROR_MORE_DATA = 234,
        ERROR_INVALID_PARAMETER = 87,
        UNKNOWN_ERROR = 1326
    }

    /// <summary>
    /// Values 0 to 5 follow declaration order and mirror the Win32 NETSETUP_NAME_TYPE; don't
    /// reorder.
    /// </summary>
    public enum NETSETUP_NAME_TYPE
    {
        NetSetupUnknown,
        NetSetupMachine,
        NetSetupWorkgroup,
        NetSetupDomain,
        NetSetupNonExistentDomain,
        NetSetupDnsMachine,
    }
}

using System;

namespace MINEVEX.DeploymentCore
{
    /// <summary>
    /// Read-only view of one directory entry.
    /// </summary>
    public interface IAdEntry
    {
        string FullPath { get; }
        string DomainName { get; }
        string Name { get; }
        string DnsName { get; }
        AdEntryType Type { get; }
        string OsName { get; }
        string OsVersion { get; }
        string ServicePack { get; }
        string Sid { get; }
        DateTime LastLogon { get; }
        DateTime LastLogonTimestamp { get; }
    }
}

using System;

namespace MINEVEX.DeploymentCore
{
    /// <summary>
    /// A computer to scan, as a discoverer found it.
    /// </summary>
    public interface IComputer
    {
        Guid Uid { get; }
        string Name { get; }
        string DnsName { get; }
        string IPAddress { get; }
        bool IsOnline { get; }
        bool IsLocalComputer { get; }
        string OrganizationUnit { get; }
        string LdapPath { get; }
    }
}

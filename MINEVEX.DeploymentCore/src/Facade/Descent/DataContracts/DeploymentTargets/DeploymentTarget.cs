using System;
using System.Collections.Generic;

namespace MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets
{
    /// <summary>
    /// A computer found by a discoverer; the user selects the ones to scan.
    /// </summary>
    public class DeploymentTarget : IComputer
    {
        public Guid Uid { get; set; }
        public string Name { get; set; }
        public string DnsName { get; set; }
        public string IPAddress { get; set; }
        public bool IsOnline { get; set; }
        public bool IsLocalComputer { get; set; }
        public string OrganizationUnit { get; set; }
        public string LdapPath { get; set; }
        public DomainEntryType EntryType { get; set; }
        public TargetStatus Status { get; set; }
        public bool IsSelected { get; set; }
    }

    public class DeploymentTargetsCollection : List<DeploymentTarget>
    {
        public DeploymentTargetsCollection()
        {
        }

        public DeploymentTargetsCollection(IEnumerable<DeploymentTarget> targets) : base(targets)
        {
        }
    }

    /// <summary>
    /// A computer found by browsing a workgroup; its SMB name is its name.
    /// </summary>
    public class WorkgroupTarget : DeploymentTarget
    {
        public string SmbName { get; set; }
    }
}

using System;
using System.DirectoryServices;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;

namespace MINEVEX.DeploymentCore.Directory.Discoverers
{
    /// <summary>
    /// The entries of the directory (Active Directory, Windows) under an LDAP path: the computers,
    /// organization units and the default Computers container one level down, or every computer
    /// of its whole subtree (of the domain from its root).
    /// </summary>
    public class DomainDiscoverer : TargetsDiscoverer, IDomainDiscoverer
    {
        private readonly string _ldapPath;
        private readonly bool _fromRoot;
        private readonly string _domainController;
        private readonly string _admin;
        private readonly string _password;

        public DomainDiscoverer(string ldapPath, bool fromRoot, string domainController, string admin, string password)
        {
            _ldapPath = ldapPath;
            _fromRoot = fromRoot;
            _domainController = domainController;
            _admin = admin;
            _password = password;
        }

        public override DeploymentTargetsCollection Discover()
        {
            var path = string.IsNullOrEmpty(_ldapPath) ? "LDAP://" + (_domainController ?? string.Empty) : _ldapPath;
            var targets = new DeploymentTargetsCollection();
            using (var root = string.IsNullOrEmpty(_admin) ? new DirectoryEntry(path) : new DirectoryEntry(path, _admin, _password))
            using (var searcher = new DirectorySearcher(root))
            {
                searcher.SearchScope = _fromRoot ? SearchScope.Subtree : SearchScope.OneLevel;
                searcher.Filter = _fromRoot ? "(objectCategory=computer)" : "(|(objectCategory=computer)(objectCategory=organizationalUnit)(&(objectCategory=container)(cn=Computers)))";
                // Paged, so a directory's answer is not cut at its size limit.
                searcher.PageSize = 1000;
                using (var results = searcher.FindAll())
                foreach (SearchResult entry in results)
                {
                    var isComputer = entry.Properties["objectClass"].Contains("computer");
                    targets.Add(new DeploymentTarget
                    {
                        Uid = Guid.NewGuid(),
                        Name = (string)(entry.Properties["cn"].Count > 0 ? entry.Properties["cn"][0] : entry.Properties["ou"][0]),
                        DnsName = entry.Properties["dNSHostName"].Count > 0 ? (string)entry.Properties["dNSHostName"][0] : null,
                        LdapPath = entry.Path,
                        OrganizationUnit = root.Name,
                        EntryType = isComputer ? DomainEntryType.Computer : DomainEntryType.OrganizationUnit
                    });
                }
            }
            return targets;
        }
    }
}

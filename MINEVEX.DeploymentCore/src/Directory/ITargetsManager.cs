using MINEVEX.DeploymentCore.Directory.Discoverers;
using MINEVEX.DeploymentCore.Directory.Resolvers;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;

namespace MINEVEX.DeploymentCore.Directory
{
    /// <summary>
    /// One factory method per DeploymentTargetSource. Domain resolver and discoverer take admin and
    /// password per call; workgroup and IP discoverers take no credentials.
    /// </summary>
    public interface ITargetsManager
    {
        IDomainTargetsResolver GetDomainTargetsResolver ( DeploymentTargetsCollection deploymentTargets, string admin, string password );

        IDomainDiscoverer GetDomainDiscoverer ( string ldapPath, bool fromRoot, string domainController, string admin, string password );

        IWorkgroupDiscoverer GetWorkgroupDiscoverer ( string workgroupName );

        IIpAddressDiscoverer GetIpAddressDiscoverer ( EndpointAddressCollection ipAddressCollection );
    }
}

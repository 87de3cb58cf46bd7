using System;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent.Helpers;

namespace MINEVEX.DeploymentCore.Descent
{
    public sealed class RemoteFactory : IRemoteFactory
    {
        /// <summary>
        /// The password is passed through as a plain string; nothing here validates or copies any
        /// argument.
        /// </summary>
        public IRemoteHostInfo CreateRemoteHostInfo(Guid targetUid, string hostName, string login, string password, bool isLocalComputer)
        {
            return new RemoteHostInfo(targetUid, hostName, login, password, isLocalComputer);
        }

        /// <summary>
        /// Each call builds a new job that holds the four collaborators it is given.
        /// </summary>
        public IDescentCallback CreateRemoteInstallerJob(IDescentQueryResult queryResult, IChangeTrackingSubSystem changeTrackingSubSystem, IScanner scanner, IComputer computer)
        {
            return new RemoteInstallerJob(queryResult, changeTrackingSubSystem, scanner, computer);
        }
    }
}

/*
 * Declares a descent mode that starts an Apt scan of one remote host. It reports through a
 * callback and fills a caller-supplied result for an operation id.
 */
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent.Helpers;

namespace MINEVEX.Core.Descent.Apt
{
    public interface IAptDescentMod : IDescentMod
    {
        void StartAptScan(IRemoteHostInfo remoteHostInfo,
                          IDescentCallback cb,
                          System.Guid agentIdentity,
                          IAptScanResult result,
                          System.Guid operationUid,
                          IScanOptions scanOptions);
    }
}

/*
 * Creates the per-computer result object for Apt scans: each call returns a new AptScanResult
 * built from the computer, the operation id and the time stamp provider.
 */
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent.Apt
{
    public sealed class AptComputerDescentResultFactory : IComputerDescentResultFactory
    {
        public IComputerDescentResultInternal CreateComputerDescentResult(IComputer computer, System.Guid operationUid,
            ITimeStampProvider timeStampProvider)
        {
            return new AptScanResult(computer, operationUid, timeStampProvider);
        }
    }
}

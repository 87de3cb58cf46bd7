/*
 * Adds SetCompleted to the scan result for code that marks a scan finished.
 */
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent.Apt
{
    public interface IAptScanResultInternal : IAptScanResult, IComputerDescentResult
    {
        void SetCompleted();
    }
}

/*
 * Declares how callers get an IAptScanner, given the descent subsystem that will run it, the
 * target computers, the device source and the scan options.
 */
using System.Collections.Generic;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;

namespace MINEVEX.Core.Apt
{
    public interface IAptScannerFactory
    {
        IAptScanner CreateAptScanner(IDescentSubSystem descentSubSystem, IEnumerable<IComputer> targets, IDevicesSourceDescription devicesSourceDescription, IScanOptions options);

    }
}

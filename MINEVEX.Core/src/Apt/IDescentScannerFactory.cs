/*
 * Declares how to build a descent IScanner from targets, a login and password, a device source and
 * scan options.
 */
using System.Collections.Generic;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;

namespace MINEVEX.Core.Apt
{
    public interface IDescentScannerFactory
    {
        IScanner GetScanner(IEnumerable<IComputer> targets, string login, string password, IDevicesSourceDescription devicesSourceDescription, IScanOptions scanOptions);
    }
}

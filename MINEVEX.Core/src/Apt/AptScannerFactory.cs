/*
 * Creates AptScanner instances for callers of IAptScannerFactory. Each scanner gets the caller's
 * subsystem, targets, device source and options, plus the one descent-scanner factory held here,
 * which the scanner later uses to build its per-scan scanner.
 */
using System.Collections.Generic;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;

namespace MINEVEX.Core.Apt
{
    internal class AptScannerFactory : IAptScannerFactory
    {
        private IDescentScannerFactory _descentScannerFactory;

        public AptScannerFactory(IDescentScannerFactory descentScannerFactory)
        {
            _descentScannerFactory = descentScannerFactory;
        }

        public IAptScanner CreateAptScanner(IDescentSubSystem descentSubSystem, IEnumerable<IComputer> targets, IDevicesSourceDescription devicesSourceDescription, IScanOptions options)
        {
            return new AptScanner(descentSubSystem, targets, devicesSourceDescription, options, _descentScannerFactory);
        }
    }
}

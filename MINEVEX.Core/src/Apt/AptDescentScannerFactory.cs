/*
 * Builds the scanner for one descent scan. It keeps the APT and remote factories it was given at
 * construction and passes the same two instances into every AptDescentScanner it creates, together
 * with that call's targets, credentials, device source and options.
 */
using System.Collections.Generic;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;

namespace MINEVEX.Core.Apt
{
    internal class AptDescentScannerFactory : IDescentScannerFactory
    {
        private IAptFactory _aptFactory;
        private IRemoteFactory _remoteFactory;

        public AptDescentScannerFactory(IAptFactory factory, IRemoteFactory remoteFactory)
        {
            _aptFactory = factory;
            _remoteFactory = remoteFactory;
        }

        public IScanner GetScanner(IEnumerable<IComputer> targets, string login, string password, IDevicesSourceDescription devicesSourceDescription, IScanOptions scanOptions)
        {
            return new AptDescentScanner(targets, login, password, devicesSourceDescription, scanOptions, _aptFactory, _remoteFactory);
        }
    }
}

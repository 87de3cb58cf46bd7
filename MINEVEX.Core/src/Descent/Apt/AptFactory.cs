/*
 * Builds Apt scan objects from injected factories. CreateContext wraps the computers and their
 * source description in a new AptScanOperationContext and hands it both factories received at
 * construction. CreateDescentMode returns a new AptDescentMod over the given task factory and
 * change-tracking subsystem.
 */
using System.Collections.Generic;
using MINEVEX.Common;
using MINEVEX.Core.Properties;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;
using System.Threading.Tasks;

namespace MINEVEX.Core.Descent.Apt
{
    public sealed class AptFactory : IAptFactory
    {
        /// <summary>
        /// Both factories are kept only to be passed on to each context this instance creates; the
        /// constructor does not check them for null.
        /// </summary>
        private readonly IDescentWatcherFactory _descentWatcherFactory;
        private readonly IComputerDescentResultFactory _computerDescentFactory;

        public AptFactory(IComputerDescentResultFactory computerDescentFactory,
            IDescentWatcherFactory descentWatcherFactory)
        {
            _descentWatcherFactory = descentWatcherFactory;
            _computerDescentFactory = computerDescentFactory;
        }

        public IDescentQueryResult CreateContext(IEnumerable<IComputer> computers,
            IDevicesSourceDescription deviceSourceDescription)
        {
            var context = new AptScanOperationContext
                (computers, deviceSourceDescription, 
                _computerDescentFactory,
                _descentWatcherFactory);

            return context;
        }

        public IAptDescentMod CreateDescentMode(TaskFactory taskFactory,
            IChangeTrackingSubSystem changeTrackingSubSystem)
        {
            return new AptDescentMod(taskFactory, changeTrackingSubSystem);
        }
    }
}

/*
 * Declares a factory for two things: the Apt descent mode, built from a task factory and a
 * change-tracking subsystem, and the query context for a set of computers from one device source.
 */
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Directory;
using System.Collections.Generic;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent.Apt
{
    public interface IAptFactory
    {
        IAptDescentMod CreateDescentMode(TaskFactory taskFactory, IChangeTrackingSubSystem changeTrackingSubSystem);

        IDescentQueryResult CreateContext(IEnumerable<IComputer> computers, IDevicesSourceDescription deviceSourceDescription);
    }
}

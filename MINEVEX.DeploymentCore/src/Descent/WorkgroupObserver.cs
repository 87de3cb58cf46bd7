using System;
using System.Linq;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// Looks up computers through the network browser on a background thread and hands them to the
    /// callback in one batch.
    /// </summary>
    public class WorkgroupObserver : IWorkgroupObserver
    {
        private readonly INetworkBrowser _networkBrowser;

        public WorkgroupObserver(INetworkBrowser networkBrowser)
        {
            _networkBrowser = networkBrowser;
        }

        /// <summary>
        /// Runs the search asynchronously on a task, whose AsyncState is the search's delegate.
        /// </summary>
        public IAsyncResult BeginSearch(string path, Action<IComputer[]> foundComputersAction, AsyncCallback callback = null)
        {
            Action act = () => FindComputers(path, foundComputersAction);
            var task = Task.Factory.StartNew(state => act(), act);
            task.ContinueWith(t => callback?.Invoke(t));
            return task;
        }

        private void FindComputers(string path, Action<IComputer[]> foundComputersAction)
        {
            var networkComputersResult = _networkBrowser.GetNetworkComputers(ServerType.All, path);
            // Every listed error result ends the search silently: the callback is not called and
            // no exception is raised.
            if (networkComputersResult.Result == NetServerEnumResults.ERROR_INVALID_PARAMETER)
            {
                return;
            }
            if (networkComputersResult.Result == NetServerEnumResults.ERROR_NO_BROWSER_SERVERS_FOUND)
            {
                return;
            }
            if (networkComputersResult.Result == NetServerEnumResults.ERROR_MORE_DATA)
            {
                return;
            }
            if (networkComputersResult.Result == NetServerEnumResults.UNKNOWN_ERROR)
            {
                return;
            }
            // Each name gets a new Guid on every search, so one machine found twice has a
            // different Uid each time.
            var computers = networkComputersResult.Computers.Select(name => new WorkgroupTarget { Uid = Guid.NewGuid(), Name = name, SmbName = name }).ToArray();
            // An empty result does not call the callback at all.
            if (computers.Length != 0 && foundComputersAction != null)
            {
                foundComputersAction(computers);
            }
        }

        /// <summary>
        /// The result must come from BeginSearch, since its AsyncState is cast to the delegate.
        /// Exceptions thrown during the search come back out here.
        /// </summary>
        public void EndSearch(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }
    }
}

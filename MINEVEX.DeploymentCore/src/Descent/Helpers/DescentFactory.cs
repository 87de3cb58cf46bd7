using MINEVEX.Common;

namespace MINEVEX.DeploymentCore.Descent.Helpers
{
    /// <summary>
    /// Each call creates a new impersonation helper that shares this factory's network observer.
    /// </summary>
    public class DescentFactory : IDescentFactory
    {
        private readonly INetworkObserver _networkHelper;

        public DescentFactory(INetworkObserver networkHelper)
        {
            _networkHelper = networkHelper;
        }
        public IDescentImpersonationHelper CreateImpersonationHelper()
        {
            return new DescentImpersonationHelper(_networkHelper);
        }
    }
}

using System;

namespace MINEVEX.DeploymentCore.Descent.Helpers
{
    public class DescentHelperEventArgs : EventArgs
    {
        public DescentHelperEventArgs(Guid targetUid)
        {
            TargetUid = targetUid;
        }

        public Guid TargetUid { get; private set; }
    }

	/// <summary>
	/// HostName holds the name the connection was made through, which may be a resolved IP address
	/// rather than the original host name.
	/// </summary>
	public class DescentConnectedEventArgs : DescentHelperEventArgs
	{
		public DescentConnectedEventArgs(Guid targetUid, string hostName) : base(targetUid)
		{
			HostName = hostName;
		}

		public string HostName { get; set; }
	}
}

using System;
using System.Net;
using System.Threading;

namespace MINEVEX.DeploymentCore.Descent.Helpers
{
    public interface IRemoteHostInfo
    {
        Guid TargetUid { get; }
        string HostName { get; }
        string Login { get; }
        string Password { get; }
        bool IsLocalComputer { get; }
        bool IsCancelled { get; set; }
    }

    public class RemoteHostInfo : IRemoteHostInfo
    {
        public RemoteHostInfo(Guid targetUid, string hostName, string login, string password, bool isLocalComputer)
        {
            TargetUid = targetUid;
            HostName = hostName;
            Login = login;
            Password = password;
            IsLocalComputer = isLocalComputer;
        }

        public Guid TargetUid { get; }
        public string HostName { get; }
        public string Login { get; }
        public string Password { get; }
        public bool IsLocalComputer { get; }
        public bool IsCancelled { get; set; }
    }

    /// <summary>
    /// Told how the descent on a target ended.
    /// </summary>
    public interface IDescentCallback
    {
        void OnDescentCallback(DescentStatus status, int win32Error, string errorMessage);
    }

    public interface IDescentFactory
    {
        IDescentImpersonationHelper CreateImpersonationHelper();
    }

    /// <summary>
    /// Gains access to a target's admin share with the host's account and keeps it until
    /// disposed; returns the host name or address that worked.
    /// </summary>
    public interface IDescentImpersonationHelper : IDisposable
    {
        string Impersonate(IRemoteHostInfo hostInfo, CancellationToken cancellationToken, bool impersonateAsNetworkService = false);
        void SetLogonType(Logon32LogonType logonType);
    }

    public interface INetworkObserver
    {
        /// <summary>
        /// The addresses of a host name, or an empty array when it cannot be resolved.
        /// </summary>
        IPAddress[] SafeResolveDns(string hostName);
    }

    public class NetworkObserver : INetworkObserver
    {
        public IPAddress[] SafeResolveDns(string hostName)
        {
            try
            {
                return Dns.GetHostAddresses(hostName);
            }
            catch (System.Net.Sockets.SocketException)
            {
                return new IPAddress[0];
            }
        }
    }

    /// <summary>
    /// The descent of a set of targets: each runs on its own thread until it ends or is stopped.
    /// </summary>
    public interface IDescentMod
    {
        void StopScan(Guid targetUid);
        void Release();
    }

    /// <summary>
    /// The LOGON32_LOGON_* values LogonUser takes.
    /// </summary>
    public enum Logon32LogonType
    {
        LOGON32_LOGON_INTERACTIVE = 2,
        LOGON32_LOGON_NETWORK = 3,
        LOGON32_LOGON_SERVICE = 5,
        LOGON32_LOGON_NEW_CREDENTIALS = 9
    }
}

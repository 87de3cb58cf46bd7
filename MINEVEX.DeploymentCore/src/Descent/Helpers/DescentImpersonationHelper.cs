using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Descent.Exceptions.Transport;

namespace MINEVEX.DeploymentCore.Descent.Helpers
{
    /// <summary>
    /// Connects to a target's ADMIN$ share with the configured credentials, trying several login
    /// forms and falling back to the resolved IP address.
    /// </summary>
    internal class DescentImpersonationHelper : IDescentImpersonationHelper
    {
        private readonly NetworkHelper _networkHelper = new NetworkHelper();
        private readonly INetworkObserver _networkObserver;

        public DescentImpersonationHelper(INetworkObserver networkObserver)
        {
            _networkObserver = networkObserver;
            // Uses new-credentials logon, so the supplied credentials are presented to remote
            // resources.
            _networkHelper.LogonType = Logon32LogonType.LOGON32_LOGON_NEW_CREDENTIALS;
        }
        
        static private bool ExtractUserNameAndDomain(string login, out string userName, out string domain)
        {
            userName = "";
            domain = "";
            if (login == null)
            {
                return false;
            }

            var split = login.Split(new[] { '\\' });
            if (split.Length == 2)
            {
                userName = split[1];
                domain = split[0];
                return true;
            }

            split = login.Split(new[] { '@' });
            if (split.Length == 2)
            {
                userName = split[0];
                domain = split[1];
                return true;
            }
            userName = "";
            domain = "";
            return false;
        }

        private Win32Exception _loginException;

        /// <summary>
        /// Only the last Win32 failure is kept in _loginException; other exception types pass
        /// straight through to the caller.
        /// </summary>
        private bool TryLogin(IRemoteHostInfo hostInfo, bool impersonateAsNetworkService, string login, string remoteAdminPath)
        {
            _loginException = null;
            var sw = new Stopwatch();
            sw.Start();
            try
            {
                _networkHelper.GrantNetworkAccessToRemoteComputer(login, hostInfo.Password, remoteAdminPath, impersonateAsNetworkService);
            }
            catch (Win32Exception ex)
            {
                _loginException = ex;
                return false;
            }
            finally
            {
                LogHelper.Trace(TraceEventType.Verbose, String.Format("GrantNetworkAccessToRemoteComputer elapsed {0}", sw.Elapsed));
                sw.Stop();
            }
            return true;
        }

        private void InitializeInternal(IRemoteHostInfo hostInfo, CancellationToken cancellationToken, bool impersonateAsNetworkService, string remoteAdminPath)
        {
            // For the local computer, a null login is tried first. If that fails, the normal login
            // forms are tried next.
            if (hostInfo.IsLocalComputer && TryLogin(hostInfo, impersonateAsNetworkService, null, remoteAdminPath))
            {
                return;
            }

            string userName;
            string domain;
            if (ExtractUserNameAndDomain(hostInfo.Login, out userName, out domain))
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException();
                }
                // The domain-qualified form is tried first, then the UPN form. For "CORP\bob" that
                // means "CORP\bob" and then "bob@CORP".
                var newLogin = String.Format("{0}\\{1}", domain, userName);
                if (TryLogin(hostInfo, impersonateAsNetworkService, newLogin, remoteAdminPath))
                {
                    return;
                }
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException();
                }
                newLogin = String.Format("{0}@{1}", userName, domain);
                if (TryLogin(hostInfo, impersonateAsNetworkService, newLogin, remoteAdminPath))
                {
                    return;
                }
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException();
                }
                // if user not found by login "DOMAIN\USER" or "USER@DOMAIN", try login with unsplitted login
                if (hostInfo.Login != newLogin && TryLogin(hostInfo, impersonateAsNetworkService, hostInfo.Login, remoteAdminPath))
                {
                    return;
                }
            }
            else
            { // logon use username and password
                // A login with no domain part gets three attempts with a one-second pause after
                // each failure, about 3 seconds in all when every attempt fails.
                var retryCount = 3;
                while (retryCount > 0)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        throw new OperationCanceledException();
                    }
                    if (TryLogin(hostInfo, impersonateAsNetworkService, hostInfo.Login, remoteAdminPath))
                    {
                        return;
                    }
                    --retryCount;
                    Thread.Sleep(1000);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        throw new OperationCanceledException();
                    }
                }
            }

            // If every attempt failed, the last Win32 error is rethrown as a DescentException. If
            // no attempt ran, the method just returns.
            if (_loginException != null)
            { // throw last transport exception (produced in the TryLogin function)
                throw new DescentException(_loginException);
            }
        }

        /// <summary>
        /// Initializes connection to the network resources
        /// </summary>
        /// <param name="hostInfo">IP-address or HostName</param>
        /// <param name="cancellationToken">Token for cancellation operation</param>
        public string Impersonate(IRemoteHostInfo hostInfo, CancellationToken cancellationToken, bool impersonateAsNetworkService)
        {
            var remoteAdminPath = String.Format("\\\\{0}\\ADMIN$", hostInfo.HostName);
            try
            {
                InitializeInternal(hostInfo, cancellationToken, impersonateAsNetworkService, remoteAdminPath);
                return hostInfo.HostName;
            }
            catch (DescentException ex) when (ex.Win32Error == 52)
            {
                // if the resource is not reachable by host name, resolve the name as an IP address and repeat initialization
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException();
                }

                // Only the first resolved address is tried. An empty or null result is reported as
                // a name resolution failure.
                var hostAddresses = _networkObserver.SafeResolveDns(hostInfo.HostName);
                if (hostAddresses == null || hostAddresses.Length == 0)
                {
                    throw new DescentException(DescentStatus.status_cannot_resolve_remote_hostname, hostInfo.HostName, 0);
                }
                var hostIp = hostAddresses[0].ToString();
                remoteAdminPath = String.Format("\\\\{0}\\ADMIN$", hostIp);
                InitializeInternal(hostInfo, cancellationToken, impersonateAsNetworkService, remoteAdminPath);
                // The caller gets back the address that worked, so later paths should use it
                // instead of the host name.
                return hostIp;
            }
        }

        public void Dispose()
        {
            _networkHelper.Release();
        }

        public void SetLogonType(Logon32LogonType logonType)
        {
            _networkHelper.LogonType = logonType;
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Threading;
using MINEVEX.DeploymentCore.Descent.Exceptions.Transport;

namespace MINEVEX.DeploymentCore.Descent.Helpers.Transport
{
    /// <summary>
    /// The outcome the helper reports for its action.
    /// </summary>
    public class DescentResponse
    {
        public DescentStatus Status { get; set; } = DescentStatus.ActionFailed;
    }

    /// <summary>
    /// Puts a helper service on a target through its admin share and runs it: connect with the
    /// target's account, copy the package and its files to the working folder, install and start
    /// the service, and remove it all again on Release.
    /// </summary>
    public abstract class DescentHelper
    {
        private readonly INetworkObserver _networkObserver = new NetworkObserver();
        private IDescentImpersonationHelper _impersonationHelper;
        private string _hostName;
        private bool _installed;

        protected DescentResponse _response = new DescentResponse();

        protected DescentHelper(RemoteHostInfo info, CancellationToken cancellationToken)
        {
            RemoteHostInfo = info;
            CancellationToken = cancellationToken;
        }

        public event EventHandler<DescentHelperEventArgs> Connected;
        public event EventHandler<DescentHelperEventArgs> HelperCopied;
        public event EventHandler<DescentHelperEventArgs> ParametersCopied;
        public event EventHandler<DescentHelperEventArgs> HelperStarted;

        public DescentResponse Response => _response;

        protected RemoteHostInfo RemoteHostInfo { get; }
        protected CancellationToken CancellationToken { get; }
        protected string RemoteAdminPath { get; set; }
        protected string RemoteWorkingDirectory { get; set; }
        protected string TempFolderName { get; set; }
        protected ServiceHelper ServiceHelper { get; set; }

        protected abstract string ServiceName { get; }
        protected abstract string ServiceDisplayName { get; }
        protected abstract string GetPackageFileName(bool is64);
        protected abstract string[] GetServiceParams();

        protected virtual string[] GetAdditionalFilesToCopy(bool isX64) => new string[0];

        /// <summary>
        /// The admin share (\\host\ADMIN$, the target's Windows folder) and a working folder in it.
        /// </summary>
        protected virtual void InitPaths()
        {
            RemoteAdminPath = $@"\\{_hostName}\ADMIN$";
            TempFolderName = "Temp";
            RemoteWorkingDirectory = RemoteAdminPath + "\\" + TempFolderName;
        }

        protected virtual void CleanUpBeforeActionStarted()
        {
        }

        public void Connect()
        {
            _impersonationHelper = new DescentImpersonationHelper(_networkObserver);
            _hostName = _impersonationHelper.Impersonate(RemoteHostInfo, CancellationToken);
            InitPaths();
            ServiceHelper = new ServiceHelper(_hostName, ServiceName);
            Connected?.Invoke(this, new DescentConnectedEventArgs(RemoteHostInfo.TargetUid, _hostName));
        }

        public void CopyHelper()
        {
            try
            {
                System.IO.Directory.CreateDirectory(RemoteWorkingDirectory);
                var isX64 = System.IO.Directory.Exists(RemoteAdminPath + "\\SysWOW64");
                File.Copy(GetPackageFileName(isX64), RemoteWorkingDirectory + "\\" + ServiceName, true);
                HelperCopied?.Invoke(this, new DescentHelperEventArgs(RemoteHostInfo.TargetUid));
                foreach (var file in GetAdditionalFilesToCopy(isX64))
                {
                    File.Copy(file, RemoteWorkingDirectory + "\\" + Path.GetFileName(file), true);
                }
                ParametersCopied?.Invoke(this, new DescentHelperEventArgs(RemoteHostInfo.TargetUid));
            }
            catch (IOException e)
            {
                throw new DescentException(DescentStatus.status_remote_cannot_copy_file, e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new DescentException(DescentStatus.status_remote_cannot_copy_file, e.Message);
            }
            CleanUpBeforeActionStarted();
        }

        /// <summary>
        /// Installs the service from the working folder (seen from the target as
        /// %SystemRoot%\TempFolderName) and starts it with the service parameters and args.
        /// </summary>
        public virtual void ExecuteAction(string actionName, string[] args, int timeoutInMs)
        {
            var binaryPath = $"\"%SystemRoot%\\{TempFolderName}\\{ServiceName}\" " + string.Join(" ", GetServiceParams().Concat(args));
            // Set first, so that a service created but not started is removed at the release too.
            _installed = true;
            try
            {
                ServiceHelper.InstallAndStart(ServiceDisplayName, binaryPath, new string[0]);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                throw new DescentException(DescentStatus.status_remote_cannot_run_descent_service, RemoteHostInfo.HostName, e.NativeErrorCode);
            }
            HelperStarted?.Invoke(this, new DescentHelperEventArgs(RemoteHostInfo.TargetUid));
        }

        /// <summary>
        /// Removes the service, then the working folder, even when the service could not be
        /// removed.
        /// </summary>
        public void Release()
        {
            try
            {
                if (_installed)
                {
                    try
                    {
                        ServiceHelper.StopAndDelete();
                    }
                    catch (Exception e)
                    {
                        MINEVEX.Common.LogHelper.Trace(System.Diagnostics.TraceEventType.Warning, "Cleanup on {0} failed: {1}", RemoteHostInfo.HostName, e.Message);
                    }
                }
                if (RemoteWorkingDirectory != null && System.IO.Directory.Exists(RemoteWorkingDirectory))
                {
                    System.IO.Directory.Delete(RemoteWorkingDirectory, true);
                }
            }
            catch (Exception e)
            {
                MINEVEX.Common.LogHelper.Trace(System.Diagnostics.TraceEventType.Warning, "Cleanup on {0} failed: {1}", RemoteHostInfo.HostName, e.Message);
            }
            finally
            {
                _impersonationHelper?.Dispose();
            }
        }
    }
}

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MINEVEX.DeploymentCore.Descent.Helpers.Transport
{
    /// <summary>
    /// Installs, starts, watches and removes a service on a remote computer through its service
    /// control manager (Windows).
    /// </summary>
    public class ServiceHelper
    {
        private const int SC_MANAGER_ALL_ACCESS = 0xF003F;
        private const int SERVICE_ALL_ACCESS = 0xF01FF;
        private const int SERVICE_WIN32_OWN_PROCESS = 0x10;
        private const int SERVICE_DEMAND_START = 3;
        private const int SERVICE_ERROR_NORMAL = 1;
        private const int SERVICE_CONTROL_STOP = 1;
        private const int SERVICE_RUNNING = 4;
        private const int SERVICE_START_PENDING = 2;
        private const int SERVICE_STOPPED = 1;
        private const int SERVICE_NO_CHANGE = -1;
        private const int ERROR_SERVICE_EXISTS = 1073;

        [StructLayout(LayoutKind.Sequential)]
        private struct SERVICE_STATUS
        {
            public int ServiceType, CurrentState, ControlsAccepted, Win32ExitCode, ServiceSpecificExitCode, CheckPoint, WaitHint;
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenSCManager(string machineName, string databaseName, int access);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateService(IntPtr manager, string serviceName, string displayName, int access, int serviceType,
            int startType, int errorControl, string binaryPath, string loadOrderGroup, IntPtr tagId, string dependencies, string account, string password);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool ChangeServiceConfig(IntPtr service, int serviceType, int startType, int errorControl, string binaryPath,
            string loadOrderGroup, IntPtr tagId, string dependencies, string account, string password, string displayName);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenService(IntPtr manager, string serviceName, int access);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool StartService(IntPtr service, int argumentCount, string[] arguments);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool QueryServiceStatus(IntPtr service, out SERVICE_STATUS status);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ControlService(IntPtr service, int control, out SERVICE_STATUS status);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DeleteService(IntPtr service);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CloseServiceHandle(IntPtr handle);

        private readonly string _machineName;
        private readonly string _serviceName;

        public ServiceHelper(string machineName, string serviceName)
        {
            _machineName = machineName;
            _serviceName = serviceName;
        }

        /// <summary>
        /// Creates the service (a demand-start one running binaryPath) and starts it with args. A
        /// service of that name left by an earlier run is reused with this binaryPath.
        /// </summary>
        public virtual void InstallAndStart(string displayName, string binaryPath, string[] args)
        {
            WithManager(manager =>
            {
                var service = CreateService(manager, _serviceName, displayName, SERVICE_ALL_ACCESS, SERVICE_WIN32_OWN_PROCESS, SERVICE_DEMAND_START,
                    SERVICE_ERROR_NORMAL, binaryPath, null, IntPtr.Zero, null, null, null);
                if (service == IntPtr.Zero)
                {
                    var error = Marshal.GetLastWin32Error();
                    if (error != ERROR_SERVICE_EXISTS)
                    {
                        throw new Win32Exception(error);
                    }
                    service = OpenService(manager, _serviceName, SERVICE_ALL_ACCESS);
                    if (service == IntPtr.Zero)
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                try
                {
                    if (!ChangeServiceConfig(service, SERVICE_NO_CHANGE, SERVICE_NO_CHANGE, SERVICE_NO_CHANGE, binaryPath, null, IntPtr.Zero, null, null, null, displayName)
                        || !StartService(service, args.Length, args))
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                finally
                {
                    CloseServiceHandle(service);
                }
                return true;
            });
        }

        /// <summary>
        /// Whether the service runs (or is starting); null when that cannot be asked.
        /// </summary>
        public virtual bool? IsServiceRunning()
        {
            try
            {
                return WithService(service => QueryServiceStatus(service, out var status)
                    ? status.CurrentState == SERVICE_RUNNING || status.CurrentState == SERVICE_START_PENDING
                    : (bool?)null);
            }
            catch (Win32Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The service is deleted once it has stopped (after 30 seconds at the most), so that its
        /// files are free.
        /// </summary>
        public void StopAndDelete()
        {
            WithService(service =>
            {
                var stopping = ControlService(service, SERVICE_CONTROL_STOP, out var status);
                for (var waited = 0; stopping && status.CurrentState != SERVICE_STOPPED && waited < 30000; waited += 500)
                {
                    System.Threading.Thread.Sleep(500);
                    stopping = QueryServiceStatus(service, out status);
                }
                return DeleteService(service);
            });
        }

        private T WithService<T>(Func<IntPtr, T> action)
        {
            return WithManager(manager =>
            {
                var service = OpenService(manager, _serviceName, SERVICE_ALL_ACCESS);
                if (service == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                try
                {
                    return action(service);
                }
                finally
                {
                    CloseServiceHandle(service);
                }
            });
        }

        private T WithManager<T>(Func<IntPtr, T> action)
        {
            var manager = OpenSCManager(_machineName, null, SC_MANAGER_ALL_ACCESS);
            if (manager == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                return action(manager);
            }
            finally
            {
                CloseServiceHandle(manager);
            }
        }
    }
}

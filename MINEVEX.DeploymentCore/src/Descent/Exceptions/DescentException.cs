using System;
using System.ComponentModel;

namespace MINEVEX.DeploymentCore.Descent.Exceptions.Transport
{
    /// <summary>
    /// A failure of the descent on a target, with its status and, from Windows, its error code.
    /// </summary>
    public class DescentException : Exception
    {
        public readonly int Win32Error;

        public DescentException(Win32Exception win32Exception)
            : this(StatusOf(win32Exception.NativeErrorCode), win32Exception.Message)
        {
            Win32Error = win32Exception.NativeErrorCode;
        }

        public DescentException(DescentStatus status, string hostName, int win32Error)
            : this(status, $"{status} ({hostName})")
        {
            Win32Error = win32Error;
        }

        public DescentException(DescentStatus status, string message) : base(message)
        {
            Status = status;
        }

        public DescentStatus Status { get; }

        private static DescentStatus StatusOf(int win32Error)
        {
            switch (win32Error)
            {
                case 1326: // ERROR_LOGON_FAILURE
                    return DescentStatus.status_login_invalid_username_or_bad_password;
                case 1317: // ERROR_NO_SUCH_USER
                    return DescentStatus.status_login_invalid_username;
                case 1789: // ERROR_TRUSTED_RELATIONSHIP_FAILURE
                    return DescentStatus.status_login_trusted_relationship_failure;
                case 53: // ERROR_BAD_NETPATH
                case 67: // ERROR_BAD_NET_NAME
                    return DescentStatus.status_bad_admin_netpath;
                case 1722: // RPC_S_SERVER_UNAVAILABLE
                    return DescentStatus.status_rpc_server_is_too_busy;
                case 1450: // ERROR_NO_SYSTEM_RESOURCES
                    return DescentStatus.status_insufficient_system_recources;
                default:
                    return DescentStatus.status_login_problem;
            }
        }
    }
}

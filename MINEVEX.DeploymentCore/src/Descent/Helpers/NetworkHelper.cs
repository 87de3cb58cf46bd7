using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MINEVEX.Common;

namespace MINEVEX.DeploymentCore.Descent.Helpers
{
    /// <summary>
    /// Connects to a remote share with an account (Windows): the thread takes the account's
    /// network credentials and the share is added as a connection, both undone by Release.
    /// </summary>
    public class NetworkHelper
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int Scope;
            public int Type = 1; // RESOURCETYPE_DISK
            public int DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string userName, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        private ImpersonationHelper _impersonation;
        private string _connectedPath;

        public Logon32LogonType LogonType { get; set; } = Logon32LogonType.LOGON32_LOGON_NEW_CREDENTIALS;

        /// <summary>
        /// A null login uses the current account (the local computer). Win32 failures throw
        /// Win32Exception with their code.
        /// </summary>
        public void GrantNetworkAccessToRemoteComputer(string login, string password, string uncPath, bool impersonateAsNetworkService)
        {
            Release();
            string userName = login;
            string domain = impersonateAsNetworkService ? "NT AUTHORITY" : ".";
            if (login != null && login.Contains("\\"))
            {
                domain = login.Split('\\')[0];
                userName = login.Split('\\')[1];
            }
            if (login != null)
            {
                _impersonation = new ImpersonationHelper(userName, login.Contains("@") ? null : domain, password, (ImpersonationHelper.Logon32LogonType)LogonType);
            }
            var code = WNetAddConnection2(new NETRESOURCE { RemoteName = uncPath }, login == null ? null : password, login, 0);
            if (code != 0)
            {
                Release();
                throw new Win32Exception(code);
            }
            _connectedPath = uncPath;
        }

        public void Release()
        {
            if (_connectedPath != null)
            {
                WNetCancelConnection2(_connectedPath, 0, true);
                _connectedPath = null;
            }
            _impersonation?.Dispose();
            _impersonation = null;
        }
    }
}

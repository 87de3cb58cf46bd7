/*
 * Impersonates a Windows account on the calling thread for the lifetime of an ImpersonationHelper
 * object. The constructor first reverts any existing impersonation, then logs the user on with
 * LogonUser and duplicates the token to impersonation level. It impersonates that token unless it
 * belongs to the Guest account. The impersonated flag records whether impersonation took place,
 * and Dispose, or the finalizer through Dispose(false), reverts only in that case. Callers should
 * wrap the object in a using block so the revert happens on the thread that impersonated.
 */
namespace MINEVEX.Common
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;

/// Adapted from http://msdn.microsoft.com/en-us/library/chf6fbt4.aspx
public class ImpersonationHelper : IDisposable
{

    #region Public Enums

    /// <summary>
    /// The values match the Win32 LOGON32_LOGON_* constants and are passed straight to LogonUser.
    /// </summary>
    public enum Logon32LogonType
    {
        /// <summary>
        /// NewCredentials is the only member paired with the WINNT50 provider in
        /// ImpersonateValidUser; Network and Service go with the default provider.
        /// </summary>
        Network = 3,
        Service = 5,
        NewCredentials = 9,
    }

    #endregion

    #region Imports

    /// <summary>
    /// Returns nonzero on success. SetLastError lets Marshal.GetLastWin32Error read the failure
    /// code afterwards.
    /// </summary>
    [DllImport("advapi32.dll", SetLastError = true)]
    private static extern int LogonUser(string lpszUserName,
                                        string lpszDomain,
                                        string lpszPassword,
                                        int dwLogonType,
                                        int dwLogonProvider,
                                        ref IntPtr phToken);

    /// <summary>
    /// Produces a second token at the level given by SECURITY_IMPERSONATION, which
    /// ImpersonateLoggedOnUser then applies to the thread. Returns nonzero on success.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern int DuplicateToken(IntPtr hToken,
                                             int impersonationLevel,
                                             ref IntPtr hNewToken);

    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool RevertToSelf();

    [DllImport("advapi32.dll", SetLastError = true)]
    private static extern bool ImpersonateLoggedOnUser(IntPtr hToken);

    [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
    private static extern bool CloseHandle(IntPtr handle);

    /// <summary>
    /// The logon type sent to LogonUser comes from the Logon32LogonType value. The provider and the
    /// impersonation level are taken from these constants.
    /// </summary>
    private const int LOGON32_LOGON_INTERACTIVE = 2;
    private const int LOGON32_LOGON_NETWORK = 3;
    private const int LOGON32_LOGON_SERVICE = 5;
    private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
    private const int LOGON32_PROVIDER_DEFAULT = 0;
    private const int LOGON32_PROVIDER_WINNT50 = 3;
    private const int SECURITY_IMPERSONATION = 2;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Impersonation starts here and lasts on the calling thread until Dispose or finalization. Any
    /// failed Win32 step throws Win32Exception.
    /// </summary>
    public ImpersonationHelper(String userName, String domainName, String password, Logon32LogonType logonType)
    {
        this.ImpersonateValidUser(userName, domainName, password, logonType);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The constructor does not set this property, so it keeps its default unless a caller assigns
    /// it.
    /// </summary>
    public Logon32LogonType LogonType { get; set; }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
        this.Dispose(true);
        // Once the object is disposed explicitly, the finalizer is skipped and does not call
        // Dispose(false) again.
        GC.SuppressFinalize(this);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Each failing Win32 step is logged at Verbose and rethrown as Win32Exception. A Guest token
    /// is the one successful path that leaves impersonated false.
    /// </summary>
    private void ImpersonateValidUser(String userName, String domain, String password, Logon32LogonType logonType)
    {
        WindowsIdentity tempWindowsIdentity = null;
        var token = IntPtr.Zero;
        var tokenDuplicate = IntPtr.Zero;

        try
        {
            // Logout impersonated user
            if (!RevertToSelf())
            {
                // The error code is read right after the failing call, before LogHelper runs,
                // because a later call could overwrite the thread's last error.
                var rtsException = new Win32Exception(Marshal.GetLastWin32Error());
                LogHelper.Trace(TraceEventType.Verbose, TraceCategory.Descent, "RevertToSelf failed: {0}", rtsException);
                throw rtsException;
            }

            LogHelper.Trace(TraceEventType.Verbose, TraceCategory.Descent, "Using LogonType = {0}", logonType);
            // Picks the provider from the logon type. NewCredentials (9) passes
            // LOGON32_PROVIDER_WINNT50 (3), while Network (3) or Service (5) pass
            // LOGON32_PROVIDER_DEFAULT (0).
            if (LogonUser(userName,
                          domain,
                          password,
                          (int)logonType,
                          (logonType == Logon32LogonType.NewCredentials) ? LOGON32_PROVIDER_WINNT50 : LOGON32_PROVIDER_DEFAULT,
                          ref token) != 0)
            {
                if (DuplicateToken(token, SECURITY_IMPERSONATION, ref tokenDuplicate) != 0)
                {
                    tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
                    // A Guest logon does not throw. The constructor returns and the thread keeps
                    // the process identity.
                    if (!tempWindowsIdentity.IsGuest)
                    {
                        if (!ImpersonateLoggedOnUser(tokenDuplicate))
                        {
                            throw new Win32Exception(Marshal.GetLastWin32Error());
                        }

                        // The flag is set only after ImpersonateLoggedOnUser succeeds, so
                        // UndoImpersonation reverts only a thread that this object actually
                        // changed.
                        this.impersonated = true;
                        LogHelper.Trace(TraceEventType.Information, TraceCategory.Descent, "Impersonated successfully as '{0}'", userName);
                    }
                    else
                    {
                        LogHelper.Trace(TraceEventType.Verbose, TraceCategory.Descent, "LogonUser has been given Guest account for login '{0}'. Skipping impersonation to Guest.", userName);
                    }
                }
                else
                {
                    var duplicateException = new Win32Exception(Marshal.GetLastWin32Error());
                    LogHelper.Trace(TraceEventType.Verbose, TraceCategory.Descent, "DuplicateToken failed: {0}", duplicateException);
                    throw duplicateException;
                }
            }
            else
            {
                var logonException = new Win32Exception(Marshal.GetLastWin32Error());
                LogHelper.Trace(TraceEventType.Verbose, TraceCategory.Descent, "LogonUser failed: {0}", logonException);
                throw logonException;
            }
        }
        finally
        {
            // Both handles are closed on every path. The thread holds its own copy of the token,
            // so impersonation survives closing them.
            if (token != IntPtr.Zero)
            {
                CloseHandle(token);
            }

            if (tokenDuplicate != IntPtr.Zero)
            {
                CloseHandle(tokenDuplicate);
            }
        }
    }

    private void UndoImpersonation()
    {
        // The flag is cleared after the revert, so a second call does nothing.
        if (this.impersonated)
        {
            RevertToSelf();
            this.impersonated = false;
        }
    }

    #endregion
    #region Fields

    /// <summary>
    /// Protected so that a subclass overriding Dispose(Boolean) can check whether cleanup has
    /// already run.
    /// </summary>
    protected Boolean disposed;

    private Boolean impersonated;

    #endregion
    #region Destructors

    ~ImpersonationHelper()
    {
        this.Dispose(false);
    }

    /// <summary>
    /// Runs from both Dispose and the finalizer, and the disposed flag limits the release to one
    /// time.
    /// </summary>
    protected virtual void Dispose(Boolean disposing)
    {
        if (!this.disposed)
        {
            this.Release();
            this.disposed = true;
        }
    }

    private void Release()
    {
        // Reverting impersonation is the only release step, because both token handles were
        // already closed in ImpersonateValidUser.
        this.UndoImpersonation();
    }

    #endregion
}
}

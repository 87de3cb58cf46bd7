namespace MINEVEX.Common
{
using System;
using System.Linq;
using System.Management;

public static class WmiHelper
{
    /// <summary>
    /// Credentials are set only when both are given; the local computer takes none.
    /// </summary>
    public static ConnectionOptions GetConnectionOptionsForWmi(string login, string password)
    {
        var connectionOptions = new ConnectionOptions
        {
            Impersonation = ImpersonationLevel.Impersonate,
            EnablePrivileges = true,
            Authentication = AuthenticationLevel.PacketPrivacy
        };

        if (!String.IsNullOrEmpty(login) && !String.IsNullOrEmpty(password))
        {
            connectionOptions.Username = login;
            connectionOptions.Password = password;
        }

        return connectionOptions;
    }

    /// <summary>
    /// The property as trimmed text, arrays joined with ", ", or an empty string when it is missing.
    /// </summary>
    public static string GetProperty(ManagementBaseObject mo, string propertyName)
    {
        try
        {
            var value = mo[propertyName];
            var text = value is Array array ? String.Join(", ", array.Cast<object>()) : value?.ToString();
            return (text ?? String.Empty).Trim();
        }
        catch (ManagementException)
        {
            return String.Empty;
        }
    }
}
}

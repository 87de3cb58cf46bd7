/*
 * Describes the host OS for telemetry. The major and minor version are read from the registry, and
 * a friendly name is chosen from them; for 6.x versions WMI is also asked whether the system is a
 * server. GetSystemInfo combines this with the process bitness and keeps the latest result in
 * _systemInfo, replacing it on each call.
 */
using System;
using System.Linq;
using System.Management;
using Microsoft.Win32;

namespace MINEVEX.Core.CMC
{
    public class SystemInfoProvider : ISystemInfoProvider
    {
        private SystemInfo _systemInfo;

        /// <summary>
        /// Prefers the CurrentMajorVersionNumber and CurrentMinorVersionNumber values; only when
        /// both are missing or empty does it split CurrentVersion, so "6.3" gives "6" and "3". If
        /// just one of the two exists, the other is returned as null.
        /// </summary>
        private void GetOSVersion(out string majorVersion, out string minorVersion)
        {
            string registryKey = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";
            RegistryKey hklm = Registry.LocalMachine;
            using RegistryKey regKey = hklm.OpenSubKey(registryKey);
            if (regKey != null)
            {
                var tmpMajorVersion = regKey.GetValue("CurrentMajorVersionNumber")?.ToString();
                var tmpMinorVersion = regKey.GetValue("CurrentMinorVersionNumber")?.ToString();
                var isCurrentVersionValueNeeded = String.IsNullOrEmpty(tmpMajorVersion) && String.IsNullOrEmpty(tmpMinorVersion);

                if (!isCurrentVersionValueNeeded)
                {
                    majorVersion = tmpMajorVersion;
                    minorVersion = tmpMinorVersion;
                }
                else
                {
                    var currentVersion = regKey.GetValue("CurrentVersion").ToString();
                    var currentVersionSplitted = currentVersion.Split('.');
                    majorVersion = currentVersionSplitted[0];
                    minorVersion = currentVersionSplitted[1];
                }
            }
            else
            {
                // With no key both parts are empty, so GetSystemInfo reports version "." and
                // family "Unknown".
                majorVersion = minorVersion = String.Empty;
            }
        }


        /// <summary>
        /// Win32_OperatingSystem.ProductType is 1 for a workstation, 2 for a domain controller and
        /// 3 for a server, so anything other than 1 counts as a server; only the first returned
        /// instance is checked.
        /// </summary>
        private bool IsServerVersion()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            {

                using var found = searcher.Get();
                var results = found.OfType<ManagementObject>().Select(o => (uint)o.GetPropertyValue("ProductType")).ToList();
                var result = results.First();
                return result != 1;
            }
        }

        private string GetOsFriendlyName(string osMajorVersion, string osMinorVersion)
        {
            string osFriendlyName = "Unknown";

            // WMI is queried only for the 6.x cases. Major "10" is always "Windows 10" whatever
            // the edition, and any other version stays "Unknown".
            if (osMajorVersion == "6")
            {
                switch (osMinorVersion)
                {
                    case "0":
                        osFriendlyName = IsServerVersion() ? "Windows Server 2008" : "Windows Vista";
                        break;
                    case "1":
                        osFriendlyName = IsServerVersion() ? "Windows Server 2008 R2" : "Windows 7";
                        break;
                    case "2":
                        osFriendlyName = IsServerVersion() ? "Windows Server 2012" : "Windows 8";
                        break;
                    case "3":
                        osFriendlyName = IsServerVersion() ? "Windows Server 2012 R2" : "Windows 8.1";
                        break;
                }
            }
            else if (osMajorVersion == "10")
            {
                osFriendlyName = "Windows 10";
            }

            return osFriendlyName;
        }

        public SystemInfo GetSystemInfo()
        {
            string minor;
            string majorVersion;
            GetOSVersion(out majorVersion, out minor);

            string friendlyName = GetOsFriendlyName(majorVersion, minor);
            // For example, "10" and "0" give "10.0".
            string version = majorVersion + "." + minor;
            _systemInfo = new SystemInfo
            {
                FamilyName = friendlyName,
                Platform = Environment.Is64BitProcess ? "x64" : "x86",
                Version = version
            };
            return _systemInfo;
        }
    }

}

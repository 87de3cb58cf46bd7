namespace MINEVEX.Core.Descent.Apt
{
    /// <summary>
    /// The display name of a Windows version from the agent's version fields.
    /// </summary>
    public static class OsInfoHelper
    {
        public enum ProductType
        {
            Workstation = 1,
            DomainController = 2,
            Server = 3
        }

        public static string GetWindowsDisplayString(int majorVersion, int minorVersion, ProductType productType, bool isServerR2,
            int suiteMask, int servicePackMajor, int servicePackMinor, OsPlatform platform)
        {
            var workstation = productType == ProductType.Workstation;
            string name;
            switch (majorVersion * 10 + minorVersion)
            {
                case 100: name = workstation ? "Windows 10" : "Windows Server 2016"; break;
                case 63: name = workstation ? "Windows 8.1" : "Windows Server 2012 R2"; break;
                case 62: name = workstation ? "Windows 8" : "Windows Server 2012"; break;
                case 61: name = workstation ? "Windows 7" : "Windows Server 2008 R2"; break;
                case 60: name = workstation ? "Windows Vista" : "Windows Server 2008"; break;
                case 52: name = workstation ? "Windows XP Professional x64 Edition" : isServerR2 ? "Windows Server 2003 R2" : "Windows Server 2003"; break;
                case 51: name = "Windows XP"; break;
                default: name = $"Windows {majorVersion}.{minorVersion}"; break;
            }
            if (servicePackMajor > 0)
            {
                name += servicePackMinor > 0 ? $" Service Pack {servicePackMajor}.{servicePackMinor}" : $" Service Pack {servicePackMajor}";
            }
            return $"{name} ({(platform == OsPlatform.X64 ? "64" : "32")}-bit)";
        }
    }
}

using System;
using Microsoft.Win32;

namespace UFH.Application.Helpers
{
    public static class RegistryHelper
    {
        /// <summary>
        /// The program's key, HKLM\SOFTWARE\PELREVO\UFH. The view is picked to match the OS
        /// bitness so a 32-bit process reads the same key as a 64-bit one instead of the
        /// redirected copy.
        /// </summary>
        public static RegistryKey OpenProgramKey()
        {
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
                return key.CreateSubKey("SOFTWARE\\PELREVO\\UFH");
        }
    }
}

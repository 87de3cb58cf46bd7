using System;
using System.ComponentModel;

namespace MINEVEX.DeploymentCore
{
    /// <summary>
    /// uint so FamilyMask 0xFF000000 fits. Layout: family byte, edition byte, subkind byte, flavour
    /// byte. Example: WindowsServer2012R2 = 0x01000000 | 0x00800000 | 0x00010000 | 0x603 =
    /// 0x01810603.
    /// </summary>
    [Serializable]
    public enum SystemKind : uint
    {
        Unknown = 0,

        [Description("Windows")]
        Windows = 0x01000000,

        #region EDITIONS
        [Description("Windows XP")]
        WindowsXP = Windows | 0x00000501,

        [Description("Windows XP Media Center Edition")]
        WindowsXPMediaCenter = WindowsXP | IsWindowsMediaCenter,

        [Description("Windows XP Tablet PC Edition")]
        WindowsXPTabletPC = WindowsXP | IsWindowsTabletPC,

        [Description("Windows Server 2003")]
        WindowsServer2003 = Windows | 0x00000502 | IsWindowsServer,

        [Description("Windows Server 2003 R2")]
        WindowsServer2003R2 = WindowsServer2003 | IsWindowsServerR2,

        [Description("Windows Home Server 2003")]
        WindowsHomeServer2003 = WindowsServer2003 | IsWindowsHomeServer,

        [Description("Windows Small Business Server 2003")]
        WindowsSBS2003 = WindowsServer2003 | IsWindowsSBS,

        [Description("Windows Small Business Server 2003 R2")]
        WindowsSBS2003R2 = WindowsServer2003 | IsWindowsSBSR2,

        /// <summary>
        /// Vista and Server 2008 share the version bits 0x0600 and differ only in IsWindowsServer;
        /// the same holds for each later client and server pair.
        /// </summary>
        [Description("Windows Vista")]
        WindowsVista = Windows | 0x00000600,

        [Description("Windows Server 2008")]
        WindowsServer2008 = Windows | 0x00000600 | IsWindowsServer,

        [Description("Windows Small Business Server 2008")]
        WindowsSBS2008 = WindowsServer2008 | IsWindowsSBS,

        [Description("Windows 7")]
        Windows7 = Windows | 0x00000601,

        [Description("Windows Server 2008 R2")]
        WindowsServer2008R2 = Windows | 0x00000601 | IsWindowsServer,

        [Description("Windows Home Server 2011")]
        WindowsHomeServer2011 = WindowsServer2008R2 | IsWindowsHomeServer,

        [Description("Windows SBS 2011 Server")]
        WindowsSBS2011 = WindowsServer2008R2 | IsWindowsSBS,

        [Description("Windows 8")]
        Windows8 = Windows | 0x00000602,

        [Description("Windows Server 2012")]
        WindowsServer2012 = Windows | 0x00000602 | IsWindowsServer,

        [Description("Windows 8.1")]
        Windows81 = Windows | 0x00000603,

        [Description("Windows Server 2012 R2")]
        WindowsServer2012R2 = Windows | 0x00000603 | IsWindowsServer | IsWindowsServerR2,

        [Description("Windows 10")]
        Windows10 = Windows | 0x00000A00,

        [Description("Windows Server 2016")]
        WindowsServer2016 = Windows | 0x00000A00 | IsWindowsServer,
        #endregion

        [Description("Linux")]
        Linux = 0x02000000,

        /// <summary>
        /// The subkind byte groups a line and the flavour byte picks a member: LinuxUbuntu &amp;
        /// (FamilyMask | SubKindMask) = 0x02000100 = LinuxDebian.
        /// </summary>
        [Description("Debian")]
        LinuxDebian = Linux | 0x00000100,

        [Description("Ubuntu")]
        LinuxUbuntu = Linux | 0x00000101,

        [Description("Red Hat")]
        LinuxRedhat = Linux | 0x00000200,

        [Description("Fedora")]
        LinuxFedora = Linux | 0x00000201,

        [Description("Mac OS")]
        MacOS = 0x04000000,

        [Description("Mac OS X")]
        MacOSX = 0x04000000 | 0x00000100,

        [Description("Android")]
        Android = 0x08000000,

        #region SUBKINDS
        /// <summary>
        /// Bits under WindowsEditionMask1 are independent flags.
        /// </summary>
        WindowsEditionMask1 = 0x00E00000,
        IsIntelX64Edition = 0x00400000,
        IsWindowsEmbedded = 0x00200000,
        IsWindowsServer = 0x00800000,
        /// <summary>
        /// Values under WindowsEditionMask2 are numbers, not flags: IsWindowsMediaCenter (0x3)
        /// contains the bits of IsWindowsServerR2 (0x1) and IsWindowsHomeServer (0x2), so compare
        /// (value &amp; WindowsEditionMask2) for equality.
        /// </summary>
        WindowsEditionMask2 = 0x001F0000,
        IsWindowsServerR2 = 0x00010000,
        IsWindowsHomeServer = 0x00020000,
        IsWindowsMediaCenter = 0x00030000,
        IsWindowsTabletPC = 0x00040000,
        IsWindowsSBS = 0x00050000,
        IsWindowsSBSR2 = 0x00060000,
        #endregion

        #region MASKS
        FamilyMask = 0xFF000000,
        EditionMask = 0x00FF0000,
        SubKindMask = 0x0000FF00,
        FlavourMask = 0x000000FF,
        #endregion
    }
}

using System.Xml.Serialization;

namespace MINEVEX.Core.Descent.Apt
{
    /// <summary>
    /// Operating system info container:
    /// This info is usually provided by wmi win32_operatingsystem and default win32 service logic via service_pack property.
    /// </summary>
    [XmlType("OperatingSystem")]
    public class OperatingSystem
    {
        /// <summary>
        /// Osarchitecture in form _indent_-_platform_.
        /// </summary>
        [XmlAttribute("BitSystem")]
        public OsPlatform Platform { get; set; }

        #region POS (product OS version signature properties for the wmi query fast-mapping)

        /// <summary>
        /// Provides additional information about a system, such as whether the computer is a workstation, domain controller,
        /// or server.
        /// </summary>
        [XmlAttribute("ProductType")]
        public int ProductType { get; set; }

        /// <summary>
        /// Passed to the display-string helper together with the version numbers to tell server
        /// editions apart.
        /// </summary>
        [XmlAttribute("IsServerR2")]
        public bool IsServerR2 { get; set; }

        /// <summary>
        /// Passed through as-is to the display-string helper.
        /// </summary>
        [XmlAttribute("SuiteMask")]
        public int SuiteMask { get; set; }

        #endregion POS

        /// <summary>
        /// Minor version number of the latest Service Pack installed on the system.
        /// </summary>
        [XmlAttribute("ServicePackMinor")]
        public int ServicePackMinor { get; set; }

        /// <summary>
        /// Major version number of the latest Service Pack installed on the system.
        /// </summary>
        [XmlAttribute("ServicePackMajor")]
        public int ServicePackMajor { get; set; }

        /// <summary>
        /// Operating system build number.
        /// </summary>
        [XmlAttribute("BuildNumber")]
        public int BuildNumber { get; set; }

        /// <summary>
        /// Minor version number of the operating system.
        /// </summary>
        [XmlAttribute("MinorVer")]
        public int MinorVer { get; set; }

        /// <summary>
        /// Major version number of the operating system.
        /// </summary>
        [XmlAttribute("MajorVer")]
        public int MajorVer { get; set; }

        /// <summary>
        /// Builds a readable Windows name from the stored version fields. ProductType is cast to
        /// the helper's enum without a range check.
        /// </summary>
        public override string ToString()
        {
            return
                OsInfoHelper.GetWindowsDisplayString(
                    MajorVer,
                    MinorVer,
                    (OsInfoHelper.ProductType)ProductType,
                    IsServerR2,
                    SuiteMask,
                    ServicePackMajor,
                    ServicePackMinor,
                    Platform);
        }
    }
}

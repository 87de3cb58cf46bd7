/*
 * A plain holder for a mainboard's BIOS version, release date and manufacturer, all as strings.
 */
namespace MINEVEX.Core.Descent.Wmi
{
    public class MainboardInfo
    {
        public string SMBIOSBIOSVersion { get; set; }
        public string ReleaseDate { get; set; }
        public string Manufacturer { get; set; }
    }
}

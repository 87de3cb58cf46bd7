/*
 * Holds the settings for one scan and parses the TCP and UDP ports from text. The general
 * constructor sets the ports, the credentials, the rescan flag and the scan kind. The path-based
 * constructor chains to it with ScanKind.Custom and then adds the paths and the three
 * critical-area flags.
 */
using System.Security;

namespace MINEVEX.Core.Descent.Apt
{
    public class ScanOptions : IScanOptions
    {
        public bool IsRescan { get; }
        public string Password { get; }
        public string Login { get; }
        public int TcpPort { get; private set; }
        public int UdpPort { get; private set; }
        public string[] ScanPaths { get; private set; }
        public bool ScanProcesses { get; private set; }
        public bool ScanDrivers { get; private set; }
        public bool ScanAutoruns { get; private set; }
        public string CamLogin { get; set; }
        public SecureString CamPassword { get; set; }
        public string CamLicenseID { get; set; }
        public ScanKind ScanKind { get; private set; }
        public bool ScanInit { get; set; }

        public ScanOptions(string tcpPort, string udpPort, ScanKind scanKind, string login, string password, bool isRescan = false)
        {
            // Starts with an empty array so that scans built without paths never hold a null
            // ScanPaths.
            ScanPaths = new string[0];

            // int.Parse throws on null, non-numeric or out-of-range text, so a bad port string
            // fails construction.
            TcpPort = int.Parse(tcpPort);
            UdpPort = int.Parse(udpPort);
            Login = login;
            Password = password;
            IsRescan = isRescan;

            ScanKind = scanKind;
        }

        public ScanOptions(string tcpPort, string udpPort, string[] paths, bool scanCritical, string login, string password, bool isRescan = false) : this(tcpPort, udpPort, ScanKind.Custom, login, password, isRescan)
        {
            // Replaces the empty default with the given array as is.
            ScanPaths = paths;

            // One flag turns process, driver and autorun scanning on or off together.
            ScanProcesses = scanCritical;
            ScanDrivers = scanCritical;
            ScanAutoruns = scanCritical;
        }
    }
}

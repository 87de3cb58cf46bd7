/*
 * Holds the settings for one Apt scan: kind, paths, which areas to scan, ports and credentials.
 * ScanInit is the only writable member.
 */
namespace MINEVEX.Core.Descent.Apt
{
    public interface IScanOptions
    {
        bool IsRescan { get; }

        string Login { get; }

        string Password { get; }

        bool ScanAutoruns { get; }

        bool ScanDrivers { get; }

        bool ScanInit { get; set; }

        ScanKind ScanKind { get; }

        string[] ScanPaths { get; }

        bool ScanProcesses { get; }

        int TcpPort { get; }

        int UdpPort { get; }
    }
}

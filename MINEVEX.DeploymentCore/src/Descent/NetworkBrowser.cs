using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MINEVEX.DeploymentCore.Descent
{
    [Flags]
    public enum ServerType : uint
    {
        Workstation = 0x00000001,
        Server = 0x00000002,
        DomainEnum = 0x80000000,
        All = 0xFFFFFFFF
    }

    public class NetworkComputersResult
    {
        public NetServerEnumResults Result { get; set; }
        public IEnumerable<string> Computers { get; set; }
    }

    public interface INetworkBrowser
    {
        /// <summary>
        /// The computers of the given type that the network browser lists in the domain or
        /// workgroup (null for the computer's own).
        /// </summary>
        NetworkComputersResult GetNetworkComputers(ServerType serverType, string domain);
    }

    /// <summary>
    /// Lists the computers of a workgroup or domain through NetServerEnum (Windows).
    /// </summary>
    public class NetworkBrowser : INetworkBrowser
    {
        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetServerEnum(string serverName, int level, out IntPtr buffer, int maxLength,
            out int entriesRead, out int totalEntries, uint serverType, string domain, IntPtr resumeHandle);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SERVER_INFO_100
        {
            public int PlatformId;
            public string Name;
        }

        public NetworkComputersResult GetNetworkComputers(ServerType serverType, string domain)
        {
            var computers = new List<string>();
            int code;
            IntPtr buffer = IntPtr.Zero;
            try
            {
                code = NetServerEnum(null, 100, out buffer, -1, out var read, out _, (uint)serverType, domain, IntPtr.Zero);
                if (code == (int)NetServerEnumResults.NERR_Success)
                {
                    var size = Marshal.SizeOf<SERVER_INFO_100>();
                    for (var i = 0; i < read; i++)
                    {
                        computers.Add(Marshal.PtrToStructure<SERVER_INFO_100>(buffer + i * size).Name);
                    }
                }
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                code = (int)NetServerEnumResults.UNKNOWN_ERROR;
            }
            finally
            {
                if (buffer != IntPtr.Zero) NetApiBufferFree(buffer);
            }

            var result = Enum.IsDefined(typeof(NetServerEnumResults), code) ? (NetServerEnumResults)code : NetServerEnumResults.UNKNOWN_ERROR;
            return new NetworkComputersResult { Result = result, Computers = computers };
        }
    }
}

/*
 * File info for Valkyrie analysis: the FlsCloud verdict, the previous Valkyrie verdict (writable),
 * size and collected paths. AddFullPath records a path per computer. The GetNetworkPath overloads
 * build paths with an optional host name.
 */
using System.Collections.Generic;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;

namespace MINEVEX.Core.Valkyrie
{
    public interface IValkyrieFileInfo : IFileInfo
    {
        IEnumerable<string> FilePaths { get; }

        CloudVerdict FlsCloud { get; }

        ValkyrieVerdict PreviousValkyrieVerdict { get; set; }

        long Size { get; }

        void AddFullPath(IComputer computer, string path);

        bool Equals(object obj);

        string GetFullPath();

        int GetHashCode();

        string GetMachineName();

        string GetNetworkPath(string path, string host = null);

        string GetNetworkPath(string hostName = null);
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using MINEVEX.Common;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using WebException=System.Net.WebException;

namespace MINEVEX.Core.Valkyrie
{
    /// <summary>
    /// The result of finding a potentially malicious file
    /// </summary>
    public class ValkyrieFileInfo : IValkyrieFileInfo
    {
        /// <summary>
        /// All instances of the found file
        /// </summary>
        private readonly List<IFileInstanceInformation> _instanceList = new List<IFileInstanceInformation>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ValkyrieFileInfo"/> class.
        /// </summary>
        /// <param name="sha1">The file SHA1.</param>
        /// <param name="computer">The computer file is on</param>
        /// <param name="path">The file path</param>
        /// <param name="size">The file length in bytes</param>
        /// <param name="cloud">The file verdict against cloud</param>
        /// <param name="previousVerdict">The previous Valkyrie verdict.</param>
        public ValkyrieFileInfo(string sha1, IComputer computer, string path, long size, CloudVerdict cloud, ValkyrieVerdict previousVerdict)
        {
            Sha1 = sha1;
            PreviousValkyrieVerdict = previousVerdict;
            // The read-only view wraps the live list, so paths added later through AddFullPath
            // appear in Instances.
            Instances = new ReadOnlyCollection<IFileInstanceInformation>(_instanceList);
            Path = path;
            Size = size;
            FlsCloud = cloud;
            Computer = computer;
        }

        /// <summary>
        /// Gets the computer file is found on.
        /// </summary>
        /// <value>
        /// The computer.
        /// </value>
        public IComputer Computer { get; private set; }

        /// <summary>
        /// Gets or sets the path to the file instance
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets all file instances
        /// </summary>
        public ReadOnlyCollection<IFileInstanceInformation> Instances { get; private set; }

        /// <summary>
        /// Gets the SHA1 of a file 
        /// </summary>
        public string Sha1 { get; private set; }

        /// <summary>
        /// Gets or sets the cloud verdict of the file
        /// </summary>
        public CloudVerdict FlsCloud { get; set; }

        /// <summary>
        /// Get or set previous valkyrie verdict.
        /// </summary>
        public ValkyrieVerdict PreviousValkyrieVerdict { get; set; }

        /// <summary>
        /// Returns all stored file paths
        /// </summary>
        public IEnumerable<string> FilePaths
        {
            get
            {
                foreach (IFileInstanceInformation fileInstanceInformation in Instances)
                {
                    if (fileInstanceInformation.Path.StartsWith(@"\\"))
                        yield return fileInstanceInformation.Path;
                    else
                        yield return @"\\" + fileInstanceInformation.Computer.IPAddress + "\\" + fileInstanceInformation.Path;
                }
            }
        }

        /// <summary>
        /// Returns the full path of the file
        /// </summary>
        /// <returns>Returns the full path of the file</returns>
        public string GetFullPath()
        {
            // Uses the IP address, not a resolved host name, and keeps any drive colon as it is.
            if (Path.StartsWith(@"\\")) return Path; // already network path
            return @"\\" + Computer.IPAddress + @"\" + Path;
        }

        /// <summary>
        /// Add the full file path
        /// </summary>
        /// <param name="computer">The computer file is on</param>
        /// <param name="path">The path to save</param>
        public void AddFullPath(IComputer computer, string path)
        {
            _instanceList.Add(new FileInstanceInformation(computer, path));
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Gets the network path of the Path property.
        /// </summary>
        /// <param name="path">The path to scan.</param>
        /// <param name="hostName">Specific host name.</param>
        /// <returns>A correct network path to the file.</returns>
        public string GetNetworkPath(string path, string hostName = null)
        {
            if (hostName == null)
            {
                // A host lookup runs on every call without a host name; pass one in to avoid
                // repeated DNS queries.
                hostName = GetMachineName();
            }

            if (path.StartsWith(@"\\"))
            {
                if (Computer.IsLocalComputer)
                {
                    //for local scan replace network path on local path
                    //\\DESKTOP-MAIN\d$\Valkyrie_TestData\FileActualWP.exe => d:\Valkyrie_TestData\FileActualWP.exe 
                    string networkPath = path.TrimStart(new[] { '\\' });
                    // Drops the leading slashes and the host segment, then turns the drive share's
                    // '$' back into ':', e.g. "\\HOST\d$\x.exe" becomes "d:\x.exe"; a '$' in a
                    // folder name stays.
                    return Regex.Replace(networkPath.Substring(networkPath.IndexOf('\\') + 1), @"^([A-Za-z])\$", "$1:");
                }
                // For a remote computer a UNC path keeps its host and only ':' is changed to '$'.
                return path.Replace(@":", @"$");
            }
            
            if (Computer.IsLocalComputer)
                return path;

            // replace ':' with '$', add '\\' before the network path
            return @"\\" + hostName + @"\" + path.Replace(@":", @"$");
        }

        /// <summary>
        /// Gets the network path of the Path property.
        /// </summary>
        /// <param name="hostName">A specific host name.</param>
        /// <returns>A correct network path to the file.</returns>
        public string GetNetworkPath(string hostName = null)
        {
            // Same rules as the overload above, applied to the Path property.
            if (hostName == null)
            {
                hostName = GetMachineName();
            }

            if (Path.StartsWith(@"\\"))
            {
                if (Computer.IsLocalComputer)
                {
                    //for local scan replace network path on local path
                    //\\DESKTOP-MAIN\d$\Valkyrie_TestData\FileActualWP.exe => d:\Valkyrie_TestData\FileActualWP.exe 
                    string networkPath = Path.TrimStart('\\');
                    return Regex.Replace(networkPath.Substring(networkPath.IndexOf('\\') + 1), @"^([A-Za-z])\$", "$1:");
                }
                return Path.Replace(@":", @"$");
            }

            if (Computer.IsLocalComputer)
                return Path;

            // replace ':' with '$', add '\\' before the network path
            return @"\\" + hostName + @"\" + Path.Replace(@":", @"$");
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>
        /// A hash code for the file SHA1.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash ignores case but Equals compares SHA1 with case, so two objects whose
            // hashes differ only in case have equal hash codes without being equal.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Sha1);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            ValkyrieFileInfo otherFile = obj as ValkyrieFileInfo;
            return otherFile != null && otherFile.Sha1 == Sha1;
        }

        /// <summary>
        /// Gets the name of the machine.
        /// </summary>
        /// <returns>The name of the machine result file is on</returns>
        public string GetMachineName()
        {
            string machineName = string.Empty;
            try
            {
                // A reverse lookup of the computer's IP; on any failure the IP itself is returned
                // as the machine name, so the result is never the empty starting value unless the
                // lookup returns it.
                IPHostEntry hostEntry = Dns.GetHostEntry(Computer.IPAddress);
                machineName = hostEntry.HostName;
            }
            catch (Exception ex)
            {
                LogHelper.Trace(TraceEventType.Warning, TraceCategory.Deployment, string.Format("{0} occurred", ex.GetType()) + " during getting host name for " + Computer.IPAddress);
                LogHelper.Trace(TraceEventType.Warning, TraceCategory.Deployment, ex.ToString());
                machineName = Computer.IPAddress;
            }

            return machineName;
        }

        /// <summary>
        /// Stores information about the file instance
        /// </summary>
        public class FileInstanceInformation : IFileInstanceInformation
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="FileInstanceInformation"/> class.
            /// </summary>
            /// <param name="computer">The computer.</param>
            /// <param name="path">The path.</param>
            public FileInstanceInformation(IComputer computer, string path)
            {
                Path = path;
                Computer = computer;
            }

            /// <summary>
            /// Gets the computer.
            /// </summary>
            /// <value>
            /// The computer.
            /// </value>
            public IComputer Computer { get; private set; }

            /// <summary>
            /// Gets the path.
            /// </summary>
            /// <value>
            /// The path.
            /// </value>
            public string Path { get; private set; }
        }
    }
}

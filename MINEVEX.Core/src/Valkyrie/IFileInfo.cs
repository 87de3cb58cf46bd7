using System.Collections.ObjectModel;
using MINEVEX.DeploymentCore;

namespace MINEVEX.Core.Valkyrie
{
    /// <summary>
    /// A file identified by its SHA1, with every place it was found.
    /// </summary>
    public interface IFileInfo
    {
        /// <summary>Gets a computer where file info is collected or null if it is a single file.</summary>
        IComputer Computer { get; }
        /// <summary>Gets a file path.</summary>
        string Path { get; }
        /// <summary>Gets instances of file. Empty if not determined.</summary>
        ReadOnlyCollection<IFileInstanceInformation> Instances { get; }
        /// <summary>
        /// Gets the file SHA1 hash value (lower case without '-' symbols).
        /// </summary>
        string Sha1 { get; }
    }
}

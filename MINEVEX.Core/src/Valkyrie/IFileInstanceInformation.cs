using MINEVEX.DeploymentCore;

namespace MINEVEX.Core.Valkyrie
{
    /// <summary>
    /// One location of a file on a computer.
    /// </summary>
    public interface IFileInstanceInformation
    {
        /// <summary>Gets a computer where file was found.</summary>
        IComputer Computer { get; }
        /// <summary>Gets a file path.</summary>
        string Path { get; }
    }
}

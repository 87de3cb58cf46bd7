/*
 * Describes one scanned file module: id, path, size, attributes, version details, signer and cloud
 * date, with two sets of timestamps (Internal and plain) and flags for bad or unknown-or-failed
 * status. Signer is the only writable member.
 */
using System;
using System.IO;

namespace MINEVEX.Core.Descent.Apt
{
    public interface IModule : IFlsResult
    {
        string Id { get; }

        string Path { get; }

        DateTime CloudDate { get; }

        long Size { get; }

        string Attributes { get; }

        DateTime CreatedInternal { get; }

        DateTime ModifiedInternal { get; }

        DateTime AccessedInternal { get; }

        DateTime Created { get; }

        DateTime Modified { get; }

        DateTime Accessed { get; }

        string Signer { get; set; }

        string Description { get; }

        string Version { get; }

        string Copyright { get; }

        string Product { get; }

        /// <summary>
        /// Same attributes as the Attributes string, typed as the System.IO enum.
        /// </summary>
        FileAttributes FileAttributes { get; }

        string FileSizeFormatted { get; }

        string FileAge { get; }

        bool IsBad { get; }

        bool IsUnknownOrFailed { get; }
    }
}

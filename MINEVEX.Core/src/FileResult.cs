/*
 * Pairs a module with its analysis result and the computers it was found on, and treats two
 * results as equal when their modules share a SHA-1 hash. Hash-based collections therefore hold
 * one entry per file hash.
 */
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;
using System;
using System.Collections.Generic;

namespace MINEVEX.Core
{
    public class FileResult : IEquatable<FileResult>
    {
        private IValkyrieAnalysisResult _valkyrieAnalysisResult;

        public FileResult(IModule badFile, IValkyrieAnalysisResult valkyrieAnalysisResult)
        {
            Computers = new List<ComputerInformation>();
            Module = badFile;
            ValkyrieAnalysisResult = valkyrieAnalysisResult;
        }

        public String Sha1 => Module.Sha1;

        public IModule Module { get; }

        public IValkyrieAnalysisResult ValkyrieAnalysisResult
        {
            get { return _valkyrieAnalysisResult; }
            // Stamps VerdictModified only when a different reference is assigned. The
            // constructor's assignment stamps it unless the result passed in is null.
            private set
            {
                if (_valkyrieAnalysisResult == value)
                    return;
                _valkyrieAnalysisResult = value;
                VerdictModified = DateTime.UtcNow;
            }
        }

        public DateTime VerdictModified { get; private set; }

        public List<ComputerInformation> Computers { get; set; }

        public bool Equals(FileResult other)
        {
            return Module.Sha1 == other.Module.Sha1;
        }

        public override int GetHashCode()
        {
            // Hashes the SHA-1 ignoring case, so values that compare equal with == always get the
            // same hash.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Module.Sha1);
        }

        public override bool Equals(object obj)
        {
            var other = obj as FileResult;
            // Returns false for null or for any object that is not a FileResult.
            return other != null && Equals(other);
        }
    }
}

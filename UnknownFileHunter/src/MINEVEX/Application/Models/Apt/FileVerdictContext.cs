/*
 * Holds a verdict about one file, identified by its SHA-1 hash, from one of two sources: a cloud
 * verdict or a Valkyrie analysis result, each with the time it was modified. Each constructor
 * fills only its own pair, which leaves the other source's members null.
 */
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;
using System;

namespace MINEVEX.Application.Models.Apt
{
    public class FileVerdictContext : IFileVerdictContext
    {
        public string Sha1 { get; }

        public CloudVerdict? FlsVerdict { get; }
        public DateTime? FlsVerdictModifiedDate { get; }
        public IValkyrieAnalysisResult ValkyrieAnalysisResult { get; }
        public DateTime? ValkyrieModifiedDate { get; set; }

        public FileVerdictContext(string sha1, CloudVerdict flsVerdict, DateTime modifiedDate)
        {
            this.Sha1 = sha1;
            this.FlsVerdictModifiedDate = modifiedDate;
            this.FlsVerdict = flsVerdict;
        }

        public FileVerdictContext(string sha1, IValkyrieAnalysisResult valkyrieAnalysisResult, DateTime modifiedDate)
        {
            this.Sha1 = sha1;
            this.ValkyrieModifiedDate = modifiedDate;
            this.ValkyrieAnalysisResult = valkyrieAnalysisResult;
        }
    }
}

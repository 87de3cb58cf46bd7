using System.Collections.Generic;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core.Reports
{
    /// <summary>
    /// A bad file of a report with the computers it was found on.
    /// </summary>
    public class DetailedBadFile
    {
        public DetailedBadFile(IModule module, ScannedTarget target)
        {
            Module = module;
            Name = System.IO.Path.GetFileName(module.Path);
            Sha1 = module.Sha1;
            Signer = module.Signer;
            Product = module.Product;
            Version = module.Version;
            FinalVerdict = module.Cloud.ToString();
            Targets = new List<ScannedTarget> { target };
            InstancesTotalCount = 1;
        }

        public IModule Module { get; }
        public string Name { get; set; }
        public string Sha1 { get; set; }
        public string Signer { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string FinalVerdict { get; set; }
        public bool WhiteListed { get; set; }
        public int InstancesTotalCount { get; set; }
        public List<ScannedTarget> Targets { get; }
        public int TargetsCount => Targets.Count;
        public string Path => Module.Path;
    }

    public class DetailedBadFileWithValkyrie : DetailedBadFile
    {
        public DetailedBadFileWithValkyrie(IModule module, ScannedTarget target, IValkyrieAnalysisResult valkyrie, FinalVerdict finalVerdict, string verdictString)
            : base(module, target)
        {
            Valkyrie = valkyrie;
            Verdict = finalVerdict;
            FinalVerdict = verdictString;
            WhiteListed = valkyrie?.IsWhiteListed ?? false;
            FileType = finalVerdict == Core.FinalVerdict.Malware ? BadFileType.Infected
                : finalVerdict == Core.FinalVerdict.InProgress ? BadFileType.Pending
                : finalVerdict == Core.FinalVerdict.NotAnalyzed ? BadFileType.NotAnalyzed
                : BadFileType.Unknown;
        }

        public IValkyrieAnalysisResult Valkyrie { get; }
        public FinalVerdict Verdict { get; }
        public BadFileType FileType { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Internal;

namespace MINEVEX.Core.Valkyrie
{
    /// <summary>
    /// The files to send to the cloud service: those the lookup does not know, once per hash,
    /// with every place they were found, from the computers whose scan was not canceled.
    /// </summary>
    public class DistinctFileHelper : IDistinctFileHelper
    {
        public List<IValkyrieFileInfo> GetDistinctFileInfo(IAptScanResult[] results)
        {
            return GetDistinctFileInfoDict(results).Values.ToList();
        }

        public Dictionary<string, IValkyrieFileInfo> GetDistinctFileInfoDict(IAptScanResult[] results)
        {
            var files = new Dictionary<string, IValkyrieFileInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (var result in results.Where(r => !r.IsCanceled))
            {
                foreach (var file in result.Files.Where(ShouldSendToValkyrie))
                {
                    if (!files.TryGetValue(file.Sha1, out var info))
                    {
                        info = new ValkyrieFileInfo(file.Sha1, result.Computer, file.Path, file.Size, file.Cloud, ValkyrieVerdict.NotAnalyzed);
                        files.Add(file.Sha1, info);
                    }
                    info.AddFullPath(result.Computer, file.Path);
                }
            }
            return files;
        }

        public bool ShouldSendToValkyrie(IFlsResult module)
        {
            return module.IsUnknown();
        }
    }
}

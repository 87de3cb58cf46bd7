/*
 * Declares helpers that collapse APT results into distinct file infos, as a list or keyed by
 * string, and decide per FLS result whether to send it to Valkyrie.
 */
using System.Collections.Generic;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core
{
    public interface IDistinctFileHelper
    {
        List<IValkyrieFileInfo> GetDistinctFileInfo(IAptScanResult[] results);
        Dictionary<string, IValkyrieFileInfo> GetDistinctFileInfoDict(IAptScanResult[] results);
        bool ShouldSendToValkyrie(IFlsResult module);
    }
}

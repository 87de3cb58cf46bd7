/*
 * Declares how a cloud and a Valkyrie verdict combine into a FinalVerdict, and how that becomes
 * text, optionally with an operation status.
 */
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core
{
    public interface IFinalVerdictCalculator
    {
        FinalVerdict GetFinalVerdict(CloudVerdict cloud, ValkyrieVerdict valkyrie);
        string GetVerdictString(FinalVerdict finalVerdict, string operationStatus = null);
    }
}

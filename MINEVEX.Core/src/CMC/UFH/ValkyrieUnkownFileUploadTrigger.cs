/*
 * Lists the two upload triggers: after a scan, or from the analyze button.
 */
namespace MINEVEX.Core.CMC.UFH
{
    public enum ValkyrieUnkownFileUploadTrigger
    {
        AfterScan,

        AnalyzeButton
    }

}

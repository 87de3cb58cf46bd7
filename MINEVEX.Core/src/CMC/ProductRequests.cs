/*
 * Defines the values that CMC requests carry for scan type, trigger and status, report kind and
 * action, and discovery status. A second namespace adds email actions and a discoverer type.
 */
namespace MINEVEX.Core.CMC
{
    public enum ScanType
    {
        Quick,
        Full,
        Custom,
    }

    public enum ScanTriggerType
    {
        ScanNow,

        CustomScan,
    }

    public enum ScanStatus
    {
        Success,

        Interrupted,

        Failed,
    }

    public enum ReportKind
    {
        Executive,

        PerDevice,

        PerProgram,
    }

    public enum ReportAction
    {
        Saved,

        Printed,
    }

    public enum DiscoveryStatus
    {
        Success,

        Skipped,

        Failed,
    }
}

namespace MINEVEX.Core.CMC.Request
{
    public enum EmailAction
    {
        Save,

        Edit,
    }

    /// <summary>
    /// Its members have the same names, in the same order, as the directory discoverer types that
    /// Mapper.ToDal handles.
    /// </summary>
    public enum ETargetsDiscovererTypeRequest
    {

        NetworkAddresses,

        Workgroup,

        ActiveDirectory,

        LocalComputer,

        AutoDiscovery
    }
}

/*
 * Report layouts; the last three are the Valkyrie variants of the first three, in the same order.
 */
namespace MINEVEX.Core.Reports
{
    public enum ReportType : int
    {
        Executive,
        DetailedPerDevice,
        DetailedPerProgram,
        ExecutiveWithValkyrie,
        DetailedPerDeviceWithValkyrie,
        DetailedPerProgramWithValkyrie
    }
}

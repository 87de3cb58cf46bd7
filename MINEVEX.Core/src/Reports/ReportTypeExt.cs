/*
 * Maps each report type to the scan stage its data belongs to: the three plain types map to
 * FlsScan and the three Valkyrie types map to ValkyrieScan.
 */
using System;

namespace MINEVEX.Core.Reports
{
    public static class ReportTypeExt
    {
        public static ReportScanStage ScanStage(this ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.Executive:
                case ReportType.DetailedPerProgram:
                case ReportType.DetailedPerDevice:
                    return ReportScanStage.FlsScan;

                case ReportType.ExecutiveWithValkyrie:
                case ReportType.DetailedPerDeviceWithValkyrie:
                case ReportType.DetailedPerProgramWithValkyrie:
                    return ReportScanStage.ValkyrieScan;

                // Any other value throws InvalidOperationException instead of returning a stage.
                default:
                    throw new InvalidOperationException("reportType");
            }
        }
    }
}

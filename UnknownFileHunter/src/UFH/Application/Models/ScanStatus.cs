using MINEVEX.Core.Reports;

namespace UFH.Application.Models
{
    public enum ScanStatusEnum
    {
        InProgress,
        Canceled,
        Completed,
        Failed,
        Offline
    }

    /// <summary>
    /// A computer's scan status as the result lists show and filter it; two are equal when their
    /// statuses are.
    /// </summary>
    public class ScanStatus
    {
        public ScanStatus(ScanStatusEnum status)
        {
            Status = status;
        }

        public ScanStatusEnum Status { get; }

        public override bool Equals(object obj)
        {
            return (obj as ScanStatus)?.Status == Status;
        }

        public override int GetHashCode()
        {
            return (int)Status;
        }

        public override string ToString()
        {
            return Status.ToString();
        }
    }

    /// <summary>
    /// The reports the report menu offers, with the values of the core's report types.
    /// </summary>
    public enum ReportKind
    {
        ExecutiveWithValkyrie = ReportType.ExecutiveWithValkyrie,
        DetailedPerDeviceWithValkyrie = ReportType.DetailedPerDeviceWithValkyrie,
        DetailedPerProgramWithValkyrie = ReportType.DetailedPerProgramWithValkyrie
    }
}

/*
 * A plain data holder for one target's WMI scan outcome: mainboard details, target id, host and
 * address data, result type with error text, and a progress percentage.
 */
using System;
using MINEVEX.Core.Descent;

namespace MINEVEX.Core.Descent.Wmi
{
    public class WmiScanResult
    {
        public MainboardInfo MainboardInfo { get; set; }

        public Guid TargetUid { get; set; }
        public string HostName { get; set; }
        public string IpAddress { get; set; }
        public string OrganizationUnit { get; set; }
        public ScanResultType ResultType { get; set; }
        public string ResultErrorText { get; set; }
        public double ProgressPercenage { get; set; }
    }
}

/*
 * Declares a combined view of APT scan results. It has a method that takes an
 * IAptScanOperationContext to merge, checks for an operation in progress with or without an id,
 * per-outcome target counts, start and optional completion times, the device source, and file
 * statistics and distinct-file counts computed on demand.
 */
using System;
using System.Collections.Generic;
using MINEVEX.Core.Descent;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore.Directory;

namespace MINEVEX.Core.Apt
{
    public interface IAggregatedAptScanResult
    {
        void MergeOperationContext(IAptScanOperationContext aptScanContext);
        bool IsOperationInProgress(Guid operationUid);
        bool IsOperationInProgress();
        Guid OperationUid { get; }
        int SucceededTargetsCount { get; }
        int FailedTargetsCount { get; }
        int NotPerformedTargetsCount { get; }
        int CanceledTargetsCount { get; }
        int TotalTargetsCount { get; }
        DateTime StartedTime { get; }
        IDevicesSourceDescription DeviceSourceDescription { get; }
        IEnumerable<IAptScanResult> ScanResults { get; }
        DateTime? CompletedTime { get; }
        IFilesStatistics CalculateFilesStatistics();
        int GetDistinctFilesCount();
    }
}

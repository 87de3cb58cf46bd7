/*
 * Declares the state of one APT scan operation as seen by AptScanner. It carries per-outcome
 * target counts, the start time, the scan kind, the per-computer results and a progress event. The
 * internal extension lets code in this assembly set the scan kind and all four counters in one
 * call.
 */
using System;
using System.Collections.Generic;
using MINEVEX.Common;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent
{
    public interface IAptScanOperationContext : IDescentQueryResult, IChangeTrackingListener, IDescentResult
    {
        int SucceededTargetsCount { get; }
        int FailedTargetsCount { get; }
        int NotPerformedTargetsCount { get; }
        int CanceledTargetsCount { get; }

        DateTime Started { get; }
        ScanKind ScanMethod { get;}
        IEnumerable<IAptScanResult> ScanResults { get; }
        event EventHandler<AptOperationProgressChangedEventArgs> OperationProgressChanged;
    }

    internal interface IAptScanOperationContextInternal : IAptScanOperationContext
    {
        void SetScanKind(ScanKind scanKind);
        /// <summary>
        /// Takes the four counts in the same order as the properties above: succeeded, failed, not
        /// performed, canceled.
        /// </summary>
        void SetCounters(int succeededTargetsCount, int failedTargetsCount, int notPerformedTargetsCount, int canceledTargetsCount);
    }
}

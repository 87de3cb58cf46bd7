using System;
using System.Security;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent
{
    /// <summary>
    /// A scan has started, or failed to (Error); the account it runs for comes back with it.
    /// </summary>
    public class ScanStartedEventArgs : EventArgs
    {
        public Guid OperationUid { get; set; }
        public bool RescanAttempt { get; set; }
        public object State { get; set; }
        public Exception Error { get; set; }
        public string CamLogin { get; set; }
        public SecureString CamPassword { get; set; }
        public string CamLicenceID { get; set; }
    }

    public class ScanCompletedEventArgs : EventArgs
    {
        public Guid OperationUid { get; set; }
        public int CanceledCount { get; set; }
        public int FailedCount { get; set; }
        public int NotPerformedCount { get; set; }
        public int SucceededCount { get; set; }
        public int TotalCount { get; set; }
        public IAptScanOperationContext OperationContext { get; set; }
    }

    public class AptScanInProgressEventArgs : EventArgs
    {
        public Guid OperationUid { get; set; }
        public double Percentage { get; set; }
        public IDescentProgressItem[] ProgressItems { get; set; }
    }

    public class ComputerScanCompletedEventArgs : EventArgs
    {
        public ComputerScanCompletedEventArgs(Guid operationUid, IAptScanResult completedResult)
        {
            OperationUid = operationUid;
            CompletedResult = completedResult;
        }

        public Guid OperationUid { get; }
        public IAptScanResult CompletedResult { get; }
    }
}

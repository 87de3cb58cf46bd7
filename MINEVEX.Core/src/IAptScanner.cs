/*
 * Declares the disposable scanner that AptScanner implements: a single BeginScan call taking CAM
 * credentials and caller state, the operation context, and the started, progress, per-computer and
 * completed events.
 */
using System;
using System.Security;
using MINEVEX.Core.Descent;

namespace MINEVEX.Core
{
    public interface IAptScanner : IDisposable
    {
        IAptScanOperationContext ScanOperationContext { get; }
        void BeginScan(string camLogin, SecureString camPass, string camLicenseID, object state = null);
        event EventHandler<ScanStartedEventArgs> ScanStarted;
        event EventHandler<ScanCompletedEventArgs> ScanCompleted;
        event EventHandler<AptScanInProgressEventArgs> ScanInProgress;
        event EventHandler<ComputerScanCompletedEventArgs> ComputerScanCompleted;
    }
}

/*
 * Declares a progress item for an Apt descent that exposes the current scan stage and per-category
 * file counters. FailedAtNodeCount is the only counter settable through the interface.
 */
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent.Apt
{
    public interface IAptDescentProgressItem : IDescentProgressItem, IBusinessObject
    {
        AptScanStage ScanStage{ get; }

        #region Counters

        int TotalFilesCount{ get; }

        int UnknownFilesCount{ get; }

        int FailedAtNodeCount{ get; set; }

        /// <summary>Number of malwares found in scan.</summary>
        int MalwaresCount{ get; }

        int SafeFilesCount{ get; }

        int ErrorFilesCount { get; }

        #endregion Counters
    }
}

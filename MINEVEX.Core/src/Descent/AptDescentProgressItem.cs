/*
 * Carries one computer's progress in an Apt scan: ids, host name, status text, stage, percentage
 * and file counts by outcome. Both constructors chain to the twelve-argument constructor and fill
 * zeros for what the caller does not supply. The short form gives only stage and percentage, with
 * every count 0. The longer form passes the total, unknown, error and failed-at-node counts, but
 * sets the malware and safe counts to 0.
 */
using System;
using System.Xml.Serialization;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.Core.Descent
{
    public partial class AptDescentProgressItem : DescentProgressItem, IAptDescentProgressItem
    {
        public AptDescentProgressItem(Guid computerUid, string hostName, Guid operationUid, FormattedText statusMessage,
            AptScanStage scanStage, double percentage)
            : this(computerUid, hostName, operationUid, statusMessage, scanStage, 0, 0, 0, 0, percentage, 0, 0)
        {
        }

        /// <summary>
        /// Percentage comes after unknownFilesCount in this signature, but in the chained call it
        /// follows the two zeroed counts.
        /// </summary>
        public AptDescentProgressItem(Guid computerUid, string hostName, Guid operationUid, FormattedText statusMessage,
            AptScanStage scanStage, int totalFilesCount, int unknownFilesCount, double percentage, int errorFilesCount, int failedAtNodeCount)
            : this
            (computerUid, hostName, operationUid, statusMessage, scanStage,
                totalFilesCount, unknownFilesCount, 0, 0, percentage, errorFilesCount, failedAtNodeCount)
        {
        }
        
        public int FailedAtNodeCount { get; set; }

        public AptScanStage ScanStage { get; private set; }

        #region Data

        public int TotalFilesCount { get; private set; }
        public int UnknownFilesCount { get; private set; }
        public int MalwaresCount { get; private set; }
        public int SafeFilesCount { get; private set; }
        public int ErrorFilesCount { get; private set; }
        
        #endregion
    }
}

using System;
using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.Core.Descent
{
    public partial class AptDescentProgressItem
    {
        public AptDescentProgressItem(Guid computerUid, string hostName, Guid operationUid, FormattedText statusMessage,
            AptScanStage scanStage, int totalFilesCount, int unknownFilesCount, int malwaresCount, int safeFilesCount,
            double percentage, int errorFilesCount, int failedAtNodeCount)
            : base(computerUid, hostName, operationUid, statusMessage, percentage)
        {
            ScanStage = scanStage;
            TotalFilesCount = totalFilesCount;
            UnknownFilesCount = unknownFilesCount;
            MalwaresCount = malwaresCount;
            SafeFilesCount = safeFilesCount;
            ErrorFilesCount = errorFilesCount;
            FailedAtNodeCount = failedAtNodeCount;
        }
    }
}

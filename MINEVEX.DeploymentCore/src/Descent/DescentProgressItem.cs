using System;
using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.DeploymentCore.Descent
{
    [Serializable]
    public class DescentProgressItem : IDescentProgressItem
    {
        public DescentProgressItem(Guid computerUid, string hostName, Guid operationUid, FormattedText statusMessage, double progressPercentage)
        {
            ComputerUid = computerUid;
            HostName = hostName;
            OperationUid = operationUid;
            StatusMessage = statusMessage;
            ProgressPercentage = progressPercentage;
        }

        public Guid ComputerUid { get; }
        public Guid OperationUid { get; }
        public string HostName { get; }
        public FormattedText StatusMessage { get; }
        public double ProgressPercentage { get; }
    }
}

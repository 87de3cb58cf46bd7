using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent.Helpers;
using MINEVEX.DeploymentCore.Messages;
using MINEVEX.DeploymentCore.Properties;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// The callback of one target's descent: the end status becomes the target's report to the
    /// operation, with the scanner's texts for a failure.
    /// </summary>
    public sealed class RemoteInstallerJob : IDescentCallback
    {
        private readonly IDescentQueryResult _queryResult;
        private readonly IChangeTrackingSubSystem _changeTrackingSubSystem;
        private readonly IScanner _scanner;
        private readonly IComputer _computer;

        public RemoteInstallerJob(IDescentQueryResult queryResult, IChangeTrackingSubSystem changeTrackingSubSystem, IScanner scanner, IComputer computer)
        {
            _queryResult = queryResult;
            _changeTrackingSubSystem = changeTrackingSubSystem;
            _scanner = scanner;
            _computer = computer;
        }

        public void OnDescentCallback(DescentStatus status, int win32Error, string errorMessage)
        {
            var ok = status == DescentStatus.Success;
            var canceled = status == DescentStatus.OperationCanceled || status == DescentStatus.status_operation_canceled;
            var shortMessage = FormattedText.Empty;
            var message = ok ? FormattedText.Empty : _scanner.GetDescentStatusInformation(ServerSideMessagesResources.DescentInstallAgentFailedFormat, status, win32Error, errorMessage, out shortMessage);
            _queryResult.OnDescendOperationEvent(ok, _computer.Uid, message, shortMessage, ok ? string.Empty : status.ToString(), win32Error, errorMessage, canceled);
        }
    }
}

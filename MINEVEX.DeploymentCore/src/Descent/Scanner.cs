using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent.Commands.Transport;
using MINEVEX.DeploymentCore.Descent.Exceptions.Transport;
using MINEVEX.DeploymentCore.Descent.Helpers;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Messages;
using MINEVEX.DeploymentCore.Properties;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// Base for network scans: owns the cancellation source and a task factory whose scheduler caps
    /// how many scan tasks run at once.
    /// </summary>
    public abstract class Scanner : IScanner
    {
        public const string TimeoutAbortString = "OH SHI--";

        private CancellationTokenSource _cancellationTokenSource;

        protected Scanner(IEnumerable<IComputer> targets,
                          string login, string password,
                          IDevicesSourceDescription devicesSourceDescription)
        {
            DevicesSourceDescription = devicesSourceDescription;
            _cancellationTokenSource = new CancellationTokenSource();
            CancellationToken = _cancellationTokenSource.Token;

            // Every task started through this factory gets the shared token and runs on a
            // scheduler limited to Settings.Default.DescentMaximumConcurrencyLevel at a time, so a
            // large target list cannot start one scan per machine all together.
            TaskFactory = new TaskFactory(CancellationToken, TaskCreationOptions.LongRunning,
                                          TaskContinuationOptions.None,
                                          new LimitedConcurrencyLevelTaskScheduler(Settings.Default.DescentMaximumConcurrencyLevel));

            // The sequence is enumerated at most once here, and the second ToArray gives the
            // scanner its own array even when the caller passed an array.
            var targetsArray = targets as IComputer[] ?? targets.ToArray();
            Targets = targetsArray.ToArray();

            Login = login;
            Password = password;
        }

        /// <summary>
        /// The private setter is never used by the shown code, so the source stays the one whose
        /// token was captured in the constructor and the factory.
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource { get { return _cancellationTokenSource; } private set { _cancellationTokenSource = value; } }
        protected readonly TaskFactory TaskFactory;
        protected readonly string Login;
        protected readonly string Password;
        protected readonly IComputer[] Targets;
        protected readonly CancellationToken CancellationToken;
        protected readonly IDevicesSourceDescription DevicesSourceDescription;
        /// <summary>
        /// Cоздает аргумент события, содержащий UID операции сканирования
        /// </summary>
        /// <param name="result">Результат сканирования сети</param>
        /// <returns>Аргумент события</returns>
        public virtual DescentEventArgs GetDescentCompletedEventArgs(IDescentQueryResult result)
        {
            return new DescentEventArgs { OperationUid = result.OperationUid };
        }
        /// <summary>
        /// Вычисляет результат сканирования цели
        /// </summary>
        /// <returns>Результат сканирования сети</returns>
        public abstract IDescentQueryResult ValidateAndGetResult();

        /// <summary>
        /// The code argument is ignored here. Calling this after Dispose throws, because the source
        /// has been set to null by then.
        /// </summary>
        public virtual void AbortAllThread(int code = 0)
        {
            CancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Setting the field to null makes a second Dispose a no-op, but the token and factory
        /// captured earlier still refer to the disposed source.
        /// </summary>
        public virtual void Dispose()
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Any exception while formatting is swallowed, and the caller then gets empty text for
        /// both the full and the short message instead of an error.
        /// </summary>
        public virtual FormattedText GetDescentStatusInformation(ResourceText errorFormat, DescentStatus status, int win32Error, string errorString, out FormattedText shortMessage)
        {
            try
            {
                var errorMessage = new FormattedText(ServerSideMessagesResources.ErrorCodeMessageFormat, win32Error);
                var descriptionMessage = GetDescentStatusDescription(status, out shortMessage);
                // Argument order must match the placeholders in errorFormat: description, status
                // name, formatted Win32 code, then the raw error string.
                return new FormattedText(errorFormat, descriptionMessage, status.ToString(), errorMessage, errorString);
            }
            catch (Exception)
            {
            }
            shortMessage = FormattedText.Empty;
            return FormattedText.Empty;
        }

        /// <summary>
        /// The short message is only the description; the returned text adds the suggestion when
        /// the status has one.
        /// </summary>
        public virtual FormattedText GetDescentStatusDescription(DescentStatus status, out FormattedText shortMessage)
        {
            ResourceText suggestion;
            ResourceText description;
            GetDescriptionAndSuggestionByStatus(status, out description, out suggestion);

            shortMessage = new FormattedText(description);
            // A status with no suggestion uses a separate format, so no empty suggestion slot is
            // shown.
            return suggestion.Equals(ResourceText.Empty)
                ? new FormattedText(ServerSideMessagesResources.DescentFormatDescriptionWithoutSuggestion, description)
                : new FormattedText(ServerSideMessagesResources.DescentStatusDescriptionWithSuggestionFormat, description, suggestion);
        }

        /// <summary>
        /// Maps each status to a resource description and an optional suggestion. Suggestion starts
        /// empty, so cases that set only a description get no suggestion.
        /// </summary>
        protected virtual void GetDescriptionAndSuggestionByStatus(DescentStatus status, out ResourceText description, out ResourceText suggestion)
        {
            suggestion = ResourceText.Empty;
            switch (status)
            {
                case DescentStatus.status_error:
                    {
                        description = ServerSideMessagesResources.UnknownErrorMessage;
                    } break;
                case DescentStatus.status_cannot_resolve_remote_hostname:
                    {
                        description = ServerSideMessagesResources.CannotResolveHostMessage;
                        suggestion = ServerSideMessagesResources.CannotResolveHostSuggestionMessage;
                    } break;
                case DescentStatus.status_login_problem:
                    {
                        description = ServerSideMessagesResources.LoginProblemMessage;
                        suggestion = ServerSideMessagesResources.LoginProblemSuggestionMessage;
                    } break;
				case DescentStatus.status_login_invalid_username_or_bad_password:
					{
						description = ServerSideMessagesResources.InvalidUserNameOrPasswordMessage;
						suggestion = ServerSideMessagesResources.LoginProblemSuggestionMessage;
					} break;
				case DescentStatus.status_login_invalid_username:
					{
						description = ServerSideMessagesResources.InvalidUserNameMessage;
					} break;
				case DescentStatus.status_login_trusted_relationship_failure:
					{
						description = ServerSideMessagesResources.TrustedRelationshipFailureMessage;
					}
					break;
				case DescentStatus.status_agent_is_already_installed:
                    {
                        description = ServerSideMessagesResources.AgentIsAlreadyInstalledMessage;
                    } break;
                case DescentStatus.status_agent_is_not_installed:
                    {
                        description = ServerSideMessagesResources.AgentIsNotInstalledMessage;
                    } break;
                case DescentStatus.status_installer_unknown_product:
                    {
                        description = ServerSideMessagesResources.UnknownProductMessage;
                    } break;
                case DescentStatus.status_installer_fatal_error:
                    {
                        description = ServerSideMessagesResources.FatalInstallationErrorMessage;

                    } break;
                case DescentStatus.status_installer_install_already_running:
                    {
                        description = ServerSideMessagesResources.AnotherInstallationInProgressMessage;
                        suggestion = ServerSideMessagesResources.AnotherInstallationInProgressSuggestionMessage;
                    } break;
                case DescentStatus.status_installer_product_already_installed:
                    {
                        description = ServerSideMessagesResources.ProductAlreadyInstalledMessage;
                    } break;
                case DescentStatus.status_remote_cannot_copy_file:
                    {
                        description = ServerSideMessagesResources.CannotCopyFileMessage;
                        suggestion = ServerSideMessagesResources.CannotCopyFileSuggestionMessage;
                    } break;
                case DescentStatus.status_remote_cannot_setup_descent_service:
                    {
                        description = ServerSideMessagesResources.CannotSetupDescentServiceMessage;
                        suggestion = ServerSideMessagesResources.CannotSetupDescentServiceSuggestionMessage;
                    } break;
                case DescentStatus.status_remote_cannot_cleanup_descent_service:
                    {
                        description = ServerSideMessagesResources.CannotRemoveRemoteServiceMessage;
                    } break;
                case DescentStatus.status_remote_cannot_run_descent_service:
                    {
                        description = ServerSideMessagesResources.CannotStartRemoteServiceMessage;
                    } break;
                case DescentStatus.status_remote_invalid_response:
                    {
                        description = ServerSideMessagesResources.InvalidResponseMessage;
                    } break;
                case DescentStatus.status_bad_admin_netpath:
                    {
                        description = ServerSideMessagesResources.TargetComputerNotRespondingMessage;
                        suggestion = ServerSideMessagesResources.TargetComputerNotRespondingSuggestionMessage;
                    } break;
                case DescentStatus.status_agent_timeout:
                    {
                        description = ServerSideMessagesResources.AgentDescentTimeoutMessage;
                        suggestion = ServerSideMessagesResources.AgentDescentTimeoutSuggestionMessage;
                    } break;
                case DescentStatus.status_installing_timeout:
                    {
                        description = ServerSideMessagesResources.InstallationTimeoutMessage;
                        suggestion = ServerSideMessagesResources.InstallationTimeoutMessage;
                    } break;
                case DescentStatus.OperationCanceled:
                case DescentStatus.status_operation_canceled:
                    {
                        // This text is built inline rather than taken from the resource file.
                        description = new ResourceText("null", "Scan operation was canceled.");
                    } break;

                case DescentStatus.status_rpc_server_is_too_busy:
                    description = ServerSideMessagesResources.RPCServerIsTooBusyToCompleteThisOperation;
                    break;

                case DescentStatus.status_insufficient_system_recources:
                case DescentStatus.WindowsServiceError:
                    description = ServerSideMessagesResources.InsufficientSystemResourcesExistToCompleteRequestedService;
                    break;

                // The statuses of the agent's own steps.
                case DescentStatus.ActionFailed:
                    description = ServerSideMessagesResources.ScanTerminatedUnexpectedlyMessage;
                    break;
                case DescentStatus.ScanLaunchFailed:
                    description = ServerSideMessagesResources.CannotStartRemoteServiceMessage;
                    break;
                case DescentStatus.InternalSystemError:
                    description = ServerSideMessagesResources.InvalidResponseMessage;
                    break;
                case DescentStatus.DescentGeneralError:
                    description = ServerSideMessagesResources.UnknownErrorMessage;
                    break;

                // Any status not listed here, including ones added later, falls back to the
                // unsupported-error message.
                default:
                    {
                        description = ServerSideMessagesResources.UnsupportedErrorMessage;
                    } break;
            }
        }

        /// <summary>
        /// Начинает операцию сканирования 
        /// </summary>
        /// <param name="result">Результат операции</param>
        /// <param name="changeTrackingSubSystem">Подсистема отслеживания изменений выполнения операции</param>
        public abstract void StartScan(IChangeTrackingSubSystem changeTrackingSubSystem,IDescentQueryResult result);

        public abstract void StopScan(Guid targetUid);
    }
}

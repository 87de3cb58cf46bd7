namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// How the work on one target ended, or why it failed.
    /// </summary>
    public enum DescentStatus
    {
        Success,
        ActionFailed,
        ScanLaunchFailed,
        WindowsServiceError,
        InternalSystemError,
        DescentGeneralError,
        OperationCanceled,
        status_error,
        status_cannot_resolve_remote_hostname,
        status_login_problem,
        status_login_invalid_username_or_bad_password,
        status_login_invalid_username,
        status_login_trusted_relationship_failure,
        status_agent_is_already_installed,
        status_agent_is_not_installed,
        status_installer_unknown_product,
        status_installer_fatal_error,
        status_installer_install_already_running,
        status_installer_product_already_installed,
        status_remote_cannot_copy_file,
        status_remote_cannot_setup_descent_service,
        status_remote_cannot_cleanup_descent_service,
        status_remote_cannot_run_descent_service,
        status_remote_invalid_response,
        status_bad_admin_netpath,
        status_agent_timeout,
        status_installing_timeout,
        status_operation_canceled,
        status_rpc_server_is_too_busy,
        status_insufficient_system_recources
    }
}

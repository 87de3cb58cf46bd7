/*
 * Declares the CMC client calls, one per reported application event: launch and close,
 * auto-discovery finished, scan started, updated and finished, report generated and printed or
 * saved, and email actions. Each call takes its own request type.
 */
namespace MINEVEX.Core.CMC
{
    public interface ICmcClient
    {
        void ApplicationLaunched(Request.IApplicationLaunchedRequest request);
        void AutoDiscoveryFinished(Request.IAutoDiscoveryFinishedRequest request);
        void ScanStarted(Request.IScanStartedRequest request);
        void ScanFinished(Request.IScanFinishedRequest request);
        void ScanUpdated(Request.IScanUpdatedRequest request);
        void ReportGenerated(Request.IReportGeneratedRequest request);
        void ReportPrintedOrSaved(Request.IReportPrintedOrSavedRequest request);
        void ApplicationClosed(Request.IApplicationClosedRequest request);
        void EmailAction(Request.IEmailActionRequest request);
    }
}

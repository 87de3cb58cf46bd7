/*
 * Declares a CMC client variant that has the same launch, discovery, scan, report and close calls
 * as ICmcClient, but no email call. It adds two Valkyrie unknown-file upload calls, one taking the
 * upload trigger and one an update without it.
 */
using MINEVEX.Core.CMC.Request;

namespace MINEVEX.Core.CMC.UFH
{
    public interface ICmcClientUfh
    {
        void ValkyrieUnkownFileUpload(IValkyrieUnkownFileUploadWithTrigger request);
        void ValkyrieUnkownFileUploadUpdated(IValkyrieUnkownFileUpload request);
        void ApplicationLaunched(Request.IApplicationLaunchedRequest request);
        void AutoDiscoveryFinished(Request.IAutoDiscoveryFinishedRequest request);
        void ScanStarted(Request.IScanStartedRequest request);
        void ScanUpdated(Request.IScanUpdatedRequest request);
        void ScanFinished(Request.IScanFinishedRequest request);
        void ReportGenerated(Request.IReportGeneratedRequest request);
        void ReportPrintedOrSaved(Request.IReportPrintedOrSavedRequest request);
        void ApplicationClosed(Request.IApplicationClosedRequest request);
    }
}

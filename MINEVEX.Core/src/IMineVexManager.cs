/*
 * Declares the top-level disposable entry point. It creates APT scanners for computers, stops
 * scans by id, starts Valkyrie analysis with CAM and proxy credentials, returns verdicts changed
 * since a given time, builds reports and sends email. It also exposes the aggregated results and
 * events for FLS and Valkyrie progress and completion, and has an asynchronous OnAppClosing step.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using MINEVEX.Core.Apt;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.Core.Reports;
using MINEVEX.Core.Valkyrie;
using MINEVEX.Valkyrie;


namespace MINEVEX.Core
{
    public interface IMineVexManager : IDisposable
    {
        event EventHandler<ValkyrieAnalyzeProgressChangedEventArgs<FileResult>> ValkyrieAnalyzeProgressChanged;
        event EventHandler<AnalyzeCompletedEventArgs> ValkyrieAnalyzeCompleted;
        event EventHandler<FLS.FlsRequestEventArgs<IAptVerdictContext>> FlsAnalyzeProgressChanged;
        event EventHandler ValkyrieAnalyzeStarted;
        IAggregatedAptScanResult AggregatedScanResults { get; }
        IAptScanner GetAptScanner(IComputer[] targets, IDevicesSourceDescription devicesSourceDescription, IScanOptions options);
        int GetDistinctFilesCount();
        /// <summary>
        /// Takes a nullable cut-off time. Each returned context carries its own ModifiedDateTime.
        /// </summary>
        IAptVerdictContext[] GetModifiedFileVerdicts(DateTime? modifiedDate);
        /// <summary>
        /// Returns the tracking info directly and the analysis results, keyed by string, through
        /// the out parameter.
        /// </summary>
        IValkyrieTrackableInfo GetModifiedValkyrieVerdicts(DateTime? modifiedDate, Dictionary<string, IModule> modules, out Dictionary<string, IValkyrieAnalysisResult> valkyrieAnalysisResults);
        void StopScan(Guid[] targets);
        Task OnAppClosing();
        void UpdateFlsPorts(int udpPort, int tcpPort);
        void StartValkyrieAnalysis(string login, string password, string camLicenseId, string camUserName, string camPassword, NetworkCredential proxyCredential, string productName);
        string GetValkyrieDetailsLink();
        string GetValkyrieDetailsLink(string apiKey, string scanId);
        void InitEmail(string[] addresses);
        Task<IOperationResult> SubmitEmailAsync(string[] addresses);
        Task<ReportFile> BuildReportAsync(ReportType reportType, bool saveFile);
    }
}

/*
 * Client for one Valkyrie analysis run. Files are queued with AddFilesToAnalyze, and StartAnalyze
 * begins the run with registration, login, proxy credentials and machine count. Start, progress
 * and completion arrive as the three events. The run can be cancelled or ended through
 * SendEndScan, awaited as a Task, or SendEndScanAsync, which returns void. The client is
 * IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Valkyrie.WebApiProvider.Contracts;

using MINEVEX.Valkyrie;

namespace MINEVEX.Core.Valkyrie
{
    public interface IValkyrieClient : IDisposable
    {
        event EventHandler<ValkyrieAnalyzeProgressChangedEventArgs<IValkyrieAnalysisResult>> AnalyzeProgressChanged;
        event EventHandler<AnalyzeCompletedEventArgs> AnalyzeCompleted;
        event EventHandler<ValkyrieAnalyzeStartedEventArgs> AnalyzeStarted;

        /// <summary>
        /// shouldStartImmediately chooses whether the queued files begin analysis at once.
        /// </summary>
        void AddFilesToAnalyze(List<IValkyrieFileInfo> filesToAnalyze, bool shouldStartImmediately);

        void AnalyzeAsyncCancel(bool cancelledByUser = true);

        void StartAnalyze(ICamRegistration camRegistration, string login, string password, int machineCount, NetworkCredential proxyCredential, string productName);

        /// <summary>
        /// This overload takes no api key or scan id, unlike the one below.
        /// </summary>
        string GetValkyrieDetailsLink();

        string GetValkyrieDetailsLink(string apiKey, string scanId);

        void SendEndScanAsync();

        Task SendEndScan();

        void SetBaseUri(Uri uri);

        void AllowSubmit(Dictionary<string, IValkyrieFileInfo> updatedData);

        Task<ValkyrieResponse> SubmitEmailAsync(string[] addresses);

        void InitEmail(string[] addresses);
    }
}

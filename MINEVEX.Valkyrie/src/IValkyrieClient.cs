/*
 * Declares the contract for a disposable client that takes files, starts an analysis with account,
 * machine-count and proxy settings, and reports start, progress and completion through events.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Valkyrie.WebApiProvider.Contracts;
using MINEVEX.Common;


namespace MINEVEX.Valkyrie
{
    /// <summary>
    /// Generic handler shape for completion events, although the interface's events are declared
    /// with EventHandler&lt;T&gt; instead.
    /// </summary>
    public delegate void AnalyzeCompletedEventHandler<T>(object sender, AnalyzeCompletedEventArgs<T> e);

    public interface IValkyrieClient : IDisposable
    {
        event EventHandler<ValkyrieAnalyzeProgressChangedEventArgs<ValkyrieAnalysisResult>> AnalyzeProgressChanged;
        event EventHandler<AnalyzeCompletedEventArgs<ValkyrieAnalysisResult>> AnalyzeCompleted;
        event EventHandler AnalyzeStarted;
        void AddFilesToAnalyze(List<ValkyrieFileInfo> filesToAnalyze);
        void AnalyzeAsyncCancel();
        void StartAnalyze(CamRegistration camRegistration, List<ValkyrieFileInfo> filesToAnalyze, string login, string password, int machineCount, NetworkCredential proxyCredential);
        string GetValkyrieDetailsLink();
    }
}

/*
 * Runs a remote file-reputation scan. StartAnalyze registers, opens a scan, and only then
 * publishes the API key and scan id; until they are set, every status check is skipped. A
 * recurring check drains queued files, looks up each hash, uploads the files the service asks for,
 * and then polls their analyses in the same cycle. Files move between a lookup set (queued), an
 * in-progress map (uploaded and awaiting a verdict) and a pending-results map, which a one-second
 * progress timer drains into AnalyzeProgressChanged. A single cancellation token source is
 * recreated at the end of each start phase, and after a cancel, queued work is turned into
 * cancelled results.
 */
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent.Helpers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Valkyrie.WebApiProvider;
using Valkyrie.WebApiProvider.Contracts;
using Valkyrie.WebApiProvider.Enums;
using ApiValkyrieVerdict = Valkyrie.WebApiProvider.Enums.ValkyrieVerdict;

using MINEVEX.Valkyrie;

namespace MINEVEX.Core.Valkyrie
{
    public sealed class ValkyrieClient : IValkyrieClient, IDisposable
    {
        #region const

        /// <summary>
        /// 3 minutes is 180000 ms, the normal gap between status checks; it is restored at the
        /// start of every check run.
        /// </summary>
        private readonly int _changeTrackingIntervalInMs = (int)TimeSpan.FromMinutes(3).TotalMilliseconds;
        /// <summary>
        /// The Seconds component of a 2-second TimeSpan is 2, so this is the delay and wait limit,
        /// in seconds, applied after a scan starts.
        /// </summary>
        private readonly int _delayAfterStartScanInSeconds = TimeSpan.FromSeconds(2).Seconds;
        public const int MaxFileLengthMb = 150;

        /// <summary>
        /// 150 * 1024 * 1024 = 157286400 bytes; files larger than this are not uploaded.
        /// </summary>
        private const int MaxFileLength = MaxFileLengthMb * 1024 * 1024;
        #endregion

        #region events

        /// <summary>
        /// Raised from the progress timer with the results gathered since the last tick; each batch
        /// is removed from the pending map before the handlers run.
        /// </summary>
        public event EventHandler<ValkyrieAnalyzeProgressChangedEventArgs<IValkyrieAnalysisResult>> AnalyzeProgressChanged;
        /// <summary>
        /// Raised once the start phase ends, successfully or not, carrying the unwrapped start
        /// error if there was one.
        /// </summary>
        public event EventHandler<AnalyzeCompletedEventArgs> AnalyzeCompleted;
        public event EventHandler<ValkyrieAnalyzeStartedEventArgs> AnalyzeStarted;

        #endregion
        #region fields

        /// <summary>
        /// Addresses to submit automatically when a scan starts; set by InitEmail and replaced
        /// after a successful SubmitEmailAsync.
        /// </summary>
        private string[] _emails = null;

        /// <summary>
        /// Results waiting to be reported, keyed by SHA1 without regard to case, so each hash holds
        /// at most one result until the progress timer drains it.
        /// </summary>
        private readonly ConcurrentDictionary<string, IValkyrieAnalysisResult> _pendingItemsResolved =
            new ConcurrentDictionary<string, IValkyrieAnalysisResult>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Uploaded files whose analysis result is still awaited, keyed by SHA1; always read and
        /// written under _automaticAnalyseSync.
        /// </summary>
        private readonly Dictionary<string, ValkyrieAnalyseOperationContext> _automaticAnalyseInProgressByHash =
            new Dictionary<string, ValkyrieAnalyseOperationContext>(StringComparer.OrdinalIgnoreCase);

        private readonly object _automaticAnalyseSync = new object();
        /// <summary>
        /// Serializes the StartScan request with the null check in the status callback.
        /// </summary>
        private readonly object _aptScanIdLock = new object();
        /// <summary>
        /// Files queued for the next lookup cycle; guarded by _lookupSync and emptied in one step
        /// by SubmitToAutomaticAnalysis. Duplicates collapse according to the file info's own
        /// equality.
        /// </summary>
        private readonly HashSet<IValkyrieFileInfo> _lookupContexts = new HashSet<IValkyrieFileInfo>();
        private readonly object _lookupSync = new object();

        private string _apiKey;
        private string _aptScanId;
        /// <summary>
        /// Set once EndScan has been sent for the current scan id, so the end-of-scan request goes
        /// out only once per scan; StartAnalyze clears it.
        /// </summary>
        private bool _aptScanEnded;
        private readonly string _endpointId;

        private readonly IScheduler _progressNotifyTimer;
        private readonly IScheduler _checkStatusesTimer;
        private readonly IDescentFactory _impersonationHelperFactory;

        private int _fileScanned;
        private int _filesCount;
        private int _machineCount;

        private string _login;
        private string _password;

        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Cached token of _cancellationTokenSource, read by the status callback once it has seen
        /// that the source is not null.
        /// </summary>
        private CancellationToken _cancellationToken;

        /// <summary>
        /// When false, files the service wants uploaded are reported as skipped with
        /// SubmissionNotAllowed instead of being uploaded; AllowSubmit sets it and StartAnalyze
        /// clears it.
        /// </summary>
        private bool _submitAllowed;
        /// <summary>
        /// Starts true and is false only while StartAnalyze's setup task runs; status checks and
        /// progress reports are suppressed during that time.
        /// </summary>
        private bool _isMainScanFinished = true;
        /// <summary>
        /// Re-entrancy flag for CheckStatusesTimerCallback, read and written only while the check
        /// scheduler object is locked.
        /// </summary>
        private bool _isCheckingInProgress = false;

        private readonly IValkyrieWebApiProvider _provider;
        private readonly IScheduler _delayTimer;

        /// <summary>
        /// Map from SHA1 to the file info whose FilePaths are reported after an upload; it takes
        /// precedence over the uploaded file's own paths.
        /// </summary>
        private Dictionary<string, IValkyrieFileInfo> _filesToSubmit;

        #endregion

        /// <summary>
        /// Wires the three schedulers: progress every second, status checks every 180000 ms, and
        /// the post-start delay of 2 seconds. The machine key becomes the endpoint id sent with
        /// every lookup and upload.
        /// </summary>
        public ValkyrieClient(IMachineKeyProvider machineKeyProvider, IValkyrieWebApiProvider provider, IScheduler progressNotifyTimer, IScheduler checkStatusTimer,
            IScheduler delayTimer, IDescentFactory impersonationHelperFactory)
        {
            _provider = provider;
            _impersonationHelperFactory = impersonationHelperFactory;
            _endpointId = machineKeyProvider.GlobalMachineKey;

            _progressNotifyTimer = progressNotifyTimer;
            _checkStatusesTimer = checkStatusTimer;
            _delayTimer = delayTimer;
            _progressNotifyTimer.SetInterval(TimeSpan.FromSeconds(1));
            _checkStatusesTimer.SetInterval(TimeSpan.FromMilliseconds(_changeTrackingIntervalInMs));
            _progressNotifyTimer.TimeoutCallback += ProgressNotifyTimerCallback;
            _checkStatusesTimer.TimeoutCallback += CheckStatusesTimerCallback;

            _delayTimer.SetInterval(TimeSpan.FromSeconds(_delayAfterStartScanInSeconds));
        }

        /// <summary>
        /// Installs the path map used after uploads, enables uploading, and starts a check on a
        /// worker thread right away instead of waiting up to three minutes for the scheduler.
        /// </summary>
        public void AllowSubmit(Dictionary<string, IValkyrieFileInfo> updatedData)
        {
            _filesToSubmit = updatedData;
            _submitAllowed = true;
            Task.Factory.StartNew(() => CheckStatusesTimerCallback(this, null));
        }

        /// <summary>
        /// Queues files for lookup; an empty list is ignored, and a null list makes Any throw. When
        /// shouldStartImmediately is set, a check is started on a worker thread; otherwise the
        /// files wait for the next scheduled check.
        /// </summary>
        public void AddFilesToAnalyze(List<IValkyrieFileInfo> filesToAnalyze, bool shouldStartImmediately)
        {
            if (!filesToAnalyze.Any())
                return;
            lock (_lookupSync)
            {
                foreach (var f in filesToAnalyze)
                    _lookupContexts.Add(f);
            }
            if (shouldStartImmediately)
            {
                Task.Factory.StartNew(() => CheckStatusesTimerCallback(this, null));
            }
        }

        /// <summary>
        /// Registers with the license id when one is present and with user name and password
        /// otherwise, sending the executing assembly's version. It throws before any request if the
        /// registration is missing or empty.
        /// </summary>
        private RegisterWithResponse Register(ICamRegistration camRegistration, string productName, NetworkCredential networkCredential = null)
        {
            if (camRegistration == null || camRegistration.IsEmpty)
                throw new InvalidOperationException("CAM license or CAM credentials are required");

            // Given proxy credentials replace the proxy set before (the usage events set one too).
            if (networkCredential != null)
                ProxySettings.Proxy = GetProxy(networkCredential);

            RegisterWithResponse response;
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();

            if (!string.IsNullOrWhiteSpace(camRegistration.LicenseId))
            {
                //Cam Registration with license
                response = _provider.RegisterWithCamLicense(new RegisterWithCamLicenseRequest
                {
                    LicenseId = camRegistration.LicenseId,
                    ProductName = productName,
                    ProductVersion = assemblyName.Version.ToString()
                });
            }
            else
            {
                response = _provider.RegisterWithCamCredentials(new RegisterWithCamCredentials
                {
                    UserName = camRegistration.UserName,
                    Password = camRegistration.Password,
                    ProductName = productName,
                    ProductVersion = assemblyName.Version.ToString()
                });
            }
            return response;
        }


        /// <summary>
        /// Uses the system proxy and attaches the given credentials to it; with null credentials
        /// the system proxy is returned unchanged.
        /// </summary>
        private IWebProxy GetProxy(NetworkCredential networkCredential)
        {
            var proxy = WebRequest.GetSystemWebProxy();
            if (networkCredential != null)
            {
                proxy.Credentials = networkCredential;
            }

            return proxy;
        }

        /// <summary>
        /// Publishes pending results only after the start phase has finished, then restarts its own
        /// scheduler so the reporting repeats.
        /// </summary>
        private void ProgressNotifyTimerCallback(object state, EventArgs elapsedEventArgs)
        {
            if (_isMainScanFinished)
            {
                OnAnalyzeProgressChanged(_pendingItemsResolved);
            }
            _progressNotifyTimer.Start(false);
        }

        /// <summary>
        /// Runs one check cycle and reschedules the next. A second call that arrives while a cycle
        /// runs returns at once; if this instance made the call, it shortens the interval to 50 ms.
        /// Because the running cycle keeps that interval when it restarts the scheduler, the
        /// requested check follows about 50 ms later instead of after three minutes.
        /// </summary>
        private void CheckStatusesTimerCallback(object sender, EventArgs elapsedEventArgs)
        {
            // The scheduler object itself is the lock, so the flag test, the stop and the interval
            // changes happen as one step against concurrent timer ticks and manual triggers.
            lock (_checkStatusesTimer)
            {
                if (_checkStatusesTimer.IsEnabled)
                    _checkStatusesTimer.Stop();
                if (_isCheckingInProgress)
                {
                    if (sender == this)
                    _checkStatusesTimer.SetInterval(TimeSpan.FromMilliseconds(50));
                    return;
                }
                _isCheckingInProgress = true;
                _checkStatusesTimer.SetInterval(TimeSpan.FromMilliseconds(_changeTrackingIntervalInMs));
            }

            bool needSkip = false;

            // A check is pointless during the start phase or before a scan id exists. The second
            // test of _aptScanId runs under _aptScanIdLock so it waits for an in-flight StartScan
            // request.
            if (!_isMainScanFinished) 
                needSkip = true;
            else if (_aptScanId == null)
            {
                lock (_aptScanIdLock)
                {
                    if (_aptScanId == null)
                        needSkip = true;
                }
            }

            CancellationToken? cancellationToken = null;

            // No token source exists until the first start phase completes, so no check runs
            // before then.
            if (_cancellationTokenSource == null)
                needSkip = true;
            else
                cancellationToken = _cancellationToken;

            if (!needSkip)
            {
                CheckNewStatusesOnValkyrie(cancellationToken.Value);
            }

            bool queueHasItems = false;
            // After a cancel, the cycle looks at whether either queue still holds items. If so,
            // the next run is scheduled 50 ms later so the leftovers are quickly turned into
            // cancelled results.
            if (cancellationToken?.IsCancellationRequested == true)
            {
                lock (_lookupSync)
                {
                    if (_lookupContexts.Any())
                        queueHasItems = true;
                }
                lock (_automaticAnalyseSync)
                {
                    if (_automaticAnalyseInProgressByHash.Any())
                        queueHasItems = true;
                }
                if (!queueHasItems)
                {
                    Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : Valkyrie queue is Empty");
                }
            }

            lock (_checkStatusesTimer)
            {
                if (queueHasItems)
                    _checkStatusesTimer.SetInterval(TimeSpan.FromMilliseconds(50));
                _isCheckingInProgress = false;
                _checkStatusesTimer.Start(false);
            }
        }

        /// <summary>
        /// Lookups and uploads run first, so files uploaded in this cycle are already in the
        /// in-progress map when their analyses are polled right after.
        /// </summary>
        private void CheckNewStatusesOnValkyrie(CancellationToken cancellationToken)
        {
            SubmitToAutomaticAnalysis(cancellationToken);
            CheckInAnalysisFiles(cancellationToken);
        }

        /// <summary>
        /// Takes a snapshot of the in-progress map and clears it. Each entry either reaches a final
        /// state or is added back by MergeAutomaticAnalysisResult. A failed request leaves result
        /// null, which puts the entry back for the next cycle.
        /// </summary>
        private void CheckInAnalysisFiles(CancellationToken cancellationToken)
        {
            List<ValkyrieAnalyseOperationContext> localList;
            lock (_automaticAnalyseSync)
            {
                localList = _automaticAnalyseInProgressByHash.Values.ToList();
                _automaticAnalyseInProgressByHash.Clear();
            }

            foreach (var f in localList)
            {
                CheckAnalysisResultResponse result = null;
                if (!cancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        result = _provider.CheckAnalysisResult(new CheckAnalysisResultRequest(f.AnalysisId, _apiKey));
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : CheckAnalysisResult failed = {f.HashSha1} Reason : {ex.Message}" + $" {ex.InnerException?.Message ?? string.Empty}");
                    }
                }

                MergeAutomaticAnalysisResult(result, f, cancellationToken);
            }

        }

        /// <summary>
        /// Files that were not uploaded and came back FirstSeen, Undetected or Pending are queued
        /// again for the next lookup.
        /// </summary>
        private void MergeResult(IValkyrieAnalysisResult result, IValkyrieFileInfo fileInfo)
        {
            if (!result.IsSubmitted && (result.Verdict == ValkyrieVerdict.FirstSeen
                || result.Verdict == ValkyrieVerdict.Undetected || result.Verdict == ValkyrieVerdict.Pending))
            {
                lock (_lookupSync)
                {
                    _lookupContexts.Add(fileInfo);
                }
            }

            // Only a changed verdict, or a skip, is reported. TryAdd keeps the first result per SHA1
            // until the progress timer drains it.
            if (result.Verdict != fileInfo.PreviousValkyrieVerdict || result.IsSkipped)
            {
                fileInfo.PreviousValkyrieVerdict = result.Verdict;
                _pendingItemsResolved.TryAdd(result.Sha1, result);
            }
        }

        /// <summary>
        /// Does nothing once cancellation is requested. Otherwise it records the verdict to compare
        /// against next time and queues the file for another lookup.
        /// </summary>
        private void AddLookupContext(IValkyrieFileInfo fileInfo, ValkyrieVerdict previousVerdict,
            CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return;
            lock (_lookupSync)
            {
                fileInfo.PreviousValkyrieVerdict = previousVerdict;
                _lookupContexts.Add(fileInfo);
            }
        }

        /// <summary>
        /// Sorts one poll result. A cancel yields a cancelled skip result, and ResultLater queues a
        /// new lookup with NotAnalyzed as the previous verdict, so any real verdict later counts as
        /// a change. A successful response is final; any other outcome, including a null result
        /// from a failed request, keeps the analysis in the in-progress map.
        /// </summary>
        private void MergeAutomaticAnalysisResult(CheckAnalysisResultResponse result, ValkyrieAnalyseOperationContext fileInfo,
            CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                _pendingItemsResolved.TryAdd(fileInfo.HashSha1, CancelOperation(fileInfo.ValkyrieFileInfo.GetFullPath(), fileInfo.HashSha1));
                return;
            }

            if (result != null && result.ReturnCode == ErrorCodesEnum.ResultLater)
            {
                AddLookupContext(fileInfo.ValkyrieFileInfo, ValkyrieVerdict.NotAnalyzed, cancellationToken);
                return;
            }

            if (result != null && result.ReturnCode == ErrorCodesEnum.Success)
            {
                // An Undetected final verdict also queues the file for another lookup, so it keeps
                // being checked.
                if (result.Verdict.ToBusiness() == ValkyrieVerdict.Undetected)
                    AddLookupContext(fileInfo.ValkyrieFileInfo, result.Verdict.ToBusiness(), cancellationToken);

                // The final verdict replaces a pending one for the hash that has not been reported
                // yet; nothing polls this analysis again.
                _pendingItemsResolved[result.SHA1] = ValkyrieAnalysisResult.Create(result);
                return;
            }

            // Entries reaching this point were removed from the map when the snapshot was taken
            // and are added back here to be polled again.
            lock (_automaticAnalyseSync)
            {
                _automaticAnalyseInProgressByHash.Add(fileInfo.HashSha1, fileInfo);
            }
        }

        /// <summary>
        /// Empties the lookup set under its lock, then processes the snapshot with at most one file
        /// per processor at a time. Files queued meanwhile wait for the next cycle.
        /// </summary>
        private void SubmitToAutomaticAnalysis(CancellationToken cancellationToken)
        {
            List<IValkyrieFileInfo> localList;
            lock (_lookupSync)
            {
                localList = _lookupContexts.ToList();
                _lookupContexts.Clear();
            }

            var endpointId = _endpointId;
            var options = new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount };

            Parallel.ForEach(localList, options, (f => { GetValkyrieVerdictForOneFile(f, endpointId, cancellationToken); }));
        }

        /// <summary>
        /// Never lets an exception escape the parallel loop: every failure becomes a skip result
        /// merged like any other result, plus a trace line with the inner message.
        /// </summary>
        private void GetValkyrieVerdictForOneFile(IValkyrieFileInfo f, string endpointId, CancellationToken cancellationToken)
        {
            try
            {
                var analysisResult = UploadFile(f, endpointId, cancellationToken);
                if (analysisResult == null)
                    throw new ArgumentException("ValkyrieAnalysisResult can not be null");
                MergeResult(analysisResult, f);
            }
            catch (Exception ex)
            {
                IValkyrieAnalysisResult skipReason = null;
                // Cancellation is recognised by the WebException's status, whatever the language
                // of its message.
                if (ex is WebException webException && webException.Status == WebExceptionStatus.RequestCanceled)
                {
                    skipReason = ValkyrieAnalysisResult.CreateSkipInfo(f.Sha1, "The request was canceled by user", SkippReasonEnum.OperationCanceled);
                }
                else
                {
                    SkippReasonEnum skipReasonEnum = SkippReasonEnum.Unknown;
                    // InvalidUserName is assigned first; a "Could not find file" message or a
                    // WebException then replaces it.
                    if (ex is InvalidUserNameException)
                        skipReasonEnum = SkippReasonEnum.InvalidUserName;
                    string message = ex.Message;
                    // The message is shortened to a fixed text, so the missing file's path is not
                    // carried into the skip result.
                    if (ex.Message.StartsWith("Could not find file"))//for local files
                    {
                        message = "Could not find file";
                        skipReasonEnum = SkippReasonEnum.FileNotFound;
                    }
                    else if (ex is WebException)
                        skipReasonEnum = SkippReasonEnum.VConnectionFailed;
                    skipReason = ValkyrieAnalysisResult.CreateSkipInfo(f.Sha1, message, skipReasonEnum);
                }
                MergeResult(skipReason, f);
                Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : Submit Failed SHA1 = {f.Sha1} Reason : {ex.Message}" + $" {ex.InnerException?.Message ?? string.Empty}");
            }
        }


        /// <summary>
        /// Does nothing before the first start phase has created a token source. Otherwise it sends
        /// the end-of-scan request without waiting, cancels the token, and starts a check at once
        /// so queued items become cancelled results.
        /// </summary>
        public void AnalyzeAsyncCancel(bool cancelledByUser = true)
        {
            if (_cancellationTokenSource != null)
            {
                SendEndScanAsync();
                _cancellationTokenSource.Cancel();
                Task.Factory.StartNew(() => CheckStatusesTimerCallback(this, null));
            }
        }

        /// <summary>
        /// Unwraps a single inner exception so handlers get the original error; with several, the
        /// aggregate is passed on and all messages are traced, one per line.
        /// </summary>
        private void OnAnalyzeCompleted(Task task)
        {
            Exception userError = null;
            if (task.Exception != null)
            {
                AggregateException exception = task.Exception;
                if (exception.InnerExceptions.Count == 1)
                {
                    userError = exception.InnerExceptions.First();
                    Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : {userError.Message}");
                }
                else
                {
                    string[] messages = exception.InnerExceptions.Select(e => e.Message).ToArray();
                    string displayMessage = string.Join(Environment.NewLine, messages);
                    Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : {displayMessage}");
                    userError = exception;
                }
            }

            Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : Scan Completed");
            // Resets the state after the start phase. Pending results are dropped, and the token
            // source is replaced, because the new token is the one the status checks use. The scan
            // is marked finished before the event is raised, and a first check is started right
            // away.
            _pendingItemsResolved.Clear();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            _cancellationToken = _cancellationTokenSource.Token;
            _isMainScanFinished = true;
            AnalyzeCompleted?.Invoke(this, new AnalyzeCompletedEventArgs(userError, task.IsCanceled, task.AsyncState));
            Task.Factory.StartNew(() => CheckStatusesTimerCallback(this, null));

        }

        /// <summary>
        /// Does nothing when no results are pending. The percentage is scanned over total times
        /// 100; for example, 3 of 8 gives 37.5, which Convert.ToInt32 rounds to the even value 38,
        /// and a zero total gives 0.
        /// </summary>
        private void OnAnalyzeProgressChanged(ConcurrentDictionary<string, IValkyrieAnalysisResult> items)
        {
            if (items.Count == 0)
                return;
            var handler = AnalyzeProgressChanged;
            if (handler != null)
            {
                double percentage = 0;
                if (_filesCount > 0)
                {
                    percentage = (double)_fileScanned / _filesCount * 100;
                }
                int percent = Convert.ToInt32(percentage);
                // The values are copied first and then removed by SHA1, so the same array is both
                // taken out of the map and handed to the handlers.
                var resultsViewModels = items.Values.ToArray();
                foreach (var item in resultsViewModels)
                {
                    IValkyrieAnalysisResult value;
                    items.TryRemove(item.Sha1, out value);
                }
                handler(this,
                    new ValkyrieAnalyzeProgressChangedEventArgs<IValkyrieAnalysisResult>(percent,
                        new ProgressInfo<IValkyrieAnalysisResult>(_filesCount, _fileScanned, resultsViewModels)));
            }
        }

        private void OnAnalyzeStarted(string apiKey, string scanId)
        {
            AnalyzeStarted?.Invoke(this, new ValkyrieAnalyzeStartedEventArgs(apiKey, scanId));
        }

        /// <summary>
        /// Looks up the hash, and the response decides the path. Oversized files that the service
        /// wants uploaded are skipped. Without an upload request, or with a verdict other than
        /// Allow or Pending, the lookup result is returned. Otherwise the file is uploaded and
        /// recorded as in progress. Exceptions are logged and rethrown for the caller to turn into
        /// skip results.
        /// </summary>
        private IValkyrieAnalysisResult UploadFile(IValkyrieFileInfo fileInfo, string endpointId, CancellationToken cancellationToken)
        {
            IValkyrieAnalysisResult result = null;

            try
            {
                string sha1 = fileInfo.Sha1;
                string originalFilePath = fileInfo.GetFullPath();
                if (cancellationToken.IsCancellationRequested)
                {
                    return CancelOperation(originalFilePath, sha1);
                }
                InfoRequest request = new InfoRequest(sha1, endpointId, _aptScanId, _apiKey, fileInfo.Path);
                var response = _provider.GetBasicInfo(request);
                // Any return code other than Success becomes an exception whose message is the
                // code's description.
                if (response.ReturnCode != ErrorCodesEnum.Success)
                    throw new InvalidOperationException(response.ReturnCode.GetEnumDescription());

                Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff}: SHA1 {sha1} FilePath {originalFilePath} " + $"FlsVerdict {fileInfo.FlsCloud} Upload {response.Upload} Presence = {response.Presence}");
                Trace.Flush();

                if (response.Upload)
                {
                    if (fileInfo.Size > MaxFileLength)
                    {
                        result = ValkyrieAnalysisResult.CreateSkipInfo(sha1, $"Maximum file size per upload to {MaxFileLengthMb} MB.");
                        Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : File {originalFilePath} greater than {MaxFileLengthMb} Mb");
                        Trace.Flush();
                        return result;
                    }
                }
                // && binds tighter than ||, so this reads: no upload requested, or a verdict that
                // is neither Allow nor Pending.
                if (!response.Upload || response.Verdict != ApiValkyrieVerdict.Allow &&
                      response.Verdict != ApiValkyrieVerdict.Pending)
                {
                    result = ValkyrieAnalysisResult.Create(response);
                }
                else
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return CancelOperation(originalFilePath, sha1);
                    }
                    lock (_automaticAnalyseSync)
                    {
                        ValkyrieAnalyseOperationContext entity;
                        // A hash that is already uploaded and awaiting analysis is not uploaded
                        // again; the existing analysis id is reused and the result is marked as
                        // submitted.
                        _automaticAnalyseInProgressByHash.TryGetValue(fileInfo.Sha1, out entity);
                        if (entity != null)
                        {
                            return ValkyrieAnalysisResult.Create(response, entity.AnalysisId, isSubmitted: true);
                        }
                    }
                    if (!_submitAllowed)
                        return ValkyrieAnalysisResult.CreateSkipInfo(fileInfo.Sha1, "Waiting for remote operation", SkippReasonEnum.SubmissionNotAllowed);
                    
                    string filePath = WebUtility.HtmlDecode(originalFilePath);

                    var submitRequest = new SubmitToAutomaticRequest
                    {
                        ApiKey = _apiKey,
                        SubmitToken = response.SubmitToken,
                        EndpointId = endpointId,
                        AptScanId = _aptScanId,
                        FilePath = WebUtility.HtmlDecode(originalFilePath)
                    };
                    SubmitToAutomaticResponse submitToAutomaticResponse;
                    ValkyrieResponse submitFilePathsResponse;
                    using (IDescentImpersonationHelper impersonationHelper = _impersonationHelperFactory.CreateImpersonationHelper())
                    {
                        string userName = null;
                        // Impersonation happens only for remote computers and only when a login
                        // was given at start; otherwise userName stays null when the network path
                        // is built.
                        if (!fileInfo.Computer.IsLocalComputer && _login != null)
                        {
                            userName = impersonationHelper.Impersonate(
                                new RemoteHostInfo(fileInfo.Computer.Uid,
                                               fileInfo.Computer.IPAddress, _login, _password, fileInfo.Computer.IsLocalComputer),
                                cancellationToken);
                        }

                        string networkPath = fileInfo.GetNetworkPath(userName);
                        Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff}: reading remote file {networkPath}");
                        string fileName = Path.GetFileName(filePath);

                        
                        using (FileStream fs = File.OpenRead(networkPath))
                        {
                            // Cancellation is tested again after the file has been opened; the
                            // using block closes the stream on this early return as well.
                            if (cancellationToken.IsCancellationRequested)
                            {
                                return CancelOperation(originalFilePath, sha1);
                            }
                            submitToAutomaticResponse = _provider.SubmitToAutomaticAnalysis(submitRequest, fs, cancellationToken, fileName);
                        }
                        IValkyrieFileInfo fileToSubmit = null;
                        if (_filesToSubmit != null && _filesToSubmit.ContainsKey(fileInfo.Sha1))
                        {
                            fileToSubmit = _filesToSubmit[fileInfo.Sha1];
                        }
                        else
                        {
                            fileToSubmit = fileInfo;
                        }
                        List<FilePath> filePaths = new List<FilePath>();
                        foreach (var fileInfoFilePath in fileToSubmit.FilePaths)
                        {
                            // For a UNC entry such as \\srv\c$\a.exe, LocalPath still begins with
                            // the two leading backslashes, the host and one more backslash. With
                            // host srv (length 3), skipping 3 + 3 = 6 characters leaves c$\a.exe.
                            Uri uri = new Uri(fileInfoFilePath);
                            filePaths.Add(new FilePath
                            {
                                MachineName = uri.Host,
                                Path = uri.LocalPath.Substring(uri.Host.Length + 3)//+3  == \\\\
                            });
                        }
                        submitFilePathsResponse = _provider.FatSubmitFiles(new FatSubmitFilePathsRequest
                        {
                            Sha1 = sha1,
                            ApiKey = _apiKey,
                            FilePaths = filePaths.ToArray(),
                            ScanId = _aptScanId
                        });
                    }
                    // Both responses are checked only after the impersonation scope has been
                    // disposed; either failure throws with the code's description.
                    if (submitToAutomaticResponse.ReturnCode != ErrorCodesEnum.Success)
                        throw new InvalidOperationException(submitToAutomaticResponse.ReturnCode.GetEnumDescription());
                    
                    if (submitFilePathsResponse.ReturnCode != ErrorCodesEnum.Success)
                        throw new InvalidOperationException(submitFilePathsResponse.ReturnCode.GetEnumDescription());

                    Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff}: SHA1: {sha1} FilePath: {originalFilePath} " + $"Presence = {response.Presence}, [File Uploaded]");
                    // The upload is recorded here so the same cycle's CheckInAnalysisFiles polls
                    // it, and so a second lookup of the hash reuses the analysis id.
                    lock (_automaticAnalyseSync)
                    {
                        _automaticAnalyseInProgressByHash[fileInfo.Sha1] = new ValkyrieAnalyseOperationContext
                        {
                            AnalysisId = submitToAutomaticResponse.AnalysisId,
                            HashSha1 = fileInfo.Sha1,
                            ValkyrieFileInfo = fileInfo
                        };
                    }
                    result = ValkyrieAnalysisResult.Create(response, submitToAutomaticResponse.AnalysisId, true);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Trace(TraceEventType.Warning, TraceCategory.Valkyrie, $"{ex.GetType()} Exception was accured during uploading file {fileInfo.Sha1}");
                LogHelper.Trace(TraceEventType.Warning, TraceCategory.Valkyrie, ex.ToString());
                throw;
            }
            return result;
        }

        /// <summary>
        /// Builds the OperationCanceled skip result used by every cancel path, and traces the path
        /// of the cancelled file.
        /// </summary>
        private static ValkyrieAnalysisResult CancelOperation(string originalFilePath, string sha1)
        {
            ValkyrieAnalysisResult result = ValkyrieAnalysisResult.CreateSkipInfo(sha1, "Cancelled by user.", SkippReasonEnum.OperationCanceled);
            Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : File {originalFilePath} cancelled by user");
            Trace.Flush();
            return result;
        }


        public string GetValkyrieDetailsLink()
        {
            return GetValkyrieDetailsLink(_apiKey, _aptScanId);
        }

        /// <summary>
        /// Returns null unless both the API key and the scan id are non-empty; otherwise it builds
        /// the results link from the provider's base address.
        /// </summary>
        public string GetValkyrieDetailsLink(string apiKey, string scanId)
        {
            if (!string.IsNullOrEmpty(apiKey) && !string.IsNullOrEmpty(scanId))
                return $"{_provider.GetBaseUri()}signup_apikey/{apiKey}?scan_id={scanId}";
            return null;
        }

        /// <summary>
        /// Fire-and-forget: the guard is tested before the task is queued, and the request goes
        /// through EndScanWithErrorHandling, so nothing reaches the caller.
        /// </summary>
        public void SendEndScanAsync()
        {
            if (_aptScanId != null && !_aptScanEnded)
                Task.Factory.StartNew(t =>
                {
                    _provider.EndScanWithErrorHandling(new EndScanRequest(_apiKey, _machineCount, _aptScanId));
                    _aptScanEnded = true;
                }, TaskCreationOptions.None);
        }

        /// <summary>
        /// Tests the guard inside the task and calls EndScan; anything it throws faults the
        /// returned task and is rethrown to the awaiting caller.
        /// </summary>
        public async Task SendEndScan()
        {
            await Task.Factory.StartNew(t =>
            {
                if (_aptScanId != null && !_aptScanEnded)
                {
                    _provider.EndScan(new EndScanRequest(_apiKey, _machineCount, _aptScanId));
                    _aptScanEnded = true;
                }
            }, TaskCreationOptions.None);
        }

        /// <summary>
        /// Cancels the previous scan's token immediately, then does the setup on a worker thread.
        /// The setup resets all queues and flags, registers, starts the scan, checks the lookup
        /// endpoint, and waits up to 2 seconds. Any throw faults the task, and OnAnalyzeCompleted
        /// runs after it either way.
        /// </summary>
        public void StartAnalyze(ICamRegistration camRegistration, string login, string password, int machineCount, NetworkCredential proxyCredential, string productName)
        {
            _machineCount = machineCount;
            _fileScanned = 0;
            _filesCount = 0;
            string apiKeyInternal = null;
            string scanIdInternal = null;
            _cancellationTokenSource?.Cancel();
#pragma warning disable 4014
            Task.Factory.StartNew(t =>
#pragma warning restore 4014
            {
                _isMainScanFinished = false;
                _apiKey = null;
                _aptScanId = null;
                _submitAllowed = false;
                _filesToSubmit = new Dictionary<string, IValkyrieFileInfo>();
                _pendingItemsResolved.Clear();
                lock (_lookupSync)
                {
                    _lookupContexts.Clear();
                }
                lock (_automaticAnalyseSync)
                {
                    _automaticAnalyseInProgressByHash.Clear();
                }
                var registrationResult = Register(camRegistration, productName, proxyCredential);
                // Any non-zero registration code fails the start phase with a registration
                // exception carrying the full response.
                if (registrationResult.ReturnCode != 0)
                {
                    var exc = new ValkyrieRegistrationFailedException(registrationResult);
                    throw exc;
                }
                apiKeyInternal = registrationResult.Key;
                _login = login;
                _password = password;
                StartAndFinalizeScanResponse response = null;
                // StartScan runs under _aptScanIdLock so a concurrent status check waits for the
                // request to finish. The check still sees a null id, because the id is published
                // only after the delay.
                lock (_aptScanIdLock)
                {
                    response = _provider.StartScan(new StartScanRequest(registrationResult.Key));
                    scanIdInternal = response.AptScanId;
                }
                if (response.ReturnCode != ErrorCodesEnum.Success)
                {
                    Trace.WriteLine("apt_start_scan failed. " + response.ResultDescription);
                    throw new InvalidOperationException(response.ResultDescription);
                }
                // An empty lookup must report SuccessfulyExecutedRequest; any other code is
                // reported as a registration failure with the code and description copied over.
                var emptyResult = _provider.GetBasicInfoEmpty();
                if (emptyResult.ReturnCode != ErrorCodesEnum.SuccessfulyExecutedRequest)
                {
                    var exc = new ValkyrieRegistrationFailedException(new RegisterWithResponse
                    {
                        ReturnCode = (int)emptyResult.ReturnCode,
                        ResultDescription = emptyResult.ResultDescription
                    });
                    throw exc;
                }
                // Waits for the delay scheduler's tick, but no longer than the 2-second limit even
                // if the tick never comes. The handler is removed afterwards so later ticks do not
                // touch the disposed event.
                using (var manualResetEvent = new ManualResetEventSlim(false))
                {
                    EventHandler handler = (o, ea) =>
                    {
                        if (manualResetEvent != null)

                            manualResetEvent.Set();
                    };
                    _delayTimer.TimeoutCallback += handler;
                    _delayTimer.Start(false);
                    manualResetEvent.Wait(TimeSpan.FromSeconds(_delayAfterStartScanInSeconds));
                    _delayTimer.TimeoutCallback -= handler;
                }
                // The key and scan id are published only now; this is what lets status checks and
                // SubmitEmailAsync proceed.
                _apiKey = apiKeyInternal;
                _aptScanId = scanIdInternal;
                _aptScanEnded = false;
                _progressNotifyTimer.Start(false);
                OnAnalyzeStarted(_apiKey, _aptScanId);

                // Addresses stored earlier are submitted for the new scan without waiting; the
                // returned task is not observed.
                if (_emails != null)
                    SubmitEmailAsync(_emails);
            }, TaskCreationOptions.None)
                .ContinueWith(t => OnAnalyzeCompleted(t), TaskContinuationOptions.NotOnCanceled);
        }

        /// <summary>
        /// Callbacks are unhooked before the schedulers are disposed, so no tick runs against a
        /// disposed client.
        /// </summary>
        public void Dispose()
        {
            _progressNotifyTimer.TimeoutCallback -= ProgressNotifyTimerCallback;
            _checkStatusesTimer.TimeoutCallback -= CheckStatusesTimerCallback;
            ((IDisposable)_progressNotifyTimer)?.Dispose();
            ((IDisposable)_checkStatusesTimer)?.Dispose();
            ((IDisposable)_delayTimer)?.Dispose();
            _cancellationTokenSource?.Dispose();
        }

        public void SetBaseUri(Uri uri)
        {
            _provider.SetBaseUri(uri);
        }

        /// <summary>
        /// Only stores the addresses; they are sent when a later StartAnalyze completes its setup.
        /// </summary>
        public void InitEmail(string[] addresses)
        {
            _emails = addresses;
        }

        /// <summary>
        /// Runs on a worker thread. Before a scan id is published, the returned task faults with
        /// InvalidOperationException. Only a successful response replaces the stored addresses, so
        /// they are sent again with the next scan.
        /// </summary>
        public async Task<ValkyrieResponse> SubmitEmailAsync(string[] addresses)
        {
            return await Task.Run(() => {
                if (_apiKey == null || _aptScanId == null)
                    throw new InvalidOperationException("Analyze isn't started");

                var response = _provider.SubmitEmail(
                    new SubscribeEmailRequest
                    {
                        ApiKey = _apiKey,
                        ScanId = _aptScanId,
                        CustomerEmails = addresses
                    });
                if (response.ReturnCode == ErrorCodesEnum.Success)
                    _emails = addresses;
                return response;
            });
        }
    }
}

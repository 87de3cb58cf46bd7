/*
 * Runs a batch file-verdict scan against the web API behind ValkyrieWebApiProvider. StartAnalyze
 * registers with a CAM license or CAM credentials and opens a scan id. It then looks up every
 * file's SHA1 in parallel and uploads first-seen files for automatic analysis, passing each
 * outcome to AddResult. A one-second progress timer drains collected results into
 * AnalyzeProgressChanged. Files whose verdict is still open, and uploads awaiting analysis, are
 * re-checked by a status timer every three minutes, which reports changed verdicts as updates.
 * Cancellation or the end of the run raises AnalyzeCompleted, and the scan id is ended in the
 * background.
 */
using MINEVEX.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Valkyrie.WebApiProvider;
using Valkyrie.WebApiProvider.Contracts;
using Valkyrie.WebApiProvider.Enums;

namespace MINEVEX.Valkyrie
{
  public sealed class ValkyrieClient : IValkyrieClient, IDisposable
  {
    /// <summary>
    /// 25 MiB, i.e. 26,214,400 bytes; a file above this is turned into a FileSizeLimitExceeded skip
    /// result instead of being uploaded.
    /// </summary>
    private const int MaxFileLength = 25 * 1024 * 1024;
    /// <summary>
    /// 3 minutes = 180,000 ms between status-check rounds.
    /// </summary>
    private readonly int _changeTrackingIntervalInMs = (int)TimeSpan.FromMinutes(3).TotalMilliseconds;

    /// <summary>
    /// Set by Register from the registration response; while it is null, CheckStatusesTimerCallback
    /// cannot open a scan id and skips its round.
    /// </summary>
    private string _apiKey;
    /// <summary>
    /// Incremented with Interlocked from parallel workers in AddResult; together with _filesCount
    /// it gives the progress percentage.
    /// </summary>
    private int _fileScanned;
    private int _filesCount;
    /// <summary>
    /// Replaced at each StartAnalyze, filled by AddResult and drained by the progress timer; being
    /// keyed by SHA1, a second result for the same hash within one drain window is dropped by
    /// TryAdd.
    /// </summary>
    private ConcurrentDictionary<string, ValkyrieAnalysisResult> _analysedItems = new();
    /// <summary>
    /// Verdict changes found by the status timer, drained and reported with isUpdate set to true.
    /// </summary>
    private ConcurrentDictionary<string, ValkyrieAnalysisResult> _pendingItemsResolved = new();
    /// <summary>
    /// Uploads still being analysed, keyed by SHA1 and guarded by _automaticAnalyseSync; UploadFile
    /// consults it so a hash already uploaded reuses its analysis id instead of being sent again.
    /// </summary>
    private readonly Dictionary<string, ValkyrieAnalyseOperationContext> _automaticAnalyseInProgressByHash = [];
    private readonly object _automaticAnalyseSync = new();
    private readonly object _aptScanIdLock = new();
    /// <summary>
    /// Files to query again on each status round, guarded by _lookupSync; membership follows
    /// ValkyrieFileInfo's own equality.
    /// </summary>
    private readonly HashSet<ValkyrieFileInfo> _lookupContexts = [];
    private readonly object _lookupSync = new();
    private CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// True while the status timer is not scheduled; read and written under _lookupSync so only one
    /// caller arms it.
    /// </summary>
    private bool _checkingTimerIsStop = true;
    /// <summary>
    /// Every result of the current run, handed out as an array in AnalyzeCompleted; replaced when
    /// the run's worker starts.
    /// </summary>
    private ConcurrentBag<ValkyrieAnalysisResult> _analysisResults;
    /// <summary>
    /// Id of the scan currently open on the server, sent with each info and submit request; null
    /// means none is open.
    /// </summary>
    private string _aptScanId;
    private Timer _progressNotifyTimer;
    private Timer _checkStatusesTimer;
    private int _machineCount;
    private string _login;
    private string _password;

    public event EventHandler<ValkyrieAnalyzeProgressChangedEventArgs<ValkyrieAnalysisResult>> AnalyzeProgressChanged;
    public event EventHandler<AnalyzeCompletedEventArgs<ValkyrieAnalysisResult>> AnalyzeCompleted;
    public event EventHandler AnalyzeStarted;

    /// <summary>
    /// Both timers start disarmed (due time -1) and are later armed with one-shot Change calls, so
    /// each callback reschedules itself only after it finishes and ticks never overlap.
    /// </summary>
    public ValkyrieClient()
    {
      _analysisResults = [];
      _progressNotifyTimer = new Timer(ProgressNotifyTimerCallback, null, -1, -1);
      _checkStatusesTimer = new Timer(CheckStatusesTimerCallback, null, -1, -1);
    }

    /// <summary>
    /// Adds files to the status watch list outside a full run, starting the status timer if it is
    /// not already running.
    /// </summary>
    public void AddFilesToAnalyze(List<ValkyrieFileInfo> filesToAnalyze)
    {
      if (!filesToAnalyze.Any())
      {
        return;
      }

      // Only the caller that flips the flag from stopped to running arms the timer; the first
      // round then runs about 5 seconds later.
      bool needToStart = false;
      lock (this._lookupSync)
      {
        needToStart = this._checkingTimerIsStop;
        _checkingTimerIsStop = false;

        foreach (ValkyrieFileInfo info in filesToAnalyze)
        {
          this._lookupContexts.Add(info);
        }
      }
      if (needToStart)
      {
        _checkStatusesTimer?.Change((int)TimeSpan.FromSeconds(5).TotalMilliseconds, -1);
      }
    }

    /// <summary>
    /// Registration response is returned unchecked; the caller tests ReturnCode. The key is stored
    /// in _apiKey either way, and a proxy is set globally only when credentials are given.
    /// </summary>
    private RegisterWithResponse Register(CamRegistration camRegistration, NetworkCredential networkCredential = null)
    {
      if (camRegistration == null || camRegistration.IsEmpty)
      {
        throw new InvalidOperationException("CAM license or CAM credentials are required");
      }
      if (networkCredential != null)
      {
        ProxySettings.Proxy = this.GetProxy(networkCredential);
      }

      RegisterWithResponse registerWith;
      AssemblyName productName = Assembly.GetExecutingAssembly().GetName();

      // A non-blank license id takes precedence; otherwise the user name and password are sent.
      if (!string.IsNullOrWhiteSpace(camRegistration.LicenseId))
      {
        registerWith = ValkyrieWebApiProvider.RegisterWithCamLicense
       (new RegisterWithCamLicenseRequest
       {
         LicenseId = camRegistration.LicenseId,
         ProductName = "CDM",
         ProductVersion = productName.Version.ToString()
       });
      }
      else
      {
        registerWith = ValkyrieWebApiProvider.RegisterWithCamCredentials
       (new RegisterWithCamCredentials
       {
         UserName = camRegistration.UserName,
         Password = camRegistration.Password,
         ProductName = "CDM",
         ProductVersion = productName.Version.ToString()
       });
      }

      _apiKey = registerWith.Key;
      return registerWith;
    }

    /// <summary>
    /// Starts from the system proxy and replaces it, when credentials are supplied, with a WebProxy
    /// that carries them.
    /// </summary>
    private IWebProxy GetProxy(NetworkCredential networkCredential)
    {
      IWebProxy proxy = WebRequest.GetSystemWebProxy();

      if (networkCredential != null)
      {
        proxy = new WebProxy
        {
          Credentials = networkCredential
        };
      }
      return proxy;
    }

    /// <summary>
    /// Stops, reports and re-arms for one second, so progress events fire at most once per second
    /// plus the handler's own time.
    /// </summary>
    private void ProgressNotifyTimerCallback(object state)
    {
      _progressNotifyTimer?.Change(-1, -1);

      this.OnAnalyzeProgressChanged(this._analysedItems, false);

      _progressNotifyTimer?.Change(1000, -1);
    }

    /// <summary>
    /// Disarmed first so a slow round cannot be overlapped by the next tick.
    /// </summary>
    private void CheckStatusesTimerCallback(object state)
    {
      _checkStatusesTimer?.Change(
        Timeout.Infinite,
        Timeout.Infinite);

      bool registrationException = false;
      bool isAptScanIdRegenerated = false;

      // Opens a scan id lazily when none is open, for example after the previous one was ended.
      // The lock keeps two openers from both calling StartScan. A missing key or a failed
      // StartScan skips the whole round.
      if (this._aptScanId == null)
      {
        lock (this._aptScanIdLock)
        {
          while (this._aptScanId == null)
          {
            if (this._apiKey == null)
            {
              registrationException = true;
              break;
            }

            StartAndFinalizeScanResponse r = ValkyrieWebApiProvider.StartScan(new StartScanRequest(this._apiKey));
            if (r.ReturnCode == ErrorCodesEnum.Successful)
            {
              this._aptScanId = r.AptScanId;
              isAptScanIdRegenerated = true;
            }
            else
            {
              registrationException = true;
              break;
            }
          }
        }
      }

      // Stays false on a registration failure, so the timer keeps retrying every three minutes.
      bool stopTimer = false;

      if (!registrationException)
      {
        this.CheckNewStatusesOnValkyrie();

        lock (this._lookupSync)
        {
          // The timer stops once nothing is left to watch or the run was cancelled; the flag is
          // set under the same lock AddFilesToAnalyze reads.
          bool anyItems = this._lookupContexts.Any() || this._automaticAnalyseInProgressByHash.Any();
          stopTimer = !anyItems || this._cancellationTokenSource.IsCancellationRequested;
          this._checkingTimerIsStop = stopTimer;
        }

        // Changes gathered by this round are sent as updates rather than as first results.
        this.OnAnalyzeProgressChanged(this._pendingItemsResolved, true);
        // A scan id opened by this tick is closed again in the background once this round has been
        // reported; the next tick that needs one opens a new one.
        if (isAptScanIdRegenerated)
        {
          Task.Factory.StartNew((t) =>
          {
            ValkyrieWebApiProvider.EndScan(new EndScanRequest(this._apiKey, _machineCount, this._aptScanId));
            this._aptScanId = null;
          }, TaskCreationOptions.None);
        }
      }

      // Re-armed for the full three-minute interval, not the 5-second first delay.
      if (!stopTimer)
      {
        _checkStatusesTimer?.Change(this._changeTrackingIntervalInMs, -1);
      }
    }

    /// <summary>
    /// First runs every watched file through UploadFile again, one at a time, with MergeResult as
    /// the callback, so a file the server now wants is uploaded and joins the in-progress map. Then
    /// it polls each in-progress analysis once.
    /// </summary>
    private void CheckNewStatusesOnValkyrie()
    {
      List<ValkyrieFileInfo> lookups;
      lock (this._lookupSync)
      {
        // A snapshot is taken under the lock because MergeResult removes entries from the set
        // while the loop runs.
        lookups = this._lookupContexts.ToList();
      }

      this.SubmitToAutomaticAnalysis(lookups, this._cancellationTokenSource.Token, this.MergeResult, parallels: false);

      List<ValkyrieAnalyseOperationContext> automaticAnalyseInProgressByHash;
      lock (this._automaticAnalyseSync)
      {
        automaticAnalyseInProgressByHash = this._automaticAnalyseInProgressByHash.Values.ToList();
      }

      foreach (ValkyrieAnalyseOperationContext info in automaticAnalyseInProgressByHash)
      {
        if (this._cancellationTokenSource.IsCancellationRequested)
        {
          return;
        }

        CheckAnalysisResultResponse response = null;
        try
        {
          response = ValkyrieWebApiProvider.CheckAnalysisResult(new CheckAnalysisResultRequest(info.AnalysisId, this._apiKey));
        }
        catch (Exception)
        {
          //skip analyse error, will rechecked on next timer tick
        }
        // Any other return code, such as analysis still in progress, leaves the entry in place for
        // the next round.
        if (response != null
          && (response.ReturnCode == ErrorCodesEnum.Successful || response.ReturnCode == ErrorCodesEnum.FileNotAnalysed))
        {
          this.MergeAutomaticAnalysisResult(response, info);
        }
      }
    }

    /// <summary>
    /// Ignores results still FirstSeen or Pending unless they were just submitted. Any other
    /// verdict except Undetected removes the file from the watch list, while Undetected keeps it
    /// watched. A result is queued for reporting only when its verdict differs from
    /// PreviousValkyrieVerdict. For example, a file last seen as Undetected that returns Undetected
    /// again stays watched and nothing is reported.
    /// </summary>
    private void MergeResult(ValkyrieAnalysisResult result, ValkyrieFileInfo fileInfo)
    {
      if (result.IsSubmitted || (result.Verdict != ValkyrieVerdict.FirstSeen && result.Verdict != ValkyrieVerdict.Pending))
      {
        if (result.Verdict != ValkyrieVerdict.Undetected)
        {
          lock (this._lookupSync)
          {
            this._lookupContexts.Remove(fileInfo);
          }
        }

        if (this._cancellationTokenSource.IsCancellationRequested)
        {
          return;
        }
        if (result.Verdict != fileInfo.PreviousValkyrieVerdict)
        {
          fileInfo.PreviousValkyrieVerdict = result.Verdict;
          this._pendingItemsResolved.TryAdd(result.SHA1, result);
        }
      }
    }

    /// <summary>
    /// FileNotAnalysed sends the file back to the watch list marked NotAnalyzed and drops the
    /// analysis without reporting. Successful drops the analysis, keeps Undetected files watched
    /// and reports the verdict.
    /// </summary>
    private void MergeAutomaticAnalysisResult(CheckAnalysisResultResponse result, ValkyrieAnalyseOperationContext fileInfo)
    {
      if (result.ReturnCode == ErrorCodesEnum.FileNotAnalysed)
      {
        lock (this._lookupSync)
        {
          fileInfo.ValkyrieFileInfo.PreviousValkyrieVerdict = ValkyrieVerdict.NotAnalyzed;
          this._lookupContexts.Add(fileInfo.ValkyrieFileInfo);
        }
        lock (this._automaticAnalyseSync)
        {
          this._automaticAnalyseInProgressByHash.Remove(fileInfo.HashSha1);
        }
      }

      else if (result.ReturnCode == ErrorCodesEnum.Successful)
      {
        ValkyrieVerdict valkyrieVerdict = result.Verdict.ToBusiness();
        if (valkyrieVerdict == ValkyrieVerdict.Undetected)
        {
          lock (this._lookupSync)
          {
            fileInfo.ValkyrieFileInfo.PreviousValkyrieVerdict = result.Verdict.ToBusiness();
            this._lookupContexts.Add(fileInfo.ValkyrieFileInfo);
          }
        }

        lock (this._automaticAnalyseSync)
        {
          this._automaticAnalyseInProgressByHash.Remove(fileInfo.HashSha1);
        }

        if (this._cancellationTokenSource.IsCancellationRequested)
        {
          return;
        }
        this._pendingItemsResolved.TryAdd(result.SHA1, ValkyrieAnalysisResult.Create(result));
      }
    }

    /// <summary>
    /// The endpoint id is kept as a string value under the current user's registry hive. A new GUID
    /// is generated and stored when either the key or the value is missing; otherwise the stored
    /// text is parsed and returned.
    /// </summary>
    private Guid GetEndpointId()
    {
      const string path = @"SOFTWARE\PELREVO\MINEVEX";

      RegistryKey key = Registry.CurrentUser.OpenSubKey(path, writable: true);

      if (key == null)
      {
        key = Registry.CurrentUser.CreateSubKey(path);
        Guid value = Guid.NewGuid();

        if (key != null)
        {
          key.SetValue("EndpointID", value, RegistryValueKind.String);
          key.Dispose();
        }
        return value;
      }

      object existedValue = key.GetValue("EndpointID");

      if (existedValue == null)
      {
        Guid value = Guid.NewGuid();
        key.SetValue("EndpointID", value, RegistryValueKind.String);
        key.Dispose();
        return value;
      }
      key.Dispose();
      Guid.TryParse(existedValue.ToString(), out Guid result);
      return result;
    }

    /// <summary>
    /// The endpoint id is read once per batch. In parallel mode Parallel.ForEach observes the token
    /// and throws OperationCanceledException when it is cancelled. The sequential path relies on
    /// UploadFile's own cancellation checks.
    /// </summary>
    private void SubmitToAutomaticAnalysis(List<ValkyrieFileInfo> badFiles, CancellationToken cancellationToken,
     Action<ValkyrieAnalysisResult, ValkyrieFileInfo> addAction, bool parallels = true)
    {
      Guid endpointId = this.GetEndpointId();

      ParallelOptions options = new()
      {
        MaxDegreeOfParallelism = Environment.ProcessorCount,
        CancellationToken = cancellationToken
      };
      if (parallels)
      {
        Parallel.ForEach(badFiles, options, (f) =>
        {
          this.GetValkyrieVerdictForOneFile(f, endpointId, addAction);
        });
      }
      else
      {
        foreach (ValkyrieFileInfo fileInfo in badFiles)
        {
          this.GetValkyrieVerdictForOneFile(fileInfo, endpointId, addAction);
        }
      }
    }

    /// <summary>
    /// Each file produces exactly one callback, either the upload result or a skip result built
    /// from the exception.
    /// </summary>
    private void GetValkyrieVerdictForOneFile(ValkyrieFileInfo f, Guid endpointId, Action<ValkyrieAnalysisResult, ValkyrieFileInfo> addAction)
    {
      try
      {
        ValkyrieAnalysisResult result = this.UploadFile(f, endpointId);
        if (result == null)
        {
          throw new ArgumentException("ValkyrieAnalysisResult can not be null");
        }
        addAction(result, f);
      }
      catch (Exception ex)
      {
        ValkyrieAnalysisResult info;
        // Failures are classified by type and message text: an aborted WebException becomes
        // Cancelled, a "Could not find file" message becomes FileNotFound, any other WebException
        // becomes ServerError, and everything else becomes Other with the raw message.
        if (ex is WebException && ex.Message == "The request was aborted: The request was canceled.")
        {
          info = ValkyrieAnalysisResult.CreateSkipInfo(f.Sha1, "The request was canceled by user", SkippReasonEnum.Cancelled);
        }
        else
        {
          SkippReasonEnum reason = SkippReasonEnum.Other;
          string message = ex.Message;

          if (ex.Message.StartsWith("Could not find file"))
          {
            message = "Could not find file";
            reason = SkippReasonEnum.FileNotFound;
          }
          else if (ex is WebException)
          {
            reason = SkippReasonEnum.ServerError;
          }
          info = ValkyrieAnalysisResult.CreateSkipInfo(f.Sha1, message, reason);
        }

        addAction(info, f);
        Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : Submit Failed SHA1 = {f.Sha1} Reason : {ex.Message} {ex.InnerException?.Message ?? string.Empty}");
      }
    }

    /// <summary>
    /// Clears pending reports and in-progress analyses; cancelling the token also fires the
    /// callback StartAnalyze registered, which raises AnalyzeCompleted.
    /// </summary>
    public void AnalyzeAsyncCancel()
    {
      this._cancellationTokenSource?.Cancel();
      this._pendingItemsResolved.Clear();
      lock (this._automaticAnalyseSync) this._automaticAnalyseInProgressByHash.Clear();
      this._cancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// Runs from the token's cancellation callback. It stops the progress timer and raises
    /// AnalyzeCompleted on a pool task, with the run flagged as cancelled and no error.
    /// </summary>
    private void OnAnalyzeCompleted()
    {
      _progressNotifyTimer.Change(-1, -1);
      EventHandler<AnalyzeCompletedEventArgs<ValkyrieAnalysisResult>> handler = AnalyzeCompleted;
      if (handler != null)
      {
        Task.Factory.StartNew(() => handler(this, new AnalyzeCompletedEventArgs<ValkyrieAnalysisResult>(this._analysisResults.ToArray(), null, true, null)), CancellationToken.None);
      }
    }

    /// <summary>
    /// Continuation for a run that finished or faulted, since it is attached with NotOnCanceled. A
    /// single inner exception is unwrapped; several stay aggregated and their messages are joined
    /// for the trace. The scan id is ended only when there was no fault.
    /// </summary>
    private void OnAnalyzeCompleted(Task task)
    {
      Exception exc = null;
      if (task.Exception != null)
      {
        AggregateException aggregateException = task.Exception;
        if (aggregateException.InnerExceptions.Count == 1)
        {
          exc = aggregateException.InnerExceptions.First();
          Trace.WriteLine(string.Format("{0:MM/dd/yy H:mm:ss.ffff} : {1}", DateTime.UtcNow, exc.Message));
        }
        else
        {
          string[] messages = aggregateException.InnerExceptions.Select(e => e.Message).ToArray();
          string exceptionMessage = string.Join(Environment.NewLine, messages);
          Trace.WriteLine(string.Format("{0:MM/dd/yy H:mm:ss.ffff} : {1}", DateTime.UtcNow, exceptionMessage));
          exc = aggregateException;
        }
      }
      else if (_aptScanId != null)
      {
        Task.Factory.StartNew((t) =>
        {
          ValkyrieWebApiProvider.EndScan(new EndScanRequest(this._apiKey, this._machineCount, this._aptScanId));
          this._aptScanId = null;
        }, TaskCreationOptions.None);
      }

      Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : Scan Completed");
      this.AnalyzeCompleted?.Invoke(this, new AnalyzeCompletedEventArgs<ValkyrieAnalysisResult>(this._analysisResults.ToArray(), exc, task.IsCanceled, task.AsyncState));

      // After completion the status timer is restarted, if it is stopped, whenever files are still
      // watched or analyses are still open.
      bool restartCheckingStatusTimer = false;
      lock (this._lookupSync)
      {
        bool anyItems = this._lookupContexts.Any() || this._automaticAnalyseInProgressByHash.Any();

        if (this._checkingTimerIsStop && anyItems)
        {
          this._checkingTimerIsStop = false;
          restartCheckingStatusTimer = true;
        }
      }

      if (restartCheckingStatusTimer)
      {
        _checkStatusesTimer.Change(_changeTrackingIntervalInMs, -1);
      }
    }

    /// <summary>
    /// Drains the given map by taking a snapshot of its values and removing each one by SHA1. With
    /// no subscriber the map is left untouched. Progress example: 37 of 120 files scanned gives
    /// 30.83, which Convert.ToInt32 rounds to 31; a zero file count gives 0.
    /// </summary>
    private void OnAnalyzeProgressChanged(ConcurrentDictionary<string, ValkyrieAnalysisResult> items, bool isUpdate = false)
    {
      if (items.Count == 0)
      {
        return;
      }

      EventHandler<ValkyrieAnalyzeProgressChangedEventArgs<ValkyrieAnalysisResult>> handler = AnalyzeProgressChanged;
      if (handler != null)
      {
        double progress = 0;
        if (this._filesCount > 0)
        {
          progress = (double)this._fileScanned / this._filesCount * 100;
        }
        int progressPercent = Convert.ToInt32(progress);

        ValkyrieAnalysisResult[] newResults = items.Values.ToArray();
        foreach (ValkyrieAnalysisResult result in newResults)
        {
          items.TryRemove(result.SHA1, out ValkyrieAnalysisResult removed);
        }

        // Checked after draining, so results drained during cancellation are discarded rather than
        // reported.
        if (this._cancellationTokenSource.IsCancellationRequested)
        {
          return;
        }
        handler(this, new ValkyrieAnalyzeProgressChangedEventArgs<ValkyrieAnalysisResult>(progressPercent, new ProgressInfo<ValkyrieAnalysisResult>(this._filesCount, this._fileScanned, newResults), isUpdate));
      }
    }

    private void OnAnalyzeStarted()
    {
      this.AnalyzeStarted?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Checks the size before asking the server and sends no path. After uploading, it blocks and
    /// polls the analysis every second until it finishes, instead of handing the file to the status
    /// timer.
    /// </summary>
    private ValkyrieAnalysisResult UploadFileOldStyle(ValkyrieFileInfo fileInfo, Guid endpointId)
    {
      ValkyrieAnalysisResult result = null;
      string sha1 = fileInfo.Sha1;
      string filePath = fileInfo.GetFullPath();
      if (this._cancellationTokenSource.IsCancellationRequested)
      {
        return CancelOperation(filePath, sha1);
      }

      if (fileInfo.Size > MaxFileLength)
      {
        result = ValkyrieAnalysisResult.CreateSkipInfo(sha1, "Maximum file size per upload to 25 MB.", SkippReasonEnum.FileSizeLimitExceeded);
        Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : File {filePath} " + "greater than 25 Mb");
        Trace.Flush();
        return result;
      }
      InfoRequest request = new(sha1, endpointId, null, this._aptScanId, this._apiKey);
      BasicInfoResponse response = ValkyrieWebApiProvider.GetBasicInfo(request);

      if (response.ReturnCode != ErrorCodesEnum.Successful)
      {
        throw new InvalidOperationException(response.ReturnCode.GetEnumDescription());
      }

      Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff}: SHA1 {sha1} FilePath " + $"{filePath} Presence = {response.Presence}");
      Trace.Flush();

      if (response.Presence)
      {
        //File already exists on Valkyrie DB, no need to sumbit
        result = ValkyrieAnalysisResult.Create(response);
        return result;
      }

      Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff}: SHA1 {sha1} FilePath {filePath} Presence " + $"= {response.Presence}, [File Uploaded]");
      SubmitToAutomaticRequest submitRequest = new()
      {
        ApiKey = this._apiKey,
        SubmitToken = response.SubmitToken,
        FilePath = System.Net.WebUtility.HtmlDecode(filePath),
        EndpointId = endpointId,
        AptScanId = this._aptScanId
      };

      using FileStream file = File.OpenRead(fileInfo.GetNetworkPath());

      //File does not exist on Valkyrie DB, submit for analysis
      SubmitToAutomaticResponse submitResponse = ValkyrieWebApiProvider.SubmitToAutomaticAnalysis(submitRequest, file, this._cancellationTokenSource.Token);

      CheckAnalysisResultResponse statusResponse = new()
      {
        ReturnCode = ErrorCodesEnum.UnknownError
      };

      int timeoutInMin = 5;
      int timeoutInMs = (int)TimeSpan.FromMinutes(timeoutInMin).TotalMilliseconds;
      bool isWaitingForAnalysis = true;
      double waitTimeInMs = 0;
      DateTime waitTimeStart = DateTime.UtcNow;

      // Loops while the server reports AutomaticAnalysisInProgress and less than five minutes have
      // passed, checking cancellation on each pass.
      while (isWaitingForAnalysis && waitTimeInMs < timeoutInMs)
      {
        if (this._cancellationTokenSource.IsCancellationRequested)
        {
          return CancelOperation(filePath, sha1);
        }
        Thread.Sleep(1000);
        waitTimeInMs = (int)(DateTime.UtcNow - waitTimeStart).TotalMilliseconds;
        statusResponse = ValkyrieWebApiProvider.CheckAnalysisResult(new CheckAnalysisResultRequest(submitResponse.AnalysisId, this._apiKey));
        isWaitingForAnalysis = statusResponse.ReturnCode == ErrorCodesEnum.AutomaticAnalysisInProgress;
      }

      bool isAnalysisSuccessful = statusResponse.ReturnCode == ErrorCodesEnum.Successful;

      // Still waiting after the loop means the five minutes ran out.
      if (isWaitingForAnalysis)
      {
        //Timeout exception
        throw new TimeoutException($"Automatic analysis has not been completed after {timeoutInMin} minutes");
      }

      if (!isAnalysisSuccessful)
      {
        throw new InvalidOperationException(statusResponse.ReturnCode.GetEnumDescription());
      }

      result = ValkyrieAnalysisResult.Create(statusResponse);

      return result;
    }

    /// <summary>
    /// Looks up the hash with the file path. It uploads only when the server asks for the file and
    /// the local cloud verdict is FirstSeen, and returns a submitted result whose verdict the
    /// status timer resolves later. Any exception is logged and rethrown to
    /// GetValkyrieVerdictForOneFile.
    /// </summary>
    private ValkyrieAnalysisResult UploadFile(ValkyrieFileInfo fileInfo, Guid endpointId)
    {
      ValkyrieAnalysisResult result = null;
      try
      {
        string sha1 = fileInfo.Sha1;
        string filePath = fileInfo.GetFullPath();

        if (this._cancellationTokenSource.IsCancellationRequested)
        {
          return CancelOperation(filePath, sha1);
        }

        InfoRequest request = new(sha1, endpointId, WebUtility.HtmlDecode(fileInfo.Path), this._aptScanId, this._apiKey);
        BasicInfoResponse response = ValkyrieWebApiProvider.GetBasicInfo(request);

        if (response.ReturnCode != ErrorCodesEnum.Successful)
        {
          throw new InvalidOperationException(response.ReturnCode.GetEnumDescription());
        }

        Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff}: SHA1 {sha1} FilePath {filePath} " +
            $"FlsVerdict {fileInfo.FlsCloud} Upload {response.Upload} Presence = {response.Presence}");
        Trace.Flush();

        // The size limit applies only when the server actually requests an upload.
        if (response.Upload && fileInfo.Size > MaxFileLength)
        {
          result = ValkyrieAnalysisResult.CreateSkipInfo(sha1, "Maximum file size per upload to 25 MB.", SkippReasonEnum.FileSizeLimitExceeded);
          Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : File {filePath} greater than 25 Mb");
          Trace.Flush();
          return result;
        }

        // Otherwise the server's verdict from the lookup is returned as-is.
        if (!response.Upload || fileInfo.FlsCloud != CloudVerdict.FirstSeen)
        {
          result = ValkyrieAnalysisResult.Create(response);
          return result;
        }

        // If the same hash is already being analysed, its analysis id is reused and nothing is
        // uploaded again.
        lock (this._automaticAnalyseSync)
        {
          this._automaticAnalyseInProgressByHash.TryGetValue(fileInfo.Sha1, out ValkyrieAnalyseOperationContext existingContext);
          if (existingContext != null)
          {
            return ValkyrieAnalysisResult.Create(response, existingContext.AnalysisId, true);
          }
        }


        SubmitToAutomaticRequest submitRequest = new()
        {
          ApiKey = this._apiKey,
          SubmitToken = response.SubmitToken,
          FilePath = WebUtility.HtmlDecode(filePath),
          EndpointId = endpointId,
          AptScanId = this._aptScanId
        };

        SubmitToAutomaticResponse submitResponse;
        // Remote files are read under impersonation with NewCredentials when a login was supplied;
        // a using statement over null simply disposes nothing.
        using (fileInfo.IsLocalComputer || this._login == null
          ? null
          : new ImpersonationHelper(this._login, "", this._password, ImpersonationHelper.Logon32LogonType.NewCredentials))
        {
          string path = fileInfo.GetNetworkPath();

          Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff}: reading remote file {path}");

          using (FileStream file = File.OpenRead(path))
          {
            submitResponse = ValkyrieWebApiProvider.SubmitToAutomaticAnalysis(submitRequest, file, this._cancellationTokenSource.Token);
          }
        }

        if (submitResponse.ReturnCode != ErrorCodesEnum.Successful)
        {
          //there is an error, we can't submit file
          throw new InvalidOperationException(submitResponse.ReturnCode.GetEnumDescription());
        }
        else //upload success
        {
          Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff}: SHA1: {sha1} FilePath: {filePath} " +
              $"Presence = {response.Presence}, [File Uploaded]");

          lock (this._automaticAnalyseSync)
          {
            // Recorded after a successful upload so the status timer polls it; the indexer
            // overwrites any entry for the same hash.
            this._automaticAnalyseInProgressByHash[fileInfo.Sha1] = new ValkyrieAnalyseOperationContext
            {
              AnalysisId = submitResponse.AnalysisId,
              HashSha1 = fileInfo.Sha1, ValkyrieFileInfo = fileInfo
            };
          }

          result = ValkyrieAnalysisResult.Create(response, submitResponse.AnalysisId, isSubmitted: true);
        }
      }
      catch (Exception e)
      {
        // Logged here with the hash, then rethrown so the caller can build a skip result.
        LogHelper.Trace(TraceEventType.Warning, TraceCategory.Scan, $"{e.GetType()} Exception was accured during uploading file {fileInfo.Sha1}");
        LogHelper.Trace(TraceEventType.Warning, TraceCategory.Scan, e.ToString());
        throw;
      }
      return result;
    }

    /// <summary>
    /// Builds the Cancelled skip result used whenever a cancellation is seen before or during
    /// upload.
    /// </summary>
    private static ValkyrieAnalysisResult CancelOperation(string originalFilePath, string sha1)
    {
      ValkyrieAnalysisResult result = ValkyrieAnalysisResult.CreateSkipInfo(sha1, "Cancelled by user.", SkippReasonEnum.Cancelled);
      Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : File {originalFilePath} cancelled by user");
      Trace.Flush();
      return result;
    }

    /// <summary>
    /// Callback for the main run. Results arriving after cancellation are dropped; each other
    /// result is counted and queued for progress reporting. Open verdicts that were not submitted
    /// join the watch list, while submitted ones are followed through the in-progress map instead.
    /// </summary>
    private void AddResult(ValkyrieAnalysisResult result, ValkyrieFileInfo info)
    {
      if (this._cancellationTokenSource.IsCancellationRequested)
      {
        return;
      }
      this._analysisResults.Add(result);
      Interlocked.Increment(ref this._fileScanned);

      this._analysedItems.TryAdd(result.SHA1, result);

      if (result.Verdict == ValkyrieVerdict.Undetected ||
        result.Verdict == ValkyrieVerdict.Pending ||
        result.Verdict == ValkyrieVerdict.FirstSeen)
      {
        if (!result.IsSubmitted)
        {
          lock (this._lookupSync)
          {
            info.PreviousValkyrieVerdict = result.Verdict;
            this._lookupContexts.Add(info);
          }
        }
      }
    }

    public string GetValkyrieDetailsLink()
    {
      return $"{ValkyrieApiUrls.GetBaseUri()}signup_apikey/{this._apiKey}";
    }

    /// <summary>
    /// Resets per-run state synchronously, then runs registration, scan start and parallel
    /// submission on a task whose token is the run's own.
    /// </summary>
    public void StartAnalyze(CamRegistration camRegistration, List<ValkyrieFileInfo> filesToAnalyze,
      string login, string password, int machineCount, NetworkCredential proxyCredential)
    {
      this._analysedItems = new ConcurrentDictionary<string, ValkyrieAnalysisResult>();
      this._machineCount = machineCount;
      this._fileScanned = 0;
      this._cancellationTokenSource?.Dispose();
      this._cancellationTokenSource = new CancellationTokenSource();

      CancellationToken cancellationToken = this._cancellationTokenSource.Token;
      // Fires when AnalyzeAsyncCancel cancels the token, so a cancelled run still raises
      // AnalyzeCompleted while the NotOnCanceled continuation is skipped.
      cancellationToken.Register(() => this.OnAnalyzeCompleted());
      _ = Task.Factory.StartNew((t) =>
    {
      // Register the API and generate a key
      RegisterWithResponse registerWith = this.Register(camRegistration, proxyCredential);
      // A nonzero code throws, faulting the task; OnAnalyzeCompleted(Task) then reports the
      // exception.
      if (registerWith.ReturnCode != 0)
      {
        throw new ValkyrieRegistrationFailedException(registerWith);
      }

      this._analysisResults = [];
      this._pendingItemsResolved.Clear();
      lock (this._automaticAnalyseSync) this._automaticAnalyseInProgressByHash.Clear();
      this._login = login;
      this._password = password;
      this.OnAnalyzeStarted();

      // With no files the run ends right after AnalyzeStarted, and the continuation raises
      // AnalyzeCompleted with empty results.
      if (filesToAnalyze.Count == 0)
      {
        return;
      }

      StartAndFinalizeScanResponse r;
      // Taken under the same lock as the status timer's lazy opener, so the two never start scans
      // at the same moment.
      lock (this._aptScanIdLock)
      {
        r = ValkyrieWebApiProvider.StartScan(new StartScanRequest(registerWith.Key));
        this._aptScanId = r.AptScanId;
      }

      if (r.ReturnCode != ErrorCodesEnum.Successful)
      {
        Trace.WriteLine("apt_start_scan failed. " + r.ResultDescription);
        throw new InvalidOperationException(r.ResultDescription);
      }

      System.Threading.Thread.Sleep(2 * 1000);

      // The progress timer is armed before submissions begin, so results are reported while the
      // batch is still running.
      this._progressNotifyTimer.Change(1000, -1);
      this._filesCount = filesToAnalyze.Count;
      this.SubmitToAutomaticAnalysis(filesToAnalyze, this._cancellationTokenSource.Token, this.AddResult, parallels: true);
    }, TaskCreationOptions.None, cancellationToken
    ).ContinueWith(this.OnAnalyzeCompleted, TaskContinuationOptions.NotOnCanceled);
    }

    /// <summary>
    /// Fields are nulled after disposal so the timer callbacks' null-conditional Change calls do
    /// nothing afterwards.
    /// </summary>
    public void Dispose()
    {
      this._progressNotifyTimer?.Dispose();
      this._progressNotifyTimer = null;
      this._checkStatusesTimer?.Dispose();
      this._checkStatusesTimer = null;
      this._cancellationTokenSource?.Dispose();
      this._cancellationTokenSource = null;
    }
  }
}

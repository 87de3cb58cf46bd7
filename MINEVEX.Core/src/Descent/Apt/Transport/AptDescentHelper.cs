/*
 * Deploys a scanner service to a remote host, then polls a status file that the scanner writes
 * into a remote working directory until the scan completes, fails or is cancelled. The constructor
 * fixes the local paths of two list files. InitPaths derives the remote status, results and list
 * paths, and GetServiceParams turns those paths and the scan options into command-line switches.
 * ExecuteAction runs the base action, then reads the status file in a loop and raises enumeration,
 * progress, completion, results or failure events by stage. On completion the remote results file
 * is copied beside the application, and its local path is handed out through an event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using MINEVEX.Core.Properties;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Descent.Exceptions;
using MINEVEX.DeploymentCore.Descent.Exceptions.Transport;
using MINEVEX.DeploymentCore.Descent.Helpers;
using MINEVEX.DeploymentCore.Descent.Helpers.Transport;

namespace MINEVEX.Core.Descent.Apt.Transport
{
    public class AptDescentHelper : DescentHelper
    {
        #region Fields
        /// <summary>
        /// Package executables chosen by GetPackageFileName according to the target's bitness; both
        /// are looked up beside the entry assembly.
        /// </summary>
        private const string ScannerServiceX86FileName = "cmdapt86.exe";
        private const string ScannerServiceX64FileName = "cmdapt64.exe";
        /// <summary>
        /// The status file the polling loop reads; its content is decoded as UTF-16 text holding 13
        /// or 14 semicolon-separated fields.
        /// </summary>
        private const string ScanStatusFileName = "scan_status.txt";
        private const string ScanResultsFileName = "out.xml";
        /// <summary>
        /// Set once in the constructor; the same bare file names are used for the local copies and
        /// for the paths under the remote working directory.
        /// </summary>
        private readonly string TvlFileName;
        private readonly string TrlFileName;
        private readonly string TvlFileLocalPath;
        private readonly string TrlFileLocalPath;

        /// <summary>
        /// Switch templates filled by GetServiceParams; path values are wrapped in double quotes so
        /// paths with spaces stay one argument, while the port switches take bare numbers.
        /// </summary>
        private const string ScopeParamFormat = "--scope \"{0}\"";
        private const string OutputFileParamFormat = "--output \"{0}\"";
        private const string StatusFileParamFormat = "--status \"{0}\"";
        private const string TvlParamFormat = "--tvl \"{0}\"";
        private const string TrlParamFormat = "--trl \"{0}\"";
        private const string TcpPortParamFormat = "--flsTcpPort {0}";
        private const string UdpPortParamFormat = "--flsUdpPort {0}";
        /// <summary>
        /// Added only when the SkipGac application setting is true.
        /// </summary>
        private const string SkipGacParam = "--skipGAC";

        /// <summary>
        /// Remote paths filled by InitPaths. They stay null until it runs, so GetServiceParams,
        /// CleanUpBeforeActionStarted and ExecuteAction rely on it having run first.
        /// </summary>
        private string _responseFilePathForCurrentComputer;
        private string _resultsFile;
        private string _tvlFile;
        private string _trlFile;
        /// <summary>
        /// Local tvl and trl paths, returned for both bitnesses.
        /// </summary>
        private readonly string[] _additionalFiles;
        private const string AptScannerTempFolderName = "PelrevoMineVexScanner";
        /// <summary>
        /// Supplies the scan kind, the custom region flags and paths, and the UDP and TCP ports
        /// passed to the scanner.
        /// </summary>
        private readonly IScanOptions _options;
        #endregion

        #region Public Events
        /// <summary>
        /// Raised only while the status file reports the module-scanning stage.
        /// </summary>
        public event EventHandler<ScanProgressChangedEventArgs> ScanProgressChanged;
        /// <summary>
        /// Raised only for launch-type failures (missing, empty or malformed status file, or
        /// unexpected errors); a scanner crash or a reported failure stage throws without raising
        /// it.
        /// </summary>
        public event EventHandler<ScanFailedEventArgs> ScanFailed;
        public event EventHandler<ScanCompletedEventArgs> ScanCompleted;
        public event EventHandler<ScanResultsFileReceivedEventArgs> ScanResultsFileReceived;
        /// <summary>
        /// Raised just before the remote results file is copied locally.
        /// </summary>
        public event EventHandler<DescentHelperEventArgs> ReceivingResults;
        /// <summary>
        /// Raised for each of the four enumeration stages, carrying the stage that produced the
        /// update.
        /// </summary>
        public event EventHandler<AptEnumeratingEventArgs> EnumerationProgressChanged;
        #endregion

        #region Protected Methods
        /// <summary>
        /// The bitness is ignored; the same two list files are sent for 32-bit and 64-bit targets.
        /// </summary>
        protected override string[] GetAdditionalFilesToCopy(bool isX64)
        {
            return _additionalFiles;
        }
        #endregion

        #region Properties
        protected override string ServiceName
        {
            get { return "ScannerService.exe"; }
        }
        protected override string ServiceDisplayName
        {
            get { return "Pelrevo APT Scanner"; }
        }
        #endregion


        #region Constructors
        public AptDescentHelper(RemoteHostInfo info, IScanOptions options, CancellationToken cancellationToken)
            : base(info, cancellationToken)
        {
            // The base is the directory of the entry executable, not the process working
            // directory, so the list files must sit next to the launched program.
            var currentDirectory = new DirectoryInfo(Assembly.GetEntryAssembly().Location).Parent.FullName;
            TvlFileName = "tvl.txt";
            TrlFileName = "trl.txt";
            TrlFileLocalPath = currentDirectory + "\\" + TrlFileName;
            TvlFileLocalPath = currentDirectory + "\\" + TvlFileName;

            // Order is tvl, then trl.
            _additionalFiles = new[] { TvlFileLocalPath, TrlFileLocalPath };

            _options = options;
        }
        #endregion

        #region Private Methods
        protected override void InitPaths()
        {
            // Base paths are set up first. RemoteWorkingDirectory and TempFolderName are then
            // replaced by the scanner's own folder, and every remote file path below is built
            // under that folder.
            base.InitPaths();

            TempFolderName = AptScannerTempFolderName;
            RemoteWorkingDirectory = RemoteAdminPath + "\\" + AptScannerTempFolderName;
            _responseFilePathForCurrentComputer = RemoteWorkingDirectory + "\\" + ScanStatusFileName;
            _resultsFile = RemoteWorkingDirectory + "\\" + ScanResultsFileName;
            _tvlFile = RemoteWorkingDirectory + "\\" + TvlFileName;
            _trlFile = RemoteWorkingDirectory + "\\" + TrlFileName;
        }

        private void InvokeScanProgressChanged(ScanProgressChangedEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation; the other Invoke helpers follow
            // the same pattern.
            var handler = ScanProgressChanged;
            if (handler != null) handler(this, e);
        }
        private void InvokeScanFailed(ScanFailedEventArgs e)
        {
            var handler = ScanFailed;
            if (handler != null) handler(this, e);
        }
        private void InvokeScanCompleted(ScanCompletedEventArgs e)
        {
            var handler = ScanCompleted;
            if (handler != null) handler(this, e);
        }
        private void InvokeScanResultsFileReceived(ScanResultsFileReceivedEventArgs e)
        {
            var handler = ScanResultsFileReceived;
            if (handler != null) handler(this, e);
        }
        private void InvokeReceivingResults(DescentHelperEventArgs e)
        {
            var handler = ReceivingResults;
            if (handler != null) handler(this, e);
        }
        private void InvokeEnumerationProgressChanged(AptEnumeratingEventArgs e)
        {
            var handler = EnumerationProgressChanged;
            if (handler != null) handler(this, e);
        }
        protected override string GetPackageFileName(bool is64)
        {
            // Resolved against the same entry-assembly directory as the constructor's list files.
            var currentDirectory = new DirectoryInfo(Assembly.GetEntryAssembly().Location).Parent.FullName;
            if (is64)
                return currentDirectory + "\\" + ScannerServiceX64FileName;
            else
                return currentDirectory + "\\" + ScannerServiceX86FileName;
        }
        protected override string[] GetServiceParams()
        {
            // Resolved first, so an unsupported scan kind throws InvalidOperationException before
            // any switch is built.
            var scopeStr = GetScanScope(_options);

            // Switch order: scope, status file, output file, tvl, trl, the two fixed switches, UDP
            // port, TCP port, then the optional skip-GAC switch. Before InitPaths runs, the null
            // paths format as empty quotes.
            var lst = new List<string>();
            lst.Add(string.Format(ScopeParamFormat, scopeStr));
            lst.Add(string.Format(StatusFileParamFormat, _responseFilePathForCurrentComputer));
            lst.Add(string.Format(OutputFileParamFormat, _resultsFile));
            lst.Add(string.Format(TvlParamFormat, _tvlFile));
            lst.Add(string.Format(TrlParamFormat, _trlFile));
            // These two switches are sent for every scan kind, whatever the options say.
            lst.Add("--filter \"*\"");
            lst.Add("--scanPeOnly on");
            lst.Add(string.Format(UdpPortParamFormat, _options.UdpPort));
            lst.Add(string.Format(TcpPortParamFormat, _options.TcpPort));
            if (Settings.Default.SkipGac) lst.Add(SkipGacParam);
            return lst.ToArray();
        }

        private static string GetScanScope(IScanOptions options)
        {
            // Quick names three built-in regions, Full passes "?:" through unchanged, and Custom
            // builds the list from the option flags and paths.
            switch (options.ScanKind)
            {
                case ScanKind.Quick:
                    return "processes|drivers|autoruns";

                case ScanKind.Full:
                    return "?:";

                case ScanKind.Custom:
                    return GetScanRegionArgs(options);

                default:
                    throw new InvalidOperationException("Not supported scan kind");
            }
        }

        private static string GetScanRegionArgs(IScanOptions options)
        {
            // Example: with processes and autoruns enabled, drivers disabled and ScanPaths holding
            // "D:\Data", the result is "processes|autoruns|D:\Data". With no flags and no paths,
            // the result is an empty string.
            var result = new List<string>();
            if (options.ScanProcesses) result.Add("processes");
            if (options.ScanDrivers) result.Add("drivers");
            if (options.ScanAutoruns) result.Add("autoruns");
            // Paths follow the built-in regions in their given order; a null ScanPaths makes
            // AddRange throw ArgumentNullException.
            result.AddRange(options.ScanPaths);

            return string.Join("|", result);
        }

        protected override void CleanUpBeforeActionStarted()
        {
            base.CleanUpBeforeActionStarted();
            // Stale status and results files from an earlier run are removed, so the polling loop
            // cannot read an old Complete stage and report it as this run's result.
            if (File.Exists(_responseFilePathForCurrentComputer)) File.Delete(_responseFilePathForCurrentComputer);
            if (File.Exists(_resultsFile)) File.Delete(_resultsFile);
        }

        public override void ExecuteAction(string actionName, string[] args, int timeoutInMs)
        {
            // A cancellation already requested stops the method before the base action launches
            // anything.
            if (CancellationToken.IsCancellationRequested || RemoteHostInfo.IsCancelled)
                throw new OperationCanceledException();

            base.ExecuteAction(actionName, args, timeoutInMs);

            // Three retry budgets of 20. Each one counts consecutive failures of one kind and is
            // refilled when a later read shows that condition has passed.
            int fileNotFoundLimit = 20;
            int statusFileEmptyLimit = 20;
            int responseFileHeaderInvalidLimit = 20;
            while (true)
            {
                // Taken on every pass. Example: if the status file never appears, passes 1 to 19
                // leave the budget at 19 down to 1 and sleep one second each; pass 20 brings it to
                // 0 and the catch reports ScanLaunchFailed.
                if (fileNotFoundLimit > 0)
                    fileNotFoundLimit--;
                try
                {
                    if (CancellationToken.IsCancellationRequested || RemoteHostInfo.IsCancelled)
                        throw new OperationCanceledException();
                    // Null means the service state is unknown. Only a definite false is treated as
                    // a crash further down.
                    bool? status = 
                        
                        
                        ServiceHelper.IsServiceRunning();

                    // we should open even there is not status file yet, to not to miss scanner file at all
                    using (var fs = new FileStream(_responseFilePathForCurrentComputer, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // The file is opened with ReadWrite sharing so it can be read while the
                        // scanner still holds it open for writing; a missing file throws
                        // FileNotFoundException into the retry budget.
                        byte[] content;
                        try
                        {
                            // Length is read twice. If the scanner grows the file in between, the
                            // count exceeds the buffer and Read throws ArgumentException, which is
                            // handled as an empty read and retried.
                            content = new byte[fs.Length];
                            fs.Read(content, 0, (int)fs.Length);
                        }
                        catch (ArgumentException)
                        {
                            content = new byte[0];
                        }

                        // Encoding.Unicode is little-endian UTF-16, so the scanner must write the
                        // status text in that encoding.
                        var statusString = Encoding.Unicode.GetString(content);
                        if (string.IsNullOrEmpty(statusString))
                        {
                            if (statusFileEmptyLimit > 0)
                                statusFileEmptyLimit--;
                            // The file exists, so the missing-file budget is refilled even though
                            // the read counts as a failure.
                            fileNotFoundLimit = 20;
                            throw new StatusFileEmptyException();
                        }
                        // A non-empty read refills the budget, so only 20 empty reads in a row end
                        // the scan.
                        statusFileEmptyLimit = 20;

                        var statusArray = statusString.Split(';');

                        // Fourteen fields include a no-verdict count at index 12; thirteen fields
                        // omit it. In both layouts the last field is the fault text.
                        if ((statusArray.Length != 14) && (statusArray.Length != 13))
                        {
                            if (responseFileHeaderInvalidLimit > 0)
                            {
                                responseFileHeaderInvalidLimit--;
                            }
                            fileNotFoundLimit = 20;
                            throw new ResponseFileHeaderInvalidException();
                        }
                        responseFileHeaderInvalidLimit = 20;

                        int intStage;
                        // A field that fails to parse leaves its value at 0 rather than throwing,
                        // so a garbled number shows up as a zero count.
                        int.TryParse(statusArray[0], out intStage);
                        int processedFilesCount;
                        int.TryParse(statusArray[1], out processedFilesCount);
                        long fileSize;
                        long.TryParse(statusArray[2], out fileSize);
                        int totalFilesCount;
                        int.TryParse(statusArray[3], out totalFilesCount);
                        long totalSizeOfFilesEnumerated;
                        long.TryParse(statusArray[4], out totalSizeOfFilesEnumerated);
                        int unknownFilesCount;
                        int.TryParse(statusArray[5], out unknownFilesCount);
                        int emptyFilesCount;
                        int.TryParse(statusArray[6], out emptyFilesCount);
                        int failedToAnalyzeCount;
                        int.TryParse(statusArray[7], out failedToAnalyzeCount);
                        int emptyFilesFound;
                        int.TryParse(statusArray[8], out emptyFilesFound);
                        int safeFilesCount;
                        int.TryParse(statusArray[9], out safeFilesCount);
                        int malwaresCount;
                        int.TryParse(statusArray[10], out malwaresCount);
                        int skippedFilesCount;
                        int.TryParse(statusArray[11], out skippedFilesCount);

                        var noVerdictFilesCount = 0;
                        var faultString = string.Empty;

                        // Index 12 is the no-verdict count only in the 14-field layout; otherwise
                        // that count stays 0 and index 12 is the fault text.
                        if (statusArray.Length == 14)
                        {
                            int.TryParse(statusArray[12], out noVerdictFilesCount);
                            faultString = statusArray[13];
                        }
                        else if (statusArray.Length == 13)
                        {
                            faultString = statusArray[12];
                        }

                        // The cast does not validate the value; numbers outside the enumeration
                        // reach the default case below.
                        var stage = (EnAptStage)intStage;


                        // Every stage except Complete refills the missing-file budget. On Complete
                        // the budget is not refilled, so a FileNotFoundException from copying the
                        // results file is retried only with what is left: if the first pass is
                        // Complete, the budget is 19, and the copy fails for good on pass 20.
                        if (stage != EnAptStage.EnApt_Complete)
                        {
                            fileNotFoundLimit = 20;
                        }

                        // Notice about service's crush
                        if (status.HasValue && (status.Value == false) && (stage != EnAptStage.EnApt_Complete) && (stage != EnAptStage.EnApt_Failed))
                            throw new DescentException(DescentStatus.ActionFailed, "scanner was crashed.");

                        // Empty files are counted as unknown. Example: 5 unknown and 2 empty gives
                        // UnknownFilesFound = 7.
                        var unknownFilesFound = unknownFilesCount + emptyFilesCount;
                        switch (stage)
                        {
                            // Pending and WritingReport raise no event; the loop just waits three
                            // seconds and reads again.
                            case EnAptStage.EnApt_Pending:
                                break;

                            case EnAptStage.EnApt_EnumeratingProcesses:
                                // All four enumeration stages build identical arguments that
                                // differ only in Stage. Field 1 is reported as the enumerated file
                                // count and field 2 as their size.
                                InvokeEnumerationProgressChanged(new AptEnumeratingEventArgs(RemoteHostInfo.TargetUid)
                                {
                                    EnumeratedFilesCount = processedFilesCount,
                                    EnumeratedFilesSize = fileSize,
                                    HostName = RemoteHostInfo.HostName,
                                    Stage = stage,
                                });

                                break;

                            case EnAptStage.EnApt_EnumeratingDrivers:
                                InvokeEnumerationProgressChanged(new AptEnumeratingEventArgs(RemoteHostInfo.TargetUid)
                                {
                                    EnumeratedFilesCount = processedFilesCount,
                                    EnumeratedFilesSize = fileSize,
                                    HostName = RemoteHostInfo.HostName,
                                    Stage = stage,
                                });
                                break;

                            case EnAptStage.EnApt_EnumeratingAutoruns:
                                InvokeEnumerationProgressChanged(new AptEnumeratingEventArgs(RemoteHostInfo.TargetUid)
                                {
                                    EnumeratedFilesCount = processedFilesCount,
                                    EnumeratedFilesSize = fileSize,
                                    HostName = RemoteHostInfo.HostName,
                                    Stage = stage,
                                });

                                break;

                            case EnAptStage.EnApt_EnumeratingFolder:
                                InvokeEnumerationProgressChanged(new AptEnumeratingEventArgs(RemoteHostInfo.TargetUid)
                                {
                                    EnumeratedFilesCount = processedFilesCount,
                                    EnumeratedFilesSize = fileSize,
                                    HostName = RemoteHostInfo.HostName,
                                    Stage = stage,
                                });
                                break;

                            case EnAptStage.EnApt_ScaningModules:

                                // Skipped files are taken out of the scanned total. Example: 120
                                // total and 20 skipped gives TotalFilesScanned = 100; with 200
                                // enumerated, Percentage is 50.
                                InvokeScanProgressChanged(new ScanProgressChangedEventArgs(RemoteHostInfo.TargetUid)
                                {
                                    HostName = RemoteHostInfo.HostName,
                                    EnumeratedFilesCount = processedFilesCount,
                                    EnumeratedFilesSize = fileSize,
                                    TotalFilesScanned = totalFilesCount - skippedFilesCount,
                                    UnknownFilesFound = unknownFilesFound,
                                    SafeFilesFound = safeFilesCount,
                                    MalwaresFound = malwaresCount,
                                    SkippedFilesCount = skippedFilesCount,
                                    FailedToAnalyzeFilesCount = failedToAnalyzeCount,
                                    NoVerdictFilesCount = noVerdictFilesCount,
                                });
                                break;

                            case EnAptStage.EnApt_WritingReport:
                                break;

                            case EnAptStage.EnApt_Complete:
                                // The base response is marked successful before any completion
                                // event is raised.
                                _response.Status = DescentStatus.Success;
                                InvokeScanCompleted(new ScanCompletedEventArgs(RemoteHostInfo.TargetUid)
                                {
                                    TotalFilesScanned = totalFilesCount - skippedFilesCount,
                                    UnknownFilesFound = unknownFilesFound,
                                    SafeFilesFound = safeFilesCount,
                                    MalwaresFound = malwaresCount,
                                    NoVerdictFilesCount = noVerdictFilesCount,
                                    FailedToAnalyzeFilesCount = failedToAnalyzeCount,
                                    SkippedFilesCount = skippedFilesCount
                                });
                                // The local copy goes in the application's base directory, named
                                // as the host name, an underscore and the local time as 14 digits
                                // from year to second, with an .xml extension.
                                var tempFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format("{0}_{1:yyyyMMddHHmmss}.xml", RemoteHostInfo.HostName, DateTime.Now));

                                InvokeReceivingResults(new DescentHelperEventArgs(RemoteHostInfo.TargetUid));
                                // Overwrite is allowed, so a second completion for the same host
                                // within the same second replaces the earlier copy.
                                File.Copy(_resultsFile, tempFilePath, true);
                                InvokeScanResultsFileReceived(new ScanResultsFileReceivedEventArgs(RemoteHostInfo.TargetUid)
                                {
                                    HostName = RemoteHostInfo.HostName,
                                    FileName = tempFilePath,
                                    EnumeratedFilesCount = processedFilesCount,
                                    EnumeratedFilesSize = fileSize,
                                    TotalFilesScanned = totalFilesCount - skippedFilesCount,
                                    UnknownFilesFound = unknownFilesFound,
                                    SafeFilesFound = safeFilesCount,
                                    MalwaresFound = malwaresCount,
                                    EmptyFilesFound = emptyFilesFound,
                                    SkippedFilesCount = skippedFilesCount,
                                    FailedToAnalyzeFilesCount = failedToAnalyzeCount,
                                    NoVerdictFilesCount = noVerdictFilesCount
                                });
                                // The only normal exit from the polling loop.
                                return;
                            case EnAptStage.EnApt_Failed:
                                string message = "Error returned from a remote computer: " + faultString;

                                // A fault text containing that specific code maps to
                                // WindowsServiceError, and any other text maps to ActionFailed.
                                // Both go out through the DescentException catch unchanged,
                                // without a ScanFailed event.
                                if (faultString.Contains("0x800705aa"))
                                {
                                    throw new DescentException(DescentStatus.WindowsServiceError, message);
                                }
                                else
                                {
                                    throw new DescentException(DescentStatus.ActionFailed, message);
                                }
                            default:
                                // Not a DescentException, so the generic catch below turns it into
                                // ScanLaunchFailed with this message and raises ScanFailed.
                                throw new ArgumentException(string.Format("Unknown EnAptStage value: {0}", intStage));
                        }
                        // Three seconds between reads on non-terminal stages; the error paths
                        // below wait one second instead.
                        Thread.Sleep(3000);
                    }

                }
                catch (FileNotFoundException ex)
                {
                    // The budget has run out only after 20 consecutive misses; otherwise the loop
                    // waits one second and tries again.
                    if (fileNotFoundLimit == 0)
                    {
                        InvokeScanFailed(new ScanFailedEventArgs(RemoteHostInfo.TargetUid) { HostName = RemoteHostInfo.HostName, Status = DescentStatus.ScanLaunchFailed });
                        throw new DescentException(DescentStatus.ScanLaunchFailed, ex.Message);
                    }
                    else
                        Thread.Sleep(1000);
                }
                catch (ResponseFileHeaderInvalidException ex)
                {
                    if (responseFileHeaderInvalidLimit == 0)
                    {
                        InvokeScanFailed(new ScanFailedEventArgs(RemoteHostInfo.TargetUid) { HostName = RemoteHostInfo.HostName, Status = DescentStatus.ScanLaunchFailed });
                        throw new DescentException(DescentStatus.ScanLaunchFailed, ex.Message);
                    }
                    else
                        Thread.Sleep(1000);
                }
                catch (StatusFileEmptyException ex)
                {
                    if (statusFileEmptyLimit == 0)
                    {
                        InvokeScanFailed(new ScanFailedEventArgs(RemoteHostInfo.TargetUid) { HostName = RemoteHostInfo.HostName, Status = DescentStatus.ScanLaunchFailed });
                        throw new DescentException(DescentStatus.ScanLaunchFailed, ex.Message);
                    }
                    else
                        Thread.Sleep(1000);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation from either source, whether raised before the read or inside
                    // it, leaves as ScanCanceledException.
                    throw new ScanCanceledException();
                }
                catch (ThreadAbortException taEx)
                {
                    // A boolean abort state marks a cancel request. Otherwise the runtime
                    // re-raises the ThreadAbortException at the end of this catch block, because
                    // it is not reset.
                    if (taEx.ExceptionState is bool)
                    {
                        throw new ScanCanceledException();
                    }
                }
                catch (DescentException)
                {
                    // Must come before the generic catch, so crash, failure-stage and
                    // budget-exhausted exceptions keep their own status instead of being wrapped
                    // as ScanLaunchFailed.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other error, including I/O errors while opening or reading the status
                    // file, raises ScanFailed and ends the scan as ScanLaunchFailed.
                    InvokeScanFailed(new ScanFailedEventArgs(RemoteHostInfo.TargetUid) { HostName = RemoteHostInfo.HostName, Status = DescentStatus.ScanLaunchFailed });
                    throw new DescentException(DescentStatus.ScanLaunchFailed, ex.Message);
                }
            }
        }

        #endregion

        #region Event's Placeholders

        /// <summary>
        /// Shared event data: the host, plus the enumerated file count and size reported by the
        /// status file.
        /// </summary>
        public class AptEventArgs : DescentHelperEventArgs
        {
            public AptEventArgs(Guid targetUid)
                : base(targetUid)
            { }

            public string HostName { get; set; }
            public int EnumeratedFilesCount { get; set; }
            public Int64 EnumeratedFilesSize { get; set; }
        }

        public class AptScanningEventArgs : AptEventArgs
        {
            public AptScanningEventArgs(Guid targetUid)
                : base(targetUid)
            { }

            public int TotalFilesScanned { get; set; }
            public int UnknownFilesFound { get; set; }
            public int SafeFilesFound { get; set; }
            public int MalwaresFound { get; set; }
            public int EmptyFilesFound { get; set; }
            public int SkippedFilesCount { get; set; }
            public int FailedToAnalyzeFilesCount { get; set; }
            public long TotalFilesSize { get; set; }
            public int NoVerdictFilesCount { get; set; }
            public double Percentage
            {
                get
                {
                    // Zero enumerated files gives 100. Completion arguments never set
                    // EnumeratedFilesCount, so they always report 100. Example: 50 scanned of 200
                    // enumerated gives 25.
                    return (EnumeratedFilesCount == 0) ? 100 : ((double)TotalFilesScanned / EnumeratedFilesCount) * 100;
                }
            }
        }

        public class ScanProgressChangedEventArgs : AptScanningEventArgs
        {
            public ScanProgressChangedEventArgs(Guid targetUid)
                : base(targetUid)
            { }
        }

        public class ScanFailedEventArgs : AptScanningEventArgs
        {
            public ScanFailedEventArgs(Guid targetUid)
                : base(targetUid)
            { }

            /// <summary>
            /// Every ScanFailed raised by ExecuteAction carries ScanLaunchFailed.
            /// </summary>
            public DescentStatus Status { get; set; }
        }

        public class ScanCompletedEventArgs : AptScanningEventArgs
        {
            public ScanCompletedEventArgs(Guid targetUid)
                : base(targetUid)
            { }
        }



        public class ScanResultsFileReceivedEventArgs : AptScanningEventArgs
        {
            public ScanResultsFileReceivedEventArgs(Guid targetUid)
                : base(targetUid)
            { }

            /// <summary>
            /// Full local path of the copied results file in the application's base directory.
            /// </summary>
            public string FileName { get; set; }
        }

        public class AptEnumeratingEventArgs : AptEventArgs
        {
            public AptEnumeratingEventArgs(Guid targetUid)
                : base(targetUid)
            { }

            public EnAptStage Stage { get; set; }
        }

        #endregion
    }
}

/*
 * Coordinates one scan run with two follow-up stages: cloud file lookups, and Valkyrie analysis of
 * files whose verdict stays open. Scanner events feed each computer's files into a verdict cache
 * keyed by SHA-1. Files without a verdict are queued for lookup, and lookup replies come back
 * through the same merge method. Files the distinct-file helper selects go to the Valkyrie client.
 * Before that client reports a start they are buffered, and the buffer is flushed when it does.
 * Valkyrie progress replaces per-hash placeholders in time-ordered buckets, which readers poll by
 * timestamp. TryInvokeEndScan runs after most events and ends the Valkyrie scan once the scan,
 * lookups and queued files are all finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.FLS;
using System.Security.Cryptography;
using System.Text;
using MINEVEX.Core.Descent;
using MINEVEX.Core.Internal;
using MINEVEX.Core.Properties;
using MINEVEX.Core.Reports;
using MINEVEX.Core.Storage;
using MINEVEX.Core.Valkyrie;
using MINEVEX.DAL.Enums;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;
using CloudVerdict = MINEVEX.Core.Descent.Apt.CloudVerdict;
using MINEVEX.Valkyrie;
using CamRegistration = MINEVEX.Core.Valkyrie.CamRegistration;
using ValkyrieVerdict = MINEVEX.Core.Valkyrie.ValkyrieVerdict;
using Valkyrie.WebApiProvider.Enums;

namespace MINEVEX.Core.Apt
{
    public class MineVexManager : IMineVexManager, IDisposable
    {
        #region Fields

        private readonly IDescentSubSystem _descentSubSystem;
        private readonly IAptScannerFactory _aptScannerFactory;
        private readonly IFlsManager _flsManager;
        private readonly IStorageSubSystem _entityStorage;
        /// <summary>
        /// Not readonly, because Dispose sets it to null after unsubscribing.
        /// </summary>
        private IValkyrieClientEx _valkyrieClient;
        private readonly IDistinctFileHelper _distinctHelper;
        /// <summary>
        /// Decides whether new Valkyrie candidates are sent at once or buffered in
        /// _queueToValkyrie. Both the write in OnValkyrieAnalyzeStarted and the read in
        /// AddResultsToDictionary happen under the _queueToValkyrie lock, so each file is either
        /// buffered before the flush or sent after it.
        /// </summary>
        private bool _valkyrieScanStarted = false;
        private readonly IReportBuilderFactory _reportBuilderFactory;
        /// <summary>
        /// Number of lookups handed to the FLS manager and not yet answered. Each enqueue adds its
        /// count, and each batch of lookup replies subtracts its length.
        /// </summary>
        private int _filesWithFlsErrorCount;

        /// <summary>
        /// Last known cloud verdict per file hash, compared without regard to case. It also serves
        /// as the lock for verdict merging, and that lock is always taken before the
        /// ValkyrieAnalysisResult lock.
        /// </summary>
        private readonly Dictionary<string, IAptVerdictContext> _flsHashResults = new Dictionary<string, IAptVerdictContext>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Clones of verdicts changed by a later result, read by GetModifiedFileVerdicts.
        /// </summary>
        private readonly HashSet<IAptVerdictContext> _verdictUpdateHistory = new HashSet<IAptVerdictContext>();

        /// <summary>
        /// Latest Valkyrie result per hash. InQueue placeholders sit here until the client answers.
        /// The dictionary is also the lock for all Valkyrie bookkeeping.
        /// </summary>
        public Dictionary<string, IValkyrieAnalysisResult> ValkyrieAnalysisResult { get; } = new Dictionary<string, IValkyrieAnalysisResult>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Valkyrie candidates collected before the client reported a start.
        /// OnValkyrieAnalyzeStarted sends them and empties the buffer.
        /// </summary>
        private readonly Dictionary<string, CloudVerdict> _queueToValkyrie = new Dictionary<string, CloudVerdict>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Hashes from remote-scanner results that still wait for a Valkyrie answer. While any
        /// remain, TryInvokeEndScan does not ask the client to finish the scan on storage.
        /// </summary>
        private readonly HashSet<string> _shouldSendToValkyrie = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// InQueue placeholders not yet answered. It must reach zero before the end of the scan is
        /// sent.
        /// </summary>
        private int _filesShouldSendToValkyrieCount = 0;
        /// <summary>
        /// Three states. Null means analysis started and no finish step has been taken. False means
        /// the storage finish was requested, and it is also the initial value. True means the end
        /// of the scan was sent or the scan was stopped.
        /// </summary>
        private bool? _isValkyrieScanEnded = false;

        private DateTime? _latestValkyrieVerdictUpdate = null;

        /// <summary>
        /// Results grouped by the UTC time they last changed, in time order, so readers can take
        /// only the buckets newer than their last poll.
        /// </summary>
        private readonly SortedDictionary<DateTime, List<IValkyrieAnalysisResult>> _valkyrieAnalysisResultsModified =
            new SortedDictionary<DateTime, List<IValkyrieAnalysisResult>>();

        /// <summary>
        /// Reverse index from a hash to its bucket time in _valkyrieAnalysisResultsModified. It
        /// lets an update move a result out of its old bucket.
        /// </summary>
        private readonly Dictionary<string, DateTime> _valkyrieHashAndModifiedDateMapped =
            new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);



        #endregion

        #region Events

        public event EventHandler<ValkyrieAnalyzeProgressChangedEventArgs<FileResult>> ValkyrieAnalyzeProgressChanged;
        /// <summary>
        /// Raised on a separate task, so handlers run off the thread that merged the verdicts.
        /// </summary>
        public event EventHandler<FlsRequestEventArgs<IAptVerdictContext>> FlsAnalyzeProgressChanged;
        public event EventHandler<AnalyzeCompletedEventArgs> ValkyrieAnalyzeCompleted;
        public event EventHandler ValkyrieAnalyzeStarted;
        #endregion
        #region Properties

        /// <summary>
        /// Replaced with a new GUID on every change to the Valkyrie results. It is one of the
        /// inputs to CurrentOperationUid.
        /// </summary>
        public Guid ValkyrieOperationUid { get; private set; }

        private void AddValkyrieResults(IValkyrieAnalysisResult[] results, bool fromRemoteScanner)
        {
            lock (ValkyrieAnalysisResult)
            {
                // Calls that fall in the same clock tick share one bucket, because an existing
                // bucket for tm is reused.
                var tm = DateTime.UtcNow;

                List<IValkyrieAnalysisResult> items;
                _valkyrieAnalysisResultsModified.TryGetValue(tm, out items);

                // Every placeholder counts toward the pending total. Only remote-scanner hashes
                // are also tracked in _shouldSendToValkyrie.
                _filesShouldSendToValkyrieCount += results.Length;
                foreach (var r in results)
                {
                    
                    if (items == null)
                    {
                        items = new List<IValkyrieAnalysisResult>(results.Length );
                        _valkyrieAnalysisResultsModified[tm] = items;
                    }
                    items.Add(r);

                    _valkyrieHashAndModifiedDateMapped[r.Sha1] = tm;
                    // The hash must not be present yet, since Dictionary.Add throws on a duplicate
                    // key.
                    ValkyrieAnalysisResult.Add(r.Sha1, r);

                    if(fromRemoteScanner) _shouldSendToValkyrie.Add(r.Sha1);
                }
                
                ValkyrieOperationUid = Guid.NewGuid();
                // Queued files are changes too: readers see them in analysis before any verdict.
                if (!_latestValkyrieVerdictUpdate.HasValue || tm > _latestValkyrieVerdictUpdate.Value)
                    _latestValkyrieVerdictUpdate = tm;
            }
        }

        /// <summary>
        /// Replaces the stored result of each known hash and moves it into the bucket for now.
        /// Hashes that were never added as placeholders are skipped.
        /// </summary>
        public void UpdateValkyrieResults(IValkyrieAnalysisResult[] results)
        {
            lock (ValkyrieAnalysisResult)
            {
                var tm = DateTime.UtcNow;

                List<IValkyrieAnalysisResult> items;
                _valkyrieAnalysisResultsModified.TryGetValue(tm, out items);

                foreach (var r in results)
                {
                    IValkyrieAnalysisResult val;


                    if (ValkyrieAnalysisResult.TryGetValue(r.Sha1, out val))
                    {
                        // The indexer cannot miss here, because AddValkyrieResults writes this map
                        // and ValkyrieAnalysisResult together.
                        var prevTm = _valkyrieHashAndModifiedDateMapped[val.Sha1];
                        _valkyrieHashAndModifiedDateMapped[val.Sha1] = tm;
                        var prevItems = _valkyrieAnalysisResultsModified[prevTm];
                        // An empty bucket is dropped instead of kept. Otherwise the sorted map
                        // would fill with empty time keys. The bucket of this same tick stays,
                        // since the result is added to it below.
                        if (prevItems.Count == 1 && prevItems != items)
                            _valkyrieAnalysisResultsModified.Remove(prevTm);
                        else
                            prevItems.Remove(val);

                        ValkyrieAnalysisResult.Remove(r.Sha1);

                        if (items == null)
                        {
                            items = new List<IValkyrieAnalysisResult>(results.Length);
                            _valkyrieAnalysisResultsModified[tm] = items;
                        }

                        items.Add(r);
                        
                        // The first real answer for a placeholder settles one pending file. Later
                        // updates of the same hash no longer touch the counters, because its
                        // stored verdict is no longer InQueue.
                        if (val.Verdict == ValkyrieVerdict.InQueue)
                        {
                            if (_filesShouldSendToValkyrieCount > 0)
                                _filesShouldSendToValkyrieCount--;

                            _shouldSendToValkyrie.Remove(val.Sha1);
                        }


                        ValkyrieAnalysisResult.Add(r.Sha1, r);
                    }
                    
                }

                // Any non-empty batch renews the operation GUID, even when none of its hashes
                // matched.
                if (results.Any())
                {
                    ValkyrieOperationUid = Guid.NewGuid();
                    if (!_latestValkyrieVerdictUpdate.HasValue || tm > _latestValkyrieVerdictUpdate.Value)
                        _latestValkyrieVerdictUpdate = tm;
                }
            }
        }

        /// <summary>
        /// Returns the Valkyrie results that changed after modifiedDate, plus a timestamp the
        /// caller passes back on its next call. It also fills the out map with the current results
        /// of the hashes listed in modules, whatever their age.
        /// </summary>
        public IValkyrieTrackableInfo GetModifiedValkyrieVerdicts(DateTime? modifiedDate, Dictionary<string, IModule> modules, out Dictionary<string, IValkyrieAnalysisResult> valkyrieAnalysisResults)
        {
            valkyrieAnalysisResults =  new Dictionary<string, IValkyrieAnalysisResult>(StringComparer.OrdinalIgnoreCase);
            
            // Fast path for a caller that is already up to date. If no update has happened yet,
            // the comparison with null is false and the slow path runs.
            if (modules.Count == 0 && modifiedDate.HasValue && modifiedDate >= _latestValkyrieVerdictUpdate)
                return new ValkyrieTrackableInfo(modifiedDate, new IValkyrieAnalysisResult[0]);


            KeyValuePair<DateTime, List<IValkyrieAnalysisResult>>[] resultsInternal;
            DateTime? latestValkyrieVerdictUpdate;
            // Copies the buckets under the lock, so the scan below does not conflict with writers.
            lock (ValkyrieAnalysisResult)
            {
                latestValkyrieVerdictUpdate = _latestValkyrieVerdictUpdate;
                resultsInternal = _valkyrieAnalysisResultsModified.Select(r =>  new KeyValuePair<DateTime, List<IValkyrieAnalysisResult>>(r.Key, new List<IValkyrieAnalysisResult>(r.Value))).ToArray();
            }

            if(!latestValkyrieVerdictUpdate.HasValue)
                return new ValkyrieTrackableInfo(modifiedDate, new IValkyrieAnalysisResult[0]);

            var results = new List<IValkyrieAnalysisResult>();
            // Walks from the newest bucket to the oldest. For buckets t1<t2<t3 and modifiedDate=t2
            // with no modules, t3 is added, t2 is not later, and the loop stops there. With
            // modules the loop keeps going through all buckets to fill the out map.
            for (var i = resultsInternal.Length - 1; i >= 0; i--)
            {
                var values = resultsInternal[i];
                if (!modifiedDate.HasValue || values.Key > modifiedDate.Value)
                    results.AddRange(values.Value);
                else if (modules.Count == 0)
                    break;

                foreach (var val in values.Value)
                {
                    if (modules.ContainsKey(val.Sha1))
                        valkyrieAnalysisResults.Add(val.Sha1, val);
                }
            }

            // The latest update time becomes the caller's next modifiedDate.
            return new ValkyrieTrackableInfo(latestValkyrieVerdictUpdate, results.ToArray());
        }
        
        #endregion

        public IAggregatedAptScanResult AggregatedScanResults { get; private set; }

        public Guid FlsLookupOperationUid { get; private set; }

        /// <summary>
        /// An empty sequence when no scan has started yet.
        /// </summary>
        private IEnumerable<IAptScanResult> GetResultsEnumerator() => AggregatedScanResults?.ScanResults ?? new IAptScanResult[0];

        /// <summary>
        /// Applies lookup verdicts to the files of every scan result and recalculates their
        /// statistics. Files already marked Malware keep their verdict. Storage is written and
        /// FlsLookupOperationUid renewed only if some file changed.
        /// </summary>
        private void UpdateLastResult(Dictionary<string, CloudVerdict> resultsWithoutErrors, VerdictSource verdictSource)
        {
            bool updateWasApplied = false;
            foreach (var scanResult in GetResultsEnumerator().ToArray())
            {
                // Files already marked malware are never overwritten here; a file whose lookup
                // failed takes the verdict a later lookup found.
                var badFiles = scanResult.Files.Where(f => f.Cloud != CloudVerdict.Malware).ToArray();

                foreach (var badFile in badFiles)
                {
                    if (resultsWithoutErrors.ContainsKey(badFile.Sha1))
                    {
                        badFile.Cloud = resultsWithoutErrors[badFile.Sha1];
                        updateWasApplied = true;
                    }
                }

                scanResult.RecalculateStatistics();
            }

            if (updateWasApplied)
            {
                _entityStorage.UpdateVerdictForOperation(AggregatedScanResults.OperationUid, resultsWithoutErrors, verdictSource);
                FlsLookupOperationUid = Guid.NewGuid();
            }
        }

        public MineVexManager(IDescentSubSystem descentSubSystem, IValkyrieClientEx valkyrieClient, IFlsManager manager, IAptScannerFactory aptScannerFactory, IDistinctFileHelper distinctHelper, IStorageSubSystem storage, IReportBuilderFactory reportBuilderFactory)
        {
            _descentSubSystem = descentSubSystem;
            _entityStorage = storage;
            _aptScannerFactory = aptScannerFactory;
            _distinctHelper = distinctHelper;
            _reportBuilderFactory = reportBuilderFactory;

            _valkyrieClient = valkyrieClient;
            // The base address comes from application settings, before any call to the client.
            _valkyrieClient.SetBaseUri(new Uri(Settings.Default.alvezaBaseUrl));
            _valkyrieClient.AnalyzeProgressChanged += OnValkyrieClientProgressChanged;
            _valkyrieClient.AnalyzeCompleted += OnValkyrieManagerAnalyzeCompleted;
            _valkyrieClient.AnalyzeStarted += OnValkyrieAnalyzeStarted;


            _flsManager = manager;
            _flsManager.FlsAnalyzed += FlsManagerOnAnalyzed;
        }

        /// <summary>
        /// Resets the Valkyrie state for a new analysis and then sends the candidates buffered
        /// during the scan, with fromRemoteScanner set to true.
        /// </summary>
        private void OnValkyrieAnalyzeStarted(object sender, ValkyrieAnalyzeStartedEventArgs e)
        {
            _isValkyrieScanEnded = null;
            _filesShouldSendToValkyrieCount = 0;
            ValkyrieAnalysisResult.Clear();
            _shouldSendToValkyrie.Clear();
            _valkyrieAnalysisResultsModified.Clear();
            ValkyrieOperationUid = Guid.NewGuid();
            ValkyrieAnalyzeStarted?.Invoke(this, EventArgs.Empty);
            // Setting the flag under the same lock as the flush means no file can land in the
            // buffer after it has been emptied.
            lock (_queueToValkyrie)
            {
                _valkyrieScanStarted = true;
                if(_queueToValkyrie.Count > 0)
                    AddFilesToValkyrieAnalysis(true, _queueToValkyrie);
                _queueToValkyrie.Clear();
            }

            // If the scan has already finished, the full distinct file set is released for
            // submission now. Otherwise OnScanCompleted releases it later.
            if (!AggregatedScanResults.IsOperationInProgress())
            {
                var scanResults = GetResultsEnumerator().ToArray();
                _valkyrieClient.AllowSubmit(_distinctHelper.GetDistinctFileInfoDict(scanResults));
            }

            TryInvokeEndScan();
        }

        /// <summary>
        /// Raises the completion event again with this manager as sender and a copy of the
        /// arguments.
        /// </summary>
        private void OnValkyrieManagerAnalyzeCompleted(object sender, AnalyzeCompletedEventArgs e)
        {
            var arg = new AnalyzeCompletedEventArgs(e.Error, e.Cancelled, e.UserState);
            ValkyrieAnalyzeCompleted?.Invoke(this, arg);
        }

        private void OnValkyrieClientProgressChanged(object sender, ValkyrieAnalyzeProgressChangedEventArgs<IValkyrieAnalysisResult> e)
        {
            var progress = e.ProgressInfo;

            // Stored results are updated before subscribers are notified, so handlers already see
            // the new verdicts.
            UpdateValkyrieResults(progress.Results);


            if(ValkyrieAnalyzeProgressChanged != null)
            {
                // Building the per-file results costs a join over all scan results, so it is done
                // only when someone is subscribed.
                var progressResults = GetFullResult(progress.Results, GetResultsEnumerator().ToArray()).Values;
                var fullProgress = new ProgressInfo<FileResult>(progress.TotalFileCount, progress.ProcessedFileCount, progressResults.ToArray());
                ValkyrieAnalyzeProgressChanged(this, new ValkyrieAnalyzeProgressChangedEventArgs<FileResult>(e.Percent, fullProgress));
            }

            TryInvokeEndScan();
        }

        /// <summary>
        /// Runs only after the scan and Valkyrie analysis have both started, the scan is no longer
        /// in progress and the end has not been sent. Both steps below can fire in the same call.
        /// </summary>
        private void TryInvokeEndScan()
        {
            lock (_flsHashResults)
            {
                lock (ValkyrieAnalysisResult)
                {
                    if(AggregatedScanResults != null && 
                        !AggregatedScanResults.IsOperationInProgress() && 
                        _valkyrieScanStarted &&
                        _isValkyrieScanEnded != true)
                    {
                        // Runs once per analysis, when all remote-scanner files are answered: it
                        // moves the state from null to false.
                        if (_shouldSendToValkyrie.Count == 0 && !_isValkyrieScanEnded.HasValue)
                        {
                            _isValkyrieScanEnded = false;
                            _valkyrieClient.TryFinishUsersScanOnStorage();
                        }
                            

                        // Needs both no open lookups and no open placeholders. Setting true first
                        // keeps later calls from sending the end again.
                        if(_filesWithFlsErrorCount == 0 && _filesShouldSendToValkyrieCount == 0)
                        {
                             _isValkyrieScanEnded = true;
                           _valkyrieClient.SendEndScanAsync();
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Joins a batch of Valkyrie results with the bad files of each scan result. The result has
        /// one FileResult per hash, listing every distinct pair of computer IP and file path where
        /// that hash was found. Bad files with no result in the batch are left out.
        /// </summary>
        private static Dictionary<string, FileResult> GetFullResult(IEnumerable<IValkyrieAnalysisResult> valkyrieResult,
            IEnumerable<IAptScanResult> scanResults)
        {
            var dict = new Dictionary<string, FileResult>(StringComparer.OrdinalIgnoreCase);

            var filesWithStatuses = valkyrieResult as IValkyrieAnalysisResult[] ?? valkyrieResult.ToArray();

            foreach (var scanResult in scanResults)
            {
                foreach (var badFile in scanResult.BadFiles)
                {
                    FileResult result;
                    // On a miss, TryGetValue leaves result null. It stays null unless the batch
                    // has an entry for the file.
                    if (!dict.TryGetValue(badFile.Sha1, out result))
                    {
                        var artifact = filesWithStatuses.FirstOrDefault(v => string.Equals(v.Sha1, badFile.Sha1, StringComparison.OrdinalIgnoreCase));
                        if (artifact != null)
                        {
                            result = new FileResult(badFile, artifact);
                            dict.Add(result.Sha1, result);
                        }
                    }

                    if (result != null && scanResult.AptReport != null && scanResult.AptReport.Computer != null)
                    {
                        var comp = scanResult.AptReport.Computer;
                        var computer = new ComputerInformation(comp, scanResult.TargetUid);

                        // Entries on the same IP with different paths can still be added.
                        if (!result.Computers.Any(c => c.IP == computer.IP && c.FilePath == badFile.Path))
                        {
                            computer.FilePath = badFile.Path;
                            result.Computers.Add(computer);
                        }
                    }
                }
            }

            return dict;
        }

        private List<IValkyrieFileInfo> GetDistinctUnknownFileInfo(IAptScanResult[] results)
        {
            var fileList = _distinctHelper.GetDistinctFileInfo(results);

            return fileList;
        }


        /// <summary>
        /// The FLS ports are updated from the options before the scanner is created. The handlers
        /// attached here are removed in OnScanCompleted.
        /// </summary>
        public IAptScanner GetAptScanner(IComputer[] targets, IDevicesSourceDescription devicesSourceDescription, IScanOptions options)
        {
            _flsManager.UpdateFlsPorts(options.UdpPort, options.TcpPort);
            IAptScanner scanner = _aptScannerFactory.CreateAptScanner(_descentSubSystem, targets, devicesSourceDescription, options);

            scanner.ScanStarted += OnScanStarted;
            scanner.ComputerScanCompleted += OnScannerOnScanCompleted;
            scanner.ScanCompleted += OnScanCompleted;

            return scanner;
        }

        private void OnScannerOnScanCompleted(object sender, ComputerScanCompletedEventArgs args)
        {
            var files = args.CompletedResult.Files.ToArray();

            // Files may take a verdict cached from another computer. Statistics are then
            // recalculated before the result is saved, so storage holds the merged verdicts.
            bool wasVerdictUpdated =  AddResultsToDictionary(files, true);
            if (wasVerdictUpdated)
                args.CompletedResult.RecalculateStatistics();
            _entityStorage.SaveScanResults(args.OperationUid, args.CompletedResult);
        }

        /// <summary>
        /// Merges file results into the verdict cache. fromRemoteScanner is true for a computer's
        /// scan result and false for lookup replies. The method returns true when a cached verdict
        /// was copied into one of the incoming file objects.
        /// </summary>
        private bool AddResultsToDictionary(IFlsResult[] resultsFiles, bool fromRemoteScanner = false)
        {
            bool wasVerdictUpdated = false;
            bool hasVerdictUpdates = false;
            HashSet<IFlsResult> flsFilesToLoad = new HashSet<IFlsResult>();
            List<IAptVerdictContext> updatedVerdicts = new List<IAptVerdictContext>();
            List<IFlsResult> filesToValkyrie = new List<IFlsResult>();
            Dictionary<string, CloudVerdict> filesForUpdateLastResult;
            
            lock (_flsHashResults)
            {
                // Lookup replies answer earlier enqueues. The count of newly needed lookups is
                // added back below.
                if(!fromRemoteScanner) _filesWithFlsErrorCount -= resultsFiles.Length;
                foreach (var file in resultsFiles)
                {
                    IAptVerdictContext contextItem;

                    // A first sighting of a hash may become a Valkyrie candidate, and it is queued
                    // for lookup if it has no verdict yet.
                    if (!_flsHashResults.TryGetValue(file.Sha1, out contextItem))
                    {
                        var flsResult = new AptVerdictContext(file.Sha1, file.Cloud);
                        _flsHashResults[file.Sha1] = flsResult;
                        if(_distinctHelper.ShouldSendToValkyrie(flsResult)) filesToValkyrie.Add(flsResult);
                        if (file.IsNotAnalyzed())
                            flsFilesToLoad.Add(flsResult);
                    }
                    else if (contextItem.Cloud != file.Cloud)
                    {
                        // An open incoming verdict takes the cached real one. The caller's file
                        // object is changed in place.
                        if ((file.IsNotAnalyzed() || file.IsUnknown()) && !contextItem.IsNotAnalyzed())
                        {
                            //update current file
                            file.Cloud = contextItem.Cloud;
                            wasVerdictUpdated = true;
                        }
                        else if (contextItem.IsNotAnalyzed() && !file.IsNotAnalyzed())
                        {
                            //update queue and put into results
                            contextItem.Cloud = file.Cloud;
                            // A clone goes to history and events, so later changes to the cached
                            // context do not alter what was reported.
                            var context = contextItem.Clone();
                            updatedVerdicts.Add(context);
                            // This only matters if the same hash was queued for lookup earlier in
                            // this batch.
                            flsFilesToLoad.Remove(contextItem);
                        }
                        else if (contextItem.IsUnknown())
                        {
                            contextItem.Cloud = file.Cloud;
                            var newContext = contextItem.Clone();
                            updatedVerdicts.Add(newContext);
                            // A hash that gets a verdict other than unknown in the same batch is
                            // not sent to Valkyrie as a new candidate. Any other disagreement
                            // keeps the cached verdict.
                            filesToValkyrie.Remove(contextItem);
                        }
                    }
                }

                // Adds the lookups this batch will enqueue. Enqueueing happens below, after the
                // lock is released.
                _filesWithFlsErrorCount += flsFilesToLoad.Count;

                hasVerdictUpdates = updatedVerdicts.Any();
                filesForUpdateLastResult = new Dictionary<string, CloudVerdict>(StringComparer.OrdinalIgnoreCase);
                if (hasVerdictUpdates)
                {
                    var dict = new Dictionary<string, CloudVerdict>(StringComparer.OrdinalIgnoreCase);
                    lock (_verdictUpdateHistory)
                    {
                        foreach (var file in updatedVerdicts)
                        {
                            // HashSet.Add keeps an element already present that compares equal.
                            // Removing first makes the newer clone replace it.
                            _verdictUpdateHistory.Remove(file);
                            _verdictUpdateHistory.Add(file);

                            dict.Add(file.Sha1, file.Cloud);
                            // Only updated verdicts the helper still selects for Valkyrie join the
                            // candidates. All updates go to UpdateLastResult.
                            if (_distinctHelper.ShouldSendToValkyrie(file))
                                filesForUpdateLastResult.Add(file.Sha1, file.Cloud);
                        }
                    }

                    UpdateLastResult(dict, fromRemoteScanner ? VerdictSource.RemoteScanner : VerdictSource.LocalScanner);
                }

                if (filesForUpdateLastResult.Any() || filesToValkyrie.Any())
                {
                    // Updated verdicts come first. A new candidate with the same hash is skipped,
                    // so Add does not meet a duplicate key.
                    foreach (var flsResult in filesToValkyrie)
                    {
                        if (!filesForUpdateLastResult.ContainsKey(flsResult.Sha1))
                            filesForUpdateLastResult.Add(flsResult.Sha1, flsResult.Cloud);
                    }

                    // Shares this lock with OnValkyrieAnalyzeStarted, so a batch is either sent or
                    // buffered, never lost between the two.
                    lock (_queueToValkyrie)
                    {

                        if (_valkyrieScanStarted)
                        {
                            AddFilesToValkyrieAnalysis(fromRemoteScanner, filesForUpdateLastResult);
                        }
                        else
                        {
                            foreach (var valkyrieFile in filesForUpdateLastResult)
                            {
                                _queueToValkyrie.Add(valkyrieFile.Key, valkyrieFile.Value);
                            }
                        }
                    }

                }





            }
            // Events, lookup enqueueing and the end check run outside the cache lock.
            if(hasVerdictUpdates)
                OnFlsAnalyzeProgressChangedAsync(new FlsRequestEventArgs<IAptVerdictContext>(updatedVerdicts.ToArray()));

            if (flsFilesToLoad.Any())
                _flsManager.Enqueue(flsFilesToLoad.Select(f => f.Sha1));

            TryInvokeEndScan();

            return wasVerdictUpdated;
        }

        private void AddFilesToValkyrieAnalysis(bool fromRemoteScanner, Dictionary<string, CloudVerdict> dictToValkyrie)
        {
            // Keeps only hashes present in the distinct file info of the current scan results.
            var filesToValkyrie = GetFilesToAnalyzeForValkyrie(dictToValkyrie);


            if (filesToValkyrie.Any())
            {
                var results = filesToValkyrie.Select(v => new ValkyrieAnalysisResult(v.Sha1, ValkyrieVerdict.InQueue))
                    .ToArray();
                // Placeholders are recorded before the client gets the files. A progress report
                // for these hashes then finds an InQueue entry and settles the counters.
                AddValkyrieResults(results, fromRemoteScanner);
                _valkyrieClient.AddFilesToAnalyze(filesToValkyrie, fromRemoteScanner);
            }
        }

        private List<IValkyrieFileInfo> GetFilesToAnalyzeForValkyrie(Dictionary<string, CloudVerdict> dict)
        {
            var aptScanResults = GetResultsEnumerator().ToArray();

            var distinctFiles = GetDistinctUnknownFileInfo(aptScanResults);
            return distinctFiles.Where(x => dict.ContainsKey(x.Sha1)).ToList();
        }
        
        public int GetDistinctFilesCount()
        {
            return AggregatedScanResults.GetDistinctFilesCount();
        }

        /// <summary>
        /// With no date, returns every updated verdict. Otherwise it returns only those changed
        /// strictly after the date.
        /// </summary>
        public IAptVerdictContext[] GetModifiedFileVerdicts(DateTime? modifiedDate)
        {
            IAptVerdictContext[] items;
            lock (_verdictUpdateHistory)
            {
                items = _verdictUpdateHistory.ToArray();
            }

            return modifiedDate.HasValue ? items.Where(vc => vc.ModifiedDateTime > modifiedDate.Value).ToArray() : items;
        }

        private void FlsManagerOnAnalyzed(object sender, FlsRequestEventArgs<IFlsResult> e)
        {
            if (e.Results.Any())
            {
                AddResultsToDictionary(e.Results);
            }
        }

        /// <summary>
        /// Ignores senders that are not scanners or that have no operation context. Otherwise it
        /// starts a new run: FLS lookups are cancelled, counters and caches are cleared, and new
        /// Valkyrie candidates are buffered until the next analysis start.
        /// </summary>
        private void OnScanStarted(object sender, ScanStartedEventArgs e)
        {
            var scanner = sender as IAptScanner;

            if (scanner?.ScanOperationContext == null)
                return;

            AggregatedScanResults = new AggregatedAptScanResult(scanner.ScanOperationContext);

            _flsManager.Cancel();
            _filesShouldSendToValkyrieCount = 0;
            _filesWithFlsErrorCount = 0;
            // A non-empty GUID means an earlier Valkyrie analysis changed state in this instance.
            // That analysis is cancelled and the GUID renewed.
            if (ValkyrieOperationUid != Guid.Empty)
            {
                _valkyrieClient.AnalyzeAsyncCancel(true);
                ValkyrieOperationUid = Guid.NewGuid();
            }
            _valkyrieScanStarted = false;
            lock (_flsHashResults)
            {
                _flsHashResults.Clear();
                _verdictUpdateHistory.Clear();
            }

            lock (_queueToValkyrie)
            {
                _queueToValkyrie.Clear();
            }

            _shouldSendToValkyrie.Clear();
            ValkyrieAnalysisResult.Clear();

            // The new operation context is saved only after all state has been reset.
            _entityStorage.SaveOperationContext(scanner.ScanOperationContext);
        }

        private void OnScanCompleted(object sender, ScanCompletedEventArgs e)
        {
            var scanner = sender as IAptScanner;

            if (scanner != null)
            {
                // Detaches from this scanner, so none of its events reach the manager again.
                scanner.ScanStarted -= OnScanStarted;
                scanner.ComputerScanCompleted -= OnScannerOnScanCompleted;
                scanner.ScanCompleted -= OnScanCompleted;
            }
            // Renewing this GUID changes CurrentOperationUid, so report consumers see that the
            // result set has changed.
            if (e.SucceededCount > 0)
                FlsLookupOperationUid = Guid.NewGuid();
                
            _entityStorage.UpdateScanResults(e.OperationContext);
            TryInvokeEndScan();

            // If Valkyrie analysis started during the scan, the complete distinct file set is
            // released now.
            if (_valkyrieScanStarted)
            {
                var scanResults = GetResultsEnumerator().ToArray();
                _valkyrieClient.AllowSubmit(_distinctHelper.GetDistinctFileInfoDict(scanResults));
            }
        }

        public void StopScan(Guid[] targetsUids)
        {
            // With target UIDs, only their operations stop, and lookups, Valkyrie and caches are
            // left as they are.
            if (targetsUids.Any())
                _descentSubSystem.StopOperationForTargetUid(targetsUids);
                       
            else
            {
                _descentSubSystem.StopAllScans();
                _flsManager.Cancel();
                _valkyrieClient.AnalyzeAsyncCancel(true);
                // Marking the scan ended makes TryInvokeEndScan and OnAppClosing skip sending the
                // end of the scan.
                _isValkyrieScanEnded = true;
                lock (_flsHashResults)
                {
                    _flsHashResults.Clear();
                    _verdictUpdateHistory.Clear();
                }
            }
            
        }

        /// <summary>
        /// Needs a started scan, since AggregatedScanResults is read without a null check. The
        /// count passed is the number of scan results, not the number of files.
        /// </summary>
        public void StartValkyrieAnalysis(string login, string password, string camLicenseId, string camUserName, string camPassword, NetworkCredential proxyCredential, string productName)
        {
            lock (_flsHashResults)
            {
                var camRegistration =
                    new CamRegistration(camLicenseId, camUserName, camPassword);
                var aptScanResults = GetResultsEnumerator();
                var resultsToAnalyze = aptScanResults as IAptScanResult[] ?? aptScanResults.ToArray();
                _valkyrieClient.StartAnalyze(camRegistration, login, password, resultsToAnalyze.Length, proxyCredential, productName, AggregatedScanResults.OperationUid);
            }
            
        }

        public string GetValkyrieDetailsLink()
        {
            return _valkyrieClient.GetValkyrieDetailsLink();
        }

        public string GetValkyrieDetailsLink(string apiKey, string scanId)
        {
            return _valkyrieClient.GetValkyrieDetailsLink(apiKey, scanId);
        }

        public void InitEmail(string[] addresses)
        {
            _valkyrieClient.InitEmail(addresses);
        }

        public async Task<IOperationResult> SubmitEmailAsync(string[] addresses)
        {
            var response = await _valkyrieClient.SubmitEmailAsync(addresses);

            // Success requires both a null error and the NoError return code. Any other response
            // is passed back with its error and message.
            if (response.Error == null && response.ReturnCode == ErrorCodesEnum.NoError)
            {
                return new OperationResult {IsSucceeded = true};
            }

            return new OperationResult { IsSucceeded = false, Error = response.Error, ErrorMessage = response.ResultMessage };

        }

        public void Dispose()
        {
            if (_valkyrieClient != null)
            {
                _valkyrieClient.AnalyzeProgressChanged -= OnValkyrieClientProgressChanged;
                _valkyrieClient.AnalyzeCompleted -= OnValkyrieManagerAnalyzeCompleted;
                _valkyrieClient.AnalyzeStarted -= OnValkyrieAnalyzeStarted;
                _valkyrieClient.Dispose();
                // Setting the field to null keeps a second Dispose from unsubscribing and
                // disposing the client again.
                _valkyrieClient = null;
            }

            if (_flsManager != null)
            {
                _flsManager.FlsAnalyzed -= FlsManagerOnAnalyzed;
                _flsManager.Dispose();
            }
        }

        /// <summary>
        /// Sends the end of the scan and awaits it while closing. This happens only when analysis
        /// started and the end has not already been sent.
        /// </summary>
        public async Task OnAppClosing()
        {
            if (_isValkyrieScanEnded == true)
                return;
            if (_valkyrieScanStarted)
            {
                await _valkyrieClient.SendEndScan();
            }
        }

        public void UpdateFlsPorts(int udpPort, int tcpPort)
        {
            _flsManager.UpdateFlsPorts(udpPort, tcpPort);
        }

        protected virtual void OnFlsAnalyzeProgressChangedAsync(FlsRequestEventArgs<IAptVerdictContext> e)
        {
            Action action = (() => { FlsAnalyzeProgressChanged?.Invoke(this, e); });
            // The event is started on a task and not awaited, so the merge path does not wait for
            // handlers.
            Task.Factory.StartNew(action);
        }

        public async Task<ReportFile> BuildReportAsync(ReportType reportType, bool saveFile = true)
        {
            // The builder is chosen by the scan stage of the report type. GetReportData may throw
            // before any building starts.
            var reportBuilder = _reportBuilderFactory.GetReportBuilder(reportType.ScanStage());
            return await reportBuilder.BuildReportAsync(GetReportData(), reportType, saveFile);
        }

        /// <summary>
        /// Throws DataNotReadyException until there is a scan with a real completion time.
        /// </summary>
        private ReportData GetReportData()
        {
            var operationContext = AggregatedScanResults;

            if (operationContext == null || !operationContext.CompletedTime.HasValue || operationContext.CompletedTime.Value == DateTime.MinValue)
                throw new DataNotReadyException();

            var reportData = new ReportData
            {
                OperationUid = CurrentOperationUid,
                ValkyrieAnalysisResult = ValkyrieAnalysisResult,
                OperationContext = operationContext
            };
            return reportData;
        }

        /// <summary>
        /// A version stamp of the current results: lowercase hex of a SHA-1 over the three GUIDs,
        /// 40 characters in all. It changes whenever the scan, a lookup update or a Valkyrie update
        /// renews its GUID. It needs a non-null AggregatedScanResults.
        /// </summary>
        public string CurrentOperationUid => Hash(AggregatedScanResults.OperationUid.ToString() + FlsLookupOperationUid + ValkyrieOperationUid);

        private static string Hash(string input)
        {
            var inputBytes = Encoding.UTF8.GetBytes(input);
            var sha1 = new SHA1Managed();
            var hash = sha1.ComputeHash(inputBytes);
            // Each of the 20 hash bytes becomes two lowercase hex digits.
            return String.Join("", hash.Select(b => b.ToString("x2")).ToArray());
        }
    }
}

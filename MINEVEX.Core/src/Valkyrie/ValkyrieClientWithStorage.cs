using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MINEVEX.Core.Storage;
using Valkyrie.WebApiProvider.Contracts;

using MINEVEX.Valkyrie;

namespace MINEVEX.Core.Valkyrie
{
    /// <summary>
    /// Сlient to interact with Cloud Malware Analysis service.
    /// Does Valkyrie Adapter responsibility to store the analyze results to the database
    /// </summary>
    internal sealed class ValkyrieClientWithStorage : IValkyrieClientEx
    {
        #region Private fields

        /// <summary>
        /// Interface to work with the storage
        /// </summary>
        private readonly IValkyrieStorageSubSystem _storage;

        /// <summary>
        /// True if ValkyrieScan ended
        /// </summary>
        private bool _isValkyrieScanEnded;

        /// <summary>
        /// Uid of the operation
        /// </summary>
        private Guid? _operationUid;

        /// <summary>
        /// Id of the scan of the storage
        /// </summary>
        private int? _valkyrieScanId;

        /// <summary>
        /// Reference to the Valkyrie module
        /// </summary>
        private readonly IValkyrieClient _valkyrieClient;

        #endregion

        #region Events
        /// <summary>
        /// Fires when progress changed
        /// </summary>
        public event EventHandler<ValkyrieAnalyzeProgressChangedEventArgs<IValkyrieAnalysisResult>> AnalyzeProgressChanged;

        /// <summary>
        /// Raised when files analyzing is completed
        /// </summary>
        public event EventHandler<AnalyzeCompletedEventArgs> AnalyzeCompleted;

        /// <summary>
        /// Raised whenever analyze started in valkyrie
        /// </summary>
        public event EventHandler<ValkyrieAnalyzeStartedEventArgs> AnalyzeStarted;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ValkyrieClientWithStorage"/> class.
        /// </summary>
        /// <param name="valkyrieClient">The valkyrie client.</param>
        /// <param name="storageSubSystem">The storage sub system.</param>
        public ValkyrieClientWithStorage(IValkyrieClient valkyrieClient, IValkyrieStorageSubSystem storageSubSystem)
        {
            // The wrapped client is kept for the lifetime of this object; its events are re-raised
            // here after the storage side effects run.
            _valkyrieClient = valkyrieClient;
            _storage = storageSubSystem;

            // Subscriptions are removed again in Dispose, so handlers stay attached only while
            // this wrapper lives.
            _valkyrieClient.AnalyzeCompleted += OnAnalyzeCompleted;
            _valkyrieClient.AnalyzeProgressChanged += OnAnalyzeProgressChanged;
            _valkyrieClient.AnalyzeStarted += OnAnalyzeStarted;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Starts when analyze completed in valkyrie
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments of event</param>
        private void OnAnalyzeCompleted(object sender, AnalyzeCompletedEventArgs e)
        {
            // Completion is only forwarded; the scan is marked finished in storage by SendEndScan,
            // SendEndScanAsync or AnalyzeAsyncCancel, not here.
            if(AnalyzeCompleted != null)
                AnalyzeCompleted(sender, e);
        }

        /// <summary>
        /// Raised when valkyrie progress is changed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments of event</param>
        private void OnAnalyzeProgressChanged(object sender, ValkyrieAnalyzeProgressChangedEventArgs<IValkyrieAnalysisResult> e)
        {
            // Progress that arrives before OnAnalyzeStarted has stored a scan id is forwarded but
            // not saved.
            if (_valkyrieScanId.HasValue)
                _storage.SaveOrUpdateValkyrieResult(_valkyrieScanId.Value, e.ProgressInfo.Results);

            // Storage is written before subscribers are notified, so a subscriber that reads the
            // database sees this batch of results.
            if (AnalyzeProgressChanged != null)
                AnalyzeProgressChanged(sender, e);
        }

        /// <summary>
        /// Raised whenever analyze starts
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments of event</param>
        private void OnAnalyzeStarted(object sender, ValkyrieAnalyzeStartedEventArgs e)
        {
            //store a new valkyrie scan id when started in valkyrie
            if (_operationUid.HasValue)
                _valkyrieScanId = _storage.SaveValkyrieScan(_operationUid.Value, e.ApiKey, e.ScanId);

            // A new start resets the ended flag, so a later cancel can finish the new scan record
            // once.
            _isValkyrieScanEnded = false;
 
            if (AnalyzeStarted != null)
                AnalyzeStarted(sender, e);
        }
        #endregion

        #region Implementation of IValkyrieClient

        /// <summary>
        /// Adds the files to analyze and stores that results to the storage
        /// </summary>
        /// <param name="filesToAnalyze">The files to analyze.</param>
        /// <param name="shouldStartImmediately">if set to <c>true</c> [should start immediately].</param>
        public void AddFilesToAnalyze(List<IValkyrieFileInfo> filesToAnalyze, bool shouldStartImmediately)
        {
            //if SaveValkyrieScan was executed already store files to the query and set them 'InQueue' status
            if (_valkyrieScanId.HasValue)
                _storage.SaveValkyrieResults(
                    _valkyrieScanId.Value,
                    filesToAnalyze.Select(
                        f => (IValkyrieAnalysisResult)new ValkyrieAnalysisResult(f.Sha1, ValkyrieVerdict.InQueue))
                                  .ToArray());
            // Queued rows are written before the files are handed on, so progress for these files
            // updates existing InQueue rows; before a scan id exists nothing is stored.
            _valkyrieClient.AddFilesToAnalyze(filesToAnalyze, shouldStartImmediately);
        }

        /// <summary>
        /// Allows submit.
        /// </summary>
        /// <param name="updatedData">The updated data.</param>
        /// <exception cref="System.InvalidOperationException">Please start user signal after AddUserSignal call.</exception>
        public void AllowSubmit(Dictionary<string, IValkyrieFileInfo> updatedData)
        {
            _valkyrieClient.AllowSubmit(updatedData);
        }

        /// <summary>
        /// Cancels the analyze in valkyrie and writes cancel state to the storage
        /// </summary>
        public void AnalyzeAsyncCancel(bool cancelledByUser = true)
        {
            _valkyrieClient.AnalyzeAsyncCancel(cancelledByUser);
            // The ended flag keeps a cancel after SendEndScan, or a second cancel, from finishing
            // the same scan record again.
            if (!_isValkyrieScanEnded && _valkyrieScanId.HasValue)
            {
                _storage.TryFinishValkyrieScan(_valkyrieScanId.Value, cancelledByUser);
                _isValkyrieScanEnded = true;
            }
        }

        /// <summary>
        /// Performs releasing of unmanaged resources 
        /// </summary>
        public void Dispose()
        {
            _valkyrieClient.AnalyzeCompleted -= OnAnalyzeCompleted;
            _valkyrieClient.AnalyzeProgressChanged -= OnAnalyzeProgressChanged;
            _valkyrieClient.AnalyzeStarted -= OnAnalyzeStarted;

            _valkyrieClient.Dispose();
        }

        /// <summary>
        /// Forms the link for the external valkyrie service. It shows the result file analysis page for cloud indexing
        /// </summary>
        /// <returns>The link for the result file analysis page for cloud indexing</returns>
        public string GetValkyrieDetailsLink()
        {
            return _valkyrieClient.GetValkyrieDetailsLink();
        }

        /// <summary>
        /// Forms the link for the external valkyrie service. It shows the result file analysis page for cloud indexing
        /// </summary>
        /// <returns>The link for the result file analysis page for cloud indexing</returns>
        public string GetValkyrieDetailsLink(string apiKey, string scanId)
        {
            return _valkyrieClient.GetValkyrieDetailsLink(apiKey, scanId);
        }

        /// <summary>
        /// Sends the end scan and writes user cancel state to the storage
        /// </summary>
        /// <returns>Task</returns>
        public Task SendEndScan()
        {
            if (_valkyrieScanId.HasValue)
                _storage.TryFinishValkyrieScan(_valkyrieScanId.Value, false);
            // The flag is set even without a scan id, so a later cancel writes nothing to storage.
            _isValkyrieScanEnded = true;

            return _valkyrieClient.SendEndScan();
        }

        /// <summary>
        /// Sends the end scan and writes user cancel state to the storage
        /// </summary>
        public void SendEndScanAsync()
        {
            if (_valkyrieScanId.HasValue)
                _storage.TryFinishValkyrieScan(_valkyrieScanId.Value, false);
            // Storage is marked finished before the asynchronous end request is sent, without
            // waiting for its outcome.
            _isValkyrieScanEnded = true;

            _valkyrieClient.SendEndScanAsync();
        }

        /// <summary>
        /// Sets the base URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        public void SetBaseUri(Uri uri)
        {
            _valkyrieClient.SetBaseUri(uri);
        }

        /// <summary>
        /// Starts the analyze in valkyrie.
        /// </summary>
        /// <param name="camRegistration">Base registration info.</param>
        /// <param name="login">User login.</param>
        /// <param name="password">User password.</param>
        /// <param name="machineCount">Maximum allowed number of machines you wish to protect.</param>
        /// <param name="proxyCredential">WebProxy object to use.</param>
        public void StartAnalyze(ICamRegistration camRegistration, string login, string password, int machineCount, NetworkCredential proxyCredential, string productName)
        {
            // This overload leaves the operation uid unset or unchanged, so OnAnalyzeStarted saves
            // a scan only if the other overload set one earlier.
            _valkyrieClient.StartAnalyze(camRegistration,login, password, machineCount, proxyCredential, productName);
        }

        /// <summary>
        /// Sends email to server asynchronous.
        /// </summary>
        /// <param name="addresses">Email addresses.</param>
        /// <returns>
        /// Task to await for operation result
        /// </returns>
        /// <exception cref="System.ArgumentNullException">addresses</exception>
        public async Task<ValkyrieResponse> SubmitEmailAsync(string[] addresses)
        {
            var response = await _valkyrieClient.SubmitEmailAsync(addresses);
            // Addresses are stored only when the server reports no error and return code 0; any
            // other response is returned unchanged without touching storage.
            if (response.Error == null && response.ReturnCode == 0)
            {
                _storage.UpdateEmails(addresses);
            }
            
            return response;
        }

        /// <summary>
        /// Sets the email for valkyrie and keeps it in storage, since the client sends it itself
        /// when the next scan starts
        /// </summary>
        /// <param name="addresses">The addresses to set</param>
        public void InitEmail(string[] addresses)
        {
            _storage.UpdateEmails(addresses);
            _valkyrieClient.InitEmail(addresses);
        }
        #endregion

        /// <summary>
        /// Updates Valkyrie scan status as full scan is done
        /// </summary>
        public void TryFinishUsersScanOnStorage()
        {
            if (_valkyrieScanId.HasValue)
                _storage.TryFinishComputersValkyrieScan(_valkyrieScanId.Value);
        }

        /// <summary>
        /// Starts Analyze process with operation uid
        /// </summary>
        /// <param name="camRegistration">Base registration info</param>
        /// <param name="login">User login</param>
        /// <param name="password">User password</param>
        /// <param name="machineCount">Maximum allowed number of machines you wish to protect.</param>
        /// <param name="proxyCredential">WebProxy object to use</param>
        /// <param name="operationUid">Operation's uid</param>
        public void StartAnalyze(ICamRegistration camRegistration, string login, string password, int machineCount, NetworkCredential proxyCredential, string productName, Guid operationUid)
        {
            // The uid must be set before the start call, because OnAnalyzeStarted reads it to
            // create the scan record.
            _operationUid = operationUid;
            _valkyrieClient.StartAnalyze(camRegistration, login, password, machineCount, proxyCredential, productName);
        }
    }
}

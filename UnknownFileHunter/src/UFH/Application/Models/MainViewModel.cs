using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using MINEVEX.Application.Extensions;
using MINEVEX.COT.Login;
using MINEVEX.Core;
using MINEVEX.Core.CMC;
using MINEVEX.Core.CMC.Request;
using MINEVEX.Core.Descent;
using MINEVEX.Core.Reports;
using MINEVEX.Core.Valkyrie;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using UFH.Application.Attributes;
using UFH.Application.Extensions;
using UFH.Application.Messages;
using UFH.Application.Models.ModelBase;
using UFH.Application.Properties;
using UFH.Application.Services;
using CmcReportKind = MINEVEX.Core.CMC.ReportKind;
using CmcScanStatus = MINEVEX.Core.CMC.ScanStatus;

namespace UFH.Application.Models
{
    /// <summary>
    /// The main window's model, which every view takes as its DataContext. Each user action goes
    /// from a view's handler through here to the services and the core, and back to what the views
    /// show.
    /// Events of the core come on worker threads, so what the views show changes on the UI thread.
    /// </summary>
    public class MainViewModel : ViewModel, IMainViewModel
    {
        private readonly IMineVexManager _manager;
        private readonly ITargetsDiscoveryService _discoveryService;
        private readonly IAptService _aptService;
        private readonly IStorageService _storageService;
        private readonly IDataService _dataService;
        private readonly IScanOperationsManager _operationsManager;
        private readonly IScanCounterManager _counterManager;
        private readonly IScanTimer _scanTimer;
        private readonly IStatisticsService _statisticsService;
        private readonly ICmcClient _cmcClient;

        private string _logInTxt = "Login";
        private bool _loggedIn;
        private bool _asGuest;
        private string _tcpPort = Settings.Default.tcpPort;
        private string _udpPort = Settings.Default.udpPort;
        private bool _currentScanAvailable;
        private bool _isAutoDiscoveryInProgress;
        private bool? _isScanInProgress;
        private bool? _selectDiscoveryResults = false;
        private ObservableCollection<IThreatInfoItem> _selectedItems = new ObservableCollection<IThreatInfoItem>();
        private ETargetsDiscovererType _targetSource = ETargetsDiscovererType.AutoDiscovery;
        private double _percentage;
        private ReportKind _reportKind;
        private bool _stopRequested;
        private bool _isCloudScanStarted;
        private bool _scanUpdateSent;
        private (int Unknown, int Malicious) _finishedCounts;

        public MainViewModel(IMineVexManager manager, ITargetsDiscoveryService discoveryService, IAptService aptService, IStorageService storageService,
            IDataService dataService, IScanOperationsManager operationsManager, IScanCounterManager counterManager, IScanTimer scanTimer,
            IStatisticsService statisticsService, IProxySettingsViewModel proxySettings, ICmcClient cmcClient,
            StartScanDomainViewModel domainViewModel)
        {
            _manager = manager;
            _discoveryService = discoveryService;
            _aptService = aptService;
            _storageService = storageService;
            _dataService = dataService;
            _operationsManager = operationsManager;
            _counterManager = counterManager;
            _scanTimer = scanTimer;
            _statisticsService = statisticsService;
            _cmcClient = cmcClient;
            ProxySettings = proxySettings;
            DomainViewModel = domainViewModel;
            PreviousScansViewModel = new PreviousScansViewModel(operationsManager.Operations);

            _scanTimer.Tick += (s, e) => RaisePropertyChanged(nameof(ElapsedTime));
            _manager.ValkyrieAnalyzeStarted += (s, e) => _isCloudScanStarted = true;
            _manager.ValkyrieAnalyzeProgressChanged += (s, e) => RunOnUi(() => TrySendScanUpdated(ShowCurrentResults()));
            _manager.FlsAnalyzeProgressChanged += (s, e) => RunOnUi(() => ShowCurrentResults());
            _manager.ValkyrieAnalyzeCompleted += OnValkyrieAnalyzeCompleted;

            StartScanCommand = new DelegateCommand(_ => MessageManager.Instance.Send(new AppMessage<object> { Type = MessageTypes.StartScan, Action = isQuickScan => StartScan((bool)isQuickScan) }), _ => IsScanInProgress == false);
            StopScanCommand = new DelegateCommand(_ => MessageManager.Instance.Send(new AppMessage<object> { Type = MessageTypes.StopScan, Action = _ => StopScan() }), _ => IsScanInProgress == true);
            SelectCommand = new DelegateCommand(_ => { }, _ => SelectedItems.Any(item => !item.IsComputer));
            SelectValkyrieCommand = new DelegateCommand(item => SelectedValkyrieItem = item ?? SelectedValkyrieItem);
            OpenPreviousScanDetailsCommand = new DelegateCommand(operation => OpenPreviousScan(operation as IScanOperation));
            SaveEmailCommand = new DelegateCommand(async _ => await SaveEmailAsync());
        }

        public event EventHandler ScanProcessCompleted;

        public event EventHandler<DomainEventArgs> ErrorOccurred;

        /* Sign-in
         * -------------------------------------------------------------*/

        public string LogInTxt
        {
            get => _logInTxt;
            set => Set(ref _logInTxt, value, nameof(LogInTxt));
        }

        public bool LoggedIn
        {
            get => _loggedIn;
            set => Set(ref _loggedIn, value, nameof(LoggedIn));
        }

        public bool AsGuest
        {
            get => _asGuest;
            set => Set(ref _asGuest, value, nameof(AsGuest));
        }

        public string LoggedUserName => LoggedIn ? SecurityCamCredentials.Instance.Login ?? SecurityCamCredentials.Instance.LicenseID : null;

        public string CurrentDomainName => Environment.UserDomainName;

        /* Targets
         * -------------------------------------------------------------*/

        /// <summary>
        /// Where the computers of the next scan come from: the auto-discovery selection, the domain
        /// tree or the addresses typed.
        /// </summary>
        public ETargetsDiscovererType TargetSource
        {
            get => _targetSource;
            set => Set(ref _targetSource, value, nameof(TargetSource));
        }

        public StartScanDomainViewModel DomainViewModel { get; }

        public string IpAddresses { get; set; }

        public ObservableCollection<DeploymentTarget> DiscoveryResults { get; } = new ObservableCollection<DeploymentTarget>();

        public bool? SelectDiscoveryResults
        {
            get => _selectDiscoveryResults;
            set => Set(ref _selectDiscoveryResults, value, nameof(SelectDiscoveryResults));
        }

        public bool IsAutoDiscoveryInProgress
        {
            get => _isAutoDiscoveryInProgress;
            set => Set(ref _isAutoDiscoveryInProgress, value, nameof(IsAutoDiscoveryInProgress));
        }

        /* Scan
         * -------------------------------------------------------------*/

        /// <summary>
        /// Null until the first discovery has ended, then whether a scan runs.
        /// </summary>
        public bool? IsScanInProgress
        {
            get => _isScanInProgress;
            set
            {
                Set(ref _isScanInProgress, value, nameof(IsScanInProgress));
                RaisePropertyChanged(nameof(IsAnyScanInProgress));
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public bool IsAnyScanInProgress => IsScanInProgress == true;

        /// <summary>
        /// The administrator account the scan uses on the computers; empty for the current user.
        /// </summary>
        public string Login { get; set; }

        public string Password { get; set; }

        public double Percentage
        {
            get => _percentage;
            set => Set(ref _percentage, value, nameof(Percentage));
        }

        public string ElapsedTime => _scanTimer.Elapsed.ToString(@"hh\:mm\:ss");

        public IScanCounterCollection Counters => _counterManager.Counters;

        public ICommand StartScanCommand { get; }

        public ICommand StopScanCommand { get; }

        /* Results
         * -------------------------------------------------------------*/

        /// <summary>
        /// True while the lists show the scan of this session, false when they show a previous one.
        /// </summary>
        public bool CurrentScanAvailable
        {
            get => _currentScanAvailable;
            set => Set(ref _currentScanAvailable, value, nameof(CurrentScanAvailable));
        }

        /// <summary>
        /// Whether the results are shown when the scan ends: not after it was stopped.
        /// </summary>
        public bool ShowResult { get; private set; }

        public ObservableCollection<IThreatInfoItem> ComputerResults { get; } = new ObservableCollection<IThreatInfoItem>();

        public ObservableCollection<IThreatInfoItem> FileResults { get; } = new ObservableCollection<IThreatInfoItem>();

        public ObservableCollection<IThreatInfoItem> SelectedItems
        {
            get => _selectedItems;
            set
            {
                _selectedItems = value;
                RaisePropertyChanged(nameof(SelectedItems));
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public ICommand SelectCommand { get; }

        public object SelectedValkyrieItem { get; set; }

        public ICommand SelectValkyrieCommand { get; }

        public string ValkyrieDetailsLink => _manager.GetValkyrieDetailsLink();

        /* Previous scans
         * -------------------------------------------------------------*/

        public PreviousScansViewModel PreviousScansViewModel { get; }

        public ICommand OpenPreviousScanDetailsCommand { get; }

        /* Options
         * -------------------------------------------------------------*/

        /// <summary>
        /// A port's change clears the validation error the options window shows.
        /// </summary>
        public string TcpPort
        {
            get => _tcpPort;
            set { Set(ref _tcpPort, value, nameof(TcpPort)); Error = null; }
        }

        public string UdpPort
        {
            get => _udpPort;
            set { Set(ref _udpPort, value, nameof(UdpPort)); Error = null; }
        }

        public IProxySettingsViewModel ProxySettings { get; }

        /* E-mail
         * -------------------------------------------------------------*/

        public string Email { get; set; }

        public ICommand SaveEmailCommand { get; }

        /***************************************
         * Start and close
         ***************************************/

        /// <summary>
        /// Runs once the main window is shown and the EULA accepted: the launch event, the kept
        /// scans and e-mail addresses, and the discovery of the network.
        /// </summary>
        public async void CallOnLoaded()
        {
            _cmcClient.ApplicationLaunched(new ApplicationLaunchedRequest { ProductIdentifier = ((int)Applications.UFH).ToString(), ProductVersion = Assembly.GetEntryAssembly()?.GetName().Version?.ToString() });
            var addresses = _dataService.GetEmailAddresses();
            Email = string.Join(", ", addresses);
            RaisePropertyChanged(nameof(Email));
            _manager.InitEmail(addresses);
            _operationsManager.Refresh();
            await DiscoverNetworkAsync();
        }

        /// <summary>
        /// The accepted version is kept where App reads it at the next start, and the main window
        /// goes on as it does when no EULA is shown.
        /// </summary>
        public void AcceptEula()
        {
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
            using (var regKey = key.CreateSubKey("SOFTWARE\\PELREVO\\UFH"))
                regKey?.SetValue("EULAVersion", typeof(EULAVersionAttribute).Assembly.GetEULAVersionAttribute());
            CallOnLoaded();
        }

        /// <summary>
        /// A running scan is stopped first; the main view calls again when it has ended. Then the
        /// cloud scan is ended, the closing event sent, and the window closed.
        /// </summary>
        public async void OnAppClose(Action onClosed)
        {
            if (IsScanInProgress == true)
            {
                StopScan();
                return;
            }
            await _manager.OnAppClosing();
            _cmcClient.ApplicationClosed(new ApplicationClosedRequest());
            onClosed();
        }

        /***************************************
         * Targets
         ***************************************/

        private async Task DiscoverNetworkAsync()
        {
            IsAutoDiscoveryInProgress = true;
            try
            {
                var targets = await _discoveryService.DiscoverNetworkAsync();
                DiscoveryResults.Clear();
                foreach (var target in targets)
                    DiscoveryResults.Add(target);
                _cmcClient.AutoDiscoveryFinished(new AutoDiscoveryFinishedRequest { DiscoveryStatus = DiscoveryStatus.Success, CountOfPotentiallyScanableDiscoveredComputers = targets.Count(t => t.IsOnline) });
            }
            catch (Exception e)
            {
                _cmcClient.AutoDiscoveryFinished(new AutoDiscoveryFinishedRequest { DiscoveryStatus = DiscoveryStatus.Failed });
                OnError(e);
            }
            finally
            {
                IsAutoDiscoveryInProgress = false;
                IsScanInProgress = false;
            }
        }

        private async Task<IComputer[]> GetTargetsAsync()
        {
            switch (TargetSource)
            {
                case ETargetsDiscovererType.ActiveDirectory:
                    var computers = _storageService.GetValue<DirectoryItem[]>(StartScanDomainViewModel.CheckedDirectoryItemsKey) ?? new DirectoryItem[0];
                    return (await _discoveryService.ResolveAsync(computers)).ToArray<IComputer>();
                case ETargetsDiscovererType.NetworkAddresses:
                    return (await _discoveryService.DiscoverAddressesAsync(IpAddresses)).ToArray<IComputer>();
                default:
                    return DiscoveryResults.Where(t => t.IsSelected).ToArray<IComputer>();
            }
        }

        /***************************************
         * Scan
         ***************************************/

        private async void StartScan(bool isQuickScan)
        {
            _stopRequested = false;
            IsScanInProgress = true;
            try
            {
                var targets = await GetTargetsAsync();
                // A stop pressed while the targets resolve ends the scan before it starts.
                if (_stopRequested)
                {
                    ShowResult = false;
                    IsScanInProgress = false;
                    ScanProcessCompleted?.Invoke(this, EventArgs.Empty);
                    return;
                }
                if (targets.Length == 0)
                    throw new InvalidOperationException("Please select the computers to scan.");

                var source = new DevicesSourceDescription { Type = TargetSource, Description = TargetSource == ETargetsDiscovererType.NetworkAddresses ? IpAddresses : TargetSource.ToString() };
                var scanner = _aptService.CreateScanner(targets, source, isQuickScan, TcpPort, UdpPort, Login, Password);
                scanner.ScanInProgress += (s, e) => RunOnUi(() => Percentage = e.Percentage);
                scanner.ComputerScanCompleted += (s, e) => RunOnUi(() => ShowCurrentResults());
                scanner.ScanCompleted += OnScanCompleted;

                _isCloudScanStarted = false;
                _scanUpdateSent = false;
                ShowResult = false;
                SelectedItems.Clear();
                CurrentScanAvailable = true;
                Percentage = 0;
                _scanTimer.Start();
                _aptService.BeginScan(scanner);
                _cmcClient.ScanStarted(new ScanStartedRequest
                {
                    ScanTriggerType = ScanTriggerType.ScanNow,
                    ScanTarget = (ETargetsDiscovererTypeRequest)Enum.Parse(typeof(ETargetsDiscovererTypeRequest), TargetSource.ToString()),
                    ScanType = isQuickScan ? ScanType.Quick : ScanType.Full,
                    TotalCountOfDiscoveredComputers = TargetSource == ETargetsDiscovererType.AutoDiscovery ? DiscoveryResults.Count : targets.Length,
                    CountOfScannedComputers = targets.Length
                });
            }
            catch (Exception e)
            {
                IsScanInProgress = false;
                OnError(e);
            }
        }

        private void StopScan()
        {
            _stopRequested = true;
            _aptService.StopScan(new Guid[0]);
        }

        /// <summary>
        /// The scan has ended: its results are shown, the finish event sent, and the unknown files
        /// go to the cloud analysis with the signed-in account or licence and the proxy.
        /// </summary>
        private void OnScanCompleted(object sender, ScanCompletedEventArgs e)
        {
            RunOnUi(() =>
            {
                _scanTimer.Stop();
                _finishedCounts = _statisticsService.GetVerdictCounts(ShowCurrentResults());
                _cmcClient.ScanFinished(new ScanFinishedRequest
                {
                    ScanStatus = _stopRequested ? CmcScanStatus.Interrupted : e.SucceededCount == 0 && e.TotalCount > 0 ? CmcScanStatus.Failed : CmcScanStatus.Success,
                    CountOfSuccessScans = e.SucceededCount,
                    CountOfFailedScans = e.FailedCount,
                    CountOfUnknownFiles = _finishedCounts.Unknown,
                    CountOfMaliciousFiles = _finishedCounts.Malicious
                });
                if (!_stopRequested)
                {
                    var credentials = SecurityCamCredentials.Instance;
                    var proxy = ProxySettings.Credential;
                    _manager.StartValkyrieAnalysis(null, null, credentials.LicenseID, credentials.Login, credentials.Password?.ConvertToString(), proxy, Settings.Default.applicationName);
                }
                ShowResult = !_stopRequested;
                IsScanInProgress = false;
                _operationsManager.Refresh();
                ScanProcessCompleted?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// The cloud analysis' start task has ended: the rows are refreshed and its error is shown;
        /// without one, the scan-update event goes now if no file is in analysis (none was sent).
        /// </summary>
        private void OnValkyrieAnalyzeCompleted(object sender, AnalyzeCompletedEventArgs e)
        {
            RunOnUi(() =>
            {
                var computers = ShowCurrentResults();
                _operationsManager.Refresh();
                if (e.Error != null && !e.Cancelled)
                {
                    OnError(e.Error);
                    return;
                }
                TrySendScanUpdated(computers);
            });
        }

        /// <summary>
        /// Once the cloud verdicts have all arrived (no file is in analysis), the update event
        /// tells, once a scan, how many more files are unknown and malicious than when the scan
        /// finished.
        /// </summary>
        private void TrySendScanUpdated(ThreatInfoItem[] computers)
        {
            if (!_isCloudScanStarted || _scanUpdateSent || _dataService.GetFiles(computers).Any(f => f.FinalVerdict == FinalVerdict.InProgress))
                return;
            _scanUpdateSent = true;
            var counts = _statisticsService.GetVerdictCounts(computers);
            _cmcClient.ScanUpdated(new ScanUpdatedRequest
            {
                CountOfNewUnknownFilesAfterTheScanWasFinished = Math.Max(0, counts.Unknown - _finishedCounts.Unknown),
                CountOfNewMaliciousFilesAfterTheScanWasFinished = Math.Max(0, counts.Malicious - _finishedCounts.Malicious)
            });
        }

        /// <summary>
        /// The rows of the scan of this session; the lists show them unless they show a previous
        /// scan.
        /// </summary>
        private ThreatInfoItem[] ShowCurrentResults()
        {
            var computers = _dataService.GetCurrentResults();
            if (CurrentScanAvailable)
                ShowResults(computers);
            return computers;
        }

        private void ShowResults(ThreatInfoItem[] computers)
        {
            ComputerResults.Clear();
            FileResults.Clear();
            foreach (var computer in computers)
                ComputerResults.Add(computer);
            foreach (var file in _dataService.GetFiles(computers))
                FileResults.Add(file);
            _counterManager.Count(computers);
        }

        /***************************************
         * Previous scans
         ***************************************/

        private void OpenPreviousScan(IScanOperation operation)
        {
            if (operation == null)
                return;
            CurrentScanAvailable = false;
            SelectedItems.Clear();
            ShowResults(_operationsManager.Open(operation));
            PreviousScansViewModel.ValkyrieDetailsLink = operation.ValkyrieDetailsLink;
        }

        /***************************************
         * Reports
         ***************************************/

        public void SetReportKind(ReportKind reportKind)
        {
            _reportKind = reportKind;
        }

        /// <summary>
        /// The report of the kind last set, built from the current scan and saved to the report
        /// folder.
        /// </summary>
        public async Task<ReportFile> BuildReportAsync()
        {
            ReportFile report;
            try
            {
                report = await _manager.BuildReportAsync((ReportType)_reportKind, true);
            }
            catch (Exception e)
            {
                return new ReportFile { Error = e };
            }
            var kind = _reportKind == ReportKind.ExecutiveWithValkyrie ? CmcReportKind.Executive : _reportKind == ReportKind.DetailedPerDeviceWithValkyrie ? CmcReportKind.PerDevice : CmcReportKind.PerProgram;
            _cmcClient.ReportGenerated(new ReportGeneratedRequest { ReportKind = kind });
            if (report.IsGenerated)
                _cmcClient.ReportPrintedOrSaved(new ReportPrintedOrSavedRequest { ReportKind = kind, ReportAction = ReportAction.Saved });
            return report;
        }

        /***************************************
         * Options
         ***************************************/

        public bool ValidatePorts(out string error)
        {
            var tcpError = TcpPort.ValidateTCP(out var tcpHasError);
            var udpError = UdpPort.ValidateUDP(out var udpHasError);
            error = tcpHasError ? tcpError : udpError;
            return !tcpHasError && !udpHasError;
        }

        /// <summary>
        /// The lookup goes to the new ports from now on, and they are kept for the next start.
        /// </summary>
        public void OnPortChanged(int udpPort, int tcpPort)
        {
            _manager.UpdateFlsPorts(udpPort, tcpPort);
            Settings.Default.tcpPort = TcpPort;
            Settings.Default.udpPort = UdpPort;
            Settings.Default.Save();
        }

        /***************************************
         * E-mail
         ***************************************/

        /// <summary>
        /// The addresses go with the next cloud scan, and to the running one at once.
        /// </summary>
        private async Task SaveEmailAsync()
        {
            var addresses = (Email ?? string.Empty).Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            _manager.InitEmail(addresses);
            _cmcClient.EmailAction(new EmailActionRequest { EmailAction = EmailAction.Save });
            if (!_isCloudScanStarted)
                return;
            var result = await _manager.SubmitEmailAsync(addresses);
            if (!result.IsSucceeded)
                OnError(result.Error ?? new InvalidOperationException(result.ErrorMessage));
        }

        /***************************************
         * Helpers
         ***************************************/

        private void OnError(Exception e)
        {
            ErrorOccurred?.Invoke(this, new DomainEventArgs { Exception = e });
        }

        /// <summary>
        /// Queued, so a worker of the core never waits on the UI thread.
        /// </summary>
        private static void RunOnUi(Action action)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(action);
        }
    }

    /// <summary>
    /// The scans kept in the database, and the cloud details link of the one opened.
    /// </summary>
    public class PreviousScansViewModel : ViewModel
    {
        private string _valkyrieDetailsLink;

        public PreviousScansViewModel(IScanOperationCollection items)
        {
            Items = items;
        }

        public IScanOperationCollection Items { get; }

        public string ValkyrieDetailsLink
        {
            get => _valkyrieDetailsLink;
            set => Set(ref _valkyrieDetailsLink, value, nameof(ValkyrieDetailsLink));
        }
    }
}

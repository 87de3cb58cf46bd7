using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using MINEVEX.COT.Login;
using MINEVEX.Core;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Reports;
using MINEVEX.Core.Storage;
using MINEVEX.Core.Valkyrie;
using MINEVEX.DAL.Storage;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Directory;
using UFH.Application.Models;

namespace UFH.Application.Services
{
    /// <summary>
    /// Starts and stops scans of computers through the core.
    /// </summary>
    public interface IAptService
    {
        IAptScanner CreateScanner(IComputer[] targets, IDevicesSourceDescription source, bool isQuickScan, string tcpPort, string udpPort, string login, string password);
        void BeginScan(IAptScanner scanner);
        void StopScan(Guid[] targets);
    }

    public class AptService : IAptService
    {
        private readonly IMineVexManager _manager;

        public AptService(IMineVexManager manager)
        {
            _manager = manager;
        }

        public IAptScanner CreateScanner(IComputer[] targets, IDevicesSourceDescription source, bool isQuickScan, string tcpPort, string udpPort, string login, string password)
        {
            var options = new ScanOptions(tcpPort, udpPort, isQuickScan ? ScanKind.Quick : ScanKind.Full, login, password);
            return _manager.GetAptScanner(targets, source, options);
        }

        /// <summary>
        /// The scan carries the signed-in account or licence, if any.
        /// </summary>
        public void BeginScan(IAptScanner scanner)
        {
            var credentials = SecurityCamCredentials.Instance;
            scanner.BeginScan(credentials.Login, credentials.Password, credentials.LicenseID);
        }

        /// <summary>
        /// No targets stops every scan.
        /// </summary>
        public void StopScan(Guid[] targets)
        {
            _manager.StopScan(targets);
        }
    }

    /// <summary>
    /// The rows the result lists show, from the scan in memory or from a scan kept in the database,
    /// and the list of kept scans.
    /// </summary>
    public interface IDataService
    {
        ThreatInfoItem[] GetCurrentResults();
        ThreatInfoItem[] GetStoredResults(Guid operationUid);
        IScanOperation[] GetPreviousScans(string keyword);
        string[] GetEmailAddresses();
        ThreatInfoItem[] GetFiles(IEnumerable<ThreatInfoItem> computers);
    }

    public class DataService : IDataService
    {
        private readonly IMineVexManager _manager;
        private readonly IFinalVerdictCalculator _calculator;
        private readonly Lazy<IEntityStorage> _storage;

        public DataService(IMineVexManager manager, IFinalVerdictCalculator calculator, Lazy<IEntityStorage> storage)
        {
            _manager = manager;
            _calculator = calculator;
            _storage = storage;
        }

        public ThreatInfoItem[] GetCurrentResults()
        {
            if (_manager.AggregatedScanResults == null)
                return new ThreatInfoItem[0];
            var valkyrie = _manager.GetModifiedValkyrieVerdicts(null, new Dictionary<string, IModule>(), out _).Results
                .GroupBy(r => r.Sha1, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.First().Verdict, StringComparer.OrdinalIgnoreCase);
            return _manager.AggregatedScanResults.ScanResults.Select(result =>
            {
                var computer = new ThreatInfoItem
                {
                    IsComputer = true,
                    Name = result.Computer.Name ?? result.Computer.IPAddress,
                    TargetUid = result.TargetUid,
                    Status = new ScanStatus(GetStatus(result.ResultType, result.Computer.IsOnline))
                };
                foreach (var file in result.Files ?? new IModule[0])
                    computer.Items.Add(FileItem(System.IO.Path.GetFileName(file.Path), file.Path, file.Sha1, file.Cloud, valkyrie.TryGetValue(file.Sha1, out var verdict) ? verdict : ValkyrieVerdict.NotAnalyzed));
                return computer;
            }).ToArray();
        }

        public ThreatInfoItem[] GetStoredResults(Guid operationUid)
        {
            using (var db = _storage.Value.Context)
            {
                return db.AptScanResultRepository.GetByOperationUid(operationUid).Select(result =>
                {
                    var computer = new ThreatInfoItem
                    {
                        IsComputer = true,
                        Name = result.ScanResult.ComputerName ?? result.ScanResult.IpAddress,
                        TargetUid = result.ScanResult.TargetUid,
                        Status = new ScanStatus(result.ScanResult.Canceled ? ScanStatusEnum.Canceled : result.ScanResult.Succeeded ? ScanStatusEnum.Completed : result.ScanResult.IsOnline ? ScanStatusEnum.Failed : ScanStatusEnum.Offline)
                    };
                    // The stored verdicts are shown as the current scan's are, by their final verdict.
                    foreach (var file in result.Modules)
                        computer.Items.Add(FileItem(file.Name ?? System.IO.Path.GetFileName(file.Path), file.Path, file.Sha1, file.CloudVerdict.ToBusiness(),
                            file.ValkyrieDetails == null ? ValkyrieVerdict.NotAnalyzed : (ValkyrieVerdict)file.ValkyrieDetails.Verdict));
                    return computer;
                }).ToArray();
            }
        }

        private ThreatInfoItem FileItem(string name, string path, string sha1, CloudVerdict cloud, ValkyrieVerdict valkyrie)
        {
            var finalVerdict = _calculator.GetFinalVerdict(cloud, valkyrie);
            return new ThreatInfoItem { Name = name, Path = path, Sha1 = sha1, FinalVerdict = finalVerdict, Verdict = _calculator.GetVerdictString(finalVerdict) };
        }

        public IScanOperation[] GetPreviousScans(string keyword)
        {
            using (var db = _storage.Value.Context)
            {
                return db.AptScanOperationResultRepository.Search(keyword)
                    .Select(o => new ScanOperation(o, o.ValkyrieOperationInfo?.ScanId == null ? null : _manager.GetValkyrieDetailsLink(o.ValkyrieOperationInfo.ApiKey, o.ValkyrieOperationInfo.ScanId)))
                    .OrderByDescending(o => o.Started).ToArray<IScanOperation>();
            }
        }

        /// <summary>
        /// The addresses the results were last e-mailed to.
        /// </summary>
        public string[] GetEmailAddresses()
        {
            using (var db = _storage.Value.Context)
            {
                return db.EmailRepository.EntityQuery.Select(e => e.Address).Distinct().ToArray();
            }
        }

        /// <summary>
        /// One row a file (by its SHA-1), whichever computers it was found on.
        /// </summary>
        public ThreatInfoItem[] GetFiles(IEnumerable<ThreatInfoItem> computers)
        {
            return computers.SelectMany(c => c.Items.Cast<ThreatInfoItem>())
                .GroupBy(f => f.Sha1, StringComparer.OrdinalIgnoreCase).Select(g => g.First()).ToArray();
        }

        public static ScanStatusEnum GetStatus(MINEVEX.Core.ScanResultType resultType, bool isOnline)
        {
            switch (resultType)
            {
                case MINEVEX.Core.ScanResultType.Completed:
                    return ScanStatusEnum.Completed;
                case MINEVEX.Core.ScanResultType.Canceled:
                    return ScanStatusEnum.Canceled;
                case MINEVEX.Core.ScanResultType.Failed:
                    return isOnline ? ScanStatusEnum.Failed : ScanStatusEnum.Offline;
                default:
                    return isOnline ? ScanStatusEnum.InProgress : ScanStatusEnum.Offline;
            }
        }
    }

    /// <summary>
    /// The scans kept in the database, as the list of previous scans holds them.
    /// </summary>
    public interface IScanOperationCollection : IList<IScanOperation>
    {
        void Reset(IEnumerable<IScanOperation> operations);
    }

    public class ScanOperationCollection : ObservableCollection<IScanOperation>, IScanOperationCollection
    {
        public void Reset(IEnumerable<IScanOperation> operations)
        {
            Clear();
            foreach (var operation in operations)
                Add(operation);
        }
    }

    /// <summary>
    /// The previous scans: their list, and the results of the one opened.
    /// </summary>
    public interface IScanOperationsManager
    {
        IScanOperationCollection Operations { get; }
        void Refresh(string keyword = null);
        ThreatInfoItem[] Open(IScanOperation operation);
    }

    public class ScanOperationsManager : IScanOperationsManager
    {
        private readonly IDataService _dataService;

        public ScanOperationsManager(IDataService dataService, IScanOperationCollection operations)
        {
            _dataService = dataService;
            Operations = operations;
        }

        public IScanOperationCollection Operations { get; }

        public void Refresh(string keyword = null)
        {
            Operations.Reset(_dataService.GetPreviousScans(keyword));
        }

        public ThreatInfoItem[] Open(IScanOperation operation)
        {
            return _dataService.GetStoredResults(operation.OperationUid);
        }
    }

    /// <summary>
    /// How many computers of the scan are in one state.
    /// </summary>
    public class ScanCounter : DomainObject
    {
        private int _count;

        public ScanCounter(ScanStatusEnum status)
        {
            Status = new ScanStatus(status);
        }

        public ScanStatus Status { get; }

        public int Count
        {
            get => _count;
            set
            {
                _count = value;
                RaisePropertyChanged(nameof(Count));
            }
        }
    }

    public interface IScanCounterFactory
    {
        ScanCounter Create(ScanStatusEnum status);
    }

    public class ScanCounterFactory : IScanCounterFactory
    {
        public ScanCounter Create(ScanStatusEnum status) => new ScanCounter(status);
    }

    public interface IScanCounterCollection : IList<ScanCounter>
    {
    }

    public class ScanCounterCollection : ObservableCollection<ScanCounter>, IScanCounterCollection
    {
    }

    /// <summary>
    /// Counts the computers of a scan by their state.
    /// </summary>
    public interface IScanCounterManager
    {
        IScanCounterCollection Counters { get; }
        void Count(IEnumerable<ThreatInfoItem> computers);
    }

    public class ScanCounterManager : IScanCounterManager
    {
        public ScanCounterManager(IScanCounterCollection counters, IScanCounterFactory factory)
        {
            Counters = counters;
            foreach (ScanStatusEnum status in Enum.GetValues(typeof(ScanStatusEnum)))
                Counters.Add(factory.Create(status));
        }

        public IScanCounterCollection Counters { get; }

        public void Count(IEnumerable<ThreatInfoItem> computers)
        {
            var counts = computers.GroupBy(c => c.Status.Status).ToDictionary(g => g.Key, g => g.Count());
            foreach (var counter in Counters)
                counter.Count = counts.TryGetValue(counter.Status.Status, out var count) ? count : 0;
        }
    }

    /// <summary>
    /// The time a scan has run; ticks every second while it runs.
    /// </summary>
    public interface IScanTimer
    {
        event EventHandler Tick;
        TimeSpan Elapsed { get; }
        void Start();
        void Stop();
    }

    public class ScanTimer : IScanTimer
    {
        private readonly Stopwatch _stopwatch = new Stopwatch();
        private Timer _timer;

        public event EventHandler Tick;

        public TimeSpan Elapsed => _stopwatch.Elapsed;

        public void Start()
        {
            _stopwatch.Restart();
            _timer?.Dispose();
            _timer = new Timer(_ => Tick?.Invoke(this, EventArgs.Empty), null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        public void Stop()
        {
            _stopwatch.Stop();
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>
    /// How many distinct files of the current scan's rows are unknown and how many malicious, by
    /// their final verdict (lookup and cloud).
    /// </summary>
    public interface IStatisticsService
    {
        (int Unknown, int Malicious) GetVerdictCounts(IEnumerable<ThreatInfoItem> computers);
    }

    public class StatisticsService : IStatisticsService
    {
        private readonly IDataService _dataService;

        public StatisticsService(IDataService dataService)
        {
            _dataService = dataService;
        }

        public (int Unknown, int Malicious) GetVerdictCounts(IEnumerable<ThreatInfoItem> computers)
        {
            var files = _dataService.GetFiles(computers);
            return (files.Count(f => f.FinalVerdict == FinalVerdict.Unknown), files.Count(f => f.FinalVerdict == FinalVerdict.Malware));
        }
    }

    /// <summary>
    /// The files the program sends to the cloud: the unknown ones, by the core's rule.
    /// </summary>
    public class FatFileFilter : DistinctFileHelper
    {
    }

    /// <summary>
    /// The program's reports are the ones with the cloud verdicts, which the core's factory builds.
    /// </summary>
    public class ReportBuilderFactoryUfh : ReportBuilderFactory
    {
        public ReportBuilderFactoryUfh(IReportBuilder reportBuilder, IReportNamesCache cache, IFinalVerdictCalculator calculator) : base(reportBuilder, cache, calculator)
        {
        }
    }
}

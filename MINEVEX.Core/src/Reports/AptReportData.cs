using System;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore.Directory;

namespace MINEVEX.Core.Reports
{
    /// <summary>
    /// The data source of the lookup reports: the operation's totals, its computers and their bad
    /// files, as the report templates bind them (=Fields.X).
    /// </summary>
    public class AptReportData : IAptReportData
    {
        protected readonly IAptScanResult[] _targets;

        public AptReportData(ReportData reportData)
        {
            var operation = reportData.OperationContext;
            OperationUid = reportData.OperationUid;
            DevicesSourceDescription = operation.DeviceSourceDescription;
            ScanStarted = operation.StartedTime;
            ScanFinished = operation.CompletedTime ?? DateTime.UtcNow;
            TargetsSucceeded = operation.SucceededTargetsCount;
            TargetsFailed = operation.FailedTargetsCount;
            TargetsNotPerformed = operation.NotPerformedTargetsCount;
            TotalTargetsCount = operation.TotalTargetsCount;
            _targets = operation.ScanResults.ToArray();
            ReplaceStatistics(operation.CalculateFilesStatistics());
        }

        public string OperationUid { get; set; }
        public IDevicesSourceDescription DevicesSourceDescription { get; set; }
        public string DevicesSourceDescriptionString => DevicesSourceDescription?.Description;
        public bool IsActiveDirectoryDevicesSource => DevicesSourceDescription?.Type == ETargetsDiscovererType.ActiveDirectory;
        public DateTime ScanStarted { get; set; }
        public DateTime ScanFinished { get; set; }
        public int TargetsSucceeded { get; set; }
        public int TargetsFailed { get; set; }
        public int TargetsNotPerformed { get; set; }
        public int TotalTargetsCount { get; set; }
        public int TargetsScanned => TargetsSucceeded + TargetsFailed;

        public int TotalFilesScanned { get; private set; }
        public int SafeFilesCount { get; private set; }
        public int UnknownFilesFound { get; private set; }
        public int MalwareFilesFound { get; private set; }
        public int EmptyFilesFound { get; private set; }
        public int SkippedFilesCount { get; private set; }
        public int FailedToAnalyzeFilesCount { get; private set; }
        public int NoVerdictFilesCount { get; private set; }
        public int PendingAnalysisFilesCount { get; private set; }
        public int NotAnalyzedFilesCount => FailedToAnalyzeFilesCount + NoVerdictFilesCount;
        public int LookupInProgressFilesCount => NotAnalyzedFilesCount;
        public int TotalErrorFilesCount => NotAnalyzedFilesCount;

        /// <summary>
        /// The share of files found clean, in percent.
        /// </summary>
        public int NetworkTrustLevel => TotalFilesScanned == 0 ? 100 : SafeFilesCount * 100 / TotalFilesScanned;
        public string NetworkTrustLevelString => $"{NetworkTrustLevel}%";

        public AptRiskAssessmentLevel TargetsSafetyLevel =>
            TargetsScanned == 0 ? AptRiskAssessmentLevel.Unknown
            : MalwareFilesFound > 0 ? AptRiskAssessmentLevel.High
            : UnknownFilesFound + NotAnalyzedFilesCount + PendingAnalysisFilesCount > 0 ? AptRiskAssessmentLevel.Medium
            : TargetsFailed > 0 ? AptRiskAssessmentLevel.Low
            : AptRiskAssessmentLevel.Ok;
        public string TargetsSafetyLevelString => TargetsSafetyLevel.ToString();

        protected void ReplaceStatistics(IFilesStatistics statistics)
        {
            TotalFilesScanned = statistics.TotalFilesCount;
            SafeFilesCount = statistics.SafeFilesCount;
            UnknownFilesFound = statistics.UnknownFilesCount;
            MalwareFilesFound = statistics.MalwareFilesCount;
            EmptyFilesFound = statistics.EmptyFilesCount;
            SkippedFilesCount = statistics.SkippedFilesCount;
            FailedToAnalyzeFilesCount = statistics.FailedToAnalyzeFilesCount;
            NoVerdictFilesCount = statistics.NoVerdictFilesCount;
            PendingAnalysisFilesCount = statistics.PendingAnalysisFilesCount;
        }

        protected IEnumerable<ScannedTarget> ScannedTargets => _targets.Where(t => t.AptReport != null).Select(t => new ScannedTarget(t));

        /// <summary>
        /// The computers' bad files, most often found first; unique gives one entry a hash.
        /// </summary>
        protected virtual DetailedBadFile[] GetAllBadFilesSorted(bool isUniqueSetOfFiles = true)
        {
            var files = ScannedTargets.SelectMany(t => t.AptReport.Modules.Where(m => m.IsBad).MapToBusiness(t)).ToArray();
            if (isUniqueSetOfFiles)
            {
                files = files.GroupBy(f => f.Sha1, StringComparer.OrdinalIgnoreCase).Select(group =>
                {
                    var first = group.First();
                    first.Targets.AddRange(group.Skip(1).SelectMany(f => f.Targets));
                    first.InstancesTotalCount = group.Count();
                    return first;
                }).ToArray();
            }
            return files.OrderByDescending(f => f.InstancesTotalCount).ThenBy(f => f.Name).ToArray();
        }

        public virtual void CalculateTotal()
        {
        }

        public virtual ItemRatingInfo[] DevicesRating => CalculateTargetVerdict(ScannedTargets);

        protected ItemRatingInfo[] CalculateTargetVerdict(IEnumerable<ScannedTarget> targets)
        {
            var verdicts = targets.Select(t => t.TargetVerdict).ToArray();
            return new[] { TargetVerdict.Safe, TargetVerdict.Vulnerable, TargetVerdict.Infected }
                .Select(v => new ItemRatingInfo { Count = verdicts.Count(t => t == v), Value = $"{v} ({verdicts.Count(t => t == v)})" })
                .ToArray();
        }

        public virtual ItemRatingInfo[] FileRating => new[]
        {
            new FileRatingInfo { CloudVerdict = CloudVerdict.Safe, Count = SafeFilesCount, Value = $"Trusted ({SafeFilesCount})" },
            new FileRatingInfo { CloudVerdict = CloudVerdict.Unknown, Count = UnknownFilesFound, Value = $"Unknown ({UnknownFilesFound})" },
            new FileRatingInfo { CloudVerdict = CloudVerdict.Malware, Count = MalwareFilesFound, Value = $"Malicious ({MalwareFilesFound})" },
            new FileRatingInfo { CloudVerdict = CloudVerdict.NoVerdict, Count = NotAnalyzedFilesCount, Value = $"Lookup In Progress ({NotAnalyzedFilesCount})" }
        };

        public virtual VulnerableDeviceInfoEx[] Top10VulnerableDevices => ScannedTargets
            .Where(t => t.BadFilesCount > 0).OrderByDescending(t => t.BadFilesCount).Take(10)
            .Select(t => new VulnerableDeviceInfoEx { BadFilesCount = t.BadFilesCount, BadFileType = t.TargetVerdictString, Name = t.HostName, Uid = t.TargetUid })
            .ToArray();

        public virtual ScanResult[] SucceededTargets => ScannedTargets.Select(t => new ScanResult
        {
            HostName = t.HostName,
            IPAddress = t.IpAddress,
            OsName = t.OsName,
            OrganizationUnit = t.OrganizationUnit,
            RunningProgramsCount = t.RunningProgramsCount,
            AutorunsCount = t.AutorunsCount,
            TotalFilesCount = t.TotalFilesCount,
            SafeFilesCount = t.SafeFilesCount,
            UnknownFilesCount = t.UnknownFilesCount,
            MalwareFilesCount = t.MalwareFilesCount,
            FailedToAnalyzeFilesCount = t.FailedToAnalyzeFilesCount,
            NoVerdictFilesCount = t.NoVerdictFilesCount,
            PendingAnalysisFilesCount = t.PendingAnalysisFilesCount,
            ResultType = ScanResultMapper.ToBusiness(t.ResultType),
            ResultErrorText = t.ResultErrorText
        }).ToArray();

        public MostWantedBadFileInfo[] GetTop10PopularBadFiles(DetailedBadFile[] files)
        {
            return files.OrderByDescending(f => f.InstancesTotalCount).Take(10)
                .Select(f => new MostWantedBadFileInfo { Name = f.Name, Sha1 = f.Sha1, InstancesCount = f.InstancesTotalCount, FinalVerdict = f.FinalVerdict })
                .ToArray();
        }

        public MostWantedBadFileInfo[] Top10PopularBadFiles => GetTop10PopularBadFiles(GetAllBadFilesSorted());
    }
}

/*
 * Builds the APT report data that combines scanned targets with Valkyrie analysis results keyed by
 * string. Every merging member goes through MergeResults. On its first call, MergeResults asks the
 * lazily created merge helper to merge the targets with those results, replaces the base
 * statistics when the helper returns some, and caches the merged targets and the unique and
 * non-unique bad-file lists. Later calls reuse that cache. The sorted bad-file list, device
 * rating, top vulnerable devices and per-target results all derive from the cached data.
 * FileRating reads only inherited counters and does no merging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Reports;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core.Reports
{
    public class AptReportDataValkyrie : AptReportData
    {
        /// <summary>
        /// Created on first access through the MergeHelper property.
        /// </summary>
        private ResultMergeHelperValkyrie _mergeHelper;
        /// <summary>
        /// Cache for AllBadFilesSorted, so the unique list is sorted only on first access.
        /// </summary>
        private DetailedBadFileWithValkyrie[] _allBadFilesSorted;
        /// <summary>
        /// Set by the first successful MergeResults call and never cleared, so once set the merge
        /// is not repeated for this instance.
        /// </summary>
        private MergedScanResults<DetailedBadFileWithValkyrie> _mergedScanResultsCache;

        protected IFinalVerdictCalculator Calculator { get; }

        /// <summary>
        /// Built on first access with Calculator; a subclass may override this to supply another
        /// helper.
        /// </summary>
        protected virtual ResultMergeHelperValkyrie MergeHelper
        {
            get { return _mergeHelper ?? (_mergeHelper = new ResultMergeHelperValkyrie(Calculator)); }
        }

        public AptReportDataValkyrie(ReportData reportData, IFinalVerdictCalculator calculator) : base(reportData)
        {
            Calculator = calculator;
            // The Valkyrie results come from the same ReportData passed to the base constructor.
            ValkyrieAnalysisResult = reportData.ValkyrieAnalysisResult;
        }

        /// <summary>
        /// Requires _targets to be set. It merges or reuses the cache, then sorts by
        /// InstancesTotalCount descending and Name ascending, so A(3), B(5), C(3) gives B, A, C.
        /// The flag picks the unique or non-unique list.
        /// </summary>
        protected override DetailedBadFile[] GetAllBadFilesSorted(bool isUniqueSetOfFiles = true)
        {
            if (_targets == null) throw new InvalidOperationException("Targets required");

            IEnumerable<ScannedTarget> mergedTargets;
            IEnumerable<DetailedBadFileWithValkyrie> uniqueBadFiles, nonUniqueBadFiles;
            MergeResults(_targets, ValkyrieAnalysisResult, out mergedTargets, out uniqueBadFiles, out nonUniqueBadFiles);

            var sortedFlat = (isUniqueSetOfFiles ? uniqueBadFiles : nonUniqueBadFiles)
                .OrderByDescending(x => x.InstancesTotalCount)
                .ThenBy(x => x.Name)
                .ToArray();
            return sortedFlat;
        }

        public Dictionary<string, IValkyrieAnalysisResult> ValkyrieAnalysisResult { get; set; }

        public DetailedBadFileWithValkyrie[] AllBadFilesSorted
        {
            get
            {
                // The Cast succeeds because GetAllBadFilesSorted returns elements of the Valkyrie
                // bad-file type; the resulting array is kept for later reads.
                if (_allBadFilesSorted == null) {
                    _allBadFilesSorted = GetAllBadFilesSorted(true).Cast<DetailedBadFileWithValkyrie>().ToArray();
                }
                return _allBadFilesSorted;
            }
        }

        public override ItemRatingInfo[] DevicesRating
        {
            get
            {
                IEnumerable<ScannedTarget> mergedTargets;
                IEnumerable<DetailedBadFileWithValkyrie> uniqueBadFiles;
                // Only the merged targets are used here; both file lists go into one variable that
                // is then ignored.
                MergeResults(_targets, ValkyrieAnalysisResult, out mergedTargets, out uniqueBadFiles, out uniqueBadFiles);
                return CalculateTargetVerdict(mergedTargets);
            }
        }

        /// <summary>
        /// The arguments are read only on the first call; once the cache is set, the stored results
        /// are returned whatever is passed.
        /// </summary>
        protected virtual void MergeResults(
            IEnumerable<IAptScanResult> flsResults,
            Dictionary<string, IValkyrieAnalysisResult> valkyrieResults,
            out IEnumerable<ScannedTarget> mergedTargets,
            out IEnumerable<DetailedBadFileWithValkyrie> uniqueBadFiles,
            out IEnumerable<DetailedBadFileWithValkyrie> nonUniqueBadFiles)
        {
            if (_mergedScanResultsCache != null)
            {
                mergedTargets = _mergedScanResultsCache.MergedTargets;
                uniqueBadFiles = _mergedScanResultsCache.MergeUniqueResults;
                nonUniqueBadFiles = _mergedScanResultsCache.MergeNonUniqueResults;
            }
            else
            {
                var statistic = MergeHelper.MergeResults(flsResults, valkyrieResults, out mergedTargets, out uniqueBadFiles, out nonUniqueBadFiles);
                // When the helper returns no statistics, the base statistics stay unchanged.
                if (statistic != null)
                    ReplaceStatistics(statistic);
                _mergedScanResultsCache = new MergedScanResults<DetailedBadFileWithValkyrie>
                {
                    MergeUniqueResults = uniqueBadFiles,
                    MergeNonUniqueResults = nonUniqueBadFiles,
                    MergedTargets = mergedTargets
                };
            }
        }

        public override void CalculateTotal()
        {
            IEnumerable<ScannedTarget> mergedTargets = new ScannedTarget[0];
            IEnumerable<DetailedBadFileWithValkyrie> uniqueBadFiles, nonUniqueBadFiles;
            // Runs only for its side effects: it fills the merge cache and may replace the base
            // statistics, while the outputs are discarded.
            MergeResults(_targets, ValkyrieAnalysisResult, out mergedTargets, out uniqueBadFiles, out nonUniqueBadFiles);
        }

        public override VulnerableDeviceInfoEx[] Top10VulnerableDevices
        {
            get
            {
                IEnumerable<ScannedTarget> mergedTargets = new ScannedTarget[0];
                IEnumerable<DetailedBadFileWithValkyrie> uniqueBadFiles;
                MergeResults(_targets, ValkyrieAnalysisResult, out mergedTargets, out uniqueBadFiles, out uniqueBadFiles);

                // Keeps targets that have bad files and takes the ten with the most, highest
                // first.
                var targets = mergedTargets.Where(target => target.BadFilesCount > 0).
                OrderByDescending(target => target.BadFilesCount).Take(10);
                var vulnerableDevices = new List<VulnerableDeviceInfoEx>();
                // Each target expands into up to four rows, one per nonzero category, in the order
                // Unknown, Infected, Not Analyzed, Pending. A target with 2 unknown and 1 malware
                // file gives two rows, so the result can hold more than ten entries.
                foreach (var target in targets)
                {
                    if (target.UnknownFilesCount > 0)
                        vulnerableDevices.Add(new VulnerableDeviceInfoEx
                        {
                            BadFilesCount = target.UnknownFilesCount,
                            BadFileType = "Unknown",
                            Name = target.HostName,
                            Uid = target.TargetUid
                        });
                    if (target.MalwareFilesCount > 0)
                        vulnerableDevices.Add(new VulnerableDeviceInfoEx
                        {
                            BadFilesCount = target.MalwareFilesCount,
                            BadFileType = "Infected",
                            Name = target.HostName,
                            Uid = target.TargetUid
                        });
                    if (target.NotAnalyzedFilesCount > 0)
                        vulnerableDevices.Add(new VulnerableDeviceInfoEx
                        {
                            BadFilesCount = target.NotAnalyzedFilesCount,
                            BadFileType = "Not Analyzed",
                            Name = target.HostName,
                            Uid = target.TargetUid
                        });
                    if (target.PendingAnalysisFilesCount > 0)
                        vulnerableDevices.Add(new VulnerableDeviceInfoEx
                        {
                            BadFilesCount = target.PendingAnalysisFilesCount,
                            BadFileType = "Pending",
                            Name = target.HostName,
                            Uid = target.TargetUid
                        });
                }

                return vulnerableDevices.ToArray();
            }
        }

        public override ItemRatingInfo[] FileRating
        {
            get
            {
                // The shares are divided by this sum, so the five percentages add up to 100%; with
                // no files there is no rating, as in the file audit report.
                var totalCount = SafeFilesCount + UnknownFilesFound + MalwareFilesFound + NotAnalyzedFilesCount + PendingAnalysisFilesCount;
                if (totalCount == 0)
                    return new ItemRatingInfo[0];
                var filesRating = new List<ItemRatingInfo>
                {
                    new FileRatingValkyrieInfo
                    {
                        // Each entry pairs a count with its Valkyrie verdict. The label shows the
                        // share with the P2 format, so 6 of 10 files is a share of 0.6 shown as a
                        // percentage with two decimals.
                        CloudVerdict = ValkyrieVerdict.Clean,
                        Count = SafeFilesCount,
                        Value = $"Trusted ({((double)SafeFilesCount/totalCount):P2})"
                    },
                    new FileRatingValkyrieInfo
                    {
                        CloudVerdict = ValkyrieVerdict.Undetected,
                        Count = UnknownFilesFound,
                        Value = $"Unknown  ({((double)UnknownFilesFound/totalCount):P2})"
                    },
                    new FileRatingValkyrieInfo
                    {
                        CloudVerdict = ValkyrieVerdict.Malware,
                        Count = MalwareFilesFound,
                        Value = $"Malicious ({((double)MalwareFilesFound /totalCount):P2})"
                    },
                    new FileRatingValkyrieInfo
                    {
                        CloudVerdict = ValkyrieVerdict.NotAnalyzed,
                        Count = NotAnalyzedFilesCount,
                        Value = $"Lookup In Progress ({((double)NotAnalyzedFilesCount/totalCount):P2})"
                    },
                    new FileRatingValkyrieInfo
                    {
                        CloudVerdict = ValkyrieVerdict.Pending,
                        Count = PendingAnalysisFilesCount,
                        Value = $"In Analysis ({((double)PendingAnalysisFilesCount/totalCount):P2})"
                    }
                };

                return filesRating.ToArray();
            }
        }

        public override ScanResult[] SucceededTargets
        {
            get
            {
                IEnumerable<ScannedTarget> mergedTargets;
                IEnumerable<DetailedBadFileWithValkyrie> uniqueBadFiles;
                MergeResults(_targets, ValkyrieAnalysisResult, out mergedTargets, out uniqueBadFiles, out uniqueBadFiles);
                // Materialized once, so the filter inside the loop scans an array instead of
                // enumerating the merged list again for every target.
                var uniqueFilesSorted = uniqueBadFiles.ToArray();

                var succeededList = new List<ScanResultValkyrie>();
                foreach (var target in mergedTargets)
                {
                    // A file belongs to every target whose uid appears in its Targets, so a shared
                    // file is listed under each of those targets. The work grows with targets
                    // times files.
                    var ownedFiles = uniqueFilesSorted.Where(file => file.Targets.Any(tg => tg.TargetUid == target.TargetUid)).ToArray();
                    // Converts the scan result type to the form stored on the Valkyrie result.
                    var errorType = ScanResultMapper.ToBusiness(target.ResultType);


                    var succeeded = new ScanResultValkyrie
                    {
                        HostName = target.Computer.Name,
                        IPAddress = target.Computer.IPAddress,
                        OsName = target.AptReport?.Computer.Os.ToString(),
                        OrganizationUnit = target.Computer.OrganizationUnit,
                        RunningProgramsCount = target.AptReport?.Processes?.Length ?? 0,
                        AutorunsCount = target.AptReport?.Autoruns?.Length ?? 0,
                        MalwareFilesCount = target.MalwareFilesCount,
                        UnknownFilesCount = target.UnknownFilesCount,
                        SafeFilesCount = target.SafeFilesCount,
                        ResultType = errorType,
                        ResultErrorText = target.ResultErrorText,
                        TotalFilesCount = target.TotalFilesCount,
                        FailedToAnalyzeFilesCount = target.FailedToAnalyzeFilesCount,
                        NoVerdictFilesCount = target.NoVerdictFilesCount,
                        PendingAnalysisFilesCount = target.PendingAnalysisFilesCount,

                        UnknownFilesValkyrie = ownedFiles.Where(f => f.FileType == BadFileType.Unknown).ToArray(),
                        MaliciousFilesValkyrie = ownedFiles.Where(f => f.FileType == BadFileType.Infected).ToArray(),
                        FailedToAnalyzeFilesValkyrie =
                            ownedFiles.Where(f => f.FileType == BadFileType.NotAnalyzed).ToArray(),
                        PendingAnalysisFilesValkyrie =
                            ownedFiles.Where(f => f.FileType == BadFileType.Pending).ToArray(),
                        EndPointFiles = ownedFiles.ToArray()
                    };

                    succeededList.Add(succeeded);
                }

                // Ordered by SeverityIndex ascending; OrderBy is stable, so targets with equal
                // severity keep their merged order.
                return succeededList.OrderBy(t => t.SeverityIndex).ToArray();
            }
        }
    }
}

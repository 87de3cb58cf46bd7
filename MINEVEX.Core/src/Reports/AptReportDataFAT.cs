/*
 * Builds the FAT flavour of the Valkyrie-based report data by swapping in a FAT merge helper and
 * overriding three report datasets. Top10VulnerableDevices and DevicesRating first call
 * MergeResults to combine the scanned targets in _targets with ValkyrieAnalysisResult, then shape
 * the merged targets into device rows or hand them to CalculateTargetVerdict. FileRating works
 * only from the aggregate file counts. None of the properties cache anything, so each read repeats
 * the merge or the arithmetic.
 */
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Descent.Valkyrie;
using MINEVEX.DAL;
using Config;

namespace MINEVEX.Core.Reports
{
    public class AptReportDataFAT: AptReportDataValkyrie
    {
        #region Constructors

        public AptReportDataFAT(ReportData reportData, IFinalVerdictCalculator calculator)
            : base(reportData, calculator)
        {
        }

        #endregion



        #region Private members

        /// <summary>
        /// Backing field for MergeHelper. It stays null until the property is first read.
        /// </summary>
        private ResultMergeHelperFat _mergeHelper = null;

        #endregion

        #region Valkyrie overrides

        /// <summary>
        /// Creates the FAT helper from Calculator on first access and returns that same instance on
        /// every later access.
        /// </summary>
        protected override ResultMergeHelperValkyrie MergeHelper => _mergeHelper ?? (_mergeHelper = new ResultMergeHelperFat(Calculator));

        #endregion

        #region Data on reports

        #region Top 10 vulnerable devices

        public override VulnerableDeviceInfoEx[] Top10VulnerableDevices
        {
            get
            {
                IEnumerable<ScannedTarget> targetsMerged;
                IEnumerable<DetailedBadFileWithValkyrie> lic, unf;

                // Only the merged targets are used here; the two detailed bad-file sequences
                // returned through lic and unf are discarded.
                MergeResults(_targets, ValkyrieAnalysisResult, out targetsMerged, out lic, out unf);

                // Keeps targets that have at least one bad file and takes the ten with the most.
                // Targets with equal counts stay in merged order because OrderByDescending is a
                // stable sort.
                var vulnerableDevicesSource = targetsMerged
                    .Where(target => target.BadFilesCount > 0)
                    .OrderByDescending(target => target.BadFilesCount)
                    .Take(10)
                    .ToArray();

                // All returns true on an empty sequence, so this also returns an empty array when
                // no target passed the filter. Otherwise it yields nothing when none of the
                // selected targets has a file in any of the four categories shown below.
                if (vulnerableDevicesSource.All(t => t.UnknownFilesCount + t.MalwareFilesCount + t.NotAnalyzedFilesCount + t.PendingAnalysisFilesCount == 0))
                    return new VulnerableDeviceInfoEx[0];
                
                var vulnerableDevices = new List<VulnerableDeviceInfoEx>();

                // Each target produces four rows in the fixed order Unknown, Malicious, Not
                // Analyzed, In Analysis, including rows with a zero count. For example, a target
                // with 3 unknown and 1 malicious file yields rows 3, 1, 0 and 0, and ten targets
                // give 40 rows.
                foreach (var target in vulnerableDevicesSource)
                {
                    vulnerableDevices.Add(new VulnerableDeviceInfoEx
                    {
                        BadFilesCount = target.UnknownFilesCount,
                        BadFileType = "Unknown",
                        Name = target.HostName,
                        Uid = target.TargetUid
                    });

                    vulnerableDevices.Add(new VulnerableDeviceInfoEx
                    {
                        BadFilesCount = target.MalwareFilesCount,
                        BadFileType = "Malicious",
                        Name = target.HostName,
                        Uid = target.TargetUid
                    });

                    vulnerableDevices.Add(new VulnerableDeviceInfoEx
                    {
                        BadFilesCount = target.NotAnalyzedFilesCount,
                        BadFileType = "Not Analyzed",
                        Name = target.HostName,
                        Uid = target.TargetUid
                    });

                    vulnerableDevices.Add(new VulnerableDeviceInfoEx
                    {
                        BadFilesCount = target.PendingAnalysisFilesCount,
                        BadFileType = "In Analysis",
                        Name = target.HostName,
                        Uid = target.TargetUid
                    });
                }

                return vulnerableDevices.ToArray();
            }
        }

        #endregion

        #region File rating
        public override ItemRatingInfo[] FileRating
        {
            get
            {
                // The denominator for every percentage below, so the five shares add up to 100%.
                int totalFilesScanned = SafeFilesCount + UnknownFilesFound + MalwareFilesFound + PendingAnalysisFilesCount +
                                        NotAnalyzedFilesCount;

                // With no files at all, an empty array is returned instead of five zero rows.
                if (totalFilesScanned == 0)
                    return new ItemRatingInfo[0];

                // Each label carries its share formatted with the "P2" specifier, which uses the
                // current culture. For example, 90 trusted files out of 100 give "Trusted (90.00
                // %)" or a similar culture-dependent form.
                List<ItemRatingInfo> fileRating = new List<ItemRatingInfo>()
                {
                    new FileRatingInfoFAT
                    {
                        CloudVerdict = FinalVerdict.Trusted,
                        Count = SafeFilesCount,
                        Value = $"Trusted ({(totalFilesScanned == 0 ? 0f : SafeFilesCount / (double)totalFilesScanned):P2})"
                    },
                    new FileRatingInfoFAT
                    {
                        CloudVerdict = FinalVerdict.Unknown,
                        Count = UnknownFilesFound,
                        Value = $"Unknown  ({(totalFilesScanned == 0 ? 0f : UnknownFilesFound / (double)totalFilesScanned):P2})"
                    },
                    new FileRatingInfoFAT
                    {
                        CloudVerdict = FinalVerdict.Malware,
                        Count = MalwareFilesFound,
                        Value = $"Malicious ({(totalFilesScanned == 0 ? 0f : MalwareFilesFound / (double)totalFilesScanned):P2})"
                    },
                    new FileRatingInfoFAT
                    {
                        CloudVerdict = FinalVerdict.PendingAnalysis,
                        Count = PendingAnalysisFilesCount,
                        Value = $"In Analysis ({(totalFilesScanned == 0 ? 0f : PendingAnalysisFilesCount / (double)totalFilesScanned):P2})"
                    },
                    new FileRatingInfoFAT
                    {
                        CloudVerdict = FinalVerdict.NotAnalyzed,
                        Count = NotAnalyzedFilesCount,
                        Value = $"Not Analyzed ({(totalFilesScanned == 0 ? 0f : NotAnalyzedFilesCount / (double)totalFilesScanned):P2})"
                    }
                };

                return fileRating.ToArray();
            }
        }

        #endregion

        #region Devices rating
        public override ItemRatingInfo[] DevicesRating
        {
            get
            {
                IEnumerable<ScannedTarget> targetsMerged;
                IEnumerable<DetailedBadFileWithValkyrie> lic, unf;

                // Uses the same merge as Top10VulnerableDevices, so both datasets start from the
                // same merged targets.
                MergeResults(_targets, ValkyrieAnalysisResult, out targetsMerged, out lic, out unf);

                List<ITargetVerdicted> targets = new List<ITargetVerdicted>();

                // The rated list is the merged targets followed by the original targets whose
                // verdict is Unknown. The combined list is then rated by CalculateTargetVerdict.
                targets.AddRange(targetsMerged);

                // The cast assumes every element of _targets implements ITargetVerdicted. If one
                // does not, it throws InvalidCastException.
                targets.AddRange((IEnumerable<ITargetVerdicted>)(from t in _targets
                                 where ((ITargetVerdicted)t).TargetVerdict == TargetVerdict.Unknown
                                 select t));

                return CalculateTargetVerdict(targets);
            }
        }

        #endregion

        #endregion
    }
}

/*
 * Declares the data an Apt report renders: target counts, per-verdict file totals, safety and
 * trust levels with string forms, scan start and finish times, and top-ten and rating lists. The
 * scan times, operation id, device source and some target counts are settable. The file totals,
 * ratings and lists are read-only.
 */
using System;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore.Directory;
using Telerik.Reporting;

namespace MINEVEX.Core.Reports
{
    public interface IAptReportData
    {
        IDevicesSourceDescription DevicesSourceDescription { get; set; }
        /// <summary>
        /// String form of DevicesSourceDescription, alongside the IsActiveDirectoryDevicesSource
        /// flag.
        /// </summary>
        string DevicesSourceDescriptionString { get; }
        int EmptyFilesFound { get; }
        int FailedToAnalyzeFilesCount { get; }
        bool IsActiveDirectoryDevicesSource { get; }
        int LookupInProgressFilesCount { get; }
        int MalwareFilesFound { get; }
        int NetworkTrustLevel { get; }
        string NetworkTrustLevelString { get; }
        int NotAnalyzedFilesCount { get; }
        int NoVerdictFilesCount { get; }
        string OperationUid { get; set; }
        int PendingAnalysisFilesCount { get; }
        int SafeFilesCount { get; }
        DateTime ScanFinished { get; set; }
        DateTime ScanStarted { get; set; }
        int SkippedFilesCount { get; }
        ScanResult[] SucceededTargets { get; }
        int TargetsFailed { get; set; }
        int TargetsNotPerformed { get; set; }

        /// <summary>
        /// Enum level, with its display form in TargetsSafetyLevelString.
        /// </summary>
        AptRiskAssessmentLevel TargetsSafetyLevel { get; }

        string TargetsSafetyLevelString { get; }

        int TargetsScanned { get; }

        int TargetsSucceeded { get; set; }

        int TotalErrorFilesCount { get; }

        int TotalFilesScanned { get; }

        int TotalTargetsCount { get; set; }

        int UnknownFilesFound { get; }

        /// <summary>
        /// Takes the bad files as input and returns the same type as the read-only
        /// Top10PopularBadFiles property below.
        /// </summary>
        MostWantedBadFileInfo[] GetTop10PopularBadFiles(DetailedBadFile[] files);

        MostWantedBadFileInfo[] Top10PopularBadFiles { get; }

        VulnerableDeviceInfoEx[] Top10VulnerableDevices { get; }

        ItemRatingInfo[] DevicesRating { get; }

        ItemRatingInfo[] FileRating { get; }
    }
}

using System;
using MINEVEX.DAL.Entities;
using UFH.Application.Models;
using System.ComponentModel.DataAnnotations;

namespace MINEVEX.Application.Models
{
    /// <summary>
    /// Implements a scan progress item.
    /// </summary>
    public class ScanProgressItem: DomainObject
    {
        /// <summary>
        /// Get sor sets the computer guid.
        /// </summary>
        public Guid ComputerGuid { get; set; }

        /// <summary>
        /// Get sor sets the scan stage.
        /// </summary>
        /// <value>
        /// The scan stage.
        /// </value>
        public ScanStage ScanStage { get; set; }

        /// <summary>
        /// Plain auto-property, null until assigned. Setting it raises no change notification of
        /// its own.
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Get sor sets the total files count.
        /// </summary>
        /// <value>
        /// The total files count.
        /// </value>
        public int TotalFilesCount { get; set; }
        /// <summary>
        /// Get sor sets the unknown files count.
        /// </summary>
        /// <value>
        /// The unknown files count.
        /// </value>
        public int UnknownFilesCount { get; set; }
        /// <summary>
        /// Get sor sets the malware files count.
        /// </summary>
        /// <value>
        /// The malware files count.
        /// </value>
        public int MalwareFilesCount { get; set; }
        /// <summary>
        /// Get sor sets the operation uid.
        /// </summary>
        /// <value>
        /// The operation uid.
        /// </value>
        public Guid OperationUid { get; set; }
        /// <summary>
        /// Get sor sets the failed to analyze files count.
        /// </summary>
        /// <value>
        /// The failed to analyze files count.
        /// </value>
        public int FailedToAnalyzeFilesCount { get; set; }
        /// <summary>
        /// Gets the lookup in progress.
        /// </summary>
        /// <value>
        /// The lookup in progress.
        /// </value>
        public int LookupInProgress => FailedToAnalyzeFilesCount + NoVerdictFilesCount;
        /// <summary>
        /// Gets or sets the no verdict files count.
        /// </summary>
        /// <value>
        /// The no verdict files count.
        /// </value>
        public int NoVerdictFilesCount { get; set; }

        /// <summary>
        /// Gets or sets the progress percentage.
        /// </summary>
        /// <value>
        /// The progress percentage.
        /// </value>
        public double ProgressPercentage { get; set; }
    }
}

using System;
using MINEVEX.DAL.Entities;

namespace MINEVEX.Application.Models
{
    /// <summary>
    /// Represents a scan result item.
    /// </summary>
    public class ScanResultItem
    {
        /// <summary>
        /// Gets or sets the target uid.
        /// </summary>
        /// <value>
        /// The target uid.
        /// </value>
        public Guid TargetUid { get; set; }

        /// <summary>
        /// Gets or sets the total files count.
        /// </summary>
        /// <value>
        /// The total files count.
        /// </value>
        public int TotalFilesCount { get; set; }

        /// <summary>
        /// Gets or sets the unknown files count.
        /// </summary>
        /// <value>
        /// The unknown files count.
        /// </value>
        public int UnknownFilesCount { get; set; }

        /// <summary>
        /// Gets or sets the bad files.
        /// </summary>
        /// <value>
        /// The bad files.
        /// </value>
        public BadFileItem[] BadFiles { get; set; }

        /// <summary>
        /// Gets the scan stage.
        /// </summary>
        /// <value>
        /// The scan stage.
        /// </value>
        public ScanStage ScanStage { get; set; }

        /// <summary>
        /// Plain auto-property, null until assigned. The class has no base type, so setting this
        /// raises no change notification, and a bound view shows the value as read at binding time.
        /// </summary>
        public string StatusMessage { get; set; }
    }
}

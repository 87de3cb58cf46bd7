using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MINEVEX.DAL.Enums;

namespace MINEVEX.DAL.Entities
{
    /// <summary>
    /// Scan operation record; owns the per-computer results and at most one cloud analysis session
    /// keyed by this operation's Id.
    /// </summary>
    public class AptScanOperationResult : IEntity
    {
        #region Private fields
        private DateTime _started;
        private DateTime? _finished;
        #endregion



        public AptScanOperationResult()
        {
            AptScanResults = new HashSet<AptScanResult>();
        }
        #region Navigation properties
        [NotMapped]
        public object[] EntityKeyValues
        {
            get { return new object[] { Id }; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                if (value.Length != 1) throw new ArgumentOutOfRangeException("value");
                // Throws InvalidCastException unless the single key is a boxed int.
                Id = (int)value[0];
            }
        }

        [NotMapped]
        public bool EntityKeyValuesAreEmpty
        {
            // Zero means the database has not assigned an identity yet.
            get { return Id == 0; }
        }
        public HashSet<AptScanResult> AptScanResults { get; set; }
        public ValkyrieScanInfo ValkyrieScanInfo { get; set; }
        #endregion

        [Key]
        public int Id { get; set; }

        [Required]
        [Index(IsUnique = true)]
        public Guid OperationUid { get; set; }

        [Required]
        public DateTime Started
        {
            get { return _started; }
            // Local times are converted and any other kind is relabelled as UTC without shifting,
            // so an Unspecified 10:00 is stored as 10:00 UTC.
            set { _started = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc); }
        }

        public DateTime? Finished
        {
            get { return _finished; }
            // Same normalization as Started; null stays null.
            set { _finished = value == null ? null : (value.Value.Kind == DateTimeKind.Local ? value.Value.ToUniversalTime() : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc)); }
        }

        public string SourceDescription { get; set; }
        public ETargetsDiscovererType? Source { get; set; }
        public ScanKind ScanMethod { get; set; }
    }
}

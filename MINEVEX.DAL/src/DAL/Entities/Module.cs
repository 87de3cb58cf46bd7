using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using MINEVEX.DAL.Enums;

namespace MINEVEX.DAL.Entities
{
    /// <summary>
    /// A file found on one computer, with its cloud verdict and file metadata.
    /// </summary>
    public class Module : IEntity
    {
        private DateTime? _cloudDate;
        private DateTime? _modifiedDate;
        private DateTime? _accessed;
        private DateTime? _createdDate;
        #region Navigation properties

        [NotMapped]
        public object[] EntityKeyValues
        {
            get { return new object[] { Id }; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                if (value.Length != 1) throw new ArgumentOutOfRangeException("value");
                // The key must be a boxed long.
                Id = (long)value[0];
            }
        }

        [NotMapped]
        public bool EntityKeyValuesAreEmpty
        {
            get { return Id == 0; }
        }
        #endregion
        #region Public properties

        [Key]
        public long Id { get; set; }

        [Required]
        [Index]
        [MaxLength(40)]
        public string Sha1 { get; set; }
        
        public string Name { get; set; }

        [Required]
        public CloudVerdict CloudVerdict { get; set; }
        
        [Required]
        public VerdictSource VerdictSource { get; set; }
        
        [Required]
        public string Path { get; set; }

        [Required]
        public AptScanResult AptScanResult { get; set; }

        [ForeignKey("AptScanResult")]
        public long AptScanResultId { get; set; }

        public DateTime? CloudDate
        {
            get { return _cloudDate; }
            // DateTime.MinValue is turned into null so an unknown date is stored as no date; the
            // same applies to the other dates.
            set { _cloudDate = DateTimeExt.MinValueToNull(value); }
        }

        public long Size { get; set; }

        /// <summary>
        /// Six characters hold a short attribute flag string, separate from FileAttributes.
        /// </summary>
        [MaxLength(6)]
        public string Attributes { get; set; }

        public DateTime? Created
        {
            get { return _createdDate; }
            set { _createdDate = DateTimeExt.MinValueToNull(value); }
        }

        public DateTime? Modified
        {
            get { return _modifiedDate; }
            set { _modifiedDate = DateTimeExt.MinValueToNull(value); }
        }

        public DateTime? Accessed
        {
            get { return _accessed; }
            set { _accessed = DateTimeExt.MinValueToNull(value); }
        }

        public string Signer { get; set; }

        public string Description { get; set; }

        [MaxLength(300)]
        public string Version { get; set; }

        public string Copyright { get; set; }

        public string Product { get; set; }

        public FileAttributes FileAttributes { get; set; }

        public string FileSizeFormatted { get; set; }

        [MaxLength(20)]
        public string FileAge { get; set; }

        [Required]
        [Index]
        public int OperationResultId { get; set; }
        #endregion
    }
}

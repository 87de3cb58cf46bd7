using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MINEVEX.DAL.Entities
{
    /// <summary>
    /// Result of scanning one computer within one operation; owns the modules found there.
    /// </summary>
    public class AptScanResult : IEntity
    {
        public AptScanResult()
        {
            Modules = new HashSet<Module>();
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
                // The key must be a boxed long; a boxed int will fail the cast.
                Id = (long)value[0];
            }
        }

        [NotMapped]
        public bool EntityKeyValuesAreEmpty
        {
            get { return Id == 0; }
        }
        public HashSet<Module> Modules { get; set; }
        #endregion
        #region Public properties

        [Key]
        public long Id { get; set; }
        
        [Required]
        [Index]
        public Guid TargetUid { get; set; }

        [Required]
        [ForeignKey("OperationResult")]
        public int OperationResultId { get; set; }

        [Required]
        public AptScanOperationResult OperationResult { get; set; }

        /// <summary>
        /// 20 characters fits an IPv4 text form but not every IPv6 text form.
        /// </summary>
        [StringLength(20)]
        public string IpAddress { get; set; }

        [Required]
        [StringLength(1000)]
        public string ComputerName { get; set; }

        [StringLength(50)]
        public string OsName { get; set; }
        
        public bool Succeeded { get; set; }
        
        public bool Canceled { get; set; }

        [StringLength(100)]
        public string StatusMessage { get; set; }

        /// <summary>
        /// Эту инфрмацию будем доставать из LdapPath, чтобы можно было выполнить группировку запроса по ОЕ в обоих случаях (с запущенным и незапущенным сервисом), когда ОЕ в БД не видно.
        /// </summary>
        public string OrganizationUnit { get; set; }

        public string LdapPath { get; set; }

        public bool IsLocal { get; set; }
        
        public bool IsOnline { get; set; }
        
        public int TotalCount { get; set; }
        
        #endregion
    }
}

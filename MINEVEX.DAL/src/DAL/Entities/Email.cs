using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MINEVEX.DAL.Entities
{
    /// <summary>
    /// Email address record; its key properties are plain storage with no validation.
    /// </summary>
    public class Email : IEntity
    {
        [NotMapped]
        public object[] EntityKeyValues { get; set; }
        [NotMapped]
        public bool EntityKeyValuesAreEmpty { get; }
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 254 characters is the longest address SMTP path limits allow.
        /// </summary>
        [MaxLength(254)]
        public string Address { get; set; }
        
        public Email()
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MINEVEX.DAL.Entities
{
	/// <summary>
	/// Cloud analysis session; shares its key with the owning scan operation, making the relation
	/// one-to-one.
	/// </summary>
	public class ValkyrieScanInfo : IEntity
	{
		[NotMapped]
		public object[] EntityKeyValues
		{
			get { return new object[] { AptScanOperationResultId }; }
			set
			{
				if (value == null) throw new ArgumentNullException("value");
				if (value.Length != 1) throw new ArgumentOutOfRangeException("value");
				AptScanOperationResultId = (int)value[0];
			}
		}

		[NotMapped]
		public bool EntityKeyValuesAreEmpty
		{
			get { return AptScanOperationResultId == 0; }
		}

		public ValkyrieScanInfo()
		{
			ValkyrieFileInfos = new HashSet<ValkyrieFileInfo>();
		}

		[StringLength(100)]
		public string ApiKey { get; set; }

		[StringLength(100)]
		public string ScanId { get; set; }

		[Required]
		public DateTime Started { get; set; }

		public DateTime? Finished { get; set; }

		public bool? IsCancelled { get; set; }
		
		/// <summary>
		/// Kept apart from Finished; the DTO notes both match when the session ended with errors.
		/// </summary>
		public DateTime? FinishedWithoutErrorHandling { get; set; }

		public string ErrorMessage { get; set; }

		[Key]
		[Required]
		[ForeignKey("AptScanOperationResult")]
		public int AptScanOperationResultId { get; set; }

		public AptScanOperationResult AptScanOperationResult { get; set; }

		public HashSet<ValkyrieFileInfo> ValkyrieFileInfos { get; set; }
	}
}

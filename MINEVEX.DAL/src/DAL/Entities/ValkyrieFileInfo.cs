using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace MINEVEX.DAL.Entities
{
	/// <summary>
	/// Cloud verdict for one file hash within one cloud session; the key is session id plus hash.
	/// </summary>
	public class ValkyrieFileInfo : IEntity
	{
		#region Private fields
		private string _sha1;
		#endregion Private fields

		[NotMapped]
		public object[] EntityKeyValues
		{
			get { return new object[] { ValkyrieScanInfoId, Sha1 }; }
			set
			{
				if (value == null) throw new ArgumentNullException("value");
				if ((value.Length != 2)) throw new ArgumentOutOfRangeException("value");
				// Order matters: element 0 is the session id (int), element 1 the hash (string).
				ValkyrieScanInfoId = (int)value[0];
				Sha1 = (string)value[1];
			}
		}
		[NotMapped]
		public bool EntityKeyValuesAreEmpty
		{
			// Empty only when both parts are unset.
			get { return (ValkyrieScanInfoId == 0 && Sha1 == null); }
		}

		[Key]
		[Column(Order = 1)]
		[ForeignKey("ValkyrieScanInfo")]
		public int ValkyrieScanInfoId { get; set; }

		[Key]
		[Column(Order = 2)]
		[Required]
		[MaxLength(40)]
		public string Sha1
		{
			get { return _sha1; }
			// Lowercased so the same hash in any case maps to one key; assigning null throws.
			set { _sha1 = value.ToLower(); }
		}

		public float? MalwareProbability { get; set; }

		public string OperationStatus { get; set; }

		public string SkipReason { get; set; }

		[Required]
		public ValkyrieVerdict Verdict { get; set; }
		public bool IsWhiteListed { get; set; }

		public virtual ValkyrieScanInfo ValkyrieScanInfo { get; set; }
		public bool IsSubmitted { get; set; }
		public string AnalyzeId { get; set; }
	}
}

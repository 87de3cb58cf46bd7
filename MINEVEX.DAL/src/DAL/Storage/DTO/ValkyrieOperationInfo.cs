/*
 * Carries a scan id, an API key and an optional UI finish time.
 */
using System;

using MINEVEX.Common;

namespace MINEVEX.DAL.Storage.DTO
{
	public class ValkyrieOperationInfo : IValkyrieOperationInfo
	{
		#region Properties

		public string ScanId { get; set; }

		public string ApiKey { get; set; }

		public DateTime? FinishedOnUi { get; set; }

		#endregion
	}
}

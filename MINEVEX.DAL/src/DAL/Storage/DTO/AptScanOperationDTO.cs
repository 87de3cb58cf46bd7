/*
 * Plain data carrier for one scan operation: counters of computers and files, outcome counts,
 * identity, scan method, discoverer and source details, timing and attached Valkyrie information.
 */
using System;

using MINEVEX.Common;
using MINEVEX.DAL.Enums;

namespace MINEVEX.DAL.Storage.DTO
{
	public class AptScanOperationDTO : IAptScanOperationDTO
	{
		#region Properties

		public int ComputersScanned { get; set; }

		public int TotalComputersScanned { get; set; }

		public int FilesScanned { get; set; }

		public int UnknownsCount { get; set; }

		public int MaliciousCount { get; set; }

		public int InAnalysisCount { get; set; }

		public int NotAnalyzedCount { get; set; }

		public Guid OperationUid { get; set; }

		public ScanKind ScanMethod { get; set; }

		public ETargetsDiscovererType? Type { get; set; }

		public string DiscovererDescription { get; set; }

		public string SourceDescription { get; set; }

		public DateTime Started { get; set; }

		/// <summary>
		/// Finished and Canceled can be set only inside this assembly; other code can only read
		/// them.
		/// </summary>
		public DateTime? Finished { get; internal set; }

		public bool Canceled { get; internal set; }

		public IValkyrieOperationInfo ValkyrieOperationInfo { get; set; }

		#endregion
	}
}

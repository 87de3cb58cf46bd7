using System;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Enums;

namespace MINEVEX.DAL.Storage.DTO
{
    /// <summary>
    /// Summary of one operation with aggregated computer and file counts for display.
    /// </summary>
    public interface IAptScanOperationDTO
    {
        string DiscovererDescription { get; set; }

        int FilesScanned { get; set; }

        /// <summary>
        /// Read-only here, as is Canceled, so implementations derive them.
        /// </summary>
        DateTime? Finished { get; }

        Guid OperationUid { get; set; }

        ScanKind ScanMethod { get; set; }

        string SourceDescription { get; set; }

        DateTime Started { get; set; }

        int ComputersScanned { get; set; }

        int TotalComputersScanned { get; set; }

        ETargetsDiscovererType? Type { get; set; }

        int MaliciousCount { get; set; }
        
        int UnknownsCount { get; set; }
        
        int InAnalysisCount { get; set; }
        
        int NotAnalyzedCount { get; set; }
        
        bool Canceled { get; }
        
        IValkyrieOperationInfo ValkyrieOperationInfo { get; set; }
    }
}

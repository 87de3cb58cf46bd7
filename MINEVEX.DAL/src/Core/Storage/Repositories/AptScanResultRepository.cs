using System.Linq;
using System;
using MINEVEX.DAL.Storage.Core;
using System.Collections.Generic;
using System.Data.Entity;
using MINEVEX.DAL;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Enums;
using MINEVEX.DAL.Storage.DTO;

namespace MINEVEX.Core.Storage.Repositories
{
    /// <summary>
    /// Result of one scan with its files paired to their cloud analysis records, plus per-category
    /// file counts computed in memory.
    /// </summary>
    public class AptScanResultDTO
    {
        public AptScanResult ScanResult { get; internal set; }

        /// <summary>
        /// Lazily evaluated over data already loaded; enumerating it again rebuilds the
        /// ModuleWithValkyrie objects.
        /// </summary>
        public IEnumerable<ModuleWithValkyrie> Modules { get; internal set; }

        /// <summary>
        /// Comes from the stored scan result, not from counting Modules.
        /// </summary>
        public int TotalCount { get; internal set; }

        /// <summary>
        /// Counts files the cloud left undetected, unless the module itself already carries a
        /// Malware verdict.
        /// </summary>
        public int UnknownsCount { get; internal set; }

        public int MaliciousCount { get; internal set; }

        public int NotAnalyzedCount { get; internal set; }

        public int InAnalysisCount { get; internal set; }
    }

    /// <summary>
    /// AptScanResult Entity Repository
    /// </summary>
    internal sealed class AptScanResultRepository : Repository<AptEntities, AptScanResult, AptScanResult>, IAptScanResultRepository
    {
        /// <summary>
        /// Constructor. Initializes a new instance of AptScanResultRepository class.
        /// </summary>
        public AptScanResultRepository(AptEntities dbContext)
            : base(dbContext)
        {
        }

        /// <summary>
        /// Gets the AptScanResult by the target UID.
        /// </summary>
        /// <param name="targetUid">The target UID.</param>
        /// <param name="operationUid">The operation UID.</param>
        public AptScanResult GetByTargetUidAndOperationUid(Guid targetUid, Guid operationUid)
        {
            // Includes OperationResult so the caller can read the operation without another query.
            var result = DbSet
                .Include(c => c.OperationResult)
                .Where(c => c.TargetUid == targetUid && c.OperationResult.OperationUid == operationUid)
                .ExecuteDbQuerySingleOrDefault(true);

            return result;
        }

        public AptScanResultDTO[] GetByOperationUid(Guid operationUid)
        {
            // Matches every scan result of the operation, one per target, so the array may hold
            // several entries or none.
            var eq = DbSet.Where(c => c.OperationResult.OperationUid == operationUid);

            // Files are joined to cloud records on both Sha1, in any case, and operation result id,
            // so the same hash from another operation never matches. When several records match,
            // only the first is kept; when none match, Valkyrie is null. The rows and the
            // operation's cloud records are read first and joined in memory (the database has no
            // APPLY join), so the counts are computed in memory too.
            var valkyrieFiles = DbContext.ValkyrieFiles.Where(v => v.ValkyrieScanInfo.AptScanOperationResult.OperationUid == operationUid).ToArray();
            var result = 
            eq.Include(c => c.Modules).ToArray().Select(c => new
            {
                Modules = c.Modules.GroupJoin(
                    valkyrieFiles,
                    m => new { sha1 = m.Sha1.ToLower(), oId = m.OperationResultId },
                    v => new { sha1 = v.Sha1, oId = v.ValkyrieScanInfoId },
                    (m, vs) => new { Module = m, Valkyrie = vs.DefaultIfEmpty().FirstOrDefault() }),
                Data = c
            }).ToArray().Select(
            r => new AptScanResultDTO { 
                ScanResult = r.Data,
                Modules = r.Modules.Select(c => new ModuleWithValkyrie
                {
                    ValkyrieDetails = c.Valkyrie,
                    Accessed = c.Module.Accessed,
                    AptScanResult = c.Module.AptScanResult,
                    AptScanResultId = c.Module.AptScanResultId,
                    Attributes = c.Module.Attributes,
                    CloudDate = c.Module.CloudDate,
                    CloudVerdict = c.Module.CloudVerdict,
                    Copyright = c.Module.Copyright,
                    Created = c.Module.Created,
                    Description = c.Module.Description,
                    FileAge = c.Module.FileAge,
                    FileAttributes = c.Module.FileAttributes,
                    FileSizeFormatted = c.Module.FileSizeFormatted,
                    Id = c.Module.Id,
                    Modified = c.Module.Modified,
                    Name = c.Module.Name,
                    Path = c.Module.Path,
                    Product = c.Module.Product,
                    Sha1 = c.Module.Sha1,
                    Signer = c.Module.Signer,
                    Size = c.Module.Size,
                    VerdictSource = c.Module.VerdictSource,
                    Version = c.Module.Version
                }),
                TotalCount = r.Data.TotalCount,
                UnknownsCount = r.Modules.Count(f1 => f1.Valkyrie != null && f1.Valkyrie.Verdict == ValkyrieVerdict.Undetected && f1.Module.CloudVerdict != CloudVerdict.Malware),
                MaliciousCount = r.Modules.Count(f1 => (f1.Valkyrie != null && (f1.Valkyrie.Verdict == ValkyrieVerdict.Malware || f1.Valkyrie.Verdict == ValkyrieVerdict.PotentiallyUnwantedApplication)) || f1.Module.CloudVerdict == CloudVerdict.Malware),
                InAnalysisCount = r.Modules.Count(f1 => (f1.Valkyrie != null && (f1.Valkyrie.Verdict == ValkyrieVerdict.PendingFls || f1.Valkyrie.Verdict == ValkyrieVerdict.InQueue || f1.Valkyrie.Verdict == ValkyrieVerdict.FirstSeen || f1.Valkyrie.Verdict == ValkyrieVerdict.Pending)) || f1.Module.CloudVerdict == CloudVerdict.FailedToAnalyze),
                NotAnalyzedCount = r.Modules.Count(f1 => f1.Valkyrie != null && f1.Valkyrie.Verdict == ValkyrieVerdict.NotAnalyzed)
            }
            ).ToArray();

            // A file can fall into more than one count: for example, a PUA record with
            // CloudVerdict FailedToAnalyze counts as malicious and as in analysis. Files with a
            // null Valkyrie record add to the malicious or in-analysis counts only through their
            // own CloudVerdict.
            return result;
        }

        /// <summary>
        /// Gets the data readable DbSet object.
        /// </summary>
        protected override DbSet<AptScanResult> DbSet
        {
            get { return DbContext.AptScanResults; }
        }

        /// <summary>
        /// Gets the entity object base query with relational data.
        /// </summary>
        public override IQueryable<AptScanResult> EntityQuery
        {
            get { return DbContext.AptScanResults; }
        }
    }
}

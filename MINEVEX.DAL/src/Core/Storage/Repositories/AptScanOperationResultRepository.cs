/*
 * Stores and queries scan operation results through an Entity Framework context, offering lookup
 * by operation id and a keyword search that summarizes each operation. Search narrows the
 * operations with the expression from SearchByKeyword. It then builds a single query that pairs
 * each module with its cloud file record and projects per-verdict counts into DTOs. Nothing runs
 * against the database until the query is executed at the end.
 */
using System;
using System.Data.Entity;
using System.Linq;
using MINEVEX.DAL;
using MINEVEX.DAL.Enums;
using MINEVEX.DAL.Storage.Core;
using MINEVEX.DAL.Storage.DTO;
using MINEVEX.DAL.Entities;
using System.Linq.Expressions;

namespace MINEVEX.Core.Storage.Repositories
{
    internal sealed class AptScanOperationResultRepository : Repository<AptEntities, AptScanOperationResult, AptScanOperationResult>, IAptScanOperationResultRepository
    {
        public AptScanOperationResultRepository(AptEntities dbContext)
            : base(dbContext)
        {
        }

        /// <summary>
        /// DbSet and EntityQuery both return the same AptScanOperationResults set of the context
        /// passed to the constructor, so reads through either see the same rows.
        /// </summary>
        protected override DbSet<AptScanOperationResult> DbSet
        {
            get { return DbContext.AptScanOperationResults; }
        }

        public override IQueryable<AptScanOperationResult> EntityQuery
        {
            get { return DbContext.AptScanOperationResults; }
        }

        public AptScanOperationResult GetByOperationUid(Guid operationUid)
        {
            // Loads related entities as well; returns null when no operation has this id.
            return DbSet.Where(o => o.OperationUid == operationUid).ExecuteDbQueryFirstOrDefault(includeRelations: true);
        }

        /// <summary>
        /// Returned as an expression tree rather than a delegate so that Entity Framework can
        /// translate the nested Any/Contains calls into the database query instead of filtering in
        /// memory.
        /// </summary>
        public static Expression<Func<AptScanOperationResult, bool>> SearchByKeyword(string keyword)
        {
            // Keyword matches by substring on computer name, IP address or any module name of any
            // scan result in the operation.
            Expression<Func<AptScanOperationResult, bool>> searcher = result => result.AptScanResults.Any(r => r.ComputerName.Contains(keyword) || r.IpAddress.Contains(keyword) || r.Modules.Any(m => m.Name.Contains(keyword)));

            return searcher;
        }

        public IAptScanOperationDTO[] Search(string keyword)
        {
            // A null or empty keyword returns every operation unfiltered.
            var query = !string.IsNullOrEmpty(keyword) ? DbContext.AptScanOperationResults.Where(SearchByKeyword(keyword)) : DbContext.AptScanOperationResults;
            // Left join from modules to cloud file records on both Sha1 (the records' is lower-cased)
            // and operation id, so a module without a matching record still appears once with a
            // null Valkyrie entry.
            var dtoQuery = from i in query
                           let m = from module in i.AptScanResults.SelectMany(sr => sr.Modules)
                                   join valkyrieFile in i.ValkyrieScanInfo.ValkyrieFileInfos
                                       on new { sha1 = module.Sha1.ToLower(), oId = module.OperationResultId }
                                       equals new { sha1 = valkyrieFile.Sha1, oId = valkyrieFile.ValkyrieScanInfoId } into joined
                                   from j in joined.DefaultIfEmpty()
                                   select new
                                   {
                                       Module = module,
                                       Valkyrie = j
                                   }
                           select new AptScanOperationDTO
                           {
                               OperationUid = i.OperationUid,
                               Started = i.Started,
                               Finished = i.Finished,
                               ScanMethod = i.ScanMethod,
                               Type = i.Source,
                               DiscovererDescription = i.SourceDescription,
                               FilesScanned = i.AptScanResults.Sum(sr => sr.Succeeded ? sr.TotalCount : 0),
                               Canceled = i.AptScanResults.Any(sr => sr.Canceled),
                               UnknownsCount = m.Count(f1 => f1.Valkyrie != null && (f1.Valkyrie.Verdict == ValkyrieVerdict.Undetected && f1.Module.CloudVerdict != CloudVerdict.Malware)),
                               MaliciousCount = m.Count(f1 => f1.Valkyrie != null && (f1.Valkyrie.Verdict == ValkyrieVerdict.Malware || f1.Valkyrie.Verdict == ValkyrieVerdict.PotentiallyUnwantedApplication) || f1.Module.CloudVerdict == CloudVerdict.Malware),
                               InAnalysisCount = m.Count(f1 => f1.Valkyrie != null &&
                                           (f1.Valkyrie.Verdict == ValkyrieVerdict.PendingFls || f1.Valkyrie.Verdict == ValkyrieVerdict.InQueue || f1.Valkyrie.Verdict == ValkyrieVerdict.FirstSeen || f1.Valkyrie.Verdict == ValkyrieVerdict.Pending) || f1.Module.CloudVerdict == CloudVerdict.FailedToAnalyze),
                               NotAnalyzedCount = m.Count(f1 => f1.Valkyrie != null && f1.Valkyrie.Verdict == ValkyrieVerdict.NotAnalyzed),
                               ComputersScanned = i.AptScanResults.Count(sr => sr.Succeeded),
                               TotalComputersScanned = i.AptScanResults.Count,
                               ValkyrieOperationInfo = i.ValkyrieScanInfo != null ? new ValkyrieOperationInfo
                               {
                                   ApiKey = i.ValkyrieScanInfo.ApiKey,
                                   ScanId = i.ValkyrieScanInfo.ScanId,
                                   FinishedOnUi = i.ValkyrieScanInfo.FinishedWithoutErrorHandling
                               } : null
                           };
            // The filter, the join and all the counts run as the one query built above.
            return dtoQuery.ExecuteDbQuery();
        }
    }
}

/*
 * Updates stored module records and exposes the Modules table as the repository's query source.
 * UpdateVerdictByHashAndOperationUid runs one parameterized UPDATE per verdict group. It matches
 * modules by Sha1 and limits them, through their scan result, to the given operation, then saves
 * the context's pending changes. GetCommaSeparatedList supplies the placeholder names that the
 * per-hash parameters must match.
 */
using System.Linq;
using System.Data.Entity;
using MINEVEX.DAL;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Enums;
using System;
using System.Collections.Generic;
using MINEVEX.DAL.Storage.Core;
using System.Data.SqlServerCe;

namespace MINEVEX.Core.Storage.Repositories
{
    /// <summary>
    /// Module Entity Repository
    /// </summary>
    internal sealed class ModulesRepository : MINEVEX.DAL.Storage.Core.Repository<AptEntities, Module, Module>, IModulesRepository
    {
        /// <summary>
        /// Constructor. Initializes a new instance of ModulesRepository class.
        /// </summary>
        public ModulesRepository(AptEntities dbContext)
            : base(dbContext)
        {
        }

        /// <summary>
        /// Gets the data readable DbSet object.
        /// </summary>
        protected override DbSet<Module> DbSet
        {
            get { return DbContext.Modules; }
        }

        /// <summary>
        /// Gets the entity object base query with relational data.
        /// </summary>
        public override IQueryable<Module> EntityQuery
        {
            get { return DbContext.Modules; }
        }

		public void UpdateVerdictByHashAndOperationUid(Guid operationUid, IGrouping<CloudVerdict, string>[] group, VerdictSource verdictSource)
		{
			// Each group's key is one verdict, and its elements are the hashes that receive it.
			foreach (var g in group)
			{
				try
				{
					var hashes = g.ToArray();
					var parameters = new List<object>
					{
						new System.Data.SqlServerCe.SqlCeParameter("@operationUid", operationUid),
						new System.Data.SqlServerCe.SqlCeParameter("@verdict", (int)g.Key),
						new System.Data.SqlServerCe.SqlCeParameter("@verdictSource", (int)verdictSource)
					};
					// Parameter names follow the same index order as GetCommaSeparatedList, so for
					// three hashes the SQL reads @hash0,@hash1,@hash2 and these three parameters
					// fill them.
					parameters.AddRange(hashes.Select((hash, index) => new System.Data.SqlServerCe.SqlCeParameter("@hash" + index, hash)));
					DbContext.Database.ExecuteSqlCommand(@"UPDATE [Modules]
                           SET [CloudVerdict] = @verdict
                              ,[VerdictSource] = @verdictSource
                         WHERE [Sha1] IN (" + GetCommaSeparatedList(hashes) + @") AND EXISTS
                         (
                             SELECT 1
                              FROM AptScanResults cr JOIN
                              AptScanOperationResults opr ON cr.OperationResultId = opr.Id
                              WHERE cr.Id = Modules.AptScanResultId
                              AND opr.OperationUid = @operationUid
                         );",
                          parameters.ToArray()
                          );
				}
				catch (Exception ex) {
                    // A failing group is only written to the console, and the loop goes on with
                    // the remaining groups.
                    System.Console.WriteLine(ex);
                }
			}
            // The UPDATE statements have already run directly, so this saves whatever the context
            // still tracks, with client values winning on concurrency conflicts.
            StorageHelper.SaveChangesWithErrorsHandling(DbContext, ConcurrencyResolutionStrategy.ClientWins);
        }

		static string GetCommaSeparatedList(IEnumerable<string> hashes)
		{
			// Only the placeholder names go into the SQL text, never the hash values themselves.
			return String.Join(",", hashes.Select((hash, index) => "@hash" + index));
		}
	}
}

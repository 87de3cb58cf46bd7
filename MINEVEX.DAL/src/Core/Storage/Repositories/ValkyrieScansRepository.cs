/*
 * Repository for Valkyrie scan records, with DbSet and EntityQuery both backed by the context's
 * ValkyrieScans set. It adds a lookup by the Uid of the linked scan operation.
 */
using System;
using System.Data.Entity;
using System.Linq;

using MINEVEX.DAL;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.Core.Storage.Repositories
{
	internal sealed class ValkyrieScansRepository : Repository<AptEntities, ValkyrieScanInfo, ValkyrieScanInfo>, IValkyrieScansRepository
	{
		public ValkyrieScansRepository(AptEntities dbContext) : base(dbContext)
		{
		}

		#region Properties

		protected override DbSet<ValkyrieScanInfo> DbSet
		{
			get { return DbContext.ValkyrieScans; }
		}

		public override IQueryable<ValkyrieScanInfo> EntityQuery
		{
			get { return DbContext.ValkyrieScans; }
		}

		#endregion

		#region Implementation of IValkyrieScansRepository

		public ValkyrieScanInfo GetByOperationUid(Guid operationUid)
		{
			// The filter goes through the AptScanOperationResult navigation, so the query compares
			// the linked operation row's Uid. The result is null when no scan matches.
			return DbSet.Where(o => o.AptScanOperationResult.OperationUid == operationUid).ExecuteDbQueryFirstOrDefault();
		}

		#endregion
	}
}

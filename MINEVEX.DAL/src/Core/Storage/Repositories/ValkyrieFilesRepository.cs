/*
 * Repository for Valkyrie file records. Both DbSet and EntityQuery return the context's
 * ValkyrieFiles set, so base-class writes and reads work on the same rows.
 */
using System.Data.Entity;
using System.Linq;

using MINEVEX.DAL;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.Core.Storage.Repositories
{
	internal sealed class ValkyrieFilesRepository : Repository<AptEntities, ValkyrieFileInfo, ValkyrieFileInfo>, IValkyrieFilesRepository
	{
		public ValkyrieFilesRepository(AptEntities dbContext) : base(dbContext)
		{
		}

		#region Properties

		protected override DbSet<ValkyrieFileInfo> DbSet
		{
			get { return DbContext.ValkyrieFiles; }
		}

		public override IQueryable<ValkyrieFileInfo> EntityQuery
		{
			get { return DbContext.ValkyrieFiles; }
		}

		#endregion

		#region Implementation of IValkyrieFilesRepository

		public ValkyrieFileInfo[] GetByScanId(int scanId)
		{
			// Returns every file row of the given scan as an array of tracked entities, or an
			// empty array when none match.
			return DbSet.Where(s => s.ValkyrieScanInfoId == scanId).ExecuteDbQuery();
		}

		#endregion
	}
}

using System.Linq;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.Core.Storage.Repositories
{
    public interface IValkyrieFilesRepository : IRepository<ValkyrieFileInfo>
    {
		/// <summary>
		/// Argument is the session id, which equals the owning operation's Id.
		/// </summary>
		ValkyrieFileInfo[] GetByScanId(int scanId);

		IQueryable<ValkyrieFileInfo> EntityQuery { get; }
	}
}

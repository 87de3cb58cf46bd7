using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.Core.Storage.Repositories
{
	public interface IEmailRepository : IRepository<Email>
	{
		System.Linq.IQueryable<Email> EntityQuery { get; }
	}
}

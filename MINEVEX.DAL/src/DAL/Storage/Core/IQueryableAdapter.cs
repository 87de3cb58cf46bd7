using System.Linq;

namespace MINEVEX.DAL.Storage.Core
{
	/// <summary>
	/// Exposes the underlying query for composing filters beyond the repository methods.
	/// </summary>
	public interface IQueryableAdapter<out TEntity> where TEntity : IEntity
	{
		IQueryable<TEntity> EntityQuery { get; }
	}
}

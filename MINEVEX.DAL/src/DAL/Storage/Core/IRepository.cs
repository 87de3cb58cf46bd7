using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MINEVEX.DAL.Storage.Core
{
    public interface IRepository<TEntity> : IRepositoryBase where TEntity : IEntity
    {
        /// <summary>
        /// Key values follow the entity's EntityKeyValues order.
        /// </summary>
        TEntity ExecuteFind(params object[] keyValues);
        /// <summary>
        /// Passing false skips caching entities in the context, so changes to them are not tracked.
        /// </summary>
        TEntity[] GetAll(SortingAndPaging<TEntity> sortingAndPaging, bool cacheEntitiesInContext = true);
		int GetCount();
		TEntity GetFirstOrDefault(Sorting<TEntity> sorting, bool cacheEntitiesInContext = true);
        TEntity GetSingleOrDefault(bool cacheEntitiesInContext = true);

        TEntity Add(TEntity entity);
        TEntity Remove(TEntity entity);

        TEntity AddOrUpdate(TEntity entity);
		/// <summary>
		/// Forced variants update or delete the given entity directly instead of loading it first.
		/// </summary>
		TEntity ForcedAddOrUpdate(TEntity entity);
		TEntity ForcedUpdate<TProperty>(TEntity existingEntity, Expression<Func<TEntity, TProperty>> propertyToUpdate);
        TEntity ForcedUpdate(TEntity existingEntity, ICollection<string> propertiesToUpdate);
        void ForcedRemove(TEntity existingEntity);
        void AddMany(ICollection<TEntity> entities);
    }

    public interface IRepositoryBase
    {
        Type EntityType { get; }
    }
}

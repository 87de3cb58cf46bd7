/*
 * Generic Entity Framework repository base. Derived classes supply DbSet, used for adds, removes,
 * finds and counts, and EntityQuery, used for reads. Reads run through the ExecuteDbQuery helpers.
 * Writes only change entity state in the shared context, and nothing here saves it. TEntity must
 * derive from TDbSetEntity, so entities passed in can go straight to the set and results from it
 * are cast back.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;

using MINEVEX.DAL.Entities;

namespace MINEVEX.DAL.Storage.Core
{
	internal abstract class Repository<TDbContext, TEntity, TDbSetEntity> : IRepository<TEntity>, IQueryableAdapter<TEntity>
		 where TDbContext : DbContext
		 where TEntity : class, IEntity, TDbSetEntity
		 where TDbSetEntity : class, IEntity
	{
		#region Fields

		private readonly TDbContext _dbContext;

		#endregion

		#region Properties

		protected abstract DbSet<TDbSetEntity> DbSet { get; }

		public abstract IQueryable<TEntity> EntityQuery { get; }

		#endregion

		protected Repository(TDbContext dbContext) : base()
		{
			if (dbContext == null) throw new ArgumentNullException("dbContext");

			this._dbContext = dbContext;
		}

		protected TDbContext DbContext
		{
			get { return this._dbContext; }
		}

		#region Implementation of IRepository<TEntity>

		virtual public TEntity[] GetAll(SortingAndPaging<TEntity> sortingAndPaging, bool cacheEntitiesInContext = true)
		{
			// A null sortingAndPaging returns rows unsorted and unpaged. When paging asks for it,
			// the total page count is written back into sortingAndPaging.Paging.
			return EntityQuery.ExecuteDbQuery(sortingAndPaging, cacheEntitiesInContext);
		}

		virtual public int GetCount()
		{
			// Counts the whole DbSet, not EntityQuery, so any filtering a subclass puts into
			// EntityQuery is not reflected.
			return DbSet.ExecuteDbQueryCount();
		}

		virtual public TEntity GetFirstOrDefault(Sorting<TEntity> sorting, bool cacheEntitiesInContext = true)
		{
			return EntityQuery.ExecuteDbQueryFirstOrDefault(sorting, cacheEntitiesInContext);
		}

		virtual public TEntity GetSingleOrDefault(bool cacheEntitiesInContext = true)
		{
			// Runs over all of EntityQuery, so more than one row makes SingleOrDefault throw.
			return EntityQuery.ExecuteDbQuerySingleOrDefault(cacheEntitiesInContext);
		}

		virtual public TEntity Add(TEntity entity)
		{
			return (TEntity)DbSet.Add(entity);
		}

		virtual public void AddMany(ICollection<TEntity> entities)
		{
			if (entities == null) throw new ArgumentNullException("entities");

			// An empty collection is skipped. Otherwise change detection is switched off around
			// the loop of adds and restored afterwards, so each Add avoids a full DetectChanges
			// scan.
			if (entities.Count > 0)
				DbContext.ExecuteDbContextActionWithoutAutoDetectChanges(() => Add(entities));
		}

		virtual public TEntity Remove(TEntity entity)
		{
			return (TEntity)DbSet.Remove(entity);
		}

		virtual public TEntity AddOrUpdate(TEntity entity)
		{
			if (entity == null) throw new ArgumentNullException("entity");

			// With empty keys the entity is added as new and the same instance is returned.
			// Otherwise Find looks in the context, then the database. An unknown key throws. The
			// passed values are copied onto the tracked instance, which is returned in place of
			// the argument.
			if (entity.EntityKeyValuesAreEmpty)
			{
				DbSet.Add(entity);
			}
			else
			{
				TDbSetEntity entityFound = DbSet.Find(entity.EntityKeyValues);

				if (entityFound == null)
					throw new DbUpdateException("Entity is not found");
				
				DbContext.Entry(entityFound).CurrentValues.SetValues(entity);
				
				return (TEntity)entityFound;
			}

			return entity;
		}

		virtual public TEntity ForcedAddOrUpdate(TEntity entity)
		{
			if (entity == null) throw new ArgumentNullException("entity");

			// No lookup is done. Modified marks every property for update, so a missing row only
			// surfaces when changes are saved.
			DbContext.Entry(entity).State = entity.EntityKeyValuesAreEmpty ? EntityState.Added : EntityState.Modified;
			
			return entity;
		}

		virtual public TEntity ForcedUpdate<TProperty>(TEntity existingEntity, Expression<Func<TEntity, TProperty>> propertyToUpdate)
		{
			if (propertyToUpdate == null) throw new ArgumentNullException("propertyToUpdate");

			DbEntityEntry<TEntity> entry = PrepareForcedUpdate(existingEntity);

			// Only the selected property is flagged, so saving updates that one column of the
			// entity.
			entry.Property(propertyToUpdate).IsModified = true;

			return existingEntity;
		}

		private DbEntityEntry<TEntity> PrepareForcedUpdate(TEntity existingEntity)
		{
			//Disable validation / auto detect changes
			DbContext.Configuration.ValidateOnSaveEnabled = false;
			DbContext.Configuration.AutoDetectChangesEnabled = false;

			//Just mark a single property for the passed entity for update, even if entity is detached
			DbEntityEntry<TEntity> entry = DbContext.Entry(existingEntity);

			// Added and Deleted entities are rejected. A detached entity is attached as Unchanged,
			// so only properties flagged afterwards are written.
			switch (entry.State)
			{
				case EntityState.Added:
				case EntityState.Deleted:
					throw new InvalidOperationException("Invalid entity state");
				case EntityState.Detached:
					DbSet.Attach(existingEntity);
					break;
			}

			return entry;
		}

		virtual public TEntity ForcedUpdate(TEntity existingEntity, ICollection<string> propertiesToUpdate)
		{
			if (propertiesToUpdate == null) throw new ArgumentNullException("propertiesToUpdate");

			DbEntityEntry<TEntity> entry = PrepareForcedUpdate(existingEntity);

			foreach (string property in propertiesToUpdate)
			{
				// Each name must be a property of the entity.
				entry.Property(property).IsModified = true;
			}

			return existingEntity;
		}

		virtual public void ForcedRemove(TEntity existingEntity)
		{
			// Unlike Remove, this also works on an entity the context does not track yet, because
			// setting the state attaches it.
			DbContext.Entry(existingEntity).State = EntityState.Deleted;
		}

		virtual public TEntity ExecuteFind(params object[] keyValues)
		{
			// Key values follow the entity's key order. A tracked match is returned without a
			// database query; an unknown key gives null.
			return (TEntity)DbSet.Find(keyValues);
		}

		#endregion

		#region Implementation of IQueryableAdapter

		/// <summary>
		/// Reports TEntity, even when the underlying set holds TDbSetEntity.
		/// </summary>
		public Type EntityType
		{
			get { return typeof(TEntity); }
		}

		#endregion

		#region Helpers

		private void Add(IEnumerable<TEntity> entities)
		{
			foreach (TEntity entity in entities)
			{
				DbSet.Add(entity);
			}
		}

		#endregion
	}
}

/*
 * Base for a unit of work over one Entity Framework DbContext. It owns and disposes the context,
 * exposes its command timeout, saves through the error-handling helper and holds one repository
 * per entity type. Derived classes register their repositories with RegisterRepository, so that
 * GetRepository can later find them by entity type.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace MINEVEX.DAL.Storage.Core
{
    /// <summary>
    /// Base implementation for <see cref="IStorageContextBase"/>.
    /// </summary>
    internal abstract class StorageContextBase<TDbContext> : IStorageContextBase, IDisposable where TDbContext : DbContext
    {
        private readonly TDbContext                         _dbContext;
        private          bool                               _disposed;
        private readonly Dictionary<Type, object>           _repositories = new Dictionary<Type, object>(100);


        protected StorageContextBase(TDbContext dbContext)
        {
            if (dbContext == null)
            {
                throw new ArgumentNullException("dbContext");
            }

            _dbContext = dbContext;
            _disposed = false;
        }

        public TDbContext DbContext { get { return _dbContext; } }

        /// <summary>
        /// Reads and writes the underlying ObjectContext timeout in seconds; null means the
        /// provider's default.
        /// </summary>
        public virtual int? CommandTimeout
        {
            get { return ((IObjectContextAdapter)DbContext).ObjectContext.CommandTimeout; }
            set { ((IObjectContextAdapter)DbContext).ObjectContext.CommandTimeout = value; }
        }

        public int SaveChanges()
        {
            // Without an explicit strategy, a concurrency conflict is rethrown the first time it
            // occurs.
            return DbContext.SaveChangesWithErrorsHandling(ConcurrencyResolutionStrategy.ThrowException);
        }

        public int SaveChanges(ConcurrencyResolutionStrategy strategy)
        {
            return DbContext.SaveChangesWithErrorsHandling(strategy);
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls dispose the context only once.
            if (!_disposed)
            {
                if (_dbContext != null) _dbContext.Dispose();
                _disposed = true;
            }
        }

        public IRepository<TEntity> GetRepository<TEntity>() where TEntity : IEntity
        {
            // Throws KeyNotFoundException when no repository was registered for TEntity.
            return (IRepository<TEntity>) _repositories[typeof(TEntity)];
        }

        protected TRepository RegisterRepository<TRepository>(TRepository repository)
            where TRepository : IRepositoryBase
        {
            // Registering a second repository for the same entity type throws ArgumentException
            // from Dictionary.Add.
            _repositories.Add(repository.EntityType, repository);
            return repository;
        }
    }
}

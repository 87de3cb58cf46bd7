using System;

namespace MINEVEX.DAL.Storage.Core
{
    public interface IStorageContextBase : IDisposable
    {
        int? CommandTimeout { get; set; }

        int SaveChanges();
        
        /// <summary>
        /// Chooses which side wins when a concurrency conflict occurs on save.
        /// </summary>
        int SaveChanges(ConcurrencyResolutionStrategy strategy);

        /// <summary>
        /// Generic access for entities without a typed repository property.
        /// </summary>
        IRepository<TEntity> GetRepository<TEntity>() where TEntity : IEntity;
    }
}

using MINEVEX.Common;

namespace MINEVEX.DAL.Storage
{
    public interface IEntityStorage
    {
        /// <summary>
        /// Context is disposable, so callers must respect its lifetime.
        /// </summary>
        IStorageContext Context { get; }
    }
}

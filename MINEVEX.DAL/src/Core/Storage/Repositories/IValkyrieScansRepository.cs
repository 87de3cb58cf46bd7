using System;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.Core.Storage.Repositories
{
    public interface IValkyrieScansRepository : IRepository<ValkyrieScanInfo>
    {
        /// <summary>
        /// The session is found through its operation's Guid.
        /// </summary>
        ValkyrieScanInfo GetByOperationUid(Guid operationUid);
    }
}

using System;
using System.Linq;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Enums;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.Core.Storage.Repositories
{
    /// <summary>
    /// Репозиторий операций с модулями.
    /// </summary>
    public interface IModulesRepository : IRepository<Module>
    {
        /// <summary>
        /// Each group maps a verdict to the hashes that receive it within one operation.
        /// </summary>
        void UpdateVerdictByHashAndOperationUid(Guid operationUid, System.Linq.IGrouping<CloudVerdict, string>[] group, VerdictSource verdictSource);
    }
}

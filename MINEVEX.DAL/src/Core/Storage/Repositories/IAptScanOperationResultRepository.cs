using System;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Storage.Core;
using MINEVEX.DAL.Storage.DTO;

namespace MINEVEX.Core.Storage.Repositories
{
    public interface IAptScanOperationResultRepository : IRepository<AptScanOperationResult>
    {
        AptScanOperationResult GetByOperationUid(Guid operationUid);

        /// <summary>
        /// Free-text search over operations returning summary rows.
        /// </summary>
        IAptScanOperationDTO[] Search(string keyword);
    }
}

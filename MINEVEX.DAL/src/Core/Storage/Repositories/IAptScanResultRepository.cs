using System;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.Core.Storage.Repositories
{
    public interface IAptScanResultRepository : IRepository<AptScanResult>
    {
        /// <summary>
        /// A target has one result per operation, so both Guids are needed to pick one.
        /// </summary>
        AptScanResult GetByTargetUidAndOperationUid(Guid targetUid, Guid operationUid);

        AptScanResultDTO[] GetByOperationUid(Guid operationUid);
    }
}

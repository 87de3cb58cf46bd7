using MINEVEX.Core.Storage.Repositories;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.DAL.Storage
{
    /// <summary>
    /// Defines the public members that the database context of entity information model should expose.
    /// </summary>
    public interface IStorageContext : IStorageContextBase
    {
        IAptScanOperationResultRepository AptScanOperationResultRepository { get; }

        IAptScanResultRepository AptScanResultRepository { get; }

        IModulesRepository ModulesRepository { get; }

        IValkyrieScansRepository ValkyrieScansRepository { get; }

        IValkyrieFilesRepository ValkyrieFilesRepository { get; }

		IEmailRepository EmailRepository { get; }
	}
}

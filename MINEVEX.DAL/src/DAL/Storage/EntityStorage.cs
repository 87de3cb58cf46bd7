/*
 * Entry point for data access. Each StorageContext owns one AptEntities and builds every
 * repository on that same context, so changes made through any of them are tracked together.
 */
using MINEVEX.Core.Storage.Repositories;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Storage.Core;

namespace MINEVEX.DAL.Storage
{
	public sealed class EntityStorage : IEntityStorage
	{
		#region Implementation of IEntityStorage

		public IStorageContext Context
		{
			// Not cached: every read creates a new database context, so two reads give independent
			// contexts that don't see each other's unsaved changes.
			get { return new StorageContext(); }
		}

		#endregion
	}

	internal sealed class StorageContext : StorageContextBase<AptEntities>, IStorageContext
	{
		public StorageContext(AptEntities context) : base(context)
		{
			// All six repositories receive the same context instance, so an entity added through
			// one is tracked by the context the others use.
			this.AptScanOperationResultRepository = new AptScanOperationResultRepository(context);
			this.AptScanResultRepository = new AptScanResultRepository(context);
			this.ModulesRepository = new ModulesRepository(context);
			this.ValkyrieScansRepository = new ValkyrieScansRepository(context);
			this.ValkyrieFilesRepository = new ValkyrieFilesRepository(context);
			this.EmailRepository = new EmailsRepository(context);
		}

		public StorageContext() : this(new AptEntities())
		{
		}

		#region Implementation of IStorageContext

		public IAptScanOperationResultRepository AptScanOperationResultRepository { get; private set; }

		public IAptScanResultRepository AptScanResultRepository { get; private set; }

		public IModulesRepository ModulesRepository { get; private set; }

		public IValkyrieScansRepository ValkyrieScansRepository { get; private set; }

		public IValkyrieFilesRepository ValkyrieFilesRepository { get; private set; }

		public IEmailRepository EmailRepository { get; private set; }

		#endregion
	}
}

/*
 * Entity Framework context over a SQL Server Compact database file, with one set per stored record
 * kind. The static constructor runs once, before the first instance. It builds the single
 * connection string that every instance uses and registers the migration initializer.
 */
using System;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.IO;

using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Migrations;

namespace MINEVEX.DAL
{
	public class AptEntities : DbContext
	{
		#region Static fields

		private static readonly string _connectionString;

		#endregion

		#region Properties

		public virtual DbSet<AptScanResult> AptScanResults { get; set; }

		public virtual DbSet<AptScanOperationResult> AptScanOperationResults { get; set; }

		public virtual DbSet<Module> Modules { get; set; }

		public virtual DbSet<ValkyrieScanInfo> ValkyrieScans { get; set; }

		public virtual DbSet<ValkyrieFileInfo> ValkyrieFiles { get; set; }

		public virtual DbSet<Email> Emails { get; set; }

		#endregion

		static AptEntities()
		{
			// The paths resolve against the program's folder, so the "data" folder is looked for
			// there, wherever the process starts.
			var folder = AppDomain.CurrentDomain.BaseDirectory;
			// For example, if the base folder C:\App contains a data folder, the source is
			// C:\App\data\AptDatabase.sdf; otherwise it is C:\App\AptDatabase.sdf.
			_connectionString = new SqlCeConnectionStringBuilder
			{
				Password = "<database-password>",
				DataSource = Path.Combine(folder, Directory.Exists(Path.Combine(folder, "data")) ? "data\\AptDatabase.sdf" : "AptDatabase.sdf"),
				PersistSecurityInfo = true
			}.ToString();
			_connectionString += ";Max Database Size=4091;Default Lock Timeout=5000;Max Buffer Size=6400";

			// When a context first initializes the database, the file is upgraded to the latest
			// migration known to Configuration.
			Database.SetInitializer(new MigrateDatabaseToLatestVersion<AptEntities, Configuration>());
		}

		public AptEntities() : base(_connectionString)
		{
		}
	}
}

// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the names the DAL uses, handing on
// to SQLite. The database file named by the SqlCe connection string is opened as a SQLite file.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Password
        {
            get => TryGetValue("Password", out var value) ? (string)value : null;
            set => this["Password"] = value;
        }

        public string DataSource
        {
            get => TryGetValue("Data Source", out var value) ? (string)value : null;
            set => this["Data Source"] = value;
        }

        public bool PersistSecurityInfo
        {
            get => TryGetValue("Persist Security Info", out var value) && Convert.ToBoolean(value);
            set => this["Persist Security Info"] = value;
        }
    }

    /// <summary>
    /// A named value for raw SQL. EF hands it to the SQLite command as the value of a positional
    /// parameter, and SqlCeParameterInterceptor gives that parameter this name and value.
    /// </summary>
    public sealed class SqlCeParameter
    {
        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; }

        public object Value { get; }
    }

    public sealed class SqlCeParameterInterceptor : DbCommandInterceptor
    {
        public override void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) => Unwrap(command);

        public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) => Unwrap(command);

        public override void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) => Unwrap(command);

        private static void Unwrap(DbCommand command)
        {
            foreach (DbParameter parameter in command.Parameters)
            {
                if (parameter.Value is SqlCeParameter named)
                {
                    parameter.ParameterName = named.ParameterName;
                    parameter.Value = named.Value ?? DBNull.Value;
                }
            }
        }
    }

    /// <summary>
    /// Opens the Data Source of a SqlCe connection string as a SQLite file. Guids are stored as
    /// text (as binary, LINQ's Guid comparisons find nothing) and dates are read back as UTC; the
    /// password and the SqlCe-only keys are dropped.
    /// </summary>
    public sealed class SqlCeConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            var source = new SqlCeConnectionStringBuilder { ConnectionString = nameOrConnectionString }.DataSource;
            var path = Path.GetFullPath(source.Replace('\\', Path.DirectorySeparatorChar));
            return new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path, BinaryGUID = false, DateTimeKind = DateTimeKind.Utc }.ToString());
        }
    }

    /// <summary>
    /// What EF6 needs to work on the file: the SQLite provider, the connection factory above and
    /// the migration SQL generator. Named as the codeConfigurationType of the entityFramework
    /// section in the program's configuration.
    /// </summary>
    public sealed class SqlCeDbConfiguration : DbConfiguration
    {
        public SqlCeDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetDefaultConnectionFactory(new SqlCeConnectionFactory());
            SetMigrationSqlGenerator("System.Data.SQLite", () => new SqlCeMigrationSqlGenerator());
            AddInterceptor(new SqlCeParameterInterceptor());
        }
    }
}

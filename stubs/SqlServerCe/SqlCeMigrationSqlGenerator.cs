// Stand-in: the migration SQL for SQLite, which its EF6 provider lacks. It covers what a migration
// from the entities runs: tables with their keys and foreign keys (inlined, as SQLite has no
// ALTER TABLE ADD CONSTRAINT), indexes, and the rows of the migration history.
using System.Collections.Generic;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;
using System.Text;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var services = (DbProviderServices)System.Data.SQLite.EF6.SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            ProviderManifest = services.GetProviderManifest(providerManifestToken);
            var operations = migrationOperations.ToList();
            var foreignKeys = operations.OfType<AddForeignKeyOperation>().ToLookup(key => Name(key.DependentTable));
            foreach (var operation in operations)
            {
                switch (operation)
                {
                    case CreateTableOperation table:
                        yield return Statement(CreateTable(table, foreignKeys[Name(table.Name)]));
                        break;
                    case AddForeignKeyOperation _:
                        break;
                    case CreateIndexOperation index:
                        yield return Statement($"CREATE {(index.IsUnique ? "UNIQUE " : "")}INDEX [{Name(index.Table)}_{index.Name}] ON [{Name(index.Table)}] ({Columns(index.Columns)})");
                        break;
                    case HistoryOperation history:
                        foreach (var tree in history.CommandTrees)
                        {
                            yield return Statement(Inline(services.CreateCommandDefinition(ProviderManifest, tree).CreateCommand()));
                        }
                        break;
                    case SqlOperation sql:
                        yield return Statement(sql.Sql);
                        break;
                    default:
                        throw new NotSupportedException($"{operation.GetType().Name} is not supported on SQLite.");
                }
            }
        }

        private string CreateTable(CreateTableOperation table, IEnumerable<AddForeignKeyOperation> foreignKeys)
        {
            var lines = table.Columns.Select(column =>
                $"[{column.Name}] " + (column.IsIdentity
                    ? "INTEGER PRIMARY KEY AUTOINCREMENT"
                    : ProviderManifest.GetStoreType(column.TypeUsage).EdmType.Name + (column.IsNullable == false ? " NOT NULL" : ""))).ToList();
            if (table.PrimaryKey != null && !table.Columns.Any(column => column.IsIdentity))
            {
                lines.Add($"PRIMARY KEY ({Columns(table.PrimaryKey.Columns)})");
            }
            lines.AddRange(foreignKeys.Select(key =>
                $"FOREIGN KEY ({Columns(key.DependentColumns)}) REFERENCES [{Name(key.PrincipalTable)}] ({Columns(key.PrincipalColumns)})" + (key.CascadeDelete ? " ON DELETE CASCADE" : "")));
            return $"CREATE TABLE [{Name(table.Name)}] ({string.Join(", ", lines)})";
        }

        private static string Inline(Common.DbCommand command)
        {
            var text = command.CommandText;
            foreach (Common.DbParameter parameter in command.Parameters.Cast<Common.DbParameter>().OrderByDescending(p => p.ParameterName.Length))
            {
                var name = parameter.ParameterName.StartsWith("@") ? parameter.ParameterName : "@" + parameter.ParameterName;
                text = text.Replace(name, Literal(parameter.Value));
            }
            return text;
        }

        private static string Literal(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return "NULL";
                case byte[] bytes:
                    return "X'" + Convert.ToHexString(bytes) + "'";
                case string text:
                    return "'" + text.Replace("'", "''") + "'";
                case bool flag:
                    return flag ? "1" : "0";
                case IFormattable number:
                    return number.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return "'" + value + "'";
            }
        }

        private static string Columns(IEnumerable<string> names) => string.Join(", ", names.Select(name => $"[{name}]"));

        private static string Name(string table) => table.Substring(table.IndexOf('.') + 1);

        private static MigrationStatement Statement(string sql) => new MigrationStatement { Sql = sql };
    }
}

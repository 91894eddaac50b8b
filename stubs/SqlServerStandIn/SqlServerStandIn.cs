// Stand-in for SQL Server: runs the SQL that Entity Framework's own SQL Server provider writes
// on an embedded SQLite file, turning each T-SQL form that this project uses into SQLite's.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Data.Entity.SqlServer;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public class StandInConfiguration : DbConfiguration
    {
        public StandInConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", StandInProviderServices.Instance);
            SetMigrationSqlGenerator("System.Data.SQLite", () => new StandInMigrationSqlGenerator());
        }
    }

    public class StandInProviderServices : DbProviderServices
    {
        public static readonly StandInProviderServices Instance = new StandInProviderServices();

        /// <summary>
        /// Always answers 2008 without asking the connection, unlike Entity Framework's SQL Server
        /// provider, which reads the token from the server's version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "2008";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
            => SqlProviderServices.Instance.GetProviderManifest(manifestToken);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var source = SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var command = new SQLiteCommand(TSql.ToSqlite(source.CommandText));
            // Only each parameter's name and value are copied, so the type, size and direction
            // that the SQL Server provider sets are dropped.
            foreach (DbParameter parameter in source.Parameters)
                command.Parameters.Add(new SQLiteParameter(parameter.ParameterName, parameter.Value));
            return CreateCommandDefinition(command);
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => File.Exists(FileOf(connection));

        /// <summary>
        /// Creates only an empty file and ignores the store model and timeout, where the SQL Server
        /// provider creates a database holding the model's tables.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => File.Create(FileOf(connection)).Dispose();

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => File.Delete(FileOf(connection));

        static string FileOf(DbConnection connection) => new SQLiteConnectionStringBuilder(connection.ConnectionString).DataSource;
    }

    public class StandInMigrationSqlGenerator : SqlServerMigrationSqlGenerator
    {
        // SQLite cannot add a foreign key to a table later, so each one goes into its dependent table's CREATE TABLE.
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var operations = migrationOperations.ToList();
            var statements = base.Generate(operations.Where(o => !(o is AddForeignKeyOperation || o is DropForeignKeyOperation)), providerManifestToken).ToList();
            foreach (var foreignKey in operations.OfType<AddForeignKeyOperation>())
            {
                var create = statements.First(s => s.Sql.StartsWith("CREATE TABLE " + Name(foreignKey.DependentTable) + " ("));
                create.Sql = $"{create.Sql.Substring(0, create.Sql.LastIndexOf(')'))},\r\n    CONSTRAINT {Quote(foreignKey.Name)} FOREIGN KEY ({Columns(foreignKey.DependentColumns)})"
                    + $" REFERENCES {Name(foreignKey.PrincipalTable)} ({Columns(foreignKey.PrincipalColumns)}){(foreignKey.CascadeDelete ? " ON DELETE CASCADE" : "")}\r\n)";
            }
            statements.ForEach(s => s.Sql = TSql.ToSqlite(s.Sql));
            return statements;
        }

        string Columns(IEnumerable<string> names) => string.Join(", ", names.Select(Quote));

        protected override void Generate(DropIndexOperation dropIndexOperation)
        {
            using (var writer = Writer())
            {
                writer.Write("DROP INDEX " + Quote(dropIndexOperation.Name));
                Statement(writer);
            }
        }
    }

    public static class TSql
    {
        public static string ToSqlite(string sql)
        {
            sql = sql.Replace("[dbo].", "").Replace("INSERT [", "INSERT INTO [").Replace("DELETE [", "DELETE FROM [")
                .Replace("@@ROWCOUNT", "changes()").Replace("scope_identity()", "last_insert_rowid()")
                .Replace("(max)", "").Replace("[int] NOT NULL IDENTITY", "INTEGER NOT NULL");
            if (sql.StartsWith("INSERT") || sql.StartsWith("UPDATE"))
                sql = sql.Replace("\nSELECT", ";\nSELECT");
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            sql = Regex.Replace(sql, @"\b0x([0-9A-Fa-f]*)", "X'$1'");
            // TOP (n) becomes LIMIT n at the end of the SELECT's own scope.
            for (Match top; (top = Regex.Match(sql, @"SELECT TOP \((\S+?)\)")).Success;)
            {
                int end = top.Index + top.Length, depth = 0;
                while (end < sql.Length && (depth += sql[end] == '(' ? 1 : sql[end] == ')' ? -1 : 0) >= 0) end++;
                sql = sql.Substring(0, top.Index) + "SELECT" + sql.Substring(top.Index + top.Length, end - top.Index - top.Length)
                    + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }
    }
}

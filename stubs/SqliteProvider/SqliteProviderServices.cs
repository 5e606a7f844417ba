// Stand-in for SQL Server: an Entity Framework 6 provider that lets EF's own SqlProviderServices write
// the SQL and runs it, rewritten for SQLite, on a database file through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqliteProvider
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        private static readonly Regex Top = new Regex(@"SELECT TOP \((.+?)\) ");

        /// <summary>
        /// The token is fixed at 2008 without touching the connection, unlike SqlProviderServices,
        /// which derives it from the server's version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "2008";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
            => SqlProviderServices.Instance.GetProviderManifest(manifestToken);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var sql = SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var command = new SqliteCommand(ToSqlite(sql.CommandText));
            // Name and value only: SQL Server's DbTypes (DateTime2) would store dates SQLite can't read back.
            foreach (DbParameter parameter in sql.Parameters)
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value));
            return CreateCommandDefinition(command);
        }

        public static string ToSqlite(string sql)
        {
            sql = sql.Replace("[dbo].", "").Replace("INSERT [", "INSERT INTO [").Replace("scope_identity()", "last_insert_rowid()")
                .Replace("@@ROWCOUNT", "changes()").Replace("N'", "'");
            if (sql.StartsWith("INSERT"))
                sql = Regex.Replace(sql, @"\)\s+SELECT", ");\nSELECT");
            // TOP (n) becomes LIMIT n at the end of its SELECT's parenthesis level.
            for (var top = Top.Match(sql); top.Success; top = Top.Match(sql))
            {
                var start = top.Index + top.Length;
                var end = start;
                for (var depth = 0; end < sql.Length && (sql[end] != ')' || depth-- > 0); end++)
                    if (sql[end] == '(')
                        depth++;
                sql = sql.Substring(0, top.Index) + "SELECT " + sql.Substring(start, end - start) + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
            => string.Concat(storeItemCollection.GetItems<EntityContainer>().SelectMany(x => x.BaseEntitySets.OfType<EntitySet>()).Select(CreateTable));

        /// <summary>
        /// Tables get no foreign key constraints, unlike the SQL Server script, which adds one for
        /// each association.
        /// </summary>
        private static string CreateTable(EntitySet set)
        {
            var columns = set.ElementType.Properties.Select(x => "[" + x.Name + "] " + (x.StoreGeneratedPattern == StoreGeneratedPattern.Identity
                ? "integer primary key autoincrement" : x.TypeName.Replace("(max)", "")));
            var key = set.ElementType.Properties.Any(x => x.StoreGeneratedPattern == StoreGeneratedPattern.Identity)
                ? "" : ", primary key (" + string.Join(", ", set.ElementType.KeyMembers.Select(x => "[" + x.Name + "]")) + ")";
            return "CREATE TABLE [" + (set.Table ?? set.Name) + "] (" + string.Join(", ", columns) + key + ");\n";
        }

        /// <summary>
        /// commandTimeout is ignored, and only tables are created in the file; SqlProviderServices
        /// first creates the database on the server.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => Run(connection, DbCreateDatabaseScript(null, storeItemCollection), x => x.ExecuteNonQuery());

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => File.Exists(FileOf(connection))
               && Convert.ToInt32(Run(connection, "SELECT count(*) FROM sqlite_master WHERE type = 'table'", x => x.ExecuteScalar())) > 0;

        /// <summary>
        /// Deletes the database file, where SqlProviderServices drops the database on the server.
        /// </summary>
        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => File.Delete(FileOf(connection));

        private static string FileOf(DbConnection connection)
            => new SqliteConnectionStringBuilder(connection.ConnectionString).DataSource
                .Replace("|DataDirectory|", AppDomain.CurrentDomain.GetData("DataDirectory") + "/");

        private static object Run(DbConnection connection, string sql, Func<DbCommand, object> execute)
        {
            var closed = connection.State != ConnectionState.Open;
            if (closed)
                connection.Open();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return execute(command);
                }
            }
            finally
            {
                if (closed)
                    connection.Close();
            }
        }
    }
}

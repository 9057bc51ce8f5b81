/*
 * Each instance makes its own SQLite file and seeds the Version rows the update tests read.
 * Constructor arguments control the stored database version, 'Unlimited' and 'OpenCounter'. Every
 * helper call opens and closes its own connection, and Dispose removes the folder with the file.
 */
using System;
using System.Data;
using System.IO;
using Rendazo.ApplicationModel.DbProviderFactoryRepository;
using Rendazo.ApplicationModel.DbProviderFactoryRepository.Discriptor;

namespace Rendazo.ApplicationModel.Tests
{
    /// <summary>
    /// A SQLite file in a temporary folder with the host's Version and Versionshistorie tables, reached
    /// through Mono.Data.Sqlite registered as a caller would.
    /// </summary>
    public sealed class SqliteDatabase : IDisposable
    {
        public const string ProviderInvariant = "Mono.Data.Sqlite";

        /// <summary>
        /// A random folder for each instance, so tests that open several databases at once use
        /// separate files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SqliteDatabase(string databaseVersion = "1.0", string unlimited = "1", string openCounter = "5")
        {
            // Runs on every construction. Since the first registration of an invariant wins,
            // repeating it with the same type changes nothing.
            Register(ProviderInvariant);
            Directory.CreateDirectory(_folder);
            ConnectionString = "Data Source=" + Path.Combine(_folder, "test.db");
            Execute("CREATE TABLE [Version] ([Modul] TEXT, [Version] TEXT)");
            Execute("CREATE TABLE [Versionshistorie] ([VonVersion] TEXT, [NachVersion] TEXT, [UpdateDatum] DATETIME, [Produkt] TEXT, [ProgrammVersion] TEXT)");
            // Four rows: 'Anwendung', 'Datenbank' from databaseVersion, 'Unlimited' and
            // 'OpenCounter', stored as text.
            Execute("INSERT INTO [Version] VALUES ('Anwendung', '1'), ('Datenbank', '" + databaseVersion + "'), ('Unlimited', '" + unlimited + "'), ('OpenCounter', '" + openCounter + "')");
        }

        public string ConnectionString { get; }

        /// <summary>
        /// Registers Mono.Data.Sqlite's factory under the given invariant name.
        /// </summary>
        public static void Register(string invariant)
        {
            DbProviderFactories.RegisterDbProvider(new DbProviderFactoryDescription(
                "SQLite Data Provider", "Mono's SQLite provider", invariant,
                "Mono.Data.Sqlite.SqliteFactory, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756"));
        }

        public IDbConnection Open()
        {
            // Relies on the constructor's Register having made this invariant resolvable.
            IDbConnection connection = DbProviderFactories.GetFactory(ProviderInvariant).CreateConnection();
            connection.ConnectionString = ConnectionString;
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Opens its own connection for each query. A value is therefore read after the provider's
        /// connection has committed or undone its work.
        /// </summary>
        public object Scalar(string sql)
        {
            using (IDbConnection connection = Open())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        public void Execute(string sql)
        {
            using (IDbConnection connection = Open())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Deletes recursively, taking the database file with it. The helpers here have already
            // disposed their connections by then.
            Directory.Delete(_folder, true);
        }
    }
}

/*
 * Runs a database update from the command line against the SQLite file named by its only argument.
 * Main registers the SQLite provider factory and a console log writer, then, when the file does
 * not exist yet, creates the host's Version and Versionshistorie tables with starting rows,
 * including database version 1.0. A DatabaseUpdateProvider built over KundenUpdate reports whether
 * an update is pending and, if so, runs UpdateDatabase, after which the database version is read
 * back and logged. KundenUpdate marks two steps with UpdateInfo, 1.0 to 1.1 and 1.1 to 2.0, which
 * create the Kunde table and then add its Email column.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using Rendazo.ApplicationModel.Contracts;
using Rendazo.ApplicationModel.DbProviderFactoryRepository;
using Rendazo.ApplicationModel.DbProviderFactoryRepository.Discriptor;
using Rendazo.ApplicationModel.Update;
using Rendazo.ApplicationModel.Update.Attributes;

namespace DatabaseUpdateExample
{
    /// <summary>
    /// The host's part of a database update: registers the SQLite provider, hands in a log writer
    /// and brings a SQLite file up to the newest version.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The same invariant name that KundenUpdate passes to its base constructor.
        /// </summary>
        private const string ProviderInvariant = "Mono.Data.Sqlite";

        public static int Main(string[] args)
        {
            // Any argument count but one prints the usage and exits with 1; every other path
            // returns 0.
            if (args.Length != 1)
            {
                Console.WriteLine("Aufruf: DatabaseUpdateExample.exe <Pfad der SQLite-Datenbank>");
                return 1;
            }

            // Registered before the update object is created and any connection opened through it.
            DbProviderFactories.RegisterDbProvider(new DbProviderFactoryDescription(
                "SQLite Data Provider", "Mono's SQLite provider", ProviderInvariant,
                "Mono.Data.Sqlite.SqliteFactory, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756"));
            // With no filters and one ConsoleTraceListener, every entry this writer receives is
            // printed to the console.
            Logger.SetLogWriter(new LogWriter(new ILogFilter[0], new TraceListener[] { new ConsoleTraceListener() }));

            // Checked before the first connection, because opening a SQLite connection creates a
            // missing file.
            bool isNew = !File.Exists(args[0]);
            var update = new KundenUpdate("Data Source=" + args[0]);
            if (isNew)
            {
                // A new file starts at database version 1.0, the VersionFrom of the first step.
                CreateHostTables(update);
            }

            var provider = new DatabaseUpdateProvider<KundenUpdate>(update);
            bool pending = provider.Update;
            Console.WriteLine("Update: " + pending);
            Console.WriteLine("MajorUpgrade: " + provider.MajorUpgrade);
            // Nothing pending ends here with 0, without calling UpdateDatabase.
            if (!pending)
            {
                Console.WriteLine("Die Datenbank ist aktuell, nichts zu tun.");
                return 0;
            }

            Console.WriteLine("UpdateDatabase: " + provider.UpdateDatabase());
            // Read again after the update, so the printed and logged version is what the table now
            // holds.
            string version = ReadVersion(update);
            Console.WriteLine("Datenbankversion: " + version);
            Rendazo.ApplicationModel.Services.Logging.Logger.WriteInformation("Datenbank aktualisiert auf Version " + version, Category.DatabaseUpdate, 1);
            return 0;
        }

        private static void CreateHostTables(IDatabaseUpdate update)
        {
            // Each helper opens its own connection through the update object and disposes it
            // together with the command.
            using (IDbConnection connection = update.GetConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText =
                    "CREATE TABLE [Version] ([Modul] TEXT, [Version] TEXT);" +
                    "CREATE TABLE [Versionshistorie] ([VonVersion] TEXT, [NachVersion] TEXT, [UpdateDatum] DATETIME, [Produkt] TEXT, [ProgrammVersion] TEXT);" +
                    "INSERT INTO [Version] VALUES ('Anwendung', '1'), ('Datenbank', '1.0'), ('Unlimited', '1'), ('OpenCounter', '1');";
                command.ExecuteNonQuery();
            }
        }

        private static string ReadVersion(IDatabaseUpdate update)
        {
            using (IDbConnection connection = update.GetConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT [Version] FROM [Version] WHERE [Modul] = 'Datenbank'";
                // Convert.ToString turns a missing row (null) or a DBNull into an empty string.
                return Convert.ToString(command.ExecuteScalar());
            }
        }
    }

    /// <summary>
    /// Two update steps of the example's database.
    /// </summary>
    public class KundenUpdate : DatabaseUpdateBase
    {
        public KundenUpdate(string connectionString) : base("Mono.Data.Sqlite", connectionString)
        {
        }

        /// <summary>
        /// The third argument, "1", is the same value the new file's Anwendung row holds.
        /// </summary>
        [UpdateInfo("1.0", "1.1", "1")]
        public void CreateKunde(IDbCommand command, string providerName)
        {
            command.CommandText = "CREATE TABLE [Kunde] ([Id] INTEGER PRIMARY KEY, [Name] TEXT)";
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Depends on the Kunde table that CreateKunde creates in the step before.
        /// </summary>
        [UpdateInfo("1.1", "2.0", "1")]
        public void AddEmail(IDbCommand command, string providerName)
        {
            command.CommandText = "ALTER TABLE [Kunde] ADD [Email] TEXT";
            command.ExecuteNonQuery();
        }
    }
}

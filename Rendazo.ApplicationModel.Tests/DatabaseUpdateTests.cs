/*
 * Tests DatabaseUpdateProvider against temporary SQLite files made by SqliteDatabase. Update steps
 * are declared on DatabaseUpdateBase subclasses with UpdateInfo(from version, to version, third
 * argument). A step is either a method taking a command and a provider name, or a string field
 * holding a script. The provider reads the stored 'Datenbank' version from the Version table, runs
 * the chain of steps from there, and writes the new version and one history row. The tests expect
 * that work to be undone when a step fails. The provider also reports MajorUpgrade and
 * CompactDatabase, and refuses a database newer than its steps.
 */
using System;
using System.Data;
using System.Reflection;
using Rendazo.ApplicationModel.Update;
using Rendazo.ApplicationModel.Update.Attributes;
using Xunit;

namespace Rendazo.ApplicationModel.Tests
{
    public class DatabaseUpdateTests
    {
        /// <summary>
        /// The chain runs 1.0 to 1.1 to 2.0 to 2.1 and mixes method, field, method. The 1.1 to 2.0
        /// step is the only one that changes the major version.
        /// </summary>
        public class KundenUpdate : DatabaseUpdateBase
        {
            public KundenUpdate(string connectionString) : base(SqliteDatabase.ProviderInvariant, connectionString)
            {
            }

            [UpdateInfo("1.0", "1.1", "1")]
            public void CreateKunde(IDbCommand command, string providerName)
            {
                command.CommandText = "CREATE TABLE [Kunde] ([Id] INTEGER, [Name] TEXT)";
                command.ExecuteNonQuery();
            }

            [UpdateInfo("1.1", "2.0", "1")]
            public string Skript = "CREATE TABLE [Skript] ([Id] INTEGER)";

            [UpdateInfo("2.0", "2.1", "1")]
            public void InsertKunde(IDbCommand command, string providerName)
            {
                command.CommandText = "INSERT INTO [Kunde] VALUES (1, 'Anna')";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first step creates a table and the second throws. The test expects the table to be
        /// gone afterwards.
        /// </summary>
        public class FailingUpdate : DatabaseUpdateBase
        {
            public FailingUpdate(string connectionString) : base(SqliteDatabase.ProviderInvariant, connectionString)
            {
            }

            [UpdateInfo("1.0", "1.1", "1")]
            public void CreateKunde(IDbCommand command, string providerName)
            {
                command.CommandText = "CREATE TABLE [Kunde] ([Id] INTEGER)";
                command.ExecuteNonQuery();
            }

            [UpdateInfo("1.1", "1.2", "1")]
            public void Fail(IDbCommand command, string providerName)
            {
                throw new InvalidOperationException("Schritt fehlgeschlagen");
            }
        }

        public class SkriptUpdate : DatabaseUpdateBase
        {
            public SkriptUpdate(string providerName, string connectionString, string skript) : base(providerName, connectionString)
            {
                // Sets the step's script from the constructor argument, so each theory case
                // supplies its own script and provider name.
                Skript = skript;
            }

            [UpdateInfo("1.0", "1.1", "1")]
            public string Skript;
        }

        /// <summary>
        /// The two scripts separate their statements differently: with semicolons for the SQL
        /// Server Compact name, and with GO lines for SqlClient. The test expects the table to be
        /// created and the row inserted in both cases, so each form must be split into statements
        /// the connection can run.
        /// </summary>
        [Theory]
        [InlineData("System.Data.SqlServerCe.4.0", "CREATE TABLE [Skript] ([Id] INTEGER);\r\nINSERT INTO [Skript] VALUES (1)")]
        [InlineData("System.Data.SqlClient", "CREATE TABLE [Skript] ([Id] INTEGER)\r\nGO\r\nINSERT INTO [Skript] VALUES (1)")]
        public void AScriptStepRunsEachStatementInItsProvidersForm(string providerName, string skript)
        {
            using (var database = new SqliteDatabase())
            {
                // Registers the SQLite factory under the theory's provider name. The update then
                // connects through SQLite while it treats the script as that provider's.
                SqliteDatabase.Register(providerName);
                var provider = new DatabaseUpdateProvider<SkriptUpdate>(new SkriptUpdate(providerName, database.ConnectionString, skript));

                Assert.True(provider.UpdateDatabase());

                Assert.Equal(1L, database.Scalar("SELECT COUNT(*) FROM [Skript] WHERE [Id] = 1"));
                Assert.Equal("1.1", database.Scalar("SELECT [Version] FROM [Version] WHERE [Modul] = 'Datenbank'"));
            }
        }

        [Fact]
        public void UpdateDatabaseRunsTheChainFromTheStoredVersion()
        {
            using (var database = new SqliteDatabase())
            {
                var provider = new DatabaseUpdateProvider<KundenUpdate>(new KundenUpdate(database.ConnectionString));

                // Update is true while the stored version 1.0 is behind the last step, and false
                // once 2.1 is stored.
                Assert.True(provider.Update);
                Assert.True(provider.UpdateDatabase());

                Assert.Equal("2.1", database.Scalar("SELECT [Version] FROM [Version] WHERE [Modul] = 'Datenbank'"));
                Assert.Equal("Anna", database.Scalar("SELECT [Name] FROM [Kunde] WHERE [Id] = 1"));
                // The whole chain leaves one history row, from 1.0 to 2.1, and its Produkt is
                // 'DatabaseUpdateBase' even though the subclass is KundenUpdate.
                Assert.Equal(1L, database.Scalar("SELECT COUNT(*) FROM [Versionshistorie] WHERE [VonVersion] = '1.0' AND [NachVersion] = '2.1' AND [Produkt] = 'DatabaseUpdateBase'"));
                Assert.False(provider.Update);
            }
        }

        [Fact]
        public void AFailingStepRollsEveryStepBack()
        {
            using (var database = new SqliteDatabase())
            {
                var provider = new DatabaseUpdateProvider<FailingUpdate>(new FailingUpdate(database.ConnectionString));

                // The step's exception arrives wrapped in TargetInvocationException, the wrapper
                // that reflection's Invoke puts around an exception thrown by the invoked method.
                var exception = Assert.Throws<TargetInvocationException>(() => provider.UpdateDatabase());

                Assert.Equal("Schritt fehlgeschlagen", exception.InnerException.Message);
                // The version, the table created by the first step and the history table are all
                // back to their state before the update, so the successful step was undone too.
                Assert.Equal("1.0", database.Scalar("SELECT [Version] FROM [Version] WHERE [Modul] = 'Datenbank'"));
                Assert.Equal(0L, database.Scalar("SELECT COUNT(*) FROM sqlite_master WHERE [name] = 'Kunde'"));
                Assert.Equal(0L, database.Scalar("SELECT COUNT(*) FROM [Versionshistorie]"));
            }
        }

        [Fact]
        public void MajorUpgradeOnlyWhileUpdatesAreLimited()
        {
            // Unlimited '1' gives MajorUpgrade true and '0' gives false. From 2.0 no remaining
            // step changes the major version, so the default '1' also gives false.
            using (var limited = new SqliteDatabase(unlimited: "1"))
            using (var unlimited = new SqliteDatabase(unlimited: "0"))
            using (var withoutMajorStep = new SqliteDatabase(databaseVersion: "2.0"))
            {
                Assert.True(new DatabaseUpdateProvider<KundenUpdate>(new KundenUpdate(limited.ConnectionString)).MajorUpgrade);
                Assert.False(new DatabaseUpdateProvider<KundenUpdate>(new KundenUpdate(unlimited.ConnectionString)).MajorUpgrade);
                Assert.False(new DatabaseUpdateProvider<KundenUpdate>(new KundenUpdate(withoutMajorStep.ConnectionString)).MajorUpgrade);
            }
        }

        [Fact]
        public void CompactDatabaseEveryTenthOpening()
        {
            // The test name reads this as every tenth opening: 20 is a multiple of ten, 7 is not.
            using (var tenth = new SqliteDatabase(openCounter: "20"))
            using (var other = new SqliteDatabase(openCounter: "7"))
            {
                Assert.True(new DatabaseUpdateProvider<KundenUpdate>(new KundenUpdate(tenth.ConnectionString)).CompactDatabase);
                Assert.False(new DatabaseUpdateProvider<KundenUpdate>(new KundenUpdate(other.ConnectionString)).CompactDatabase);
            }
        }

        [Fact]
        public void ADatabaseNewerThanEveryStepIsRefused()
        {
            using (var newer = new SqliteDatabase(databaseVersion: "3.0"))
            using (var sameMinor = new SqliteDatabase(databaseVersion: "2.1.5"))
            {
                // Version 3.0 is beyond the last step's 2.1, so reading Update throws. Version
                // 2.1.5 has the same major and minor as 2.1, so there is nothing to run and no
                // exception.
                Assert.Throws<DatabaseVersionToNewException>(() => new DatabaseUpdateProvider<KundenUpdate>(new KundenUpdate(newer.ConnectionString)).Update);
                Assert.False(new DatabaseUpdateProvider<KundenUpdate>(new KundenUpdate(sameMinor.ConnectionString)).Update);
            }
        }
    }
}

/*
 * Tests the SQL text that UpdateColumn, UpdatePrimaryKey and UpdateForeignKey build from an
 * UpdateTable's name, provider name and schema, and tests RenameColumn run on SQLite. The provider
 * name chooses the dialect: with the SQL Server Compact name the schema is never written, while
 * with SqlClient a set schema prefixes the table. An unknown provider name makes the script
 * methods throw.
 */
using System;
using System.Data;
using Rendazo.ApplicationModel.Update.Objects;
using Xunit;

namespace Rendazo.ApplicationModel.Tests
{
    public class SchemaScriptTests
    {
        private const string SqlServerCe = "System.Data.SqlServerCe.4.0";
        private const string SqlClient = "System.Data.SqlClient";

        [Fact]
        public void ColumnConstructorWritesTypeSizeIdentityAndNullability()
        {
            var table = new UpdateTable { Name = "Kunde", Provider = SqlServerCe };

            // The expected text is bracketed name, type, size in parentheses, IDENTITY(start,step)
            // when Identity is set, then NOT NULL or NULL. The two spaces before NULL in the other
            // cases stand where the identity clause would go.
            Assert.Equal("[Id] int IDENTITY(1,2) NOT NULL", new UpdateColumn("Id", table, "int") { Identity = true, IdentityStart = 1, IdentityStep = 2, Nullable = false }.GetColumConstructor());
            Assert.Equal("[Name] nvarchar(80)  NULL", new UpdateColumn("Name", table, "nvarchar", 80).GetColumConstructor());
            // Two numbers become precision and scale, here (10,3).
            Assert.Equal("[Betrag] numeric(10,3)  NULL", new UpdateColumn("Betrag", table, "numeric", 10, 3).GetColumConstructor());
            // Sizes of other types, as a column read from the database has them.
            Assert.Equal("[Kurz] varchar(20)  NULL", new UpdateColumn("Kurz", table, "varchar", 20).GetColumConstructor());
            Assert.Equal("[Preis] decimal(10,3)  NULL", new UpdateColumn("Preis", table, "decimal", 10, 3).GetColumConstructor());
            // A size of -1 is written as (max).
            Assert.Equal("[Text] nvarchar(max)  NULL", new UpdateColumn("Text", table, "nvarchar", -1).GetColumConstructor());
        }

        [Fact]
        public void ColumnScriptsForBothProvidersWithAndWithoutSchema()
        {
            var compact = new UpdateColumn("Name", new UpdateTable { Name = "Kunde", Provider = SqlServerCe, DBSchema = "dbo" }, "nvarchar");
            var server = new UpdateColumn("Name", new UpdateTable { Name = "Kunde", Provider = SqlClient }, "nvarchar");
            var serverWithSchema = new UpdateColumn("Name", new UpdateTable { Name = "Kunde", Provider = SqlClient, DBSchema = "dbo" }, "nvarchar");

            // No size was given, and the expected text shows a length of 50. With the Compact
            // provider the 'dbo' schema is left out.
            Assert.Equal("ALTER TABLE [Kunde] ADD [Name] nvarchar(50)  NULL;", compact.AddColumnString());
            Assert.Equal("ALTER TABLE [Kunde] ALTER COLUMN [Name] nvarchar(50)  NULL;", compact.AlterColumnString());
            Assert.Equal("ALTER TABLE [Kunde] DROP COLUMN [Name];", compact.DropColumnString());
            Assert.Equal("ALTER TABLE [Kunde] ADD [Name] nvarchar(50)  NULL;", server.AddColumnString());
            // For SqlClient without a schema the table name stands alone.
            Assert.Equal("ALTER TABLE [Kunde] DROP COLUMN [Name];", server.DropColumnString());
            Assert.Equal("ALTER TABLE [dbo].[Kunde] ADD [Name] nvarchar(50)  NULL;", serverWithSchema.AddColumnString());
            Assert.Equal("ALTER TABLE [dbo].[Kunde] ALTER COLUMN [Name] nvarchar(50)  NULL;", serverWithSchema.AlterColumnString());
            Assert.Equal("ALTER TABLE [dbo].[Kunde] DROP COLUMN [Name];", serverWithSchema.DropColumnString());
        }

        [Fact]
        public void KeysAreNamedFromTheirColumnsAndDroppedUnderThatNameEvenIfNeverCreated()
        {
            var table = new UpdateTable { Name = "Bestellung", Provider = SqlClient, DBSchema = "dbo" };
            var primaryKey = new UpdatePrimaryKey("Id", table);
            var foreignKey = new UpdateForeignKey(table, "Bestellung", "KundeId", "Kunde", "Id");

            // Key names are built from table and columns, as PK_table_column and
            // FK_table_column_referencedTable_referencedColumn. The drop scripts use those names
            // without any create having run.
            Assert.Equal("ALTER TABLE [dbo].[Bestellung] DROP [PK_Bestellung_Id];", primaryKey.DropPKString());
            Assert.Equal("ALTER TABLE [dbo].[Bestellung] DROP [FK_Bestellung_KundeId_Kunde_Id];", foreignKey.DropFKString());
            Assert.Equal("ALTER TABLE [dbo].[Bestellung] ADD CONSTRAINT [PK_Bestellung_Id] PRIMARY KEY ([Id]);", primaryKey.CreatePKString());
            // The referenced table gets the same schema prefix as the owning table.
            Assert.Equal("ALTER TABLE [dbo].[Bestellung] ADD CONSTRAINT [FK_Bestellung_KundeId_Kunde_Id] FOREIGN KEY ([KundeId]) REFERENCES [dbo].[Kunde]([Id]) ON DELETE NO ACTION ON UPDATE NO ACTION;", foreignKey.CreateFKString());

            // The provider changes after the keys were built, and the Compact form appears, so the
            // keys read the table's provider at call time.
            table.Provider = SqlServerCe;
            Assert.Equal("ALTER TABLE [Bestellung] ADD CONSTRAINT [PK_Bestellung_Id] PRIMARY KEY ([Id]);", primaryKey.CreatePKString());
            Assert.Equal("ALTER TABLE [Bestellung] DROP [FK_Bestellung_KundeId_Kunde_Id];", foreignKey.DropFKString());
        }

        [Fact]
        public void AnUnknownProviderIsRefused()
        {
            var table = new UpdateTable { Name = "Kunde", Provider = "Unbekannt" };
            var column = new UpdateColumn("Name", table, "nvarchar");

            // Column methods throw a plain Exception whose message names the method, while key
            // methods throw NotImplementedException.
            Assert.Contains("AddColumnString", Assert.Throws<Exception>(() => column.AddColumnString()).Message);
            Assert.Contains("DropColumnString", Assert.Throws<Exception>(() => column.DropColumnString()).Message);
            Assert.Throws<NotImplementedException>(() => new UpdatePrimaryKey("Id", table).DropPKString());
            Assert.Throws<NotImplementedException>(() => new UpdateForeignKey(table, "Kunde", "LandId", "Land", "Id").CreateFKString());
        }

        [Fact]
        public void RenameColumnKeepsTheDataUnderTheNewName()
        {
            using (var database = new SqliteDatabase())
            using (IDbConnection connection = database.Open())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "CREATE TABLE [Kunde] ([Id] INTEGER, [Name] TEXT); INSERT INTO [Kunde] VALUES (1, 'Anna');";
                command.ExecuteNonQuery();
                // RenameColumn runs through the table's DbCommand, unlike the string methods. The
                // Compact provider name is given while the connection is SQLite.
                var table = new UpdateTable { Name = "Kunde", Provider = SqlServerCe, DbCommand = command };
                var column = new UpdateColumn("Name", table, "nvarchar");
                var identity = new UpdateColumn("Id", table, "int") { Identity = true, IdentityStart = 1, IdentityStep = 1 };

                column.RenameColumn("Vorname");
                // The identity column is renamed too, and the data must still be found under both
                // new names.
                identity.RenameColumn("Nr");

                command.CommandText = "SELECT [Vorname] FROM [Kunde] WHERE [Nr] = 1";
                Assert.Equal("Anna", command.ExecuteScalar());
                command.CommandText = "SELECT COUNT(*) FROM pragma_table_info('Kunde') WHERE [name] = 'Name'";
                Assert.Equal(0L, command.ExecuteScalar());
                // The renamed identity column is added without a second identity.
                command.CommandText = "SELECT [type] FROM pragma_table_info('Kunde') WHERE [name] = 'Nr'";
                Assert.Equal("int", (string)command.ExecuteScalar(), ignoreCase: true);
            }
        }
    }
}

/*
 * Tests the static provider registry: a description carries an invariant name and an
 * assembly-qualified type name, and GetFactory returns a factory instance or null. The registry is
 * shared across the test run, so each test uses invariant names of its own to stay clear of
 * registrations made elsewhere.
 */
using Rendazo.ApplicationModel.DbProviderFactoryRepository;
using Rendazo.ApplicationModel.DbProviderFactoryRepository.Discriptor;
using Xunit;

namespace Rendazo.ApplicationModel.Tests
{
    public class DbProviderFactoriesTests
    {
        /// <summary>
        /// The same assembly-qualified factory type that SqliteDatabase registers.
        /// </summary>
        private const string SqliteType = "Mono.Data.Sqlite.SqliteFactory, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

        [Fact]
        public void ARegisteredNameGivesAFactoryOfItsType()
        {
            DbProviderFactories.RegisterDbProvider(new DbProviderFactoryDescription("SQLite", "SQLite", "Registry.Sqlite", SqliteType));

            Assert.Equal("Mono.Data.Sqlite.SqliteFactory", DbProviderFactories.GetFactory("Registry.Sqlite").GetType().FullName);
        }

        [Fact]
        public void UnknownNamesAndUnresolvedTypesGiveNull()
        {
            // Registering a type that cannot be resolved does not throw. The failure only shows
            // later, as null from GetFactory.
            DbProviderFactories.RegisterDbProvider(new DbProviderFactoryDescription("Fehlt", "Fehlt", "Registry.Unresolved", "Mono.Data.Sqlite.Missing, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756"));

            Assert.Null(DbProviderFactories.GetFactory("Registry.Unknown"));
            Assert.Null(DbProviderFactories.GetFactory("Registry.Unresolved"));
        }

        [Fact]
        public void TheFirstRegistrationOfAnInvariantWins()
        {
            DbProviderFactories.RegisterDbProvider(new DbProviderFactoryDescription("SQLite", "SQLite", "Registry.First", SqliteType));
            // This second registration for the same invariant is ignored. Had it replaced the
            // first, GetFactory would return null, because its type does not resolve.
            DbProviderFactories.RegisterDbProvider(new DbProviderFactoryDescription("Fehlt", "Fehlt", "Registry.First", "Mono.Data.Sqlite.Missing, Mono.Data.Sqlite"));

            Assert.NotNull(DbProviderFactories.GetFactory("Registry.First"));
        }
    }
}

/*
 * Fixed description of the SQLite ADO.NET provider, registered under the invariant
 * System.Data.SQLite.
 */
using Rendazo.ApplicationModel.DbProviderFactoryRepository.Discriptor;

namespace Rendazo.ApplicationModel.DbProviderFactoryRepository.Provider
{
    public class SqLiteProviderFactoryDescription : DbProviderFactoryDescription
    {
        public const string ProviderName = "SQLite Data Provider";
        public const string ProviderInvariant = "System.Data.SQLite";
        public const string ProviderDescription = ".Net Framework Data Provider for SQLite";
        /// <summary>
        /// The full assembly name includes version and public key token, so Assembly.Load is asked
        /// for exactly that strong-named identity.
        /// </summary>
        public const string ProviderType = "System.Data.SQLite.SQLiteFactory, System.Data.SQLite, Version=1.0.66.0, Culture=neutral, PublicKeyToken=db937bc2d44ff139";

        public SqLiteProviderFactoryDescription() : base(ProviderName, ProviderDescription, ProviderInvariant, ProviderType)
        {
        }
    }
}

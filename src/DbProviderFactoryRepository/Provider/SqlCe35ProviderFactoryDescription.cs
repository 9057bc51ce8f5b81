/*
 * Fixed description of the provider with the invariant System.Data.SqlServerCe.3.5, ready for
 * DbProviderFactories.RegisterDbProvider.
 */
using Rendazo.ApplicationModel.DbProviderFactoryRepository.Discriptor;

namespace Rendazo.ApplicationModel.DbProviderFactoryRepository.Provider
{
    public class SqlCe35ProviderFactoryDescription : DbProviderFactoryDescription
    {
        public const string ProviderName = "Microsoft SQL Server Compact Data Provider";
        public const string ProviderInvariant = "System.Data.SqlServerCe.3.5";
        public const string ProviderDescription = ".NET Framework Data Provider for Microsoft SQL Server Compact";
        /// <summary>
        /// Like the invariant, this type name is bound to one version and public key token, so
        /// Assembly.Load is asked for that exact identity.
        /// </summary>
        public const string ProviderType = "System.Data.SqlServerCe.SqlCeProviderFactory, System.Data.SqlServerCe, Version=3.5.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";

        public SqlCe35ProviderFactoryDescription() : base(ProviderName, ProviderDescription, ProviderInvariant, ProviderType)
        {
        }
    }
}

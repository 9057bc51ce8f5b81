/*
 * Fixed description of a provider whose factory type lives in an application assembly, ready to
 * pass to DbProviderFactories.RegisterDbProvider so that GetFactory can load it by its invariant.
 */
using Rendazo.ApplicationModel.DbProviderFactoryRepository.Discriptor;

namespace Rendazo.ApplicationModel.DbProviderFactoryRepository.Provider
{
    public class AccessDbProviderFactoryDescription : DbProviderFactoryDescription
    {
        public const string ProviderName = "Access Data Provider";
        public const string ProviderInvariant = "Rendazo.MeinGeld.DatabaseAccess.AccessDatabaseProvider";
        public const string ProviderDescription = ".Net Framework Data Provider for Access";
        /// <summary>
        /// The type name carries no version, so its assembly is loaded by simple name.
        /// </summary>
        public const string ProviderType = "Rendazo.MeinGeld.DatabaseAccess.AccessDatabaseProvider.AccessProviderFactory, Rendazo.MeinGeld.DatabaseAccess.AccessDatabaseProvider";

        public AccessDbProviderFactoryDescription() : base(ProviderName, ProviderDescription, ProviderInvariant,
            ProviderType)
        {
        }
    }
}

/*
 * Keeps a process-wide registry of provider descriptions keyed by invariant name and creates
 * DbProviderFactory instances from them by reflection. Descriptions must be registered first;
 * GetFactory then resolves the stored assembly-qualified type name, loading its assembly, and
 * instantiates the type through its public parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Rendazo.ApplicationModel.DbProviderFactoryRepository.Discriptor;

namespace Rendazo.ApplicationModel.DbProviderFactoryRepository
{
    public static class DbProviderFactories
    {
        private static Dictionary<string, DbProviderFactoryDescription> _dbProvider =
            new Dictionary<string, DbProviderFactoryDescription>();

        public static void RegisterDbProvider(DbProviderFactoryDescription provider)
        {
            // A later description with an invariant that is already registered is ignored
            // silently, so the first registration wins.
            if (!_dbProvider.ContainsKey(provider.Invariant))
            {
                _dbProvider.Add(provider.Invariant, provider);
            }
        }

        public static DbProviderFactory GetFactory(string providerName)
        {
            if (!_dbProvider.ContainsKey(providerName))
            {
                return null;
            }

            var type = Type.GetType(_dbProvider[providerName].Type, AssemblyResolver, TypeResolver, false);
            DbProviderFactory factory = null;
            if (type != null)
            {
                // A type that is not a DbProviderFactory yields null through the as-cast rather
                // than an exception.
                factory = Activator.CreateInstance(type) as DbProviderFactory;
            }
            return factory;
        }

        private static Type TypeResolver(System.Reflection.Assembly assembly, string typeName, bool ignoreCase)
        {
            // A type name without an assembly part comes with no assembly and stays unresolved.
            return assembly?.GetType(typeName);
        }

        private static System.Reflection.Assembly AssemblyResolver(System.Reflection.AssemblyName assemblyName)
        {
            return System.Reflection.Assembly.Load(assemblyName);
        }
    }
}

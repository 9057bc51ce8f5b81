/*
 * Describes one data provider by display name, description, invariant key and assembly-qualified
 * factory type name; DbProviderFactories uses the last two.
 */
using System.Data;

namespace Rendazo.ApplicationModel.DbProviderFactoryRepository.Discriptor
{
    public class DbProviderFactoryDescription
    {
        public string Name { get; set; }
        public string Invariant { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }

        public DbProviderFactoryDescription()
        {
        }

        public DbProviderFactoryDescription(string name, string description, string invariant, string type)
        {
            Name = name;
            Description = description;
            Invariant = invariant;
            Type = type;
        }

        /// <summary>
        /// Reads columns 0 to 3 by position as name, description, invariant and type; a DBNull cell
        /// is not null, so it becomes an empty string.
        /// </summary>
        internal DbProviderFactoryDescription(DataRow row)
        {
            Name = row[0] != null ? row[0].ToString() : null;
            Description = row[1] != null ? row[1].ToString() : null;
            Invariant = row[2] != null ? row[2].ToString() : null;
            Type = row[3] != null ? row[3].ToString() : null;
        }
    }
}

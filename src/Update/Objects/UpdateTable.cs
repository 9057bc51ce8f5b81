namespace Rendazo.ApplicationModel.Update.Objects
{
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// UpdateTable is the table whose columns and keys the update-scripts change
    /// </summary>
    public class UpdateTable
    {
        /// <summary>
        /// Gets or sets the name of the table
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the invariant name of the database provider, which chooses the script dialect
        /// </summary>
        public string Provider { get; set; }

        /// <summary>
        /// Gets or sets the schema of the table; null or empty leaves the table name unqualified
        /// </summary>
        public string DBSchema { get; set; }

        /// <summary>
        /// Gets or sets the command on which the scripts are executed
        /// </summary>
        public IDbCommand DbCommand { get; set; }

        /// <summary>
        /// Gets the primary keys of this table
        /// </summary>
        public IList<UpdatePrimaryKey> PrimaryKeys { get; } = new List<UpdatePrimaryKey>();

        /// <summary>
        /// Gets the foreign keys of other tables that reference this table
        /// </summary>
        public IList<UpdateForeignKey> IncommingForeignKeys { get; } = new List<UpdateForeignKey>();

        /// <summary>
        /// Gets the foreign keys of this table that reference other tables
        /// </summary>
        public IList<UpdateForeignKey> OutgoingForeignKeys { get; } = new List<UpdateForeignKey>();
    }
}

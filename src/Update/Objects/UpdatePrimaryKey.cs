namespace Rendazo.ApplicationModel.Update.Objects
{
    using System;
    using System.Globalization;

    /// <summary>
    /// UpdatePrimaryKey is for generating update-scripts for the database
    /// </summary>
    public class UpdatePrimaryKey
    {
        /// <summary>
        /// Internal name value
        /// </summary>
        private string _name;

        #region Properties
        /// <summary>
        /// Gets or sets the name of this primary key
        /// </summary>
        public string Name
        {
            get
            {
                // Reading Name always recomputes it from Parent.Name and PKColumn, discarding any
                // value assigned through the setter.
                BuildName();
                return this._name;
            }

            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the name of column that contains the Primary Key Constraint
        /// </summary>
        public string PKColumn { get; set; }
        
        /// <summary>
        /// Gets or sets the table that this PK belongs to
        /// </summary>
        public UpdateTable Parent { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdatePrimaryKey"/> class
        /// </summary>
        public UpdatePrimaryKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UpdatePrimaryKey class
        /// </summary>
        /// <param name="column">The name of column that contains the Primary Key Constraint</param>
        /// <param name="parent">The parent UpdateTable</param>
        public UpdatePrimaryKey(string column, UpdateTable parent)
        {
            this.Parent = parent;
            this.PKColumn = column;
        }
        #endregion
        
        #region Methods for Create and Drop Primary Key
        /// <summary>
        /// Returns the a string with the standard sql script of an "create primary key constraint" query
        /// </summary>
        /// <returns>A string with the constructed "create primary key constraint" script in standard sql</returns>
        public string CreatePKString()
        {
            // Rebuilding here means a PKColumn changed after DropPK produces a differently named
            // constraint, matching the renamed column.
            this.BuildName();

            string result;

            switch (this.Parent.Provider)
            {
                case "System.Data.SqlClient":
                    if (!string.IsNullOrEmpty(this.Parent.DBSchema))
                    {
                        // The constraint holds a single column; composite primary keys cannot be
                        // expressed by this class.
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{3}].[{0}] ADD CONSTRAINT [{1}] PRIMARY KEY ([{2}]);", 
                                               this.Parent.Name, this._name, this.PKColumn, this.Parent.DBSchema);
                    }
                    else
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ADD CONSTRAINT [{1}] PRIMARY KEY ([{2}]);", 
                                               this.Parent.Name, this._name, this.PKColumn);
                    }
                    
                    break;
                case "System.Data.SqlServerCe.3.5":                    
                case "System.Data.SqlServerCe.4.0":
                    result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ADD CONSTRAINT [{1}] PRIMARY KEY ([{2}]);", 
                                           this.Parent.Name, this._name, this.PKColumn);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return result; 
        }

        /// <summary>
        /// Create Primary key constraint on te table
        /// </summary>
        public void CreatePK()
        {
            this.Parent.DbCommand.CommandText = this.CreatePKString();
            this.Parent.DbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the a string with the standard sql script of an "drop primary key constraint" query
        /// </summary>
        /// <returns>A string with the constructed "drop primary key constraint" script in standard sql</returns>
        public string DropPKString()
        {
            this.BuildName();

            string result;

            switch (this.Parent.Provider)
            {
                case "System.Data.SqlClient":
                    if (!string.IsNullOrEmpty(this.Parent.DBSchema))
                    {
                        // The name is built from Parent.Name and PKColumn, as CreatePKString does,
                        // so a key that was never created here is dropped under its own name.
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{2}].[{0}] DROP [{1}];", this.Parent.Name, this._name, this.Parent.DBSchema);
                    }
                    else
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] DROP [{1}];", this.Parent.Name, this._name);
                    }

                    
                    break;
                case "System.Data.SqlServerCe.3.5":                    
                case "System.Data.SqlServerCe.4.0":
                    result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] DROP [{1}];", this.Parent.Name, this._name);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return result; 
        }

        /// <summary>
        /// Drop Primary key constraint on te table
        /// </summary>
        public void DropPK()
        {
            this.Parent.DbCommand.CommandText = this.DropPKString();
            this.Parent.DbCommand.ExecuteNonQuery();
        }
        #endregion

        /// <summary>
        /// Builds the name of this Primary Key
        /// </summary>
        private void BuildName()
        {
            // Example: table Orders with PKColumn Id gives PK_Orders_Id; Parent must be set before
            // this runs.
            this._name = string.Format(CultureInfo.InvariantCulture, "PK_{0}_{1}", this.Parent.Name, this.PKColumn);
        }
    }
}

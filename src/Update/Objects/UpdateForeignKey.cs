namespace Rendazo.ApplicationModel.Update.Objects
{
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// UpdateForeignKey is for generating update-scripts for the database
    /// </summary>
    public class UpdateForeignKey
    {
        /// <summary>
        /// Internal name value
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets or sets the name of this foreign key
        /// </summary>
        public string Name
        {
            // The getter always rebuilds the name from the four column fields, so a value set
            // through the setter is overwritten on the next read.
            get
            {
                this.BuildName();
                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the table that contains the Foreign Key Constraint
        /// </summary>
        public string FKTable { get; set; }

        /// <summary>
        /// Gets or sets the name of column that contains the Foreign Key Constraint
        /// </summary>
        public string FKColumn { get; set; }

        /// <summary>
        /// Gets or sets the name of column that contains the Foreign Key Constraint
        /// </summary>
        public string FKPK { get; set; }

        /// <summary>
        /// Gets or sets the name of the table that contains the Primary Key Constraint
        /// </summary>
        public string PKTable { get; set; }

        /// <summary>
        /// Gets or sets the name of column that contains the Primary Key Constraint
        /// </summary>
        public string PKColumn { get; set; }

        /// <summary>
        /// Gets or sets the table that this FK belongs to
        /// </summary>
        public UpdateTable Parent { get; set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateForeignKey"/> class
        /// </summary>
        public UpdateForeignKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateForeignKey"/> class
        /// </summary>
        /// <param name="parent">The parent UpdateTable</param>
        /// <param name="fKTable">The name of the table that contains the Foreign Key Constraint</param>
        /// <param name="fKColumn">The name of column that contains the Foreign Key Constraint</param>
        /// <param name="pKTable">The name of the table that contains the Primary Key Constraint</param>
        /// <param name="pKColumn">The name of column that contains the Primary Key Constraint</param>
        public UpdateForeignKey(UpdateTable parent, string fKTable, string fKColumn, string pKTable, string pKColumn)
        {      
            this.FKTable = fKTable;
            this.FKColumn = fKColumn;
            this.PKTable = pKTable;
            this.PKColumn = pKColumn;
            this.Parent = parent;
        }

        /// <summary>
        /// Returns the a string with the standard sql script of an "create foreign key constraint" query
        /// </summary>
        /// <returns>A string with the constructed "create foreign key constraint" script in standard sql</returns>
        public string CreateFKString()
        {
            // The name is rebuilt from the current fields, so after RenameColumn changes a column
            // the constraint is created under a new name, e.g. FK_Order_CustomerId_Customer_Id.
            this.BuildName();

            string result;

            switch (this.Parent.Provider)
            {
                case "System.Data.SqlClient":
                    if (!string.IsNullOrEmpty(Parent.DBSchema))
                    {
                        // The referenced table is looked up in the same schema as the referencing
                        // one.
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{5}].[{0}] ADD CONSTRAINT [{1}] FOREIGN KEY ([{2}]) REFERENCES [{5}].[{3}]([{4}]) ON DELETE NO ACTION ON UPDATE NO ACTION;", this.FKTable, this._name, this.FKColumn, this.PKTable, this.PKColumn, this.Parent.DBSchema);
                    }
                    else
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ADD CONSTRAINT [{1}] FOREIGN KEY ([{2}]) REFERENCES [{3}]([{4}]) ON DELETE NO ACTION ON UPDATE NO ACTION;", this.FKTable, this._name, this.FKColumn, this.PKTable, this.PKColumn);
                    }

                    break;
                case "System.Data.SqlServerCe.3.5":                    
                case "System.Data.SqlServerCe.4.0":
                    result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ADD CONSTRAINT [{1}] FOREIGN KEY ([{2}]) REFERENCES [{3}]([{4}]) ON DELETE NO ACTION ON UPDATE NO ACTION;", this.FKTable, this._name, this.FKColumn, this.PKTable, this.PKColumn);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return result; 
        }
        
        /// <summary>
        /// Create foreign key constraint on te table
        /// </summary>
        public void CreateFK()
        {
            this.Parent.DbCommand.CommandText = this.CreateFKString();
            this.Parent.DbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the a string with the standard sql script of an "drop foreign key constraint" query
        /// </summary>
        /// <returns>A string with the constructed "drop foreign key constraint" script in standard sql</returns>
        public string DropFKString()
        {
            this.BuildName();

            string result;

            switch (this.Parent.Provider)
            {
                case "System.Data.SqlClient":
                    if (!string.IsNullOrEmpty(Parent.DBSchema))
                    {
                        // The name is rebuilt from the current fields, so DropFK must run before
                        // any column field is changed or the drop targets a name that does not
                        // exist.
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{2}].[{0}] DROP [{1}];", this.FKTable, this._name, this.Parent.DBSchema);
                    }
                    else
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] DROP [{1}];", this.FKTable, this._name);
                    }

                    break;
                case "System.Data.SqlServerCe.3.5":                    
                case "System.Data.SqlServerCe.4.0":
                    result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] DROP [{1}];", this.FKTable, this._name);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return result; 
        }

        /// <summary>
        /// Drop foreign key constraint from the table
        /// </summary>
        public void DropFK()
        {
            this.Parent.DbCommand.CommandText = this.DropFKString();
            this.Parent.DbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Builds the name of this Foreign Key
        /// </summary>
        private void BuildName()
        {
            // Example: FKTable Order, FKColumn CustomerId, PKTable Customer, PKColumn Id gives
            // FK_Order_CustomerId_Customer_Id. FKPK is not part of the name.
            this._name = string.Format(CultureInfo.InvariantCulture, "FK_{0}_{1}_{2}_{3}", this.FKTable, this.FKColumn, this.PKTable, this.PKColumn);
        }
    }
}

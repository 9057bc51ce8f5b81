namespace Rendazo.ApplicationModel.Update.Objects
{
    using System;
    using System.Linq;

    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;

    /// <summary>
    /// UpdateColumn is for generating update-scripts for the application database
    /// </summary>
    public class UpdateColumn
    {
        /// <summary>
        /// Gets or sets the name of the UpdateColumn
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this column is nullable
        /// </summary>
        public bool Nullable { get; set; }

        /// <summary>
        /// Gets or sets the data type of this UpdateColumn. These are the "normal" types (eg. nvarchar,int,datetime)
        /// </summary>        
        public string DataType { get; set; }
        
        /// <summary>
        /// Gets or sets the maximum length of the column
        /// </summary>
        public int? CharLength { get; set; }

        /// <summary>
        /// Gets or sets the precision of a number fields.
        /// eg. field precision "numeric(3,4)" would equate to a precision == 3
        /// </summary>
        public int? Precision { get; set; }
        
        /// <summary>
        /// Gets or sets the scale of a number fields
        /// eg. field precision "numeric(3,4)" would equate to a scale == 4
        /// </summary>
        public int? Scale { get; set; }

        /// <summary>
        /// Gets or sets the position of this column in the table. This is used when "RenameColumn" is called
        /// to get back the columns old position
        /// </summary>
        public int? Position { get; set; }

        /// <summary>
        /// Gets or sets the table that this column belongs to
        /// </summary>
        public UpdateTable Parent { get; set; }

        /// <summary>
        /// Gets or sets if this column is a IDENTITY(Seed,Increment)
        /// </summary>
        public bool Identity { get; set; }

        /// <summary>
        /// Gets or sets the Identity column Seed
        /// </summary>
        public int? IdentityStart { get; set; }

        /// <summary>
        /// Gets or sets the Identity column Increment
        /// </summary>
        public int? IdentityStep { get; set; }
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with default values
        /// </summary>
        public UpdateColumn()
        {
            // These defaults apply to every constructor that chains to this one, so a column built
            // with only a name and data type still renders as nvarchar(50) or numeric(38,2) and
            // allows NULL.
            this.CharLength = 50;
            this.Precision = 38;
            this.Scale = 2;
            this.Nullable = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateColumn"/> class. 
        /// </summary>
        /// <param name="updateColumn">
        /// <see cref="UpdateColumn"/> to copy.
        /// </param>
        public UpdateColumn(UpdateColumn updateColumn)
        {
            // Copies every field, including Parent, so the copy issues its scripts through the
            // same table and command; RenameColumn and RemoveIdentity rely on this to keep the
            // pre-change definition after this instance is edited.
            this.Name = updateColumn.Name;
            this.Nullable = updateColumn.Nullable;
            this.DataType = updateColumn.DataType;
            this.CharLength = updateColumn.CharLength;
            this.Precision = updateColumn.Precision;
            this.Scale = updateColumn.Scale;
            this.Position = updateColumn.Position;
            this.Parent = updateColumn.Parent;
            this.Identity = updateColumn.Identity;
            this.IdentityStart = updateColumn.IdentityStart;
            this.IdentityStep = updateColumn.IdentityStep;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with parent defined
        /// </summary>
        /// <param name="parent">The parent UpdateTable</param>
        public UpdateColumn(UpdateTable parent)
            : this()
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with name defined
        /// </summary>
        /// <param name="name">The name of the UpdateColumn</param>
        public UpdateColumn(string name)
            : this()
        {
            this.Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with name & parent defined
        /// </summary>
        /// <param name="name">The name of the UpdateColumn</param>
        /// <param name="parent">The parent UpdateTable</param>
        public UpdateColumn(string name, UpdateTable parent)
            : this()
        {
            this.Name = name;
            this.Parent = parent;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with name & datatype defined
        /// </summary>
        /// <param name="name">The UpdateColumn name</param>
        /// <param name="dataType">The UpdateColumn data type</param>
        public UpdateColumn(string name, string dataType)
            : this()
        {
            this.Name = name;
            this.DataType = dataType;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with name, datatype & parent defined
        /// </summary>
        /// <param name="name">The UpdateColumn name</param>
        /// <param name="parent">The parent UpdateTable</param>
        /// <param name="dataType">The UpdateColumn data type</param>
        public UpdateColumn(string name, UpdateTable parent, string dataType)
            : this()
        {
            this.Name = name;
            this.DataType = dataType;
            this.Parent = parent;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with name, datatype & CharLength defined
        /// </summary>
        /// <param name="name">The UpdateColumn name</param>
        /// <param name="dataType">The UpdateColumn data type</param>
        /// <param name="charLength">The UpdateColumn lenght of char (Only supported by char columns)</param>        
        public UpdateColumn(string name, string dataType, int charLength)
            : this()
        {
            this.Name = name;
            this.DataType = dataType;
            this.CharLength = charLength;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with name, datatype & CharLength defined
        /// </summary>
        /// <param name="name">The UpdateColumn name</param>
        /// <param name="parent">The parent UpdateTable</param>
        /// <param name="dataType">The UpdateColumn data type</param>
        /// <param name="charLength">The UpdateColumn lenght of char (Only supported by char columns)</param>        
        public UpdateColumn(string name, UpdateTable parent, string dataType, int charLength)
            : this()
        {
            this.Name = name;
            this.DataType = dataType;
            this.CharLength = charLength;
            this.Parent = parent;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with name, datatype, precision & scale defined
        /// </summary>
        /// <param name="name">The UpdateColumn name</param>
        /// <param name="dataType">The UpdateColumn data type</param>
        /// <param name="precision">The UpdateColumns precision (length of before the decimal point or comma)</param>
        /// <param name="scale">The UpdateColumns precision (length of after the decimal point or comma)</param>
        public UpdateColumn(string name, string dataType, int precision, int scale)
            : this()
        {
            this.Name = name;
            this.DataType = dataType;
            this.Precision = precision;
            this.Scale = scale;
        }

        /// <summary>
        /// Initializes a new instance of the UpdateColumn class with name, datatype, precision & scale defined
        /// </summary>
        /// <param name="name">The UpdateColumn name</param>
        /// <param name="parent">The parent UpdateTable</param>
        /// <param name="dataType">The UpdateColumn data type</param>
        /// <param name="precision">The UpdateColumns precision (length of before the decimal point or comma)</param>
        /// <param name="scale">The UpdateColumns precision (length of after the decimal point or comma)</param>
        public UpdateColumn(string name, UpdateTable parent, string dataType, int precision, int scale)
            : this()
        {
            this.Name = name;
            this.DataType = dataType;
            this.Precision = precision;
            this.Scale = scale;
            this.Parent = parent;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a the construct of the constructor of the column (eg. [Name] nvarchar(50) NOT NULL)
        /// </summary>
        /// <returns>A string with the constructor part of standard sql "create table" & "alter table" scripts</returns>
        public string GetColumConstructor()
        {
            // Numeric types get precision and scale, character and binary types their length (a
            // length of -1, as the database reports for max, is written as max); every other type
            // is written bare.
            string datetype = string.Empty;

            if (this.DataType == "numeric" || this.DataType == "decimal")
            {
                datetype = string.Format(CultureInfo.InvariantCulture, "({0},{1})", this.Precision, this.Scale);
            }

            if (new[] { "nvarchar", "varchar", "nchar", "char", "varbinary", "binary" }.Contains(this.DataType))
            {
                datetype = string.Format(CultureInfo.InvariantCulture, "({0})", this.CharLength == -1 ? (object)"max" : this.CharLength);
            }            

            // Placeholders are used out of order: the identity clause {4} comes before the
            // nullability {3}, giving e.g. "[Id] int IDENTITY(1,1) NOT NULL", or "[Name]
            // nvarchar(50)  NULL" with a double space when there is no identity.
            return string.Format(
                CultureInfo.InvariantCulture, 
                "[{0}] {1}{2} {4} {3}",
                this.Name,
                this.DataType,
                datetype,
                this.Nullable ? "NULL" : "NOT NULL",
                this.Identity ? "IDENTITY(" + (this.IdentityStart ?? 1).ToString(CultureInfo.InvariantCulture) + "," + (this.IdentityStep ?? 1).ToString(CultureInfo.InvariantCulture) + ")" : string.Empty);
        }
        
        /// <summary>
        /// Returns the a string with the standard sql script of an "add column" query
        /// </summary>
        /// <returns>A string with the constructed "add column" script in standard sql</returns>
        public string AddColumnString()
        {
            string result;

            // Provider strings must match exactly; any other value, including a null
            // Parent.Provider, reaches the default branch and throws.
            switch (this.Parent.Provider)
            {
                case "System.Data.SqlServerCe.3.5":                    
                case "System.Data.SqlServerCe.4.0":
                    result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ADD {1};", this.Parent.Name, this.GetColumConstructor());                    
                    break;
                case "System.Data.SqlClient":
                    // A null or empty DBSchema leaves the table name unqualified, so SQL Server
                    // resolves it against the connection's default schema.
                    if (!string.IsNullOrEmpty(this.Parent.DBSchema))
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{2}].[{0}] ADD {1};", this.Parent.Name, this.GetColumConstructor(), this.Parent.DBSchema);
                    }
                    else
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ADD {1};", this.Parent.Name, this.GetColumConstructor());
                    }
                    
                    break;
                default:
                    throw new Exception("AddColumnString is not implemented for this provider: " + this.Parent.Provider);
            }

            return result;
        }
        
        /// <summary>
        /// Adds the column to the table
        /// </summary>
        public void AddColumn()
        {
            // The shared command on Parent is reused for every statement; its CommandText is
            // overwritten each time, so callers must not rely on a previous text.
            this.Parent.DbCommand.CommandText = this.AddColumnString();
            this.Parent.DbCommand.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Returns the a string with the standard sql script of an "alter column" query
        /// </summary>
        /// <returns>A string with the constructed "alter column" script in standard sql</returns>
        public string AlterColumnString()
        {
            string result;

            switch (this.Parent.Provider)
            {
                case "System.Data.SqlServerCe.3.5":                    
                case "System.Data.SqlServerCe.4.0":
                    result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ALTER COLUMN {1};", this.Parent.Name, this.GetColumConstructor());
                    break;
                case "System.Data.SqlClient":
                    if (!string.IsNullOrEmpty(this.Parent.DBSchema))
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{2}].[{0}] ALTER COLUMN {1};", this.Parent.Name, this.GetColumConstructor(), this.Parent.DBSchema);
                    }
                    else
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] ALTER COLUMN {1};", this.Parent.Name, this.GetColumConstructor());
                    }
                    
                    break;
                default:
                    throw new Exception("AlterColumnString is not implemented for this provider: " + this.Parent.Provider);
            }

            return result; 
        }

        /// <summary>
        /// Alters the column
        /// </summary>
        public void AlterColumn()
        {
            this.Parent.DbCommand.CommandText = this.AlterColumnString();
            this.Parent.DbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Drops the column
        /// </summary>
        /// <returns>A string with the constructed "drop column" script in standard sql</returns>
        public string DropColumnString()
        {
            string result;

            // Unlike GetColumConstructor, the drop script needs only the column name, so type and
            // nullability are ignored here.
            switch (this.Parent.Provider)
            {
                case "System.Data.SqlServerCe.3.5":                    
                case "System.Data.SqlServerCe.4.0":
                    result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] DROP COLUMN [{1}];", this.Parent.Name, this.Name);
                    break;
                case "System.Data.SqlClient":
                    if (!string.IsNullOrEmpty(this.Parent.DBSchema))
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{2}].[{0}] DROP COLUMN [{1}];", this.Parent.Name, this.Name, this.Parent.DBSchema);
                    }
                    else
                    {
                        result = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE [{0}] DROP COLUMN [{1}];", this.Parent.Name, this.Name);
                    }
                    
                    break;
                default:
                    throw new Exception("DropColumnString is not implemented for this provider: " + this.Parent.Provider);
            }

            return result; 
        }

        /// <summary>
        /// Drops the column
        /// </summary>
        public void DropColumn()
        {
            this.Parent.DbCommand.CommandText = this.DropColumnString();
            this.Parent.DbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Renames the column in the table
        /// </summary>
        /// <param name="newName">The new name of the column</param>
        public void RenameColumn(string newName)
        {            
            // Get a new updatecolumn to work with
            UpdateColumn temp = new UpdateColumn(this);

            // Now add a new column with the newname
            this.Name = newName;
            // The new column is first added as nullable because existing rows have no value for it
            // until the UPDATE below copies the data across. It is added without identity, as in
            // RemoveIdentity: a table holds one identity column only, and its values can't be set.
            this.Nullable = true;
            this.Identity = false;
            this.AddColumn();

            // Remember this may not work with all tables. For instance the schema af tables may
            // differ between BOS and SCORE
            if (!string.IsNullOrEmpty(this.Parent.DBSchema))
            {
                // Copies every row's value from the old column into the new one; this must run
                // before the old column is dropped or the data is lost.
                this.Parent.DbCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "UPDATE [{3}].[{0}] SET [{1}] =[{2}];", this.Parent.Name, this.Name, temp.Name, this.Parent.DBSchema);
            }
            else
            {
                this.Parent.DbCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "UPDATE [{0}] SET [{1}] =[{2}];", this.Parent.Name, this.Name, temp.Name);
            }

            this.Parent.DbCommand.ExecuteNonQuery();

            // Now make sure that all depending fk's are dropped
            foreach (UpdateForeignKey fk in this.Parent.IncommingForeignKeys)
            {
                fk.DropFK();
            }

            foreach (UpdateForeignKey fk in this.Parent.OutgoingForeignKeys)
            {
                fk.DropFK();
            }

            // Now make sure that all depending pk's are dropped
            foreach (UpdatePrimaryKey pk in this.Parent.PrimaryKeys)
            {
                pk.DropPK();
            }

            // Drop the old column
            temp.DropColumn();
            // NOT NULL is restored only after the constraints are dropped and the copy is done;
            // the original definition held in temp decides this.
            if (!temp.Nullable)
            {
                // Do this again, because it is possible that FK's contain null references as well hence
                // we are not allowed to alter the column before all FK's are dropped
                this.Nullable = false;
                this.AlterColumn();
            }

            // Recreate the pk's
            foreach (UpdatePrimaryKey pk in this.Parent.PrimaryKeys)
            {
                // Constraint objects are updated in place so they point at the new column name
                // before being recreated; their generated names change accordingly, e.g.
                // PK_Orders_OldId becomes PK_Orders_NewId.
                if (pk.PKColumn == temp.Name)
                {
                    pk.PKColumn = this.Name;
                }

                // The new column takes the last ordinal position in the table; Position is not
                // used to restore the old order here.
                pk.CreatePK();
            }

            // Recreate the fk's
            foreach (UpdateForeignKey fk in this.Parent.IncommingForeignKeys)
            {
                // A key may name the column in more than one role, so each of PKColumn, FKColumn
                // and FKPK is checked separately.
                if (fk.PKColumn == temp.Name)
                {
                    fk.PKColumn = this.Name;
                }

                if (fk.FKColumn == temp.Name)
                {
                    fk.FKColumn = this.Name;
                }

                if (fk.FKPK == temp.Name)
                {
                    fk.FKPK = this.Name;
                }

                fk.CreateFK();
            }

            foreach (UpdateForeignKey fk in this.Parent.OutgoingForeignKeys)
            {
                if (fk.PKColumn == temp.Name)
                {
                    fk.PKColumn = this.Name;
                }

                if (fk.FKColumn == temp.Name)
                {
                    fk.FKColumn = this.Name;
                }

                if (fk.FKPK == temp.Name)
                {
                    fk.FKPK = this.Name;
                }

                fk.CreateFK();
            }

            return;         
        }

        /// <summary>
        /// Gets the column from the table in the database
        /// </summary>
        public void GetColumnFromDB()
        {
            string sql;
            // Table, column and schema names are written into string literals, so each is passed
            // through EscapeLiteral; bracketed identifiers elsewhere are not escaped.
            switch (this.Parent.Provider)
            {
                case "System.Data.SqlClient":
                    if (!string.IsNullOrEmpty(this.Parent.DBSchema))
                    {
                        // Get column; the table is named with its schema, which need not be the
                        // connection's default.
                        sql = "SELECT [COLUMN_NAME], [ORDINAL_POSITION], [IS_NULLABLE], [DATA_TYPE], [CHARACTER_MAXIMUM_LENGTH], [NUMERIC_PRECISION], [NUMERIC_SCALE], "
                            + "COLUMNPROPERTY(object_id('[{2}].[{0}]'), COLUMN_NAME, 'IsIdentity') AS IS_IDENTITY, "
                            + "CASE COLUMNPROPERTY(object_id('[{2}].[{0}]'), COLUMN_NAME, 'IsIdentity') WHEN 1 THEN IDENT_SEED('[{2}].[{0}]') ELSE NULL END AS IDENTITY_SEED, "
                            + "CASE COLUMNPROPERTY(object_id('[{2}].[{0}]'), COLUMN_NAME, 'IsIdentity') WHEN 1 THEN IDENT_INCR('[{2}].[{0}]') ELSE NULL END AS IDENTITY_STEP "
                            + "FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_NAME] = '{0}' AND [COLUMN_NAME] = '{1}' AND [TABLE_SCHEMA] = '{2}';";
                    }
                    else
                    {
                        sql = "SELECT [COLUMN_NAME], [ORDINAL_POSITION], [IS_NULLABLE], [DATA_TYPE], [CHARACTER_MAXIMUM_LENGTH], [NUMERIC_PRECISION], [NUMERIC_SCALE], "
                            + "COLUMNPROPERTY(object_id(TABLE_NAME), COLUMN_NAME, 'IsIdentity') AS IS_IDENTITY, "
                            + "CASE COLUMNPROPERTY(object_id(TABLE_NAME), COLUMN_NAME, 'IsIdentity') WHEN 1 THEN IDENT_SEED('{0}') ELSE NULL END AS IDENTITY_SEED, "
                            + "CASE COLUMNPROPERTY(object_id(TABLE_NAME), COLUMN_NAME, 'IsIdentity') WHEN 1 THEN IDENT_INCR('{0}') ELSE NULL END AS IDENTITY_STEP "
                            + "FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_NAME] = '{0}' AND [COLUMN_NAME] = '{1}';";
                    }

                    break;
                case "System.Data.SqlServerCe.3.5":
                case "System.Data.SqlServerCe.4.0":
                    // SQL Server Compact has no COLUMNPROPERTY; an identity column is recognised
                    // by a non-null AUTOINC_SEED instead.
                    sql = "SELECT [COLUMN_NAME], [ORDINAL_POSITION], [IS_NULLABLE], [DATA_TYPE], [CHARACTER_MAXIMUM_LENGTH], [NUMERIC_PRECISION], [NUMERIC_SCALE],"
                        + "CASE WHEN AUTOINC_SEED IS NULL THEN 0 ELSE 1 END AS IS_IDENTITY, AUTOINC_SEED AS IDENTITY_SEED, AUTOINC_INCREMENT AS IDENTITY_STEP "
                        + " FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_NAME] = '{0}' AND [COLUMN_NAME] = '{1}';";
                    break;
                default:
                    throw new Exception("Get Columns is not implemented for this provider: " + this.Parent.Provider);
            }

            if (!string.IsNullOrEmpty(this.Parent.DBSchema))
            {
                this.Parent.DbCommand.CommandText = string.Format(CultureInfo.InvariantCulture, sql, EscapeLiteral(this.Parent.Name), EscapeLiteral(this.Name), EscapeLiteral(Parent.DBSchema));
            }
            else
            {
                this.Parent.DbCommand.CommandText = string.Format(CultureInfo.InvariantCulture, sql, EscapeLiteral(this.Parent.Name), EscapeLiteral(this.Name));
            }

            using (IDataReader dataReader = this.Parent.DbCommand.ExecuteReader())
            {
                // If no row matches, the instance keeps its current values, including the
                // constructor defaults, and no error is raised.
                while (dataReader.Read())
                {
                    this.Position = Convert.ToInt32(dataReader["ORDINAL_POSITION"].ToString(), CultureInfo.InvariantCulture);
                    this.Nullable = dataReader["IS_NULLABLE"].ToString() == "YES";
                    this.DataType = dataReader["DATA_TYPE"].ToString();

                    // Null database values become empty strings through ToString, so these checks
                    // leave the existing value in place for types without a length, precision or
                    // scale.
                    if (!string.IsNullOrEmpty(dataReader["CHARACTER_MAXIMUM_LENGTH"].ToString()))
                    {
                        this.CharLength = Convert.ToInt32(dataReader["CHARACTER_MAXIMUM_LENGTH"].ToString(), CultureInfo.InvariantCulture);
                    }

                    if (!string.IsNullOrEmpty(dataReader["NUMERIC_PRECISION"].ToString()))
                    {
                        this.Precision = Convert.ToInt32(dataReader["NUMERIC_PRECISION"].ToString(), CultureInfo.InvariantCulture);
                    }

                    if (!string.IsNullOrEmpty(dataReader["NUMERIC_SCALE"].ToString()))
                    {
                        this.Scale = Convert.ToInt32(dataReader["NUMERIC_SCALE"].ToString(), CultureInfo.InvariantCulture);
                    }

                    // Identity stuffs..
                    if (Convert.ToInt32(dataReader["IS_IDENTITY"].ToString(), CultureInfo.InvariantCulture) == 1)
                    {
                        this.Identity = true;
                        this.IdentityStart = Convert.ToInt32(dataReader["IDENTITY_SEED"].ToString(), CultureInfo.InvariantCulture);
                        this.IdentityStep = Convert.ToInt32(dataReader["IDENTITY_STEP"].ToString(), CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        this.Identity = false;
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Removes the identity on this column and sets the identity attributes to false
        /// </summary>
        public void RemoveIdentity()
        {
            // Does nothing unless Identity is already true, so call GetColumnFromDB first to load
            // the real state from the database.
            if (this.Identity)
            {
                //Keep a copy of the current Nullable value
                bool currentNullValue = this.Nullable;

                UpdateColumn temp = new UpdateColumn(this);
                // The temporary name is the column name with "temp" appended; a table that already
                // has such a column makes the ADD fail.
                temp.Name = this.Name + "temp";
                temp.Nullable = true;
                // The copy is made without identity so ordinary values can be written into it with
                // UPDATE.
                temp.Identity = false;

                // First create the temporary column
                temp.AddColumn();

                // Copy over the data
                if (!string.IsNullOrEmpty(this.Parent.DBSchema))
                {
                    this.Parent.DbCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "UPDATE [{3}].[{0}] SET [{1}] = [{2}];", this.Parent.Name, temp.Name, this.Name, Parent.DBSchema);
                }
                else
                {
                    this.Parent.DbCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "UPDATE [{0}] SET [{1}] = [{2}];", this.Parent.Name, temp.Name, this.Name);
                }

                this.Parent.DbCommand.ExecuteNonQuery();

                // Now make sure that all depending fk's are dropped
                foreach (UpdateForeignKey fk in this.Parent.IncommingForeignKeys)
                {
                    fk.DropFK();
                }

                foreach (UpdateForeignKey fk in this.Parent.OutgoingForeignKeys)
                {
                    fk.DropFK();
                }

                // Now make sure that all depending pk's are dropped
                foreach (UpdatePrimaryKey pk in this.Parent.PrimaryKeys)
                {
                    pk.DropPK();
                }

                // Now make drop the current column
                this.DropColumn();

                // Now make sure we create the new column with no identity
                this.Nullable = true;
                // Re-adding under the same name keeps references by name working, while the column
                // moves to the end of the table.
                this.Identity = false;
                this.AddColumn();

                // And copy the content back
                if (!string.IsNullOrEmpty(this.Parent.DBSchema))
                {
                    this.Parent.DbCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "UPDATE [{3}].[{0}] SET [{1}] = [{2}];", this.Parent.Name, this.Name, temp.Name, Parent.DBSchema);
                }
                else
                {
                    this.Parent.DbCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "UPDATE [{0}] SET [{1}] = [{2}];", this.Parent.Name, this.Name, temp.Name);
                }

                this.Parent.DbCommand.ExecuteNonQuery();

                // Restore the nullable value
                if (!currentNullValue)
                {
                    // NOT NULL is restored before the keys are recreated, because a primary key
                    // needs a non-nullable column.
                    this.Nullable = false;
                    this.AlterColumn();
                }

                // Recreate the pk's
                foreach (UpdatePrimaryKey pk in this.Parent.PrimaryKeys)
                {
                    pk.CreatePK();
                }

                // Recreate the fk's
                foreach (UpdateForeignKey fk in this.Parent.IncommingForeignKeys)
                {
                    fk.CreateFK();
                }

                foreach (UpdateForeignKey fk in this.Parent.OutgoingForeignKeys)
                {
                    fk.CreateFK();
                }

                // Now drop the temporary column again
                temp.DropColumn();
            }

            return;
        }

        /// <summary>
        /// Escapes a value for use inside a sql string literal
        /// </summary>
        /// <param name="value">The value to escape</param>
        /// <returns>The value with single quotes doubled</returns>
        private static string EscapeLiteral(string value)
        {
            // Doubling single quotes keeps a name such as O'Brien inside the literal, as
            // 'O''Brien'; null is passed through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}

namespace Fensanix.Foundation.Sbo.AddOnLoader.DataObjects
{
    using System;
    using System.Globalization;
    
    /// <summary>
    /// Informs about the structure of an add-on table
    /// </summary>
    public class TableColumnInfo
    {
        /// <summary>
        /// name of the table
        /// </summary>
        public string TableName;

        /// <summary>
        /// name of the column
        /// </summary>
        public string ColumnName;

        /// <summary>
        /// data type of the column
        /// </summary>
        public string DataType;

        /// <summary>
        /// maximum number of chars in the column
        /// </summary>
        public int MaxCharLength;

        /// <summary>
        /// initializing constructor
        /// </summary>
        /// <param name="tableName">name of the table</param>
        /// <param name="columnName">name of the column</param>
        /// <param name="dataType">data type of the column</param>
        /// <param name="maxCharLength">maximum number of chars in the column</param>
        public TableColumnInfo(string tableName, string columnName, string dataType, int maxCharLength)
        {
            this.TableName = tableName;
            this.ColumnName = columnName;
            this.DataType = dataType;
            this.MaxCharLength = maxCharLength;
        }

        /// <summary>
        /// compares for table and name of the column. ignores case sensitivity. using ordinal comparison
        /// </summary>
        /// <param name="other">second info to compare with</param>
        /// <returns>true if equal</returns>
        public bool IsSameColumn(TableColumnInfo other)
        {
            // Only table and column names are compared; type and length are ignored. A null other
            // throws.
            if (string.Compare(this.TableName, other.TableName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            return (string.Compare(this.ColumnName, other.ColumnName, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Can the column described by this object be used in the database instead of the column described by the other one?
        /// </summary>
        /// <param name="other">the other one</param>
        /// <returns>true if this column can be used instead of the other one</returns>
        public bool CanBeUsedFor(TableColumnInfo other)
        {
            // Check the easy part (ignores case sensitivity. using invariant culture)
            if (string.Compare(this.TableName, other.TableName, true, CultureInfo.InvariantCulture) != 0)
            {
                return false;
            }

            // Names are compared without regard to case under the invariant culture, so TORDENIA_FILES
            // matches tordenia_files.
            if (string.Compare(this.ColumnName, other.ColumnName, true, CultureInfo.InvariantCulture) != 0)
            {
                return false;
            }

            // identical types (ignore synonims blob == varbinary, int == integer)
            string myType = this.DataType.ToUpper(CultureInfo.InvariantCulture);
            // The synonyms are mapped on both sides, so BLOB matches varbinary and INT matches
            // integer, whichever side uses which spelling.
            switch (myType)
            {
                case "BLOB":
                    myType = "VARBINARY";
                    break;
                case "INT":
                    myType = "INTEGER";
                    break;
                default:
                    break;
            }

            string otherType = other.DataType.ToUpper(CultureInfo.InvariantCulture);
            switch (otherType)
            {
                case "BLOB":
                    otherType = "VARBINARY";
                    break;
                case "INT":
                    otherType = "INTEGER";
                    break;
                default:
                    break;
            }

            if (string.Compare(myType, otherType, true, CultureInfo.InvariantCulture) != 0)
            {
                return false;
            }

            // this one is wider or equal
            return this.MaxCharLength >= other.MaxCharLength;
        }
    }
}

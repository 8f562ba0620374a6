/*
 * Describes a database column type as a DbType together with a length, precision and scale, held
 * in public mutable fields. One constructor maps a ColumnDefXml type name such as "NVARCHAR" or
 * "NUMERIC" to a DbType and copies only the size values that type uses. The other takes a DbType
 * and length directly and accepts a nonzero length only for string and binary types. Fields a type
 * does not use stay 0.
 */
using System.Data;

using Fensanix.Foundation.Data.DatabaseModeling;

namespace Fensanix.Foundation.Data.DbClient
{
    public struct DbTypeDef
    {
        /// <summary>
        /// Fallback precision and scale that NUMERIC uses when the column definition gives 0.
        /// </summary>
        private const int defSAPB1Precision = 19;
        private const int defSAPB1Scale = 6;

        /// <summary>
        /// ": this()" zeroes every field first, so Length, Precision and Scale are 0 unless a case
        /// sets them. The type name is upper-cased, so "varchar" and "VARCHAR" map alike.
        /// </summary>
        public DbTypeDef(ColumnDefXml colDef)
            : this()
        {
            switch (colDef.Type.ToUpper())
            {
                case "TINYINT":
                    this.Type = DbType.Byte;
                    break;
                case "SMALLINT":
                    this.Type = DbType.Int16;
                    break;
                case "INTEGER":
                    this.Type = DbType.Int32;
                    break;
                case "BIGINT":
                    this.Type = DbType.Int64;
                    break;
                case "DECIMAL":
                    // DECIMAL copies precision and scale unchanged, even when they are 0.
                    this.Type = DbType.Decimal;
                    this.Precision = colDef.Precision;
                    this.Scale = colDef.Scale;
                    break;
                // TIMESTAMP is mapped to a date/time type here, the same as DATETIME.
                case "TIMESTAMP":
                    this.Type = DbType.DateTime;
                    break;
                case "CHAR":
                    this.Type = DbType.AnsiStringFixedLength;
                    this.Length = colDef.Length;
                    break;
                case "VARCHAR":
                    this.Type = DbType.AnsiString;
                    this.Length = colDef.Length;
                    break;
                case "NCHAR":
                    this.Type = DbType.StringFixedLength;
                    this.Length = colDef.Length;
                    break;
                case "NVARCHAR":
                    this.Type = DbType.String;
                    this.Length = colDef.Length;
                    break;
                case "BLOB":
                    this.Type = DbType.Binary;
                    this.Length = colDef.Length;
                    break;
                case "INT":
                    this.Type = DbType.Int32;
                    break;
                case "NUMERIC":
                    this.Type = DbType.Decimal;
                    // For NUMERIC, a 0 is replaced: Precision 0 and Scale 2 become 19 and 2, and
                    // an explicit Scale 0 also becomes 6.
                    this.Precision = colDef.Precision == 0 ? defSAPB1Precision : colDef.Precision;
                    this.Scale = colDef.Scale == 0 ? defSAPB1Scale : colDef.Scale;
                    break;
                case "DATETIME":
                    this.Type = DbType.DateTime;
                    break;
                case "NTEXT":
                    this.Type = DbType.String;
                    // NTEXT and NCLOB have no declared length and get -1 instead.
                    this.Length = -1;
                    break;
                case "NCLOB":
                    this.Type = DbType.String;
                    this.Length = -1;
                    break;
                default:
                    // Unknown type names throw with the text as given, before upper-casing.
                    throw new FensanixException("ColumnDef '" + colDef.Type + "' not implemented");
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public DbTypeDef(DbType type, int length)
            : this()
        {
            // A nonzero length is allowed only for the five string and binary types. For example,
            // (Int32, 4) throws ArgumentException while (Int32, 0) is accepted; Precision and
            // Scale stay 0.
            if ((type != DbType.String
                    && type != DbType.StringFixedLength
                    && type != DbType.AnsiString
                    && type != DbType.AnsiStringFixedLength
                    && type != DbType.Binary)
                && length != 0)
            {
                throw new System.ArgumentException("Type '" + type.ToString() + "' not supported with length argument", "length");
            }
            this.Type = type;
            this.Length = length;
        }

        /// <summary>
        /// Character or byte count; 0 means unset and -1 marks NTEXT or NCLOB.
        /// </summary>
        public int Length;
        public int Precision;
        public int Scale;
        public DbType Type;
    }
}

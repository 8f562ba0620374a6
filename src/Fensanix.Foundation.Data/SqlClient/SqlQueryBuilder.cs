/*
 * Supplies the SQL Server dialect for DbQueryBuilder. The overridden properties return ISNULL,
 * LEN, + for concatenation, and the NOLOCK and UPDLOCK table hints. The overridden methods render
 * type definitions, day offsets from a date, OFFSET/FETCH paging, MD5 hashes, DISTINCT TOP and @P
 * parameter placeholders. Translate rewrites a few portable spellings into their T-SQL forms.
 */
using System;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using System.Data;
using System.Transactions;
using System.Security.Cryptography;

namespace Fensanix.Foundation.Data.SqlClient
{
    public class SqlQueryBuilder : DbQueryBuilder
    {

        public SqlQueryBuilder(DbTool tool, bool useDateTimeMilliSec = false)
            : base(tool)
        {
            m_useDateTimeMilliSec = useDateTimeMilliSec;
        }

        public override string IFNULL { get { return "ISNULL"; } }

        public override string WITH_NOLOCK { get { return " WITH (NOLOCK) "; } }

        public override string LEN { get { return "LEN"; } }

        public override string CONCAT_OPERATOR { get { return " + "; } }

        public override int Length
        {
            get { return Query.Length; }
        }

        public override string TableUpdateLock
        {
            get { return " WITH ( UPDLOCK )"; }
        }

        public override string AsTypeDef(DbTypeDef typeDef)
        {
            string strLength;
            // Length -1 means (MAX), 0 means no length, and any other value is written in
            // parentheses. Only the character and binary types use this suffix, so String with
            // length 50 gives nvarchar(50).
            switch (typeDef.Length)
            {
                case -1:
                    strLength = "(MAX)";
                    break;
                case 0:
                    strLength = "";
                    break;
                default:
                    strLength = "(" + typeDef.Length.ToString() + ")";
                    break;
            }

            switch (typeDef.Type)
            {
                case DbType.Byte:
                    return "tinyint";
                case DbType.Int16:
                    return "smallint";
                case DbType.Int32:
                    return "int";
                case DbType.Int64:
                    return "bigint";
                case DbType.Decimal:
                    // Decimal ignores Length and uses Precision and Scale instead, so 19 and 6
                    // give numeric(19,6).
                    return "numeric(" + typeDef.Precision.ToString() + "," + typeDef.Scale.ToString() + ")";
                case DbType.DateTime:
                    return "datetime";
                case DbType.AnsiStringFixedLength:
                    return "char" + strLength;
                case DbType.AnsiString:
                    return "varchar" + strLength;
                case DbType.StringFixedLength:
                    return "nchar" + strLength;
                case DbType.String:
                    return "nvarchar" + strLength;
                case DbType.Binary:
                    return "varbinary" + strLength;
                default:
                    // Any DbType without a case, such as Boolean or Guid, throws
                    // ArgumentException.
                    throw new ArgumentException("Cannot provide TypeDef for " + typeDef.ToString(), "typeDef");
            }
        }

        public override string DateTimeAtOffset(double offsetInDays, params object[] expr)
        {
            // DATEADD truncates a fractional number, so the fraction of a day is added in milliseconds.
            double wholeDays = Math.Truncate(offsetInDays);
            // For 1.5 days, the whole part 1 goes to an inner DATEADD by day and the fraction 0.5
            // becomes 43200000 milliseconds in an outer DATEADD. For -1.25 days this gives -1 day
            // and -21600000 milliseconds.
            if (offsetInDays != wholeDays)
                return "DATEADD( millisecond, " + AsType((int)Math.Round((offsetInDays - wholeDays) * 86400000.0), DbType.Int32) + ", " + DateTimeAtOffset(wholeDays, expr) + " )";

            // With no expression, the offset is applied to GETDATE().
            if (expr == null || expr.Length < 1)
            {
                // Do not provide an expression - just use GetDate()
                return "DATEADD( day, " + AsType(offsetInDays, DbType.Double) + ", GETDATE() )";
            }

            StringBuilder buf = new StringBuilder();

            Append(buf,
                "DATEADD( day, ",
                AsType(offsetInDays, DbType.Double), ", ",
                expr,
                " )"
                );

            return buf.ToString();
        }

        public override DbQueryBuilder Paging(int offset, int limit)
        {
            // If both values are zero or negative, the query is left untouched. Otherwise a
            // negative offset is clamped to 0, a non-positive limit emits OFFSET only, and (20,
            // 10) appends OFFSET 20 ROWS FETCH NEXT 10 ROWS ONLY. SQL Server accepts these clauses
            // only after an ORDER BY, which the caller must already have appended.
            if (offset > 0 || limit > 0)
            {
                if (offset < 0)
                {
                    offset = 0;
                }

                if (limit <= 0)
                {
                    return Append(String.Format(" OFFSET {0} ROWS ", offset));
                }

                return Append(String.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offset, limit));
            }
            else
            {
                return this;
            }
        }

        protected override DbQueryBuilder MD5_hash(string fieldname)
        {
            // fieldname is inserted as raw SQL. Style 2 of CONVERT writes the hash bytes as 32 hex
            // characters with no 0x prefix.
            return Append(" CONVERT( VARCHAR(32), HASHBYTES( 'MD5', CAST(" + fieldname + " AS VARCHAR)), 2) ");
        }

        public override string GlobalUpdateLock(params string[] columns)
        {
            return null;
        }

        public override string ParamToken(string paramName)
        {
            return paramName;
        }

        protected override string ParameterPlaceholderCurrent
        {
            // The name comes from the current count of ParameterValues, so with two values stored
            // the placeholder is @P2.
            get { return "@P" + ParameterValues.Count; }
        }

        protected override string Translate(string sqlCode)
        {
            // non-portable to portable SQL code
            return sqlCode.
                    Replace("||", "+").
                    Replace("IFNULL", "ISNULL").
                    Replace("CURRENT_TIMESTAMP", "GETDATE()").
                    Replace("current_timestamp", "GETDATE()");
        }

        public override DbQueryBuilder SelectDistinctTop(int topValue)
        {
            return Append(String.Format(" SELECT DISTINCT TOP {0} ", topValue));
        }
    }
}

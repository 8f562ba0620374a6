/*
 * Checks the text that DbQueryBuilder produces for SQL Server (SqlTool) and HANA (HanaTool):
 * chained keywords, paging, value literals, translation flags, conditional blocks, type
 * definitions, date offsets, prepared parameters and null-check columns. Each tool is built with a
 * null first argument and a culture, and each assertion compares the builder's string conversion
 * with exact text, including the spaces that keywords emit around themselves. The two factory
 * helpers are internal static so that QueryFactoryTests can reuse them.
 */
using System;
using System.Data;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Xunit;

namespace Fensanix.Tests.Data
{
    public class QueryBuilderTests
    {
        /// <summary>
        /// The default empty culture name gives the invariant culture; passing "de-DE" lets a test
        /// show that number literals do not follow the culture.
        /// </summary>
        internal static DbTool SqlTool(string culture = "") => new SqlTool(null, CultureInfo.GetCultureInfo(culture));
        internal static DbTool HanaTool() => new HanaTool(null, CultureInfo.InvariantCulture);

        /// <summary>
        /// With EnumType(char) the member renders as its character, so Add becomes N'A', whereas
        /// Plain renders as its number 3.
        /// </summary>
        [DbQueryBuilder.EnumType(typeof(char))]
        enum Action { Add = 'A' }

        enum Plain { Three = 3 }

        [Fact]
        public void BuildsASelectInBothFlavours()
        {
            // The same chain gives identical text in both dialects: names are double-quoted, and
            // the string gets an N prefix with its quote doubled.
            foreach (var tool in new[] { SqlTool(), HanaTool() })
            {
                var qb = tool.GetQueryBuilder();
                qb.Select.EscColumnName("A").From.EscTableName("T").Where.EscColumnName("B").Eq.AppendFormatted("{0}", "O'Neil");
                Assert.Equal(" SELECT \"A\" FROM \"T\" WHERE \"B\" = N'O''Neil'", (string)qb);
            }
            // The dialects put DISTINCT and TOP in opposite order.
            Assert.Equal(" SELECT DISTINCT TOP 5 ", (string)SqlTool().GetQueryBuilder().SelectDistinctTop(5));
            Assert.Equal(" SELECT TOP 5 DISTINCT ", (string)HanaTool().GetQueryBuilder().SelectDistinctTop(5));
            // The NOLOCK table hint exists only for SQL Server; HANA emits nothing.
            Assert.Equal(" WITH (NOLOCK) ", (string)SqlTool().GetQueryBuilder().WithNoLock);
            Assert.Equal("", (string)HanaTool().GetQueryBuilder().WithNoLock);
        }

        [Fact]
        public void PagingFollowsEachDialectsRules()
        {
            // Paging(offset, count): SQL Server writes OFFSET and then FETCH, and a count of 0
            // drops FETCH; HANA writes LIMIT count OFFSET offset, and a count of -1 becomes
            // int.MaxValue (2147483647). An offset of 0 with a count of 0, or an offset of -1,
            // produces no text.
            Assert.Equal(" OFFSET 10 ROWS FETCH NEXT 5 ROWS ONLY ", (string)SqlTool().GetQueryBuilder().Paging(10, 5));
            Assert.Equal(" OFFSET 20 ROWS ", (string)SqlTool().GetQueryBuilder().Paging(20, 0));
            Assert.Equal(" LIMIT 5 OFFSET 10 ", (string)HanaTool().GetQueryBuilder().Paging(10, 5));
            Assert.Equal(" LIMIT 2147483647 OFFSET 20 ", (string)HanaTool().GetQueryBuilder().Paging(20, -1));
            Assert.Equal("", (string)SqlTool().GetQueryBuilder().Paging(0, 0));
            Assert.Equal("", (string)HanaTool().GetQueryBuilder().Paging(-1, 0));
        }

        [Fact]
        public void AsOwnTypeRendersEachKindOfValue()
        {
            var qb = SqlTool().GetQueryBuilder();
            // Both null and DBNull.Value render as NULL.
            Assert.Equal("NULL", qb.AsOwnType(null));
            Assert.Equal("NULL", qb.AsOwnType(DBNull.Value));
            Assert.Equal("'Y'", qb.AsOwnType("Y"));
            // A bool renders as a quoted 'Y' or 'N' flag, not as a number.
            Assert.Equal("'N'", qb.AsOwnType(false));
            Assert.Equal("N'A'", qb.AsOwnType(Action.Add));
            Assert.Equal("3", qb.AsOwnType(Plain.Three));
            // Each array element is rendered on its own and the results are joined with ", ".
            Assert.Equal("1, N'a'", qb.AsOwnType(new object[] { 1, "a" }));
            // An Identifier is double-quoted, with its inner quote doubled.
            Assert.Equal("\"a\"\"b\"", qb.AsOwnType(new Identifier("a\"b")));
            // A SqlCodeString is inserted as raw SQL.
            Assert.Equal("GETDATE()", qb.AsOwnType(new SqlCodeString("GETDATE()")));
            // On SQL Server a DateTime becomes an ISO string without its 678 milliseconds, while
            // the HANA builder obtained with true keeps them through TO_TIMESTAMP.
            Assert.Equal("'2020-01-02T03:04:05'", qb.AsOwnType(new DateTime(2020, 1, 2, 3, 4, 5, 678)));
            Assert.Equal("TO_TIMESTAMP('2020-01-02 03:04:05.678','YYYY-MM-DD HH24:MI:SS.FF3')",
                HanaTool().GetQueryBuilder(true).AsOwnType(new DateTime(2020, 1, 2, 3, 4, 5, 678)));
            Assert.Equal("1.5", qb.AsOwnType(1.5));
            // A German culture would write 1,5, so doubles are formatted invariantly.
            Assert.Equal("1.5", SqlTool("de-DE").GetQueryBuilder().AsOwnType(1.5));
            // A Guid value has no literal form and is rejected.
            Assert.Throws<ArgumentException>(() => qb.AsOwnType(Guid.Empty));
            // AsType renders by the target DbType, so the string "12" as Int32 comes out as the
            // unquoted number 12.
            Assert.Equal("12", qb.AsType("12", DbType.Int32));
            Assert.Throws<ArgumentException>(() => qb.AsType(1, DbType.Guid));
        }

        [Fact]
        public void TranslationFlagsArePushedPoppedAndOnlySqlServerTranslates()
        {
            var sql = SqlTool().GetQueryBuilder();
            var hana = HanaTool().GetQueryBuilder();
            foreach (var qb in new[] { sql, hana })
            {
                // With Translate on, SQL Server rewrites IFNULL to ISNULL, || to + and
                // CURRENT_TIMESTAMP to GETDATE(); the expected HANA text is unchanged.
                qb.Flags(QBF.Translate);
                qb.Append("IFNULL(a, b) || CURRENT_TIMESTAMP");
                // Push saves the current flags before TranslateOff, so " || " stays as written,
                // and Pop restores translation afterwards.
                qb.Flags(QBF.Push | QBF.TranslateOff);
                qb.Append(" || ");
                qb.Flags(QBF.Pop);
                // The format text is translated but the formatted argument '||' is not, which
                // gives ISNULL('||') followed by +.
                qb.AppendFormat(" IFNULL({0}) ", "'||'").Append("||");
            }
            Assert.Equal("ISNULL(a, b) + GETDATE() ||  ISNULL('||') +", (string)sql);
            Assert.Equal("IFNULL(a, b) || CURRENT_TIMESTAMP ||  IFNULL('||') ||", (string)hana);
            // Popping with no saved flags left throws.
            Assert.Throws<InvalidOperationException>(() => sql.Flags(QBF.Pop));
        }

        [Fact]
        public void ConditionsSkipPartsAndNestedConditionsFollowTheirParent()
        {
            var qb = SqlTool().GetQueryBuilder();
            // If_(false) skips "a", Else_ takes "b", and "c" after EndIf_ is always appended.
            _ = qb.If_(false).Append("a").Else_.Append("b").EndIf_.Append("c");
            // The inner If_(true) still skips "x" and "y" because its parent condition is false;
            // the outer Else_ then adds "z", which gives "bcz".
            _ = qb.If_(false).If_(true).Append("x").Else_.Append("y").EndIf_.Else_.Append("z").EndIf_;
            Assert.Equal("bcz", (string)qb);
            // EndIf_ with no open If_ throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => qb.EndIf_);
        }

        [Fact]
        public void TypeDefinitionsAndDateOffsetsDifferByDialect()
        {
            var sql = SqlTool().GetQueryBuilder();
            var hana = HanaTool().GetQueryBuilder();
            // A length of -1 means unlimited: MAX on SQL Server, and a LOB type on HANA.
            Assert.Equal("nvarchar(MAX)", sql.AsTypeDef(new DbTypeDef(DbType.String, -1)));
            Assert.Equal("NCLOB", hana.AsTypeDef(new DbTypeDef(DbType.String, -1)));
            Assert.Equal("varbinary(MAX)", sql.AsTypeDef(new DbTypeDef(DbType.Binary, -1)));
            Assert.Equal("BLOB", hana.AsTypeDef(new DbTypeDef(DbType.Binary, -1)));
            // The length 0 is ignored for a type that takes no length.
            Assert.Equal("int", sql.AsTypeDef(new DbTypeDef(DbType.Int32, 0)));
            Assert.Equal("integer", hana.AsTypeDef(new DbTypeDef(DbType.Int32, 0)));
            Assert.Equal("char(3)", sql.AsTypeDef(new DbTypeDef(DbType.AnsiStringFixedLength, 3)));
            // Guid has no type mapping in either dialect.
            Assert.Throws<ArgumentException>(() => sql.AsTypeDef(new DbTypeDef(DbType.Guid, 0)));
            Assert.Throws<ArgumentException>(() => hana.AsTypeDef(new DbTypeDef(DbType.Guid, 0)));

            // SQL Server splits the day offset into whole days plus milliseconds: 0.5 gives 0 days
            // and 0.5 × 86,400,000 = 43,200,000 ms, starting from GETDATE() when no base
            // expression is given.
            Assert.Equal("DATEADD( millisecond, 43200000, DATEADD( day, 0, GETDATE() ) )", sql.DateTimeAtOffset(0.5));
            // A second argument replaces GETDATE() as the base expression, and a whole offset of 1
            // needs no millisecond part beyond what is shown.
            Assert.Equal("DATEADD( day, 1, \"D\" )", sql.DateTimeAtOffset(1, "\"D\""));
            // HANA converts the whole offset into seconds: 1.5 × 86,400 = 129,600.
            Assert.Equal("ADD_SECONDS( CURRENT_TIMESTAMP, 129600 )", hana.DateTimeAtOffset(1.5));
        }

        [Fact]
        public void PreparedParametersAreNumberedAndReplacedForTheLog()
        {
            var tool = SqlTool();
            var qb = tool.GetQueryBuilder();
            // This loop adds eleven parameters, @P0 to @P10, each followed by a comma; the string
            // after it becomes @P11.
            for (int i = 0; i <= 10; i++)
                _ = qb.ParameterWithValue(i).Comma;
            qb.ParameterWithValue("O'Neil");
            Assert.StartsWith("@P0, @P1, @P2,", (string)qb);
            // ParameterValues keeps the parameter names in the order they were added, so entry 11
            // is @P11.
            Assert.Equal("@P11", qb.ParameterValues[11].Key);
            // The log text shows @P10 and @P11 replaced whole, not read as @P1 followed by a
            // digit, and the string gets the same N'' literal as AsOwnType.
            Assert.Equal("0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, N'O''Neil'",
                tool.ReplacePreparedStatementParametersToValues(qb, qb.ParameterValues));
        }

        [Fact]
        public void NullCheckColumnsPairEachValueWithAFlag()
        {
            var qb = SqlTool().GetQueryBuilder();
            // The qualified column is followed by a CASE flag column named after the column with
            // an _IsNull suffix.
            qb.EscTableColumnNameAndIsNullColumn("T", "C");
            Assert.Equal("\"T\".\"C\",  CASE  WHEN \"T\".\"C\" IS NULL  THEN 1 ELSE 0 END  AS \"C_IsNull\"", (string)qb);

            qb = SqlTool().GetQueryBuilder();
            // With a type, NULL is cast to that type's name; without one, a bare NULL is used; the
            // flag column is always the constant 1.
            qb.AddNullColumnWithNameAndIsColumnNull("D", typeof(DateTime)).Comma.AddNullColumnWithNameAndIsColumnNull("S");
            Assert.Equal(" CAST(NULL AS DateTime) AS \"D\" , 1 AS \"D_IsNull\",  NULL AS \"S\", 1 AS \"S_IsNull\"", (string)qb);
            // An empty table name throws FensanixException.
            Assert.Throws<Fensanix.Foundation.FensanixException>(() => qb.EscTableName(""));
        }
    }
}

/*
 * Checks scripts from the query factory of each tool (taken from QueryBuilderTests): catalog
 * lookups, index naming and the add-or-update column script. Since the scripts are long, most
 * checks look for substrings rather than whole texts.
 */
using System;
using System.Data;
using Fensanix.Foundation.Data.DbClient;
using Xunit;

namespace Fensanix.Tests.Data
{
    public class QueryFactoryTests
    {
        [Fact]
        public void CatalogQueriesLookUpTheObjectByNameInBothFlavours()
        {
            // SQL Server reads INFORMATION_SCHEMA.TABLES and HANA reads SYS.VIEWS; in both, the
            // object name is inlined as an N literal.
            string sql = QueryBuilderTests.SqlTool().GetQueryFactory().GetTableInfo("T");
            Assert.Contains("FROM \"INFORMATION_SCHEMA\".\"TABLES\"", sql);
            Assert.Contains("\"TABLE_NAME\" = N'T'", sql);
            string hana = QueryBuilderTests.HanaTool().GetQueryFactory().GetViewInfo("V");
            Assert.Contains("FROM \"SYS\".\"VIEWS\"", hana);
            Assert.Contains("\"VIEW_NAME\" = N'V'", hana);

            // The user-type lookup instead returns a builder that passes the name as parameter
            // @P0, so the quoted value is stored as is in ParameterValues.
            var typeInfo = QueryBuilderTests.SqlTool().GetQueryFactory().GetUserTypeInfo("O'T");
            Assert.EndsWith("name = @P0", (string)typeInfo);
            Assert.Equal("O'T", typeInfo.ParameterValues[0].Value);
        }

        [Fact]
        public void IndexNamesFollowKindAndAreShortenedPast64Characters()
        {
            var factory = QueryBuilderTests.SqlTool().GetQueryFactory();
            // The name prefix follows the index kind (UQ_, PK_); a unique index name lists its
            // columns after a colon.
            Assert.Contains("UQ_T:A,B", (string)factory.AddUpdateIndex("T", IndexFlags.Unique, new[] { "A", "B" }, null));
            Assert.Contains("PK_T", (string)factory.AddUpdateIndex("T", IndexFlags.PrimaryKey, new[] { "A" }, null));

            // "IX_" plus 70 characters is 73, over the 64-character limit, so the name keeps its
            // first 55 characters, then '#', then 8 uppercase hex digits (55 + 1 + 8 = 64); a
            // non-alphanumeric character must follow.
            string table = new string('t', 70);
            string script = factory.AddUpdateIndex(table, IndexFlags.Default, new[] { "A" }, null);
            string prefix = ("IX_" + table).Substring(0, 55) + "#";
            int at = script.IndexOf(prefix, StringComparison.Ordinal);
            Assert.True(at >= 0);
            Assert.Matches("^[0-9A-F]{8}[^0-9A-Za-z]", script.Substring(at + prefix.Length, 9));

            // A primary key given a non-null fourth column list is rejected.
            Assert.Throws<ArgumentException>(() => factory.AddUpdateIndex("T", IndexFlags.PrimaryKey, new[] { "A" }, new[] { "B" }));
        }

        [Fact]
        public void ColumnScriptHonoursOneNullabilityFlagAndTheDefault()
        {
            var factory = QueryBuilderTests.SqlTool().GetQueryFactory();
            var typeDef = new DbTypeDef(DbType.String, 10);
            // NotNullable with a default adds the NOT NULL DEFAULT clause, and the script tests
            // @isNullable for a column that already exists.
            string notNull = factory.AddUpdateColumn("T", "C", typeDef, ColumnFlags.NotNullable, "N'x'");
            Assert.Contains("ADD \"C\" nvarchar(10) NOT NULL DEFAULT N'x'", notNull);
            Assert.Contains("@isNullable <> 0", notNull);
            // Setting both nullability flags cancels them: neither the NOT NULL default nor the
            // @isNullable check is written.
            string both = factory.AddUpdateColumn("T", "C", typeDef, ColumnFlags.NotNullable | ColumnFlags.Nullable, null);
            Assert.DoesNotContain("NULL DEFAULT", both);
            Assert.DoesNotContain("@isNullable <>", both);
        }
    }
}

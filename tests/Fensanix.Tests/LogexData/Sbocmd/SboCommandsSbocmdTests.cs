/*
 * Checks the SQL text of SboCommands' serial-number, pick-list and route queries, rendering some
 * of them with both a HANA and a SQL Server tool so the dialect-specific parts can be compared.
 * Only strings are asserted, and no database is opened.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data;
using Xunit;

namespace Fensanix.Tests.LogexData.Sbocmd
{
    public class SboCommandsSbocmdTests
    {
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);
        private static DbTool MsSql() => new SqlTool(null, CultureInfo.InvariantCulture);

        [Fact]
        public void LinkedSerialNumbersLeaveOutTheIgnoredLinesAndOnlyOpenLinksWhenAsked()
        {
            string open = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(5, null, null, "17", null, null, null, null, null,
                "17", 12, new Collection<int> { 3 }, null, true, null, null, Hana());
            Assert.Contains("NOT (\"TORDENIA_SELD\".\"BaseType\" = N'17' AND \"TORDENIA_SELD\".\"BaseEntry\" = 12 AND \"TORDENIA_SELD\".\"BaseLine\" IN  ( 3 ) )", open);
            Assert.Contains("\"TORDENIA_SELD\".\"LinkStatus\" != N'C'", open);

            // The single-serial overload asks for links in every status.
            string any = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(5, "SN1", null, "17", null, null, null, null, null,
                null, null, null, Hana());
            Assert.Contains("\"TORDENIA_SENU\".\"SerialNumber\" IN  ( N'SN1' )", any);
            Assert.DoesNotContain("\"LinkStatus\" != ", any);
            Assert.DoesNotContain(" NOT (", any);
        }

        [Fact]
        public void NextItemOnPickListExpandsTheZoneBeforeTheSelectOnBothServers()
        {
            // On HANA, the zone's locations are first loaded into a temporary table by the
            // pre-query, which must run before the main select that reads TMP_WhsLocationsSimple.
            string hana = SboCommands.GetQueryGetNextItemOnPickList(7, "Z1", 3, null, null, out string hanaPreQuery, CultureInfo.InvariantCulture, Hana());
            Assert.Contains("TORDENIA_SP_GetLocationsForParentInTmp", hanaPreQuery);
            Assert.Contains("TMP_WhsLocationsSimple", hana);
            Assert.DoesNotContain("WITH Locations", hana);

            // On SQL Server, the locations come from a WITH clause at the start of the same
            // statement, so there is no pre-query.
            string msSql = SboCommands.GetQueryGetNextItemOnPickList(7, "Z1", 3, null, null, out string msSqlPreQuery, CultureInfo.InvariantCulture, MsSql());
            Assert.Null(msSqlPreQuery);
            Assert.StartsWith("WITH Locations", msSql.TrimStart());
            Assert.Contains("INNER JOIN TORDENIA_OSEL child", msSql);

            // Without a zone there is neither a location tree nor a lock join.
            string noZone = SboCommands.GetQueryGetNextItemOnPickList(7, null, 3, null, null, out string noZonePreQuery, CultureInfo.InvariantCulture, MsSql());
            Assert.Null(noZonePreQuery);
            Assert.DoesNotContain("Locations", noZone);
            Assert.DoesNotContain("TORDENIA_WALO", noZone);
        }

        [Fact]
        public void OpenRoutesOnSqlServerGiveTheMoveLinesTheirHintBeforeTheJoinCondition()
        {
            // The overload is picked by its exact parameter types, so the lookup stays
            // unambiguous.
            var method = typeof(SboCommands).GetMethod("GetQueryGetOpenRoutes", BindingFlags.Static | BindingFlags.NonPublic, null,
                new[] { typeof(IList<string>), typeof(CultureInfo), typeof(DbTool) }, null);
            string query = (string)method.Invoke(null, new object[] { null, CultureInfo.InvariantCulture, MsSql() });
            Assert.Contains("WITH (NOLOCK)", query);
            // The regular expression checks that the NOLOCK hint never directly follows an ON
            // keyword.
            Assert.DoesNotMatch(@"\bON\s+WITH\b", query);
        }
    }
}

/*
 * Checks SQL text built by several customer query helpers, and the command-line parser, by looking
 * for fragments in the returned strings. No query is run against a database. Item codes holding an
 * apostrophe must come out with it doubled inside single quotes, as SQL string literals need. The
 * parser test checks that given switches replace the defaults of a settings object and that
 * settings not given keep their defaults.
 */
using System.Data.SqlClient;
using System.Globalization;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Data.SqlClient;
using Xunit;

namespace Fensanix.Tests.CustomersB
{
    public class CustomerQueriesTests
    {
        [Fact]
        public void Velsario_DocumentSeriesQuery_FiltersOnObjectCodeAndEscapedItemCode()
        {
            // "IT'1" is expected back as the literal 'IT''1', and the object code "17" as '17'.
            string sql = Fensanix.Sbo.Logex.Velsario.SboCommands.GetDocumentSeriesSFAndItemTableOnObjectCodeAndItemCode("17", "IT'1");
            Assert.Contains("INNER JOIN", sql);
            Assert.Contains("'17'", sql);
            Assert.Contains("'IT''1'", sql);
        }

        [Fact]
        public void Selnerio_PurchasePricesWhereClause_EscapesItemCode()
        {
            string where = Fensanix.Sbo.Logex.SELNERIO.SboCommands.GetWhereClauseGetPurchasePricesByItem("A'B", CultureInfo.InvariantCulture);
            Assert.Contains("ItemCode", where);
            // EndsWith requires the escaped literal 'A''B' to be the last text of the clause.
            Assert.EndsWith("'A''B'", where);
        }

        [Fact]
        public void SolnoNex_UnlinkedSalesLines_KeepsOnlyOpenLinesWithoutPurchaseLine()
        {
            // The connection is never opened here; the tool is only used while the text is built.
            var tool = new SqlTool(new SqlConnection(), CultureInfo.InvariantCulture);
            string sql = Fensanix.Sbo.Logex.SolnoNex.SboCommands.GetUnlinkedSOLines(tool, "ITEM1");
            Assert.Contains("LEFT JOIN", sql);
            // A LEFT JOIN followed by an IS NULL test keeps only sales lines that have no matching
            // purchase line.
            Assert.Contains("IS NULL", sql);
            Assert.Contains("'ITEM1'", sql);
        }

        [Fact]
        public void Execute_CommandLine_SwitchesOverrideDefaults()
        {
            var settings = new Fensanix.Sbo.Logex.Execute.CommandLineSettings();
            // "-f-" turns FullScreen off and "-w:480" is parsed to the integer 480; the empty
            // callback ignores any message the parser reports.
            bool ok = Parser.ParseArguments(new[] { "-t:SCANNER", "-f-", "-w:480" }, settings, s => { });
            Assert.True(ok);
            Assert.Equal("SCANNER", settings.DeviceType);
            Assert.False(settings.FullScreen);
            Assert.Equal(480, settings.InitialClientSizeWidth);
            // No switch sets the connection string name, so it keeps its default value.
            Assert.Equal("SboConnectionString", settings.ConnectionStringName);
        }

        [Fact]
        public void LanroNix_OtherPickListsInWave_ExcludesGivenPickLists()
        {
            var own = new System.Collections.ObjectModel.Collection<int> { 3, 4 };
            string sql = Fensanix.Sbo.Logex.LanroNix.SboCommands.GetOtherPickListsInWave(12, own, CultureInfo.InvariantCulture);
            Assert.Contains("= 12", sql);
            // The search is ordinal, and only the text after NOT IN is checked, so 3 and 4 must
            // appear in the excluded part.
            int notIn = sql.IndexOf("NOT IN", System.StringComparison.Ordinal);
            Assert.True(notIn > 0);
            Assert.Contains("3", sql.Substring(notIn));
            Assert.Contains("4", sql.Substring(notIn));
        }
    }
}

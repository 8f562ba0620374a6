/*
 * Checks SQL built for serial numbers and one print filter. The SQL covers inserting new serials
 * on HANA and on SQL Server, and closing a document's serial links for all lines or for one line.
 * The print filter test checks which event types the foreign ship-to filter prints.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions;
using Xunit;

namespace Fensanix.Tests.LogexData.Misc
{
    public class SerialNumberAndPrintFilterTests
    {
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);
        private static DbTool MsSql() => new SqlTool(null, CultureInfo.InvariantCulture);

        [Fact]
        public void NewSerialNumbersAreInsertedOnePerStatementAndReadBackOnHana()
        {
            var serials = new Collection<SerialNumberInfo> { new SerialNumberInfo { SerialNumber = "SN1" }, new SerialNumberInfo { SerialNumber = "SN2" } };

            // Two serials give two statements. The first draws a new key with NEXTVAL and the
            // second reads it with CURRVAL, which on HANA needs the earlier NEXTVAL in the same
            // session, so the list must run in order.
            Collection<string> hana = SboCommands.InsertSerialNumberList("ITEM", serials, 4, true, 1, null, "W1", null, CultureInfo.InvariantCulture, Hana());
            Assert.Equal(2, hana.Count);
            Assert.StartsWith("DO BEGIN", hana[0]);
            Assert.Contains("NEXTVAL", hana[0]);
            Assert.Contains("CURRVAL", hana[1]);
            Assert.Contains("SN2", hana[1]);

            // On SQL Server the key is the table's own and nothing is read back per statement.
            Collection<string> msSql = SboCommands.InsertSerialNumberList("ITEM", serials, 4, true, 1, null, "W1", null, CultureInfo.InvariantCulture, MsSql());
            // The first SQL Server statement has neither a sequence call nor a SELECT.
            Assert.DoesNotContain("NEXTVAL", msSql[0]);
            Assert.DoesNotContain("SELECT", msSql[0]);
        }

        [Fact]
        public void ClosingLinksOfADocumentLeavesOtherLinesOnlyWhenALineIsGiven()
        {
            // A null line closes the links of document 12 on every line, so no BaseLine condition
            // is added.
            string wholeDocument = SboCommands.GetQueryCloseSerialNumberLinkToDocument("TORDENIA_PLHE", 12, null, CultureInfo.InvariantCulture, 3);
            Assert.StartsWith("UPDATE", wholeDocument);
            Assert.Contains("LinkStatus", wholeDocument);
            Assert.Contains("12", wholeDocument);
            Assert.DoesNotContain("BaseLine", wholeDocument);

            string oneLine = SboCommands.GetQueryCloseSerialNumberLinkToDocument("TORDENIA_PLHE", 12, 2, CultureInfo.InvariantCulture, 3);
            Assert.Contains("BaseLine", oneLine);
        }

        [Fact]
        public void ForeignShipToFilterPrintsOnlyDeliveryAndPickListEvents()
        {
            var filter = new PrintReportFilterForeignShipTo();
            // Delivery-note and shipped pick-list events print, while a reception event with the
            // same other arguments does not.
            Assert.True(filter.PrintReport(TordeniaPrintReportEventType.ShippingSalesDeliveryNoteCreated, 1, "R"));
            Assert.True(filter.PrintReport(TordeniaPrintReportEventType.ShippingPicklistShipped, 1, "R"));
            Assert.False(filter.PrintReport(TordeniaPrintReportEventType.ReceptionNewLogisticUnitIdentified, 1, "R"));
        }
    }
}

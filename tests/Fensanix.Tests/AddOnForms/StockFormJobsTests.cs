/*
 * Drives the add-on's stock forms through the test client and checks the effect on bin stock,
 * locks and quality statuses with direct HANA queries. Each test instance receives a fresh item on
 * a warehouse's two bins through StockTests.Stocked, and only then starts the add-on through
 * AddOnFormJobsTests, which Dispose stops again. Helpers make a customer with a sales order of the
 * item, open the inventory report in Detail grouping with one bin's row selected, and insert
 * quality statuses and a reason under a random suffix. Bin stock is read back through a separately
 * opened company connection.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Tests.Stock;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms
{
    /// <summary>
    /// The add-on's stock forms behind the licence refusal, opened through the add-on's form factory as
    /// AddOnFormJobsTests opens them, each run to its main action on stock received on a warehouse's bins
    /// (StockTests.Stocked: 12 on the first bin, 5 on the second) of the test company (FENSANIX_COMPANY_DB).
    /// </summary>
    [Collection("SboGui")]
    public class StockFormJobsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so the client exists when the add-on
        /// starts.
        /// </summary>
        private readonly User m_user = TestAddOn.StartClient();
        private readonly AddOnFormJobsTests.LocalizedAddOn m_addOn;
        private readonly StockTests m_stock = new StockTests();
        /// <summary>
        /// Filled through Stocked's out parameter; every query and choose-from-list here filters on
        /// it.
        /// </summary>
        private readonly string m_item;

        public StockFormJobsTests()
        {
            // Stock is received before the add-on starts, through a connection closed again at
            // once.
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                m_stock.Stocked(connection, out m_item);
            }
            m_addOn = AddOnFormJobsTests.StartAddOn(m_user);
            // The choose-from-lists here match rows by ItemCode, the column of the item table
            // mapped here.
            m_user.ObjectTables["4"] = "OITM";
        }

        public void Dispose()
        {
            AddOnFormJobsTests.StopAddOn(m_addOn);
        }

        /// <summary>
        /// Opens a new company connection per reading and returns the item's stock on the location.
        /// </summary>
        private double Stock(string location)
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                return StockTests.Stock(connection, m_item, location);
            }
        }

        [Fact]
        public void TheMoveFormMovesStockFromOneBinToAnother()
        {
            var form = TordeniaFormFactory.Me.CreateTordeniaMoveForm();
            string uid = form.UniqueID, matrix = "TORDENIA_0011";

            m_user.ActivateForm(uid);
            // Same Add-mode step as NewMoveWithTheItem.
            m_user.ClickMenu("1282");
            // Picks the item into column TORDENIA_0013 of row 1.
            Assert.True(m_user.ChooseFromList(uid, matrix, row => (string)row["ItemCode"] == m_item, "TORDENIA_0013", 1));
            // Row 1 gets quantity 4, source bin A and destination bin B.
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0015", 1, "4"));
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0019", 1, m_stock.LocationA));
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0022", 1, m_stock.LocationB));
            Assert.True(m_user.PressButton(uid, "1"));

            // 12 − 4 = 8 left on A, 5 + 4 = 9 on B.
            Assert.Equal(8.0, Stock(m_stock.LocationA));
            Assert.Equal(9.0, Stock(m_stock.LocationB));
        }

        [Fact]
        public void TheMoveFormStaysOpenWhenTheMoveSavedAtItsClosingFails()
        {
            // The existing comment below notes the 40 typed is more than the 12 on bin A.
            string uid = NewMoveWithTheItem(), matrix = "TORDENIA_0011";
            // more than the 12 on the bin
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0015", 1, "40"));
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0019", 1, m_stock.LocationA));
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0022", 1, m_stock.LocationB));

            // Closing, Yes to saving: the save fails and the form keeps what was entered.
            m_user.MessageBoxAnswers.Enqueue(1);
            // False means the form did not close; bin A still holds all 12, so nothing was moved.
            Assert.False(m_user.CloseForm(uid));
            Assert.Equal(12.0, Stock(m_stock.LocationA));
        }

        [Fact]
        public void RemoveRowOnTheMoveFormRemovesTheLineUnderTheCursor()
        {
            string uid = NewMoveWithTheItem(), matrix = "TORDENIA_0011";
            // The matrix is read after the remove, so RowCount reflects it; with no rows left, the
            // loop runs zero times and the test passes.
            var lines = (SAPbouiCOM.Matrix)m_user.Application.Forms.Item(uid).Items.Item(matrix).Specific;

            // the cursor in the line's row
            lines.SetCellFocus(1, 1);
            // The menu removes the row under the cursor, after which no row may still hold the
            // item.
            m_user.ClickMenu("1293");
            for (int row = 1; row <= lines.RowCount; row++)
                Assert.NotEqual(m_item, ((SAPbouiCOM.EditText)lines.GetCellSpecific("TORDENIA_0013", row)).Value);
        }

        /// <summary>The move form in Add mode with the item chosen on its first line; gives the form's id.</summary>
        private string NewMoveWithTheItem()
        {
            string uid = TordeniaFormFactory.Me.CreateTordeniaMoveForm().UniqueID;
            m_user.ActivateForm(uid);
            m_user.ClickMenu("1282");
            Assert.True(m_user.ChooseFromList(uid, "TORDENIA_0011", row => (string)row["ItemCode"] == m_item, "TORDENIA_0013", 1));
            return uid;
        }

        /// <summary>
        /// Also runs statements with no result set, such as UPDATE, for which RecordCount is 0 and
        /// null is returned.
        /// </summary>
        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        /// <summary>A customer's sales order of the item on the stock's warehouse; gives the customer's code.</summary>
        private string Order(double quantity)
        {
            // The customer's code is "C" followed by the item code, so each test calls this at
            // most once; a second Add of the same code would not return 0.
            var company = m_user.Application.Company.DataCompany;
            var partner = (SAPbobsCOM.BusinessPartners)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
            partner.CardCode = "C" + m_item;
            partner.CardName = "Customer " + m_item;
            partner.CardType = SAPbobsCOM.BoCardTypes.cCustomer;
            Assert.Equal(0, partner.Add());
            var order = (SAPbobsCOM.Documents)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
            order.CardCode = partner.CardCode;
            order.DocDueDate = DateTime.Today;
            order.Lines.ItemCode = m_item;
            order.Lines.Quantity = quantity;
            // On the stock's warehouse, so the order can be met from its bins.
            order.Lines.WarehouseCode = m_stock.Warehouse;
            Assert.Equal(0, order.Add());
            return partner.CardCode;
        }

        [Fact]
        public void AdvanceLockingLocksPartOfACustomersOpenOrderQuantity()
        {
            // The item is set up for advance locking, its warehouse for locking by business partner.
            Scalar("UPDATE \"OITM\" SET \"U_TORDENIA_ASLA\" = 'Y' WHERE \"ItemCode\" = '" + m_item + "'");
            Scalar("UPDATE \"OWHS\" SET \"U_TORDENIA_IMBP\" = 'Y' WHERE \"WhsCode\" = '" + m_stock.Warehouse + "'");
            // An order of 6, of which the test locks 4.
            string customer = Order(6);
            var form = TordeniaFormFactory.Me.CreateTordeniaAdvanceInventoryLockingForm();
            string uid = form.UniqueID;

            // Choosing the item fills the matrix of open orders; with one order, it has one row.
            Assert.True(m_user.ChooseFromList(uid, "TORDENIA_E_001", row => (string)row["ItemCode"] == m_item));
            var open = (SAPbouiCOM.Matrix)m_user.Application.Forms.Item(uid).Items.Item("TORDENIA_M_SRC").Specific;
            Assert.True(1 == open.RowCount, string.Join(" / ", m_user.Application.StatusBar.Texts));
            // 4 typed in row 1's column TORDENIA_CS_03, then row 1 selected before pressing.
            Assert.True(m_user.TypeCell(uid, "TORDENIA_M_SRC", "TORDENIA_CS_03", 1, "4"));
            open.SelectRow(1, true, false);
            Assert.True(m_user.PressButton(uid, "TORDENIA_B_01"));

            // The locked lines for the item and customer must total the 4 typed.
            Assert.Equal(4.0, Convert.ToDouble(Scalar("SELECT SUM(\"Quantity\") FROM \"TORDENIA_AINL\" WHERE \"ItemCode\" = '" + m_item + "' AND \"CardCode\" = '" + customer + "'")));
        }

        [Fact]
        public void TheInventoryReportListsTheItemsStockPerBin()
        {
            // Its selection criteria as its menu (TORDENIA_0003) opens them; their location fields search with
            // the update tool's user query TORDENIA_LOCATIONS. One item, the range of its first bin, then of both.
            var criteria = new Fensanix.Sbo.Logex.AddOn.Forms.TordeniaInventoryReportSelectionCriteriaForm(m_addOn, Fensanix.Foundation.SboGui.Utilities.SboApplicationHelper.GetUniqueID(), null);
            m_addOn.AddUserForm(criteria);
            string uid = criteria.UniqueID;
            // Item range from and to the one item.
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0006", m_item) && m_user.TypeValue(uid, "TORDENIA_0029", m_item));
            // Bin range from A to A, so one row: 12 on bin A.
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0013", m_stock.LocationA) && m_user.TypeValue(uid, "TORDENIA_0049", m_stock.LocationA));
            Assert.True(m_user.PressButton(uid, "1"));
            Assert.Equal(1, m_user.Application.Forms.ActiveForm.DataSources.DataTables.Item("TORDENIA_0003").Rows.Count);
            // Raising the upper bound to bin B gives both bins' rows.
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0049", m_stock.LocationB));
            Assert.True(m_user.PressButton(uid, "1"));

            var rows = m_user.Application.Forms.ActiveForm.DataSources.DataTables.Item("TORDENIA_0003");
            Assert.True(rows.Rows.Count == 2, string.Join(" / ", m_user.Application.StatusBar.Texts));
            // Columns are read by position: 10 holds the bin, 13 the quantity, so a change of
            // column order breaks these checks.
            var stock = Enumerable.Range(0, 2).ToDictionary(i => (string)rows.GetValue(10, i), i => Convert.ToDouble(rows.GetValue(13, i)));
            Assert.Equal(12.0, stock[m_stock.LocationA]);
            Assert.Equal(5.0, stock[m_stock.LocationB]);
        }

        /// <summary>The inventory report of the item's details, its row on the bin selected.</summary>
        private string ReportWithRowSelected(string location)
        {
            // Detail grouping lists the item's rows per bin.
            var parameters = new Fensanix.Sbo.Logex.Data.SearchParams.InventoryReportParams
            {
                ItemCodeFrom = m_item, ItemCodeTo = m_item, GroupBy = Fensanix.Sbo.Logex.Data.SearchParams.InventoryReportGroupByParameter.Detail
            };
            string uid = TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(null, parameters).UniqueID;
            var client = m_user.Application.Forms.Item(uid);
            // Single throws unless exactly one row holds the bin, so the report must list one row
            // per bin.
            var rows = client.DataSources.DataTables.Item("TORDENIA_0003");
            ((SAPbouiCOM.Grid)client.Items.Item("TORDENIA_0002").Specific).Rows.SelectedRows.Add(
                Enumerable.Range(0, rows.Rows.Count).Single(i => (string)rows.GetValue(10, i) == location));
            return uid;
        }

        [Fact]
        public void TheInventoryReportLocksAQuantityOfItsSelectedRowForACustomer()
        {
            // An order of 6 for a new customer, of which 3 are locked.
            string customer = Order(6);
            string report = ReportWithRowSelected(m_stock.LocationA);

            // Locking, Add: the locked quantity form opens for the row.
            Assert.True(m_user.SelectValue(report, "TORDENIA_0018", "1"));
            string uid = m_user.Application.Forms.ActiveForm.UniqueID;
            Assert.NotEqual(report, uid);
            // Customer and quantity 3, then the form's button saves the lock.
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0002", customer));
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0004", "3"));
            Assert.True(m_user.PressButton(uid, "TORDENIA_0005"));

            // No message box was raised, so the lock went through without an error dialog.
            Assert.True(null == m_user.Application.StatusBar.LastMessageBoxText, m_user.Application.StatusBar.LastMessageBoxText);
            // with no lock level chosen, for the customer on the item (level B)
            Assert.Equal("3 B", Scalar("SELECT TO_VARCHAR(CAST(SUM(\"Quantity\") AS INTEGER)) || ' ' || MAX(\"InvLockLevel\") FROM \"TORDENIA_INLD\" WHERE \"ItemCode\" = '" + m_item +
                "' AND \"CardCode\" = '" + customer + "'"));
        }

        [Fact]
        public void TheLockedQuantityFormDeletesACustomersLock()
        {
            // An order of 6, so the customer has an open order to lock against.
            string customer = Order(6);
            // 3 locked for the customer, as the locked quantity form's Update does
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Enlists the SDK connection in the ambient transaction, so the provider's writes
                // commit with scope.Complete.
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                // The test treats a null result as success.
                Assert.Null(new Fensanix.Sbo.Logex.Data.Providers.TordeniaInventoryLockingDetailProvider(connection).UpdateInventoryLocking(3, null, -1, 0, 0, customer,
                    m_item, null, m_stock.LocationA, "RELEASED", m_stock.Warehouse, null, null, true));
                scope.Complete();
            }
            // The same count before and after: one lock after the setup, none after the delete.
            string count = "SELECT COUNT(*) FROM \"TORDENIA_INLD\" WHERE \"ItemCode\" = '" + m_item + "'";
            Assert.Equal(1, Convert.ToInt32(Scalar(count)));

            // Locking, View on the inventory report's row: the item's locks, of which the user deletes the selected one.
            Assert.True(m_user.SelectValue(ReportWithRowSelected(m_stock.LocationA), "TORDENIA_0018", "0"));
            string uid = m_user.Application.Forms.ActiveForm.UniqueID;
            var locks = (SAPbouiCOM.Matrix)m_user.Application.Forms.Item(uid).Items.Item("TORDENIA_G_LOCK").Specific;
            // The one lock made above, selected as matrix row 1.
            Assert.True(1 == locks.RowCount, string.Join(" / ", m_user.Application.StatusBar.Texts));
            locks.SelectRow(1, true, false);
            Assert.True(m_user.PressButton(uid, "TORDENIA_1001"));

            Assert.Equal(0, Convert.ToInt32(Scalar(count)));
        }

        [Fact]
        public void TheInventoryReportsMovePerformsAMoveOfItsSelectedRowToAnotherBin()
        {
            // Move, Move on the inventory report's row: the perform move form asks for the destination and quantity.
            Assert.True(m_user.SelectValue(ReportWithRowSelected(m_stock.LocationA), "TORDENIA_0019", "1"));
            string uid = m_user.Application.Forms.ActiveForm.UniqueID;
            // The active form must be the perform move form's type.
            Assert.Equal("TORDENIA_0043", m_user.Application.Forms.Item(uid).TypeEx);
            // Destination bin B and quantity 5: 12 − 5 = 7 left on A and 5 + 5 = 10 on B.
            Assert.True(m_user.TypeValue(uid, "TORDENIA_TXT002", m_stock.LocationB));
            Assert.True(m_user.TypeValue(uid, "TORDENIA_T_01", "5"));
            Assert.True(m_user.PressButton(uid, "TORDENIA_BTN101"), string.Join(" / ", m_user.Application.StatusBar.Texts));

            Assert.True(7.0 == Stock(m_stock.LocationA), string.Join(" / ", m_user.Application.StatusBar.Texts) + m_user.Application.StatusBar.LastMessageBoxText);
            Assert.Equal(10.0, Stock(m_stock.LocationB));
        }

        /// <summary>From RELEASED to a status that asks for a reason and to one that does not; a reason needing free text.</summary>
        private static void QualityStatuses(out string asks, out string plain, out string reason)
        {
            // The first 6 hex characters of a new GUID, uppercased, so each call's codes (e.g. QA,
            // QB, QR plus the suffix) differ and rows from earlier runs do not collide.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            asks = "QA" + suffix;
            plain = "QB" + suffix;
            reason = "QR" + suffix;
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                // The same stamp columns and values are used for both status rows and the reason.
                const string stamp = "\"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\"", values = "1, CURRENT_DATE, 0, 1";
                // Two transitions from RELEASED, to the status that asks for a reason ('Y') and to
                // the one that does not ('N'), keyed by the sequence's NEXTVAL read from HANA's
                // one-row DUMMY table, plus one reason usable for quality status changes and
                // requiring free text.
                Fensanix.Tests.Views.ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", " + stamp + ") VALUES ('" + asks + "', 'Asks', " + values + ")",
                    "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", " + stamp + ") VALUES ('" + plain + "', 'Plain', " + values + ")",
                    "INSERT INTO \"TORDENIA_QSTT\" (\"InternalKey\", \"ParentCode\", \"Canceled\", \"GoToQualityStatusCode\", \"AskForReason\") " +
                        "SELECT \"TORDENIA_QSTT_S\".NEXTVAL, 'RELEASED', 'N', '" + asks + "', 'Y' FROM DUMMY",
                    "INSERT INTO \"TORDENIA_QSTT\" (\"InternalKey\", \"ParentCode\", \"Canceled\", \"GoToQualityStatusCode\", \"AskForReason\") " +
                        "SELECT \"TORDENIA_QSTT_S\".NEXTVAL, 'RELEASED', 'N', '" + plain + "', 'N' FROM DUMMY",
                    "INSERT INTO \"TORDENIA_REAS\" (\"Code\", \"Name\", \"Canceled\", " + stamp + ", \"UseForQualityStatusChange\", \"RequiresFreeText\", \"UseForQuality\") " +
                        "VALUES ('" + reason + "', 'Reason', 'N', " + values + ", 'Y', 'Y', 'N')");
            }
        }

        [Fact]
        public void ChangeQualityStatusAsksNoFreeTextForAStatusChosenAfterAReasonThatNeededIt()
        {
            string asks, plain, reason;
            QualityStatuses(out asks, out plain, out reason);
            string report = ReportWithRowSelected(m_stock.LocationA);

            // Change, Quality status on the row: the user picks the status asking for a reason, the reason, then the other status.
            Assert.True(m_user.SelectValue(report, "TORDENIA_0020", "2"));
            string uid = m_user.Application.Forms.ActiveForm.UniqueID;
            Assert.NotEqual(report, uid);
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0002", asks));
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0005", reason));
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0002", plain));
            // No free text is typed before pressing.
            m_user.PressButton(uid, "TORDENIA_0003");

            // All 12 on bin A must now carry the plain status.
            Assert.True(12.0 == Convert.ToDouble(Scalar("SELECT IFNULL(SUM(\"Quantity\"), 0) FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = '" + m_item + "' AND \"QualityStatusCode\" = '" + plain + "'")),
                string.Join(" / ", m_user.Application.StatusBar.Texts));
        }

        [Fact]
        public void ChangeQualityStatusWithTheQuantityClearedSaysItIsNoNumberAndChangesNothing()
        {
            string asks, plain, reason;
            QualityStatuses(out asks, out plain, out reason);
            string report = ReportWithRowSelected(m_stock.LocationA);

            Assert.True(m_user.SelectValue(report, "TORDENIA_0020", "2"));
            string uid = m_user.Application.Forms.ActiveForm.UniqueID;
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0002", plain));
            // The quantity is cleared, so the press must be refused as not numeric.
            Assert.True(m_user.TypeValue(uid, "TORDENIA_T_01", ""));
            m_user.PressButton(uid, "TORDENIA_0003");

            // The status bar shows the message key.
            Assert.Contains("Logex.AddOn.Errors.NotNumeric", string.Join(" / ", m_user.Application.StatusBar.Texts));
            // Bin A keeps its 12 and nothing carries the plain status, so nothing changed.
            Assert.Equal(12.0, Stock(m_stock.LocationA));
            Assert.True(0.0 == Convert.ToDouble(Scalar("SELECT IFNULL(SUM(\"Quantity\"), 0) FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = '" + m_item + "' AND \"QualityStatusCode\" = '" + plain + "'")));
        }

        [Fact]
        public void StockAllocationShowsPerCustomerTheOpenOrderQuantityAndTheStock()
        {
            // An order of 6 for a new customer.
            string customer = Order(6);
            string uid = TordeniaFormFactory.Me.CreateTordeniaStockAllocationForm().UniqueID;

            // Choosing the grouping fills DT_ALLOC.
            Assert.True(m_user.SelectValue(uid, "CMB_GROUP", "1"));
            var rows = m_user.Application.Forms.Item(uid).DataSources.DataTables.Item("DT_ALLOC");
            // SingleOrDefault gives 0 when no row matches, so the next check reads row 0's
            // CardCode to tell a real match from that default.
            int row = Enumerable.Range(0, rows.Rows.Count).SingleOrDefault(i => (string)rows.GetValue("CardCode", i) == customer && (string)rows.GetValue("ItemCode", i) == m_item);
            Assert.True(rows.Rows.Count > 0 && (string)rows.GetValue("CardCode", row) == customer, string.Join(" / ", m_user.Application.StatusBar.Texts));
            // The whole order of 6 is open.
            Assert.Equal(6.0, Convert.ToDouble(rows.GetValue("OpenQuantity", row)));
            // 17 is the stock on both bins, 12 + 5.
            Assert.Equal(17.0, Convert.ToDouble(rows.GetValue("InventoryQuantity", row)));
        }
    }
}

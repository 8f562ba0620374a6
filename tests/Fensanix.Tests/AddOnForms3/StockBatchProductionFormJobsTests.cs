/*
 * Exercises the add-on's stock, batch, serial-number, weighing and production forms against a live
 * company. The constructor stocks a new item with StockTests.Stocked before starting the add-on,
 * so every test starts from that item's stock on the bins m_stock.LocationA and LocationB. Tests
 * either open add-on forms through TordeniaFormFactory.Me, or register or attach an extension and
 * open a system form built from one of the XML constants. They then drive the form through the
 * User driver and verify what was saved with Scalar queries on the add-on's tables. Dispose stops
 * the add-on.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Tests.AddOnForms;
using Fensanix.Tests.Stock;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms3
{
    /// <summary>
    /// The add-on's stock, batch and production forms behind the licence refusal, opened through the
    /// add-on's form factory as AddOnFormJobsTests opens them, on stock received on a warehouse's bins
    /// (StockTests.Stocked: 12 on the first bin, 5 on the second) of the up-to-date test company
    /// (FENSANIX_COMPANY_DB).
    /// </summary>
    [Collection("SboGui")]
    public class StockBatchProductionFormJobsTests : IDisposable
    {
        /// <summary>
        /// The client is created per test instance, before the constructor body starts the add-on
        /// against it.
        /// </summary>
        private readonly User m_user = TestAddOn.StartClient();
        private readonly AddOnFormJobsTests.LocalizedAddOn m_addOn;
        /// <summary>
        /// The StockTests instance is created in the field initializer so the constructor can stock
        /// it. Its Warehouse, LocationA and LocationB are what every test checks against.
        /// </summary>
        private readonly StockTests m_stock = new StockTests();
        /// <summary>
        /// This is set only by the constructor, through Stocked's out parameter. Several tests
        /// derive codes from it with Substring, so it must be long enough.
        /// </summary>
        private readonly string m_item;

        /// <summary>
        /// Stock is written and its connection closed before the add-on starts, so each form finds
        /// the item's stock already in place.
        /// </summary>
        public StockBatchProductionFormJobsTests()
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                m_stock.Stocked(connection, out m_item);
            }
            m_addOn = AddOnFormJobsTests.StartAddOn(m_user);
        }

        public void Dispose()
        {
            AddOnFormJobsTests.StopAddOn(m_addOn);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there is none. UPDATE and INSERT
        /// statements are also sent through it, and their result is ignored.
        /// </summary>
        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        /// <summary>
        /// Used as the failure message of the form assertions: every status bar text joined with "
        /// / ", followed by the last message box text.
        /// </summary>
        private string Status => string.Join(" / ", m_user.Application.StatusBar.Texts) + " " + m_user.Application.StatusBar.LastMessageBoxText;

        /// <summary>The inventory report of the item's details (its selection criteria's default grouping), its row on the bin selected.</summary>
        private string ReportWithRowSelected(string location)
        {
            // The item range is just this item and grouping is by detail, so the report has one
            // row per stock position of the item.
            var parameters = new InventoryReportParams { ItemCodeFrom = m_item, ItemCodeTo = m_item, GroupBy = InventoryReportGroupByParameter.Detail };
            string uid = TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(null, parameters).UniqueID;
            var client = m_user.Application.Forms.Item(uid);
            // TORDENIA_0003 is the data table behind grid TORDENIA_0002. The row whose column at
            // index 10 equals the bin is selected. Single throws unless exactly one row is on that
            // bin.
            var rows = client.DataSources.DataTables.Item("TORDENIA_0003");
            ((SAPbouiCOM.Grid)client.Items.Item("TORDENIA_0002").Specific).Rows.SelectedRows.Add(
                Enumerable.Range(0, rows.Rows.Count).Single(i => (string)rows.GetValue(10, i) == location));
            return uid;
        }

        [Fact]
        public void TheInventoryReportsMoveOrderMovesItsSelectedRowToAnotherBin()
        {
            // Move, Move order on the report's row: a new move order with the row's stock as its line.
            Assert.True(m_user.SelectValue(ReportWithRowSelected(m_stock.LocationA), "TORDENIA_0019", "0"), Status);
            // Selecting value "0" in TORDENIA_0019 opens the move order, which becomes the active
            // form.
            var form = m_user.Application.Forms.ActiveForm;
            Assert.True("TORDENIA_0035" == form.TypeEx, Status);
            // Row 0 holds the selected report row: the item, LocationA as source and all 12 pieces
            // of that bin.
            var lines = form.DataSources.DataTables.Item("TORDENIA_0002");
            // the row's stock, then the entry line for another
            Assert.Equal(m_item, lines.GetValue("ItemCode", 0));
            Assert.Equal(m_stock.LocationA, lines.GetValue("SrcStorLocCode", 0));
            Assert.Equal(12.0, Convert.ToDouble(lines.GetValue("Quantity", 0)));

            // The report's warehouse stands in both warehouse combos; the user picks it as the destination
            // warehouse, which loads the bins allowed there.
            string warehouse = ((SAPbouiCOM.ComboBox)form.Items.Item("TORDENIA_1002").Specific).Value;
            // An empty warehouse here would leave nothing to pick as the destination below.
            Assert.False(string.IsNullOrEmpty(warehouse));
            // Choosing the same warehouse as the destination is what loads the destination bins
            // the cell below can take.
            Assert.True(m_user.SelectValue(form.UniqueID, "TORDENIA_1004", warehouse), "select " + Status);
            // Matrix rows count from 1, so row 1 is data table row 0. The destination bin
            // LocationB is typed into the row-0 line read above.
            Assert.True(m_user.TypeCell(form.UniqueID, "TORDENIA_0011", "TORDENIA_0023", 1, m_stock.LocationB), "type " + Status);
            // Add saves the order and keeps it open in view mode (the form cancels the click).
            m_user.PressButton(form.UniqueID, "1");

            // The press result is not asserted. The saved move order line's destination bin is
            // queried instead, and LocationB shows the save went through.
            Assert.True(m_stock.LocationB == (string)Scalar("SELECT MAX(\"DestStorLocCode\") FROM \"TORDENIA_MOLI\" WHERE \"ItemCode\" = '" + m_item + "'"), Status);
        }

        [Fact]
        public void TheInventoryReportsQualityStatusChangePutsPartOfItsSelectedRowInQuarantine()
        {
            // Change, Quality status on the report's row: the statuses the row's status may go to.
            Assert.True(m_user.SelectValue(ReportWithRowSelected(m_stock.LocationA), "TORDENIA_0020", "2"), Status);
            // Value "2" of TORDENIA_0020 opens the quality status change, checked by its form
            // type.
            var form = m_user.Application.Forms.ActiveForm;
            Assert.True("TORDENIA_0015" == form.TypeEx, Status);
            // The target status is chosen before the quantity; the combo offers only the statuses
            // the row may go to.
            Assert.True(m_user.SelectValue(form.UniqueID, "TORDENIA_0002", "QUARANTI"), Status);
            // 5 of the 12 pieces on LocationA are to change status.
            Assert.True(m_user.TypeValue(form.UniqueID, "TORDENIA_T_01", "5"), Status);
            m_user.PressButton(form.UniqueID, "TORDENIA_0003");

            // This prefix is completed with a quoted status code, so the same bin and item are
            // summed for each status.
            string stock = "SELECT SUM(\"Quantity\") FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = '" + m_item + "' AND \"StorLocCode\" = '" + m_stock.LocationA + "' AND \"QualityStatusCode\" = ";
            // The change leaves 5 QUARANTI and 12 − 5 = 7 RELEASED on LocationA, so the split
            // proves only part of the row moved.
            Assert.True(5.0 == Convert.ToDouble(Scalar(stock + "'QUARANTI'")), Status);
            Assert.Equal(7.0, Convert.ToDouble(Scalar(stock + "'RELEASED'")));
        }

        [Fact]
        public void AProductionOrderStepListOfAnItemIsAddedWithItsStep()
        {
            // the step's item beside the stocked one
            var component = (SAPbobsCOM.Items)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            // The step item is a second item, "P" plus the stocked item's code, so it cannot be
            // confused with the parent.
            component.ItemCode = "P" + m_item;
            component.ItemName = "Step of " + m_item;
            Assert.Equal(0, component.Add());
            // The driver's object table for "4" is set to OITM before the form opens, ahead of the
            // choose-from-lists below that match rows by ItemCode.
            m_user.ObjectTables["4"] = "OITM";
            string uid = TordeniaFormFactory.Me.CreateTordeniaProductionOrderStepListForm().UniqueID;

            // Add: the item to produce, a description and one step of the other item.
            m_user.ActivateForm(uid);
            // ClickMenu acts on the active form, so ActivateForm must come first.
            m_user.ClickMenu("1282");
            // The predicate picks the row for the stocked item as the item to produce.
            Assert.True(m_user.ChooseFromList(uid, "TXT_ITEM", row => (string)row["ItemCode"] == m_item), Status);
            Assert.True(m_user.TypeValue(uid, "TXT_DESCR", "Steps of " + m_item), Status);
            // BTN_ADD is pressed before the grid's choose-from-list, which then fills COL_ITEM of
            // row 1 with the step item.
            Assert.True(m_user.PressButton(uid, "BTN_ADD"), Status);
            Assert.True(m_user.ChooseFromList(uid, "GRID_LINES", row => (string)row["ItemCode"] == "P" + m_item, "COL_ITEM", 1), Status);
            // Saving is checked through the database, not through the press result.
            m_user.PressButton(uid, "1");

            // The first line's sequence and child item are joined. For item "ABC" the expected
            // value is "1 PABC", so the saved line has sequence 1 and the step item.
            Assert.True("1 P" + m_item == (string)Scalar("SELECT TO_VARCHAR(L.\"Sequence\") || ' ' || L.\"ChildItemCode\" FROM \"TORDENIA_PSLH\" H " +
                "JOIN \"TORDENIA_PSLL\" L ON L.\"ParentKey\" = H.\"InternalKey\" WHERE H.\"ParentItemCode\" = '" + m_item + "'"), Status);
        }

        [Fact]
        public void TheProductionStepListFormShowsTheStepListItsCallerNames()
        {
            // The child item, "S" plus the stocked item's code, must exist before a step list line
            // can name it.
            var component = (SAPbobsCOM.Items)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            component.ItemCode = "S" + m_item;
            component.ItemName = "Step of " + m_item;
            Assert.Equal(0, component.Add());
            string key;
            // The step list is saved through the provider inside a transaction scope, so it is
            // committed only by scope.Complete.
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Enlisting ties the provider's AddBO to the ambient transaction of the scope.
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var provider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaProductionOrderStepListProvider(connection);
                using (var stepList = provider.GetNewBO())
                {
                    stepList.ParentItemCode = m_item;
                    stepList.Description = "Steps of " + m_item;
                    // The line is created through the provider on the new step list, then filled
                    // in.
                    var line = provider.GetNewAddedProductionOrderStepListLine(stepList);
                    line.ChildItemCode = component.ItemCode;
                    line.Sequence = 1;
                    provider.AddBO(stepList);
                    // The key is read after AddBO and before the step list is disposed. It is what
                    // the form gets as StepList.
                    key = stepList.InternalKey.ToString();
                }
                // Without Complete the step list would be rolled back when the scope is disposed,
                // and the form would find nothing.
                scope.Complete();
            }

            // The caller names the step list, then opens the form: its header shows that step list's item and description.
            var form = new Fensanix.Sbo.Logex.AddOn.Forms.TordeniaProductionStepListForm(m_addOn, Fensanix.Foundation.SboGui.Utilities.SboApplicationHelper.GetUniqueID(), null) { StepList = key };
            // StepList is set in the initializer before AddUserForm, and the assertions right
            // after the add already expect the header and grid filled.
            m_addOn.AddUserForm(form);
            var client = m_user.Application.Forms.Item(form.UniqueID);
            // TORDENIA_0027 shows the step list's parent item and TORDENIA_0029 its description.
            Assert.Equal(m_item, ((SAPbouiCOM.EditText)client.Items.Item("TORDENIA_0027").Specific).Value);
            Assert.Equal("Steps of " + m_item, ((SAPbouiCOM.EditText)client.Items.Item("TORDENIA_0029").Specific).Value);
            // Its grid lists the step list's step: the child item's code and name.
            var steps = (SAPbouiCOM.Matrix)client.Items.Item("TORDENIA_0013").Specific;
            // Matrix cells count from 1, so this reads the only step: its child code in
            // TORDENIA_0015 and its name in TORDENIA_0016.
            Assert.Equal(component.ItemCode, ((SAPbouiCOM.EditText)steps.Columns.Item("TORDENIA_0015").Cells.Item(1).Specific).Value);
            Assert.Equal(component.ItemName, ((SAPbouiCOM.EditText)steps.Columns.Item("TORDENIA_0016").Cells.Item(1).Specific).Value);
            // A click on a step's cell shows its value on the status bar.
            Assert.True(m_user.ClickCell(form.UniqueID, "TORDENIA_0013", "TORDENIA_0016", 1));
            // Clicking the name cell puts the item name last on the status bar.
            Assert.Equal(component.ItemName, m_user.Application.StatusBar.Texts.Last());
            Assert.True(m_user.ClickCell(form.UniqueID, "TORDENIA_0013", "TORDENIA_0014", 1));
            // Clicking TORDENIA_0014 shows "1", the step's sequence as saved above.
            Assert.Equal("1", m_user.Application.StatusBar.Texts.Last());
        }

        /// <summary>The client's goods issue (720): its header table, its QR code text and its lines (item, warehouse, quantity and the product's stock fields).</summary>
        private const string GoodsIssueXml =
            "<Application><forms><action type=\"add\"><form FormType=\"720\">" +
            "<datasources><dbdatasources><action type=\"add\"><datasource tablename=\"OIGE\"/></action></dbdatasources></datasources>" +
            "<items><action type=\"add\"><item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/><item uid=\"83\" type=\"8\"/><item uid=\"84\" type=\"118\"/>" +
            "<item uid=\"13\" type=\"127\" left=\"5\" top=\"100\" width=\"600\" height=\"150\"><specific><columns><action type=\"add\">" +
            "<column uid=\"0\"/><column uid=\"1\"/><column uid=\"15\"/><column uid=\"9\"/><column uid=\"U_TORDENIA_QUAN\"/><column uid=\"U_TORDENIA_PQY2\"/>" +
            "<column uid=\"U_TORDENIA_LOCO\"/><column uid=\"U_TORDENIA_LUID\"/><column uid=\"U_TORDENIA_QYSC\"/><column uid=\"U_TORDENIA_BATC\"/>" +
            "<column uid=\"U_TORDENIA_BAT2\"/><column uid=\"U_TORDENIA_BBDT\"/><column uid=\"U_TORDENIA_SSCC\"/>" +
            "</action></columns></specific></item></action></items></form></action></forms></Application>";

        [Fact]
        public void TheGoodsIssuesStockSelectionTakesTheLineFromTheChosenBin()
        {
            // The extension type is registered before the system form opens, so the add-on
            // attaches it when the form loads. The production order tests instead attach their
            // extension by hand.
            m_addOn.RegisterSboForm(typeof(Fensanix.Sbo.Logex.AddOn.Forms.TordeniaGoodsIssueForm));
            // The driver builds form 720 from GoodsIssueXml, so the items and columns used below
            // exist.
            m_user.Application.SystemFormXml["720"] = GoodsIssueXml;
            var issue = m_user.Application.OpenSystemForm("720");
            m_user.ActivateForm(issue.UniqueID);
            // The menu goes to the form activated just before.
            m_user.ClickMenu("1282");
            var lines = (SAPbouiCOM.Matrix)issue.Items.Item("13").Specific;
            // One empty line is added, into which item and warehouse are typed.
            lines.AddRow(1);
            // Column 1 takes the item and column 15 the warehouse, as GoodsIssueXml lays them out.
            Assert.True(m_user.TypeCell(issue.UniqueID, "13", "1", 1, m_item), Status);
            Assert.True(m_user.TypeCell(issue.UniqueID, "13", "15", 1, m_stock.Warehouse), Status);
            // The line is selected so that the stock selection has a line to fill.
            lines.SelectRow(1, true, false);

            // Select stock: the item's stock on the warehouse's bins; the user takes 4 from the second bin.
            Assert.True(m_user.PressButton(issue.UniqueID, "TORDENIA_00004"), Status);
            // The selection form opens as the active form and is identified by its type.
            var selection = m_user.Application.Forms.ActiveForm;
            Assert.True("TORDENIA_0049" == selection.TypeEx, Status);
            var stock = (SAPbouiCOM.Matrix)selection.Items.Item("GRID_LINES").Specific;
            // Matrix rows count from 1. Single throws unless exactly one listed row is on
            // LocationB.
            int row = Enumerable.Range(1, stock.RowCount).Single(r => ((SAPbouiCOM.EditText)stock.GetCellSpecific("COL_LOC", r)).Value == m_stock.LocationB);
            stock.SelectRow(row, true, false);
            // nothing typed: the row's quantity must be more than 0
            Assert.True(m_user.TypeCell(selection.UniqueID, "GRID_LINES", "COL_QTY_AJ", row, "0"), Status);
            // With 0 on the selected row, OK is refused: the press fails and the last status text
            // states the rule.
            Assert.False(m_user.PressButton(selection.UniqueID, "1"));
            Assert.Contains("should be greater than 0", m_user.Application.StatusBar.LastText);
            // 4 of the 5 pieces on the second bin are taken.
            Assert.True(m_user.TypeCell(selection.UniqueID, "GRID_LINES", "COL_QTY_AJ", row, "4"), Status);
            // Confirming writes the selection back into the goods issue line.
            m_user.PressButton(selection.UniqueID, "1");

            // Row 1 of the goods issue now names LocationB as its bin and carries 4 in quantity
            // column 9.
            Assert.Equal(m_stock.LocationB, ((SAPbouiCOM.EditText)lines.GetCellSpecific("U_TORDENIA_LOCO", 1)).Value);
            Assert.Equal("4", ((SAPbouiCOM.EditText)lines.GetCellSpecific("9", 1)).Value);
        }

        [Fact]
        public void TheInventoryReportsBestBeforeChangeMovesTheDateOfItsRowsBatch()
        {
            // The item keeps a best-before date; 3 more come in on the second bin as batch B1, best before 31 March 2027.
            Scalar("UPDATE \"OITM\" SET \"U_TORDENIA_HBBD\" = 'Y' WHERE \"ItemCode\" = '" + m_item + "'");
            // The extra receipt goes through the provider inside a transaction scope committed by
            // scope.Complete.
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Enlisting ties the delivery note's AddBO to the scope.
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                // The card code is "S" followed by LocationA's code without its first two
                // characters.
                var info = new Fensanix.Sbo.Logex.Data.DataObjects.DocumentInfo { CardCode = "S" + m_stock.LocationA.Substring(2) };
                info.DocumentLines.Add(new Fensanix.Sbo.Logex.Data.DataObjects.DocumentLineInfo { ItemCode = m_item, Quantity = 3, QuantityPerUom = 1, WarehouseCode = m_stock.Warehouse,
                    StorageLocationCode = m_stock.LocationB, QualityStatusCode = "RELEASED", BatchNumber1 = "B1", BestBeforeDate = new DateTime(2027, 3, 31) });
                // The delivery note adds 3 on LocationB as batch B1, dated 31 March 2027.
                new Fensanix.Sbo.Logex.Data.Providers.TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(info);
                // Commits the receipt so the report opened next can list batch B1.
                scope.Complete();
            }
            // The report is opened as in ReportWithRowSelected, but the row is found by batch, not
            // by bin.
            var parameters = new InventoryReportParams { ItemCodeFrom = m_item, ItemCodeTo = m_item, GroupBy = InventoryReportGroupByParameter.Detail };
            string report = TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(null, parameters).UniqueID;
            // The row whose column at index 3 is "B1" is selected. "as string" turns non-string
            // values into null instead of throwing, and Single needs exactly one B1 row.
            var rows = m_user.Application.Forms.Item(report).DataSources.DataTables.Item("TORDENIA_0003");
            ((SAPbouiCOM.Grid)m_user.Application.Forms.Item(report).Items.Item("TORDENIA_0002").Specific).Rows.SelectedRows.Add(
                Enumerable.Range(0, rows.Rows.Count).Single(i => (rows.GetValue(3, i) as string) == "B1"));

            // Change, BBD on batch: the new date, 30 April 2027.
            Assert.True(m_user.SelectValue(report, "TORDENIA_0020", "1"), Status);
            // Value "1" of TORDENIA_0020 opens the best-before change, identified by its form
            // type.
            var form = m_user.Application.Forms.ActiveForm;
            Assert.True("TORDENIA_0044" == form.TypeEx, Status);
            // The date is typed as yyyyMMdd.
            Assert.True(m_user.TypeValue(form.UniqueID, "TORDENIA_1008", "20270430"), Status);
            m_user.PressButton(form.UniqueID, "1");

            // MAX over the item's batch dates would still be 20270331 had the change failed, so
            // 20270430 shows the batch moved to the later date.
            Assert.True("20270430" == (string)Scalar("SELECT TO_VARCHAR(MAX(B.\"BestBeforeDate\"), 'YYYYMMDD') FROM \"TORDENIA_INVT\" I JOIN \"TORDENIA_ITRI\" B " +
                "ON B.\"InternalKey\" = I.\"ItemTransactionalInfoKey\" WHERE I.\"ItemCode\" = '" + m_item + "'"), Status);
        }

        [Fact]
        public void ASerialNumberPoolOfTheItemGeneratesItsSerialNumbers()
        {
            // The pool code is "SNP" plus the item code without its first three characters, for
            // example "ABC12" → "SNP12".
            string code = "SNP" + m_item.Substring(3);
            string uid = TordeniaFormFactory.Me.CreateTordeniaSerialNumberPoolManagementForm(null).UniqueID;
            Assert.True(m_user.TypeValue(uid, "EDT_CODE", code), Status);
            // The pool gets sort sequence 1 and the stocked item before it is saved.
            Assert.True(m_user.TypeValue(uid, "EDT_SORSEQ", "1"), Status);
            Assert.True(m_user.TypeValue(uid, "EDT_ITMCOD", m_item), Status);
            m_user.PressButton(uid, "1");
            // The saved pool must carry the item and status O, joined as "item|O".
            Assert.True(m_item + "|O" == (string)Scalar("SELECT \"ItemCode\" || '|' || \"DocStatus\" FROM \"TORDENIA_SNPL\" WHERE \"Code\" = '" + code + "'"), Status);

            // The user clicks into the pool's list, which enables Generate serial numbers for the saved pool.
            m_user.PressButton(uid, "GRD_SNPM");
            // Generate serial numbers must be pressable after the click into the pool's list, and
            // it opens the generation form as the active one.
            Assert.True(m_user.PressButton(uid, "BTN_GSN"), Status);
            string generation = m_user.Application.Forms.ActiveForm.UniqueID;
            // The prefix is "SN" plus the same item suffix as the pool code.
            Assert.True(m_user.TypeValue(generation, "EDT_PREFIX", "SN" + m_item.Substring(3)), Status);
            Assert.True(m_user.TypeValue(generation, "EDT_TOTL", "14"), Status);
            // EDT_NOSN asks for 3 numbers, and EDT_TOTL is given 14.
            Assert.True(m_user.TypeValue(generation, "EDT_NOSN", "3"), Status);
            // The generated serial numbers are read back by their prefix.
            m_user.PressButton(generation, "BTN_GEN");

            string prefix = "SN" + m_item.Substring(3);
            // STRING_AGG sorted by serial number must give exactly three numbers, 0001 to 0003
            // behind the prefix, and no more.
            Assert.Equal(prefix + "0001," + prefix + "0002," + prefix + "0003", Scalar("SELECT STRING_AGG(\"SerialNumber\", ',' ORDER BY \"SerialNumber\") FROM \"TORDENIA_SENU\" WHERE \"SerialNumber\" LIKE '" + prefix + "%'"));
        }

        [Fact]
        public void AWeighOrderOfAReleasedProductionOrderIsFoundAndGetsItsPriority()
        {
            // A released production order of the item whose line of another item needs weighing, a weighing
            // room in the warehouse, and the order's weigh order as its Create weigh order button makes it.
            var company = m_user.Application.Company.DataCompany;
            // The component, "W" plus the stocked item's code, must exist before the order line
            // can name it.
            var component = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            component.ItemCode = "W" + m_item;
            component.ItemName = "Weighed for " + m_item;
            Assert.Equal(0, component.Add());
            var order = (SAPbobsCOM.ProductionOrders)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oProductionOrders);
            order.ItemNo = m_item;
            order.DueDate = DateTime.Today;
            order.ProductionOrderStatus = SAPbobsCOM.BoProductionOrderStatusEnum.boposReleased;
            order.Lines.ItemNo = component.ItemCode;
            order.Lines.PlannedQuantity = 5;
            order.Lines.Warehouse = m_stock.Warehouse;
            // U_TORDENIA_WENE "Y" marks this 5-piece line for weighing.
            order.Lines.UserFields.Fields.Item("U_TORDENIA_WENE").Value = "Y";
            Assert.Equal(0, order.Add());
            // This stays null unless the generator returns a weigh order number.
            int? weighOrder;
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The room and the weigh order are written through the provider connection,
                // enlisted in the scope's transaction.
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var rooms = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseWeighingRoomProvider(connection);
                using (var room = rooms.GetNewBO())
                {
                    // The room is "R" plus the warehouse suffix and belongs to the stock
                    // warehouse. It takes input from LocationA and gives output to LocationB.
                    room.Code = "R" + m_stock.Warehouse.Substring(2);
                    room.Name = room.Code;
                    room.ParentCode = m_stock.Warehouse;
                    room.IsActive = true;
                    room.InputLocationCode = m_stock.LocationA;
                    room.OutputLocationCode = m_stock.LocationB;
                    rooms.AddBO(room);
                }
                // GetNewObjectKey is read from the client's DI API company, whose last add is the
                // production order; the room went through the other connection.
                weighOrder = new Fensanix.Sbo.Logex.Data.Providers.TordeniaWeighOrderProvider(connection).GenerateWeighOrderForProductionOrder(
                    int.Parse(company.GetNewObjectKey()), m_stock.Warehouse);
                // Commits the room and the weigh order so the form can find them.
                scope.Complete();
            }

            // Find by a number no weigh order has: the form says so; by its number: the weigh order with its line to weigh; the user makes it high priority (100).
            string find = TordeniaFormFactory.Me.CreateTordeniaWeighOrderForm(null, null).UniqueID;
            // The number 1000 above the real weigh order stands for one that does not exist, for
            // example 7 → 1007.
            Assert.True(m_user.TypeValue(find, "TORDENIA_0030", (weighOrder + 1000).ToString()), Status);
            m_user.PressButton(find, "1");
            // A warning, with the find form still active, shows that nothing was opened.
            Assert.Equal(SAPbouiCOM.BoStatusBarMessageType.smt_Warning, m_user.Application.StatusBar.LastType);
            Assert.Equal(find, m_user.Application.Forms.ActiveForm.UniqueID);
            Assert.True(m_user.TypeValue(find, "TORDENIA_0030", weighOrder.ToString()), Status);
            m_user.PressButton(find, "1");
            var form = m_user.Application.Forms.ActiveForm;
            // The real number opens a weigh order form distinct from the find form.
            Assert.True("TORDENIA_0068" == form.TypeEx && form.UniqueID != find, Status);
            var lines = form.DataSources.DataTables.Item("TORDENIA_0002");
            // Row 0 is the component line with its planned 5.
            Assert.Equal(component.ItemCode, lines.GetValue("ItemCode", 0));
            Assert.Equal(5.0, Convert.ToDouble(lines.GetValue("Quantity", 0)));
            // Priority 100 is selected and saved; the header row is then read back from
            // TORDENIA_WOHE.
            Assert.True(m_user.SelectValue(form.UniqueID, "TORDENIA_0026", "100"), Status);
            m_user.PressButton(form.UniqueID, "1");

            Assert.Equal(100, Convert.ToInt32(Scalar("SELECT \"Priority\" FROM \"TORDENIA_WOHE\" WHERE \"DocEntry\" = " + weighOrder)));
        }

        /// <summary>The client's production order (65211): its header (type, status, item, quantity, warehouse), its components and the routing date the extension places its own beside.</summary>
        private const string ProductionOrderXml =
            "<Application><forms><action type=\"add\"><form FormType=\"65211\" width=\"700\" height=\"500\">" +
            "<datasources><dbdatasources><action type=\"add\"><datasource tablename=\"OWOR\"/><datasource tablename=\"WOR1\"/></action></dbdatasources></datasources>" +
            "<items><action type=\"add\"><item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/><item uid=\"36\" type=\"99\"/><item uid=\"255000116\" type=\"8\"/><item uid=\"255000117\" type=\"16\"/>" +
            "<item uid=\"20\" type=\"113\"><specific><databind databound=\"1\" table=\"OWOR\" alias=\"Type\"/><ValidValues><action type=\"add\"><ValidValue value=\"S\"/><ValidValue value=\"P\"/></action></ValidValues></specific></item>" +
            "<item uid=\"10\" type=\"113\"><specific><databind databound=\"1\" table=\"OWOR\" alias=\"Status\"/><ValidValues><action type=\"add\"><ValidValue value=\"P\"/><ValidValue value=\"R\"/><ValidValue value=\"L\"/></action></ValidValues></specific></item>" +
            "<item uid=\"6\" type=\"16\"><specific><databind databound=\"1\" table=\"OWOR\" alias=\"ItemCode\"/></specific></item>" +
            "<item uid=\"12\" type=\"16\"><specific><databind databound=\"1\" table=\"OWOR\" alias=\"PlannedQty\"/></specific></item>" +
            "<item uid=\"78\" type=\"16\"><specific><databind databound=\"1\" table=\"OWOR\" alias=\"Warehouse\"/></specific></item>" +
            "<item uid=\"37\" type=\"127\"><specific><columns><action type=\"add\"><column uid=\"0\"/><column uid=\"4\"><databind databound=\"1\" table=\"WOR1\" alias=\"ItemCode\"/></column><column uid=\"U_TORDENIA_QTYP\"/>" +
            "<column uid=\"U_TORDENIA_OPTI\" type=\"113\"><ValidValues><action type=\"add\"><ValidValue value=\"Y\"/><ValidValue value=\"N\"/></action></ValidValues></column>" +
            "</action></columns></specific></item></action></items></form></action></forms></Application>";

        /// <summary>The client's production order form on a new order, with the extension attached as at its load.</summary>
        private SAPbouiCOM.Form OpenProductionOrder()
        {
            // The driver builds form 65211 from ProductionOrderXml.
            m_user.Application.SystemFormXml["65211"] = ProductionOrderXml;
            var client = m_user.Application.OpenSystemForm("65211");
            // The form is put in add mode before the extension is attached.
            client.Mode = SAPbouiCOM.BoFormMode.fm_ADD_MODE;
            // the licence client, as the add-on's plug-in starts it (the form asks it for its modules)
            m_addOn.EnableLicensing("127.0.0.1");
            // The extension is created on the client form's UniqueID and added to the add-on by
            // hand.
            m_addOn.AddSboForm(new Fensanix.Sbo.Logex.AddOn.Forms.TordeniaProductionOrderForm(m_addOn, client.UniqueID, null), false);
            return client;
        }

        /// <summary>A production order of the item (a rework: its line takes the item itself) added with the status and step list given; the client shows it with its lines (data load before and after).</summary>
        private void ShowProductionOrder(SAPbouiCOM.Form form, SAPbobsCOM.BoProductionOrderStatusEnum status, string stepList = "")
        {
            var company = m_user.Application.Company.DataCompany;
            var order = (SAPbobsCOM.ProductionOrders)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oProductionOrders);
            order.ItemNo = m_item;
            order.DueDate = DateTime.Today;
            order.ProductionOrderStatus = status;
            // The order's only line is the item itself, from the stock warehouse.
            order.Lines.ItemNo = m_item;
            order.Lines.Warehouse = m_stock.Warehouse;
            // With the default "", no step list is set on the order.
            order.UserFields.Fields.Item("U_TORDENIA_PSLK").Value = stepList;
            // On failure the DI API's last error description is shown.
            Assert.True(0 == order.Add(), company.GetLastErrorDescription());
            // The condition DocEntry = new key is used for both data sources, since WOR1 lines
            // share the header's DocEntry.
            var conditions = new SAPbouiCOM.Conditions();
            var condition = conditions.Add();
            condition.Alias = "DocEntry";
            condition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
            condition.CondVal = company.GetNewObjectKey();
            // Header and lines are loaded into the form's data sources, and the matrix is
            // refreshed from them on the next line.
            form.DataSources.DBDataSources.Item("OWOR").Query(conditions);
            form.DataSources.DBDataSources.Item("WOR1").Query(conditions);
            ((SAPbouiCOM.Matrix)form.Items.Item("37").Specific).LoadFromDataSource();
            // OK mode marks the loaded order as an existing, unchanged record.
            form.Mode = SAPbouiCOM.BoFormMode.fm_OK_MODE;
            // FORM_DATA_LOAD is raised twice with object type "202": first with BeforeAction true
            // and ActionSuccess false, then with BeforeAction false and ActionSuccess true.
            foreach (bool before in new[] { true, false })
                m_user.Application.RaiseFormDataEvent(new SAPbouiCOM.BusinessObjectInfo { FormUID = form.UniqueID, FormTypeEx = form.TypeEx,
                    EventType = SAPbouiCOM.BoEventTypes.et_FORM_DATA_LOAD, BeforeAction = before, ActionSuccess = !before, Type = "202" });
        }

        [Fact]
        public void AReleasedProductionOrderWhoseProductionStatusShowsNoneIsClosed()
        {
            // The production status combo offers only P, R and L in ProductionOrderXml.
            var form = OpenProductionOrder();
            ShowProductionOrder(form, SAPbobsCOM.BoProductionOrderStatusEnum.boposReleased);
            // Its production status combo has no selection (the field's values are not in it here); the user closes the order.
            Assert.True(m_user.SelectValue(form.UniqueID, "10", "L"), Status);
            // Success is judged by the absence of any status text starting with "Error".
            Assert.DoesNotContain(m_user.Application.StatusBar.Texts, t => t.StartsWith("Error"));
        }

        [Fact]
        public void AStepListIsChosenAgainForAPlannedProductionOrderWhoseFirstLineHasNoOptionalFlag()
        {
            // a step list of the item with one step of another item, as its form adds it
            var component = (SAPbobsCOM.Items)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            // The step's item, "S" plus the stocked item's code, must exist before the step list
            // line can name it.
            component.ItemCode = "S" + m_item;
            component.ItemName = "Step of " + m_item;
            Assert.Equal(0, component.Add());
            string stepList;
            // The step list is saved through the provider inside a transaction scope, as in
            // TheProductionStepListFormShowsTheStepListItsCallerNames.
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var provider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaProductionOrderStepListProvider(connection);
                using (var steps = provider.GetNewBO())
                {
                    steps.ParentItemCode = m_item;
                    steps.Description = "Steps of " + m_item;
                    var line = provider.GetNewAddedProductionOrderStepListLine(steps);
                    line.ChildItemCode = component.ItemCode;
                    line.Sequence = 1;
                    provider.AddBO(steps);
                    // The step list's key is both the order's U_TORDENIA_PSLK and the value chosen
                    // in the extension's combo below.
                    stepList = steps.InternalKey.ToString();
                }
                // Commits the step list so the order and the form can refer to it.
                scope.Complete();
            }
            // A planned order with that step list and a first line whose optional flag is unset: the user types
            // the quantity and chooses the step list again to have its components.
            var form = OpenProductionOrder();
            ShowProductionOrder(form, SAPbobsCOM.BoProductionOrderStatusEnum.boposPlanned, stepList);
            // Item "12" is bound to OWOR.PlannedQty, and 10 is typed into it.
            Assert.True(m_user.TypeValue(form.UniqueID, "12", "10"), Status);
            // TORDENIA_00001 is not in ProductionOrderXml; the step list is chosen there.
            Assert.True(m_user.SelectValue(form.UniqueID, "TORDENIA_00001", stepList), Status);
            // No status text may start with "Error".
            Assert.DoesNotContain(m_user.Application.StatusBar.Texts, t => t.StartsWith("Error"));
        }

        [Fact]
        public void BrowsingFromAReleasedToAPlannedProductionOrderLetsItsItemBeChanged()
        {
            // The same form is reused, so the second ShowProductionOrder replaces the loaded order
            // in place.
            var form = OpenProductionOrder();
            ShowProductionOrder(form, SAPbobsCOM.BoProductionOrderStatusEnum.boposReleased);
            // Item "6", bound to OWOR.ItemCode, is disabled on a released order.
            Assert.False(form.Items.Item("6").Enabled);
            ShowProductionOrder(form, SAPbobsCOM.BoProductionOrderStatusEnum.boposPlanned);
            // After loading a planned order into the same form, the item field must be enabled
            // again.
            Assert.True(form.Items.Item("6").Enabled, Status);
        }

        /// <summary>The client's inventory revaluation (70001): its items, FIFO and serial/batch matrices with the product's price by weight.</summary>
        private const string RevaluationXml =
            "<Application><forms><action type=\"add\"><form FormType=\"70001\">" +
            "<items><action type=\"add\"><item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/>" +
            "<item uid=\"41\" type=\"127\" left=\"5\" top=\"100\" width=\"600\" height=\"150\"><specific><columns><action type=\"add\">" +
            "<column uid=\"0\"/><column uid=\"6\"/><column uid=\"4\"/><column uid=\"1002\"/><column uid=\"2\"/><column uid=\"U_TORDENIA_PRPW\"/>" +
            "</action></columns></specific></item>" +
            "<item uid=\"1004\" type=\"127\"><specific><columns><action type=\"add\"><column uid=\"1009\"/></action></columns></specific></item>" +
            "<item uid=\"1980001014\" type=\"127\"><specific><columns><action type=\"add\">" +
            "<column uid=\"1980000001\"/><column uid=\"1980000009\"/><column uid=\"U_TORDENIA_PRPW\"/></action></columns></specific></item>" +
            "</action></items></form></action></forms></Application>";

        [Fact]
        public void TheInventoryRevaluationTakesTheItemsOfOpenCatchWeightVariances()
        {
            // an open catch-weight batch variance of the item, as a delivery of a catch-weight item leaves one
            Scalar("INSERT INTO \"TORDENIA_CWBV\" (\"InternalKey\", \"ItemCode\", \"Quantity\", \"DocStatus\") " +
                "SELECT \"TORDENIA_CWBV_S\".NEXTVAL, '" + m_item + "', 2, 'O' FROM DUMMY");
            // Registering the extension before opening 70001 lets the add-on attach it when the
            // form loads.
            m_addOn.RegisterSboForm(typeof(Fensanix.Sbo.Logex.AddOn.Forms.TordeniaInventoryRevaluationForm));
            m_user.Application.SystemFormXml["70001"] = RevaluationXml;
            var revaluation = m_user.Application.OpenSystemForm("70001");
            // The menu goes to the activated revaluation form.
            m_user.ActivateForm(revaluation.UniqueID);
            m_user.ClickMenu("1282");
            var items = (SAPbouiCOM.Matrix)revaluation.Items.Item("41").Specific;
            // One empty row is added to the items matrix before the button is pressed.
            items.AddRow(1);

            // The button must be pressable, and with the open variance of 2 inserted above the
            // item has one to take.
            Assert.True(m_user.PressButton(revaluation.UniqueID, "TORDENIA_GCWI"), Status);

            // Matrix rows count from 1; the item code must be in column 6 of some row.
            Assert.Contains(m_item, Enumerable.Range(1, items.RowCount).Select(r => ((SAPbouiCOM.EditText)items.GetCellSpecific("6", r)).Value));
        }
    }
}

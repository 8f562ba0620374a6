/*
 * Stops production for every active production order on the lines that share the given line's
 * input location. OnLoad runs only after SetFormParameters has supplied the form helper. It loads
 * orders and their component rows through RefreshProdOrderGrid, spreads the inventory found at the
 * input location over components that are not lined up, and then fills the picking grid for the
 * selected order and an aggregated grid of lined-up components. The operator may adjust the
 * remaining quantity of lined-up components and choose serial numbers per item and order. Stop
 * then, in one transaction scope, builds consume lines per order, reduces inventory locking rows,
 * consumes and closes each order, and removes the lined-up locations. The shared details table,
 * the theoretical-quantity dictionaries, the item-info cache and the serial-number map carry state
 * between these steps.
 */
namespace Fensanix.Sbo.Logex.Gui.Controls.ProductionClient
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Transactions;
    using System.Windows.Forms;
    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.DataSetClient;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Globalization;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Forms;
    using Fensanix.Foundation.Utilities;
    using Fensanix.Foundation.WinGui;
    using Fensanix.Foundation.WinGui.Sbo;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Sbo.Logex.Data.ViewObjects;
    using Form = System.Windows.Forms.Form;
    using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;

    /// <summary>
    /// Control for consuming input materials of multiple production lines.
    /// </summary>
    public partial class MultiProductionLineConsumeInputStop 
        : BaseUserControl, ISerialNumbersSelectionCaller, IFormControl
    {
        /// <summary>
        /// The logger for the class MultiProductionLineConsumeInputStop
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The form helper
        /// </summary>
        private FormHelper m_formHelper = null;

        /// <summary>Code of the production line.</summary>
        private readonly string m_prodLineCode;

        /// <summary>Code of the input warehouse location from the production line.</summary>
        private string m_inputLocCode;

        /// <summary>Table holding data for all production orders and their items.</summary>
        private DataTable m_prodOrdersItemDetailsTable;

        /// <summary>Dictionary with theoretical quantities per item-warehouse location.</summary>
        private TordeniaSortedDictionary<string, double> m_theoreticalQuantitiesPerItemLocation;

        /// <summary>Dictionary with theoretical Uom2 quantities per item-warehouse location.</summary>
        private TordeniaSortedDictionary<string, double?> m_theoreticalQuantitiesUom2PerItemLocation;

        /// <summary>Dictionary with item infos per item-batchnumber lot.</summary>
        private TordeniaSortedDictionary<string, List<ConsumeItemInfo>> m_inputItemInfosPerItemBatch;

        /// <summary>Table holding data for all lined up items.</summary>
        private DataTable m_linedUpItemsTable;

        /// <summary>Caller form for this control.</summary>
        private readonly ProductionLineDetail m_callerForm;

        /// <summary>Last dialog result for this control.</summary>
        private DialogResult m_dialogResult;

        /// <summary>
        /// Data row index currently selected in the picking items grid.
        /// </summary>
        private int m_currentRowForSerialNumbers;

        /// <summary>Starting quantity saved for last change.</summary>
        private double m_startingRemainingValue;

        /// <summary>Sum quantity saved for last change.</summary>
        private double m_sumQuantity;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiProductionLineConsumeInputStop"/> class.
        /// </summary>
        /// <param name="sboAddOn">The SBO add on.</param>
        /// <param name="prodLineCode">Code of the prodction line.</param>
        /// <param name="callerForm">Form that calls this control.</param>
        public MultiProductionLineConsumeInputStop(SboAddOn sboAddOn, string prodLineCode, ProductionLineDetail callerForm)
        {
            // Only fields are stored here; no data is read until OnLoad. The add-on reference is
            // used later to open the production order form and the serial-number dialog.
            m_sboAddOn = sboAddOn;
            m_prodLineCode = prodLineCode;
            m_callerForm = callerForm;
            InitializeComponent();
        }

        /// <summary>
        /// Called when this form has been closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The arguments.</param>
        protected void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // m_dialogResult becomes OK only after Stop has completed its transaction scope.
            // Closing after Cancel, after a failed validation, or with the initial default value
            // therefore leaves the caller form untouched.
            if (m_callerForm != null && m_dialogResult == DialogResult.OK)
            {
                m_callerForm.RefreshAll_ThreadSafe(true);
            }
        }

        /// <summary>Called when the control is loaded.</summary>
        /// <param name="e">The event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, so the parent form and base state exist before this
            // control subscribes to events or queries data.
            base.OnLoad(e);

            // Without a form helper there is no localizer for the error popups used below. The
            // control then stays empty and does not subscribe to FormClosed.
            if (m_formHelper == null)
            {
                return;
            }

            // Subscribing to the wrapper form's FormClosed lets OnFormClosed refresh the caller
            // once a successful Stop closes the form.
            ParentFormAsFensanixWinGuiForm.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
            // Returns the distinct production order doc entries shown in the orders grid. If
            // loading fails part way, this is whatever was collected before the exception,
            // possibly an empty collection.
            Collection<int> prodOrderDocEntries = RefreshProdOrderGrid();

            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                // The query checks the loaded orders for missing time registrations. A single
                // returned row is enough to block the stop.
                string query = Fensanix.Sbo.Logex.Data.SboCommands.GetMissingTimeRegistrationsForProduction(prodOrderDocEntries, dbConnection.DbTool);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                {
                    // When the recordset is not at EoF, at least one registration is missing. The
                    // popup is shown, the result is set to Cancel, and the picking and lined-up
                    // grids are left unfilled.
                    if (!rs.EoF)
                    {
                        MessageBox.Show(this.m_formHelper.Localizer, "Logex.AddOn.ProductionManager.MissingTimeRegistration.Title", "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_dialogResult = DialogResult.Cancel;
                        return;
                    }
                }
            }

            // Order matters: the picking grid needs a current row in the orders grid and the
            // details table, and the lined-up grid needs the item-info cache. RefreshProdOrderGrid
            // fills all three.
            this.RefreshPickingItemsGrid();
            this.RefreshLinedUpItemsGrid();
        }

        /// <summary>Sets the form parameters.</summary>
        /// <param name="formHelper">The form helper.</param>
        /// <param name="wrapperForm">Wrapper form holding this control.</param>
        public void SetFormParameters(FormHelper formHelper, Form wrapperForm)
        {
            // Stored before the control is parented, because OnLoad checks this field to decide
            // whether to load anything.
            m_formHelper = formHelper;

            // Only wrapper forms that are not the add-on's own form type are switched to a sizable
            // border.
            if (!(wrapperForm is Fensanix.Foundation.WinGui.Sbo.Form))
            {
                wrapperForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            }

            // With ControlBox off, the wrapper has no window close box, so the dialog is normally
            // left through the Cancel or Stop buttons. The minimum size is 600 by 400 and the
            // starting size is 960 by 720.
            wrapperForm.Text = "Stop production";
            wrapperForm.ControlBox = false;
            wrapperForm.MinimizeBox = false;
            wrapperForm.MinimumSize = new Size(600, 400);
            wrapperForm.Size = new Size(960, 720);
            this.Dock = DockStyle.Fill;
            // Setting Parent places this control inside the wrapper; Dock Fill, set just before,
            // makes it take the whole client area.
            this.Parent = wrapperForm;
            this.BringToFront();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            Form parentForm = this.Parent as Form;
            // Cancel is recorded before closing, so OnFormClosed sees a non-OK result and does not
            // refresh the caller.
            m_dialogResult = DialogResult.Cancel;

            // When the control is not hosted directly in a Form, only the result is recorded and
            // nothing is closed.
            if (parentForm == null)
            {
                return;
            }

            parentForm.Close();
        }

        #region Grid refresh

        /// <summary>
        /// Loads all data that the grids and Stop depend on. It finds the line's input location,
        /// loads the orders at that location into the orders grid, and loads their component rows
        /// into the details table. It then sums theoretical quantities per item and location, reads
        /// inventory at the location grouped by batch, and spreads that inventory proportionally
        /// over the components that are not lined up. Any exception is logged and shown, and the
        /// doc entries gathered so far are returned.
        /// </summary>
        private Collection<int> RefreshProdOrderGrid()
        {
            Collection<int> prodOrderDocEntries = new Collection<int>();

            try
            {
                // A single direct connection serves every query in this method, including the
                // item-info lookups made through itemProvider.
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(dbConnection);

                    // Get prodction line to obtain the input warehouse location of this line.
                    TordeniaOseProductionLineProvider productionLineProvider = new TordeniaOseProductionLineProvider(dbConnection);
                    TordeniaOseProductionLine productionLine = productionLineProvider.GetBO(this.m_prodLineCode);
                    // m_inputLocCode drives both queries below and the inventory read. If the line
                    // lookup returns no object, this property access throws and the catch at the
                    // end reports the error.
                    this.m_inputLocCode = productionLine.InputLocationCode;

                    // Refresh grid with all active production orders per multiple production line.
                    string query = Fensanix.Sbo.Logex.Gui.SboCommands.GetMultiProdLineOrderOverview(this.m_inputLocCode, dbConnection.DbCultureInfo, dbConnection.DbTool);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                    {
                        // Only the first table of the converted recordset is used.
                        DataTable productionOrdersTable = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs).Tables[0];

                        DataColumn qtyDoneColumn = productionOrdersTable.Columns.Add("QtyDoneStr", typeof(string));
                        qtyDoneColumn.AllowDBNull = true;
                        DataColumn qtyPlannedColumn = productionOrdersTable.Columns.Add("QtyPlannedStr", typeof(string));
                        qtyPlannedColumn.AllowDBNull = true;
                        foreach (DataRow row in productionOrdersTable.Rows)
                        {
                            // Decimals and unit come from each order row, so orders with different
                            // units are formatted independently.
                            object uomDecimals = row["UomDecimals"];
                            string uom = Convert.ToString(row["Uom"]);
                            row[qtyDoneColumn] = FormattingHelper.FormatQuantity(row["QtyDone"], uomDecimals, uom, string.Empty);
                            row[qtyPlannedColumn] = FormattingHelper.FormatQuantity(row["QtyPlanned"], uomDecimals, uom, string.Empty);
                            int prodOrderDocEntry = Convert.ToInt32(row["ProdOrderDocEntry"]);
                            // The same doc entry can appear in several rows. This check keeps the
                            // returned collection distinct, so the missing-time query gets each
                            // order once.
                            if (!prodOrderDocEntries.Contains(prodOrderDocEntry))
                            {
                                prodOrderDocEntries.Add(prodOrderDocEntry);
                            }
                        }

                        this.m_grdProdOrders_QtyDone.DataPropertyName = qtyDoneColumn.ColumnName;
                        this.m_grdProdOrders_QtyPlanned.DataPropertyName = qtyPlannedColumn.ColumnName;
                        // Binding the table can move the current row and raise SelectionChanged.
                        // On first load the details table is still null at that moment, so
                        // RefreshPickingItemsGrid returns early, and OnLoad calls it again after
                        // this method.
                        m_tordeniaProductionOrdersViewBindingSource.DataSource = productionOrdersTable;
                    }

                    // Get all the items for the selected production lines.
                    query = Fensanix.Sbo.Logex.Gui.SboCommands.GetMultiProdLineTheoreticalItemQuantities(this.m_inputLocCode, dbConnection.DbCultureInfo, dbConnection.DbTool);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                    {
                        // One row per order component, with columns such as ItemCode, Code (the
                        // lined-up storage location, empty when not lined up), BaseQty, Quantity,
                        // QuantityUom2, DocEntry and the U_TORDENIA_HBLU flag. The picking grid,
                        // the lined-up grid and Stop all read this shared table.
                        m_prodOrdersItemDetailsTable = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs).Tables[0];
                    }

                    // Fresh dictionaries replace any earlier ones, so the totals always match the
                    // details table just loaded.
                    this.m_theoreticalQuantitiesPerItemLocation = new TordeniaSortedDictionary<string, double>();
                    this.m_theoreticalQuantitiesUom2PerItemLocation = new TordeniaSortedDictionary<string, double?>();
                    this.m_inputItemInfosPerItemBatch = new TordeniaSortedDictionary<string, List<ConsumeItemInfo>>();
                    TordeniaSortedDictionary<string, double> usedQuantityItemLocation = new TordeniaSortedDictionary<string, double>();
                    TordeniaSortedDictionary<string, double?> usedQuantityUom2ItemLocation = new TordeniaSortedDictionary<string, double?>();

                    // Calculate theoretical quantities per item-warehouse location.
                    // This can then be used to equaly divide input item infos.
                    foreach (DataRow row in this.m_prodOrdersItemDetailsTable.Rows)
                    {
                        string itemCode = Convert.ToString(row["ItemCode"]);
                        // Each item's info is fetched once and cached. Later code indexes
                        // m_listOfItemInfos directly and would throw KeyNotFoundException for a
                        // code that was never cached.
                        if (!m_listOfItemInfos.ContainsKey(itemCode))
                        {
                            m_listOfItemInfos.Add(itemCode, itemProvider.GetCachedItemInfo(itemCode));
                        }

                        // The key is item code, "~", then the location Code. For example, item
                        // A100 lined up at L1 gives "A100~L1", while a component that is not lined
                        // up, with an empty Code, gives "A100~".
                        string itemLocationKey = string.Format("{0}~{1}", itemCode, row["Code"]);
                        double baseQty = Convert.ToDouble(row["BaseQty"]);
                        // Sums BaseQty across every order needing the same item at the same
                        // location. For example, orders needing 10 and 30 of A100 without a
                        // location give "A100~" = 40.
                        if (this.m_theoreticalQuantitiesPerItemLocation.ContainsKey(itemLocationKey))
                        {
                            this.m_theoreticalQuantitiesPerItemLocation[itemLocationKey] += baseQty;
                            // The Uom2 sum uses lifted nullable addition. Once a null weight
                            // enters a key's sum, that sum stays null.
                            this.m_theoreticalQuantitiesUom2PerItemLocation[itemLocationKey] += TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(baseQty, this.m_listOfItemInfos[itemCode]);
                        }
                        else
                        {
                            this.m_theoreticalQuantitiesPerItemLocation[itemLocationKey] = baseQty;
                            this.m_theoreticalQuantitiesUom2PerItemLocation[itemLocationKey] = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(baseQty, this.m_listOfItemInfos[itemCode]);
                        }
                    }

                    // Get available inventory for the selected location.
                    TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(dbConnection);
                    // Reads every inventory entry at the input location; all other filter
                    // arguments are passed as null or false. The view is walked until EoF.
                    using (TordeniaInventoryView inventoryView = inventoryProvider.GetInventoryForFEFO(this.m_inputLocCode, null, null, null, null, null, null, null, false))
                    {
                        while (!inventoryView.EoF)
                        {
                            // Each entry starts with its full available quantity and weight as
                            // used and zero waste. BatchNumber2 is not set here, so it keeps the
                            // type's default in the batch key below.
                            ConsumeItemInfo inputItemInfo = new ConsumeItemInfo
                            {
                                BatchNumber1 = inventoryView.BatchNumber,
                                BestBeforeDate = inventoryView.BestBeforeDate,
                                ItemCode = inventoryView.ItemCode,
                                ItemDescription = inventoryView.ItemName,
                                LocationCode = inventoryView.StorLocCode,
                                LogisticUnitIdentKey = inventoryView.LUID,
                                QualityStatusCode = inventoryView.QualityStatusCode,
                                QuantityUsed = inventoryView.Quantity,
                                QuantityWaste = 0,
                                SSCC = inventoryView.SSCC,
                                QuantityUom2Used = inventoryView.QuantityUom2,
                            };

                            // Inventory items not present among the order components are also
                            // cached, so later direct lookups by item code succeed.
                            if (!m_listOfItemInfos.ContainsKey(inventoryView.ItemCode))
                            {
                                m_listOfItemInfos.Add(inventoryView.ItemCode, itemProvider.GetCachedItemInfo(inventoryView.ItemCode));
                            }

                            // Entries with the same item, both batch numbers and best-before date
                            // share one list. Several logistic units or locations of one batch end
                            // up together.
                            string itemBatchKey = string.Format("{0}~{1}~{2}~{3}", inputItemInfo.ItemCode, inputItemInfo.BatchNumber1, inputItemInfo.BatchNumber2, inputItemInfo.BestBeforeDate);
                            if (!m_inputItemInfosPerItemBatch.ContainsKey(itemBatchKey))
                            {
                                m_inputItemInfosPerItemBatch[itemBatchKey] = new List<ConsumeItemInfo>();
                            }

                            m_inputItemInfosPerItemBatch[itemBatchKey].Add(inputItemInfo);

                            // Every inventory quantity of an item counts toward the "item~" key,
                            // which is the key of components without a location. All stock of the
                            // item at the input location is therefore available to those
                            // components.
                            string itemKey = inputItemInfo.ItemCode + "~";
                            if (usedQuantityItemLocation.ContainsKey(itemKey))
                            {
                                usedQuantityItemLocation[itemKey] += inputItemInfo.QuantityUsed;
                                usedQuantityUom2ItemLocation[itemKey] += inputItemInfo.QuantityUom2Used;
                            }
                            else
                            {
                                usedQuantityItemLocation[itemKey] = inputItemInfo.QuantityUsed;
                                usedQuantityUom2ItemLocation[itemKey] = inputItemInfo.QuantityUom2Used;
                            }

                            inventoryView.MoveNext();
                        }
                    }

                    // Deep copies are decremented row by row below, leaving the member totals
                    // intact for Stop and for the lined-up handling.
                    TordeniaSortedDictionary<string, double> tempTheoreticalQuantitiesPerItemLocation = RuntimeHelper.DeepCopy(this.m_theoreticalQuantitiesPerItemLocation);
                    TordeniaSortedDictionary<string, double?> tempTheoreticalQuantitiesUom2PerItemLocation = RuntimeHelper.DeepCopy(this.m_theoreticalQuantitiesUom2PerItemLocation);

                    // Equaly divide input item infos by theoretical quantities per item-warehouse location.
                    foreach (DataRow row in this.m_prodOrdersItemDetailsTable.Rows)
                    {
                        string itemCode = Convert.ToString(row["ItemCode"]);
                        string itemLocationKey = string.Format("{0}~{1}", itemCode, row["Code"]);
                        double theoreticalQty = Convert.ToDouble(row["BaseQty"]);
                        int decimals = this.m_listOfItemInfos[itemCode].UomDecimals;

                        // Already picked (consumption of linedup is not filled)
                        if (Tester.IsNullOrEmpty(row["Code"]))
                        {
                            double usedQuantity;
                            if (usedQuantityItemLocation.TryGetValue(itemLocationKey, out usedQuantity))
                            {
                                // Math.Max keeps the divisor at least 0.000001, so a remaining
                                // theoretical of zero cannot cause a division by zero.
                                double rowQty = FormattingHelper.RoundSAPDecimal((usedQuantity * theoreticalQty) / Math.Max(0.000001, tempTheoreticalQuantitiesPerItemLocation[itemLocationKey]), decimals);
                                row["Quantity"] = rowQty;
                                tempTheoreticalQuantitiesPerItemLocation[itemLocationKey] = FormattingHelper.RoundSAPDecimal(tempTheoreticalQuantitiesPerItemLocation[itemLocationKey] - theoreticalQty, decimals);
                                usedQuantityItemLocation[itemLocationKey] = FormattingHelper.RoundSAPDecimal(usedQuantity - rowQty, decimals);
                            }
                            else
                            {
                                // An item with no stock at the input location shows zero consumed.
                                row["Quantity"] = 0d;
                            }

                            // Weight is split only for catch-weight items. The .Value call throws
                            // if CalculateWeightFromPieces returns null for such an item.
                            if (this.m_listOfItemInfos[itemCode].IsCatchWeightItem)
                            {
                                double rowUom2Weight = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(theoreticalQty, this.m_listOfItemInfos[itemCode]).Value;
                                double? usedQuantityUom2;
                                if (usedQuantityUom2ItemLocation.TryGetValue(itemLocationKey, out usedQuantityUom2))
                                {
                                    double weight = (usedQuantityUom2.Value * rowUom2Weight);
                                    double quantitiesUom2ForTheoreticalQuantities = 0.000001;
                                    // The weight share follows the same pattern as the quantity
                                    // share: available weight times this row's weight, divided by
                                    // the remaining theoretical weight, rounded to the item's Uom2
                                    // decimals.
                                    double rowQtyUom2 = FormattingHelper.RoundSAPDecimal(weight / Math.Max(quantitiesUom2ForTheoreticalQuantities, tempTheoreticalQuantitiesUom2PerItemLocation[itemLocationKey].Value), this.m_listOfItemInfos[itemCode].Uom2Decimals);
                                    row["QuantityUom2"] = rowQtyUom2;
                                    tempTheoreticalQuantitiesUom2PerItemLocation[itemLocationKey] = FormattingHelper.RoundSAPDecimal(tempTheoreticalQuantitiesUom2PerItemLocation[itemLocationKey].Value - rowUom2Weight, this.m_listOfItemInfos[itemCode].Uom2Decimals);
                                    usedQuantityItemLocation[itemLocationKey] = FormattingHelper.RoundSAPDecimal(usedQuantity - rowQtyUom2, decimals);
                                }
                                else
                                {
                                    // A catch-weight item with no weight total for its key shows
                                    // zero weight.
                                    row["QuantityUom2"] = 0d;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown, but the method still returns. The member tables
                // and dictionaries may be only partly built afterwards.
                s_log.Error(string.Empty, ex);
                MessageBox.Show(m_formHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return prodOrderDocEntries;
        }

        /// <summary>
        /// Shows the components of the order selected in the orders grid that are not lined up,
        /// with a column counting the serial numbers chosen for each item in that order.
        /// </summary>
        private void RefreshPickingItemsGrid()
        {
            // Returns early on first binding and whenever no order row is current, for example
            // when no orders exist.
            if (this.m_prodOrdersItemDetailsTable == null || this.m_grdProdOrders.CurrentRow == null)
            {
                return;
            }

            // DocEntry is read from the hidden column of the current order row, not from the
            // visible DocNum.
            int selectedProdDocEntry = Convert.ToInt32(this.m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdOrderDocEntry.Index].Value);

            // The column is added only once because the details table persists across selection
            // changes.
            if (!this.m_prodOrdersItemDetailsTable.Columns.Contains("SerialNumbers"))
            {
                this.m_prodOrdersItemDetailsTable.Columns.Add("SerialNumbers", typeof(string));
            }

            m_pickingItemsBindingSource.DataSource = m_prodOrdersItemDetailsTable;
            // For selected order 123, only rows whose DocEntry is 123 and whose U_TORDENIA_HBLU is
            // "N" or null stay visible. Lined-up rows ("Y") appear only in the lined-up grid.
            m_pickingItemsBindingSource.Filter = string.Format(
                "{0} = {1} AND ( {2} = {3} OR {2} IS NULL )",
                DataSetCommandHelper.EscapeColumnName("DocEntry"),
                DataSetCommandHelper.FormatAndEscapeColumnValue(selectedProdDocEntry, CultureInfo.InvariantCulture),
                DataSetCommandHelper.EscapeColumnName("U_TORDENIA_HBLU"),
                DataSetCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture));

            // The designer names describe string properties, but these rebind the columns to the
            // raw detail-table columns. Formatting for display happens in
            // m_grdPickingItems_CellFormatting.
            this.m_grdPickingItems_ItemCode.DataPropertyName = "ItemCode";
            this.m_grdPickingItems_ItemDescr.DataPropertyName = "ItemName";
            this.m_grdPickingItems_QtyTheoreticalStr.DataPropertyName = "BaseQty";
            this.m_grdPickingItems_QtyConsumedStr.DataPropertyName = "Quantity";
            this.m_grdPickingItems_QtyUom2ConsumedStr.DataPropertyName = "QuantityUom2";
            this.m_grdPickingItems_SerialNumbers.DataPropertyName = "SerialNumbers";

            // Only the rows visible after filtering are visited. The count is written into the
            // bound DataRow, so the grid shows it through data binding.
            foreach (DataGridViewRow row in m_grdPickingItems.Rows)
            {
                var dataRow = ((DataRowView)row.DataBoundItem).Row;

                var itemCode = dataRow["ItemCode"] as string;
                // The key has the form "A100#123": item code, "#", then the order's doc entry.
                // Serial numbers are therefore kept per item per order.
                string rowKey = GetRowUniqueKey(selectedProdDocEntry, itemCode);

                TordeniaDictionary<string, SerialNumberDetails> serialNumbers;
                if (!m_serialNumbersByRowKey.TryGetValue(rowKey, out serialNumbers))
                {
                    // Items without any selection, or with a null dictionary stored, show "0".
                    dataRow["SerialNumbers"] = "0";
                }
                else
                {
                    if (serialNumbers != null)
                        dataRow["SerialNumbers"] = serialNumbers.Count.ToString();
                    else
                        dataRow["SerialNumbers"] = "0";
                }
            }
        }

        /// <summary>
        /// Builds a separate table with one row per lined-up item and location across all orders.
        /// Its columns are the total theoretical quantity, the consumed quantity (initially that
        /// theoretical total) and the rest the operator may edit. It is shown filtered in the
        /// lined-up grid, and Stop later reads all of its rows.
        /// </summary>
        private void RefreshLinedUpItemsGrid()
        {
            if (this.m_prodOrdersItemDetailsTable == null)
            {
                return;
            }

            // Selects every component flagged "Y" in U_TORDENIA_HBLU, regardless of the order
            // currently selected.
            DataRow[] linedUpRows = this.m_prodOrdersItemDetailsTable.Select(string.Format("{0} = {1}", DataSetCommandHelper.EscapeColumnName("U_TORDENIA_HBLU"), DataSetCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture)));
            List<int> prodDocEntries = new List<int>();
            foreach (DataRow row in linedUpRows)
            {
                int prodDocEntry = (int)row["DocEntry"];
                if (!prodDocEntries.Contains(prodDocEntry))
                {
                    prodDocEntries.Add(prodDocEntry);
                }
            }

            // The table is recreated on each call, so any quantities the operator edited earlier
            // are discarded.
            this.m_linedUpItemsTable = new DataTable();
            this.m_linedUpItemsTable.Columns.Add("ItemCode", typeof(string));
            this.m_linedUpItemsTable.Columns.Add("ItemName", typeof(string));
            this.m_linedUpItemsTable.Columns.Add("InvntryUom", typeof(string));
            this.m_linedUpItemsTable.Columns.Add("U_TORDENIA_UOM2", typeof(string));
            this.m_linedUpItemsTable.Columns.Add("U_TORDENIA_UOMD", typeof(int));
            this.m_linedUpItemsTable.Columns.Add("U_TORDENIA_UM2D", typeof(int));
            this.m_linedUpItemsTable.Columns.Add("U_TORDENIA_ALUS", typeof(string));
            this.m_linedUpItemsTable.Columns.Add("BaseQty", typeof(double));
            this.m_linedUpItemsTable.Columns.Add("QtyConsumed", typeof(double));
            this.m_linedUpItemsTable.Columns.Add("Quantity", typeof(double));
            this.m_linedUpItemsTable.Columns.Add("QtyUom2Consumed", typeof(double));
            this.m_linedUpItemsTable.Columns.Add("QuantityUom2", typeof(double));
            this.m_linedUpItemsTable.Columns.Add("Code", typeof(string));

            TordeniaSortedDictionary<string, DataRow> linedUpItemsTableRowLookup = new TordeniaSortedDictionary<string, DataRow>();
            foreach (DataRow row in linedUpRows)
            {
                DataRow newRow;
                // Same "item~location" key format as the theoretical dictionaries, so Stop can
                // look up totals for each table row.
                string lookupKey = string.Format("{0}~{1}", row["ItemCode"], row["Code"]);
                // When the key already exists, this row is merged into it. BaseQty is summed and
                // the consumed quantity is reset to that sum.
                if (linedUpItemsTableRowLookup.TryGetValue(lookupKey, out newRow))
                {
                    newRow["BaseQty"] = Convert.ToDouble(newRow["BaseQty"]) + Convert.ToDouble(row["BaseQty"]);
                    newRow["QtyConsumed"] = newRow["BaseQty"];
                    object uom2WeightFromPieces = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(Convert.ToDouble(newRow["QtyConsumed"]), m_listOfItemInfos[newRow["ItemCode"] as string]);
                    // The weight is replaced only when one is computed; otherwise the previous
                    // weight or DBNull remains.
                    if (uom2WeightFromPieces != null)
                    {
                        newRow["QtyUom2Consumed"] = uom2WeightFromPieces;
                    }

                    // Rest equals the first row's Quantity minus every BaseQty for the key. For
                    // example, with Quantity 50 and needs of 4 and 6, the first row stores 46 and
                    // the merge leaves 40.
                    newRow["Quantity"] = Convert.ToDouble(newRow["Quantity"]) - Convert.ToDouble(row["BaseQty"]);
                }
                else
                {
                    object uom2WeightFromPieces = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(Convert.ToDouble(row["BaseQty"]), m_listOfItemInfos[row["ItemCode"] as string]);
                    // DataRow cells cannot hold null, so a missing weight is stored as
                    // DBNull.Value.
                    if (uom2WeightFromPieces == null)
                    {
                        uom2WeightFromPieces = DBNull.Value;
                    }

                    // This writes back into the shared details row, so the new aggregate row
                    // starts from Quantity minus the first BaseQty.
                    row["Quantity"] = Convert.ToDouble(row["Quantity"]) - Convert.ToDouble(row["BaseQty"]);
                    // Rows.Add returns the new DataRow, which is kept in the lookup so later rows
                    // with the same key merge into it.
                    linedUpItemsTableRowLookup[lookupKey] = this.m_linedUpItemsTable.Rows.Add(new object[]
                    {
                        row["ItemCode"],
                        row["ItemName"],
                        row["InvntryUom"],
                        row["U_TORDENIA_UOM2"],
                        row["U_TORDENIA_UOMD"],
                        row["U_TORDENIA_UM2D"],
                        row["U_TORDENIA_ALUS"],
                        Convert.ToDouble(row["BaseQty"]),
                        Convert.ToDouble(row["BaseQty"]),
                        row["Quantity"],
                        uom2WeightFromPieces,
                        row["QuantityUom2"],
                        row["Code"],
                    });

                    // Only save the original quantity if it wasn't done already in a previous iterations.
                    if (!this.originalRemainingInventoryQuantitiesByLoc.ContainsKey(lookupKey) && row["Quantity"] != DBNull.Value && Convert.ToDouble(row["Quantity"]) > 0)
                    {
                        // The field is not reset between calls, so only the first positive rest
                        // for each key is kept across refreshes.
                        originalRemainingInventoryQuantitiesByLoc[lookupKey] = Convert.ToDouble(row["Quantity"]);
                    }
                }
            }

            // Binding the freshly built table replaces any previous lined-up data in the grid.
            m_linedUpItemsBindingSource.DataSource = m_linedUpItemsTable;
            // Rows flagged "Y" in U_TORDENIA_ALUS stay in the table but are hidden from the grid.
            m_linedUpItemsBindingSource.Filter = string.Format(
                "{0} = {1} OR {0} IS NULL",
                DataSetCommandHelper.EscapeColumnName("U_TORDENIA_ALUS"),
                DataSetCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture));
            // As with the picking grid, the designer's string-property names are replaced by the
            // raw table column names. The rest column is bound to Quantity.
            this.m_grdLinedUpItems_ItemCode.DataPropertyName = "ItemCode";
            this.m_grdLinedUpItems_ItemDescr.DataPropertyName = "ItemName";
            this.m_grdLinedUpItems_QtyTheoreticalStr.DataPropertyName = "BaseQty";
            this.m_grdLinedUpItems_QtyConsumedStr.DataPropertyName = "QtyConsumed";
            this.m_grdLinedUpItems_QtyUom2ConsumedStr.DataPropertyName = "QtyUom2Consumed";
            this.m_grdLinedUpItems_QtyRestStr.DataPropertyName = "Quantity";
            this.m_grdLinedUpItems_StorLoc.DataPropertyName = "Code";
        }

        /// <summary>
        /// Selecting another order shows that order's components, filtered anew over the same
        /// details table.
        /// </summary>
        private void m_grdProdOrders_SelectionChanged(object sender, EventArgs e)
        {
            this.RefreshPickingItemsGrid();
        }

        /// <summary>
        /// Formats quantity cells with the item's inventory unit and its decimals, and the weight
        /// cell with the Uom2 unit and decimals. The values are read from the bound detail row.
        /// </summary>
        private void m_grdPickingItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells (row index -1) and an empty grid are skipped.
            if (e.RowIndex >= 0 && m_grdPickingItems.Rows.Count > 0)
            {
                if (e.ColumnIndex == m_grdPickingItems_QtyTheoreticalStr.Index || e.ColumnIndex == m_grdPickingItems_QtyConsumedStr.Index)
                {
                    DataRow row = ((DataRowView)m_grdPickingItems.Rows[e.RowIndex].DataBoundItem).Row;
                    object uomDecimals = row["U_TORDENIA_UOMD"];
                    string uom = Convert.ToString(row["InvntryUom"]);
                    e.Value = FormattingHelper.FormatQuantity(e.Value, uomDecimals, uom, 0);
                    e.FormattingApplied = true;
                }

                // The weight column is formatted for every item here, unlike the lined-up grid,
                // which formats weight only for catch-weight items.
                if (e.ColumnIndex == m_grdPickingItems_QtyUom2ConsumedStr.Index)
                {
                    DataRow row = ((DataRowView)m_grdPickingItems.Rows[e.RowIndex].DataBoundItem).Row;
                    object uom2Decimals = row["U_TORDENIA_UM2D"];
                    string uom2 = Convert.ToString(row["U_TORDENIA_UOM2"]);
                    e.Value = FormattingHelper.FormatQuantity(e.Value, uom2Decimals, uom2, 0);
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// Formats the lined-up grid. For the cell currently being edited, a null unit is passed,
        /// while every other quantity cell gets the inventory unit.
        /// </summary>
        private void m_grdLinedUpItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && m_grdLinedUpItems.Rows.Count > 0)
            {
                if (e.ColumnIndex == m_grdLinedUpItems_QtyTheoreticalStr.Index || e.ColumnIndex == m_grdLinedUpItems_QtyConsumedStr.Index || e.ColumnIndex == m_grdLinedUpItems_QtyRestStr.Index)
                {
                    DataRow row = ((DataRowView)m_grdLinedUpItems.Rows[e.RowIndex].DataBoundItem).Row;
                    object uomDecimals = row["U_TORDENIA_UOMD"];
                    // The unit is null only when the grid is in edit mode and the current cell is
                    // exactly this row and column.
                    string uom = m_grdLinedUpItems.IsCurrentCellInEditMode && m_grdLinedUpItems.CurrentCell != null && m_grdLinedUpItems.CurrentCell.RowIndex == e.RowIndex && m_grdLinedUpItems.CurrentCell.ColumnIndex == e.ColumnIndex ? null : Convert.ToString(Convert.ToString(row["InvntryUom"]));
                    e.Value = FormattingHelper.FormatQuantity(e.Value, uomDecimals, uom, 0);
                    e.FormattingApplied = true;
                }

                if (e.ColumnIndex == m_grdLinedUpItems_QtyUom2ConsumedStr.Index)
                {
                    DataRow row = ((DataRowView)m_grdLinedUpItems.Rows[e.RowIndex].DataBoundItem).Row;
                    object uom2Decimals = row["U_TORDENIA_UM2D"];
                    string uom2 = Convert.ToString(row["U_TORDENIA_UOM2"]);
                    var itemCode = row["ItemCode"] as string;
                    // Non-catch-weight items keep their raw weight value because FormattingApplied
                    // is not set. The cache indexer throws for an item never cached.
                    if (m_listOfItemInfos[itemCode].IsCatchWeightItem)
                    {
                        e.Value = FormattingHelper.FormatQuantity(e.Value, uom2Decimals, uom2, 0);
                        e.FormattingApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// Captures the invariant for an edit of the rest column: rest plus consumed stays
        /// constant. For example, rest 40 and consumed 10 give a sum of 50.
        /// </summary>
        private void m_grdLinedUpItems_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == m_grdLinedUpItems_QtyRestStr.Index)
            {
                this.m_startingRemainingValue = Convert.ToDouble(m_grdLinedUpItems.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                this.m_sumQuantity = this.m_startingRemainingValue + Convert.ToDouble(m_grdLinedUpItems.Rows[e.RowIndex].Cells[m_grdLinedUpItems_QtyConsumedStr.Index].Value);
            }
        }

        /// <summary>
        /// After an edit of the rest column is committed, consumed is recomputed as the saved sum
        /// minus the new rest, keeping the total fixed.
        /// </summary>
        private void m_grdLinedUpItems_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && m_grdLinedUpItems.Rows.Count > 0)
            {
                if (e.ColumnIndex == m_grdLinedUpItems_QtyRestStr.Index)
                {
                    DataRow changedRow = ((DataRowView)m_grdLinedUpItems.Rows[e.RowIndex].DataBoundItem).Row;
                    // Consumed is first reset to the theoretical quantity and then overwritten
                    // once the entry is accepted.
                    changedRow["QtyConsumed"] = changedRow["BaseQty"];

                    ////Calculate quantity entered.
                    double newQuantity = Convert.ToDouble(changedRow["Quantity"]);
                    // With sum 50 and new rest 35, consumed becomes 15.
                    double sumQuantity = this.m_sumQuantity - newQuantity;
                    // Rejects an entry when consumed would fall below the theoretical quantity or
                    // when the rest is negative. With theoretical 10 and sum 50, any rest above 40
                    // or below 0 is refused.
                    if ((sumQuantity < Convert.ToDouble(this.m_grdLinedUpItems.Rows[e.RowIndex].Cells[this.m_grdLinedUpItems_QtyTheoreticalStr.Index].Value))
                        || (newQuantity < 0))
                    {
                        MessageBox.Show(m_formHelper.Localizer, "Logex.AddOn.ProductionManager.ExceedInventoryQuantity.Title", "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_dialogResult = DialogResult.Cancel;
                        // Writing the starting value back raises this handler again. That pass
                        // recomputes consumed from the original rest, restoring the row.
                        m_grdLinedUpItems.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.m_startingRemainingValue;
                        return;
                    }

                    changedRow["QtyConsumed"] = sumQuantity;

                    TordeniaItemInfo itemInfo = m_listOfItemInfos[changedRow["ItemCode"] as string];
                    // For catch-weight items the consumed weight follows the new piece quantity;
                    // other items keep their weight value.
                    if (itemInfo.IsCatchWeightItem)
                    {
                        changedRow["QtyUom2Consumed"] = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(sumQuantity, itemInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Applies only to the consumed column. The rest is set to the row's Quantity minus the
        /// typed consumed value; for example, Quantity 40 and a typed 12 give a rest of 28.
        /// </summary>
        private void m_grdLinedUpItems_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex == this.m_grdLinedUpItems_QtyConsumedStr.Index)
            {
                DataRow changedRow = ((DataRowView)m_grdLinedUpItems.Rows[e.RowIndex].DataBoundItem).Row;
                // e.Value is still the typed input here, converted with the current culture.
                this.m_grdLinedUpItems[m_grdLinedUpItems_QtyRestStr.Index, e.RowIndex].Value = (Convert.ToDouble(changedRow["Quantity"]) - Convert.ToDouble(e.Value));
            }
        }

        #endregion


        #region Stop
        /// <summary>
        /// Commits the stop. It validates that no follow-up orders are open, then builds consume
        /// lines per order: first from the stock batches for components without a location, then
        /// from the lined-up rows using the operator's consumed quantities. It reduces the
        /// order-level inventory locks, consumes and closes every order, deletes lined-up
        /// locations, and completes the transaction.
        /// </summary>
        private void m_btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is restored when the using block ends, including after an
                // exception.
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    // Every write below shares one ambient transaction. An early return or an
                    // exception leaves Complete uncalled, so disposing the scope rolls the changes
                    // back.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    using (SboConnection sboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                    {
                        TordeniaInventoryLockingDetailProvider inventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(sboConnection);
                        TordeniaItemTransactionalInfoProviderBase itemTransInfoProvider = new TordeniaItemTransactionalInfoProviderBase(sboConnection);
                        TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider();
                        // Caches the transactional info key per item, batch numbers and
                        // best-before date, so each combination is looked up only once.
                        TordeniaDictionary<string, int?> prodOrderInvLockingItemTransInfoBuffer = new TordeniaDictionary<string, int?>();
                        // Object type passed to every locking-detail lookup below.
                        string prodOrderObjectType = "202";

                        /* VALIDATION */
                        List<int> allDocEntries = new List<int>();
                        // Reads all orders from the table bound in RefreshProdOrderGrid. If that
                        // binding never happened, the cast to DataTable throws and the catch
                        // reports it.
                        foreach (DataRow prodOrder in ((DataTable)m_tordeniaProductionOrdersViewBindingSource.DataSource).Rows)
                        {
                            allDocEntries.Add(Convert.ToInt32(prodOrder["ProdOrderDocEntry"]));
                        }

                        // Ensure no production orders are open meanwhile.
                        string openProdOrdersQry = Fensanix.Sbo.Logex.Gui.SboCommands.GetOpenFollowUpProductionOrders(allDocEntries, sboConnection.DbCultureInfo);
                        // Any returned row aborts the stop. The DocNums are joined, for example
                        // "1001, 1002", and passed to the message.
                        using (ISboRecordset openProdOrders = SboRecordsetHelper.RunQuery(s_log, openProdOrdersQry, sboConnection))
                        {
                            if (openProdOrders.RecordCount > 0)
                            {
                                StringBuilder builder = new StringBuilder();
                                string separator = "";
                                while (!openProdOrders.EoF)
                                {
                                    builder.Append(separator);
                                    builder.Append(openProdOrders.GetTypedValue<int>("DocNum"));
                                    separator = ", ";
                                    openProdOrders.MoveNext();
                                }

                                MessageBox.Show(m_formHelper.Localizer, "Logex.AddOn.ProductionManager.OpenProductionOrders.Message", "Logex.AddOn.ProductionManager.OpenProductionOrders.Title", MessageBoxButtons.OK, MessageBoxIcon.Error, builder.ToString());
                                // Returning inside the scope commits nothing.
                                return;
                            }
                        }

                        // Theoretical quantity lookup per item and per inv location.
                        TordeniaSortedDictionary<int, List<ConsumeItemInfo>> itemInfosPerProdOrder = new TordeniaSortedDictionary<int, List<ConsumeItemInfo>>();
                        // The batches are deep-copied, so the member data stays intact if the stop
                        // is retried. Within one batch, the copied entries' QuantityUsed is
                        // reduced as rows take their share.
                        foreach (var linedUpItemInfo in RuntimeHelper.DeepCopy(this.m_inputItemInfosPerItemBatch))
                        {
                            // Each batch starts from full theoretical totals, so every batch is
                            // spread over all matching rows in proportion to their BaseQty.
                            TordeniaSortedDictionary<string, double> theoreticalQuantitiesPerItemLocation = RuntimeHelper.DeepCopy(this.m_theoreticalQuantitiesPerItemLocation);
                            TordeniaSortedDictionary<string, double?> theoreticalQuantities2PerItemLocation = RuntimeHelper.DeepCopy(this.m_theoreticalQuantitiesUom2PerItemLocation);
                            foreach (DataRow row in this.m_prodOrdersItemDetailsTable.Rows)
                            {
                                string itemCode = Convert.ToString(row["ItemCode"]);
                                if (!m_listOfItemInfos.ContainsKey(itemCode))
                                {
                                    m_listOfItemInfos.Add(itemCode, itemProvider.GetCachedItemInfo(itemCode));
                                }

                                string itemKey = itemCode + "~";
                                // Only components without a location whose item matches the batch
                                // key are fed. The "~" after the code stops item A1 from matching
                                // a batch of A10.
                                if (Tester.IsNullOrEmpty(row["Code"]) && linedUpItemInfo.Key.StartsWith(itemKey))
                                {
                                    double theQty = Convert.ToDouble(row["BaseQty"]);
                                    int decimals = m_listOfItemInfos[itemCode].UomDecimals;

                                    /* RESOLVE QUANTITY */
                                    double consumedQtyForTheLoc = 0.0;
                                    foreach (ConsumeItemInfo itemInfo in linedUpItemInfo.Value)
                                    {
                                        consumedQtyForTheLoc += itemInfo.QuantityUsed;
                                    }

                                    // Same split as in RefreshProdOrderGrid, here per batch. For a
                                    // batch of 25 and rows of 10 and 30, the first row gets
                                    // 25*10/40 = 6.25 and the second takes the 18.75 left.
                                    double rowQty = FormattingHelper.RoundSAPDecimal((consumedQtyForTheLoc * theQty) / Math.Max(0.000001, theoreticalQuantitiesPerItemLocation[itemKey]), decimals);
                                    theoreticalQuantitiesPerItemLocation[itemKey] = FormattingHelper.RoundSAPDecimal(theoreticalQuantitiesPerItemLocation[itemKey] - theQty, decimals);

                                    /* RESOLVE QUANTITY UOM2 */
                                    double totalConsumedQtyUom2ForTheLoc = 0.0;
                                    if (m_listOfItemInfos[itemCode].IsCatchWeightItem)
                                    {
                                        double rowUom2Weight = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(theQty, m_listOfItemInfos[itemCode]).Value;
                                        foreach (ConsumeItemInfo itemInfo in linedUpItemInfo.Value)
                                        {
                                            totalConsumedQtyUom2ForTheLoc += itemInfo.QuantityUom2Used.Value;
                                        }

                                        double weight = (totalConsumedQtyUom2ForTheLoc * rowUom2Weight);
                                        double quantitiesUom2ForTheoreticalQuantities = 0.000001;
                                        // The variable now holds this row's weight share rather
                                        // than the batch total; the caps below use it.
                                        totalConsumedQtyUom2ForTheLoc = FormattingHelper.RoundSAPDecimal(weight / Math.Max(quantitiesUom2ForTheoreticalQuantities, theoreticalQuantities2PerItemLocation[itemKey].Value), m_listOfItemInfos[itemCode].Uom2Decimals);
                                        theoreticalQuantities2PerItemLocation[itemKey] = FormattingHelper.RoundSAPDecimal(theoreticalQuantities2PerItemLocation[itemKey].Value - rowUom2Weight, m_listOfItemInfos[itemCode].Uom2Decimals);
                                    }

                                    /* RESOLVE ITEM INFO TO PROD ORDER MAPPING */
                                    foreach (ConsumeItemInfo inputItemInfo in linedUpItemInfo.Value)
                                    {
                                        // Entries already drained below 0.0000005 are skipped;
                                        // once the row's share falls below that value, the loop
                                        // stops.
                                        if (inputItemInfo.QuantityUsed > 0.0000005)
                                        {
                                            if (rowQty < 0.0000005)
                                            {
                                                break;
                                            }

                                            // A copy receives the allocated amount while the
                                            // original's remainder shrinks. For example, with
                                            // entries of 4 and 5 and a row share of 6.25, the
                                            // copies get 4 and 2.25, and 2.75 stays on the second
                                            // entry.
                                            ConsumeItemInfo consumeItemInfo = RuntimeHelper.DeepCopy(inputItemInfo);

                                            if (consumeItemInfo.QuantityUsed > rowQty)
                                            {
                                                consumeItemInfo.QuantityUsed = rowQty;
                                            }

                                            inputItemInfo.QuantityUsed = FormattingHelper.RoundSAPDecimal(inputItemInfo.QuantityUsed - consumeItemInfo.QuantityUsed, decimals);
                                            rowQty = FormattingHelper.RoundSAPDecimal(rowQty - consumeItemInfo.QuantityUsed, decimals);

                                            // Update Uom2 only if item is catch weigth
                                            if (m_listOfItemInfos[itemCode].IsCatchWeightItem)
                                            {
                                                // The copy's weight is capped at the row's computed
                                                // weight share.
                                                if (consumeItemInfo.QuantityUom2Used > totalConsumedQtyUom2ForTheLoc)
                                                {
                                                    consumeItemInfo.QuantityUom2Used = totalConsumedQtyUom2ForTheLoc;
                                                }

                                                inputItemInfo.QuantityUom2Used = FormattingHelper.RoundSAPDecimal(inputItemInfo.QuantityUom2Used.Value - consumeItemInfo.QuantityUom2Used.Value, m_listOfItemInfos[itemCode].Uom2Decimals);
                                                rowQty = FormattingHelper.RoundSAPDecimal(totalConsumedQtyUom2ForTheLoc - consumeItemInfo.QuantityUom2Used.Value, m_listOfItemInfos[itemCode].Uom2Decimals);
                                            }

                                            // Prepare the consume itemInfo data.
                                            int prodDocEntry = Convert.ToInt32(row["DocEntry"]);
                                            if (!itemInfosPerProdOrder.ContainsKey(prodDocEntry))
                                            {
                                                itemInfosPerProdOrder.Add(prodDocEntry, new List<ConsumeItemInfo>());
                                            }

                                            // Serial numbers chosen for this item in this order
                                            // are attached to every consume line built for the
                                            // row, but only when at least one was chosen.
                                            string rowKey = GetRowUniqueKey(prodDocEntry, itemCode);
                                            TordeniaDictionary<string, SerialNumberDetails> listOfSerialNumbers;
                                            if (this.m_serialNumbersByRowKey.TryGetValue(rowKey, out listOfSerialNumbers))
                                            {
                                                if (listOfSerialNumbers != null && listOfSerialNumbers.Count > 0)
                                                {
                                                    consumeItemInfo.ListOfSerialNumbersUsed = listOfSerialNumbers;
                                                }
                                            }

                                            itemInfosPerProdOrder[prodDocEntry].Add(consumeItemInfo);
                                        }
                                    }
                                }
                            }
                        }

                        /* UPDATE QUANTITIES IN THE OVERVIEW GRID */
                        TordeniaOseStorageLocationProvider ossProvider = new TordeniaOseStorageLocationProvider(sboConnection);
                        // This iterates the whole lined-up table, including rows that the grid
                        // filter hides because U_TORDENIA_ALUS is "Y". It uses the consumed quantity
                        // the operator may have changed.
                        foreach (DataRow row in this.m_linedUpItemsTable.Rows)
                        {
                            // Code is the lined-up storage location, and together with the item it
                            // matches the "item~location" key format.
                            string stor = Convert.ToString(row["Code"]);
                            string item = Convert.ToString(row["ItemCode"]);

                            // Get item information in case there are multiple orders for an item but not all of them are lined up.
                            double consumedQuantity = Convert.ToDouble(row["QtyConsumed"]);
                            bool lockQuantityLeft;
                            // Requests the inventory entries needed to consume the row's
                            // QtyConsumed of this item at this location. Those entries replace the
                            // stock snapshot taken at load.
                            Collection<InventoryItemInfo> inventoryInfoByItemAndLocation = ossProvider.GetItemsToConsume(stor, null, item, null, null, null, null, consumedQuantity, false, out lockQuantityLeft);
                            // The entries are grouped by batch as at load, now including the
                            // second batch number.
                            var inputItemInfosPerItemBatch = new TordeniaSortedDictionary<string, List<ConsumeItemInfo>>();
                            foreach (InventoryItemInfo inventoryItem in inventoryInfoByItemAndLocation)
                            {
                                ConsumeItemInfo inputItemInfo = new ConsumeItemInfo
                                {
                                    BatchNumber1 = inventoryItem.BatchNumber,
                                    BatchNumber2 = inventoryItem.SecondBatchNumber,
                                    BestBeforeDate = inventoryItem.BestBeforeDate,
                                    ItemCode = inventoryItem.ItemCode,
                                    ItemDescription = inventoryItem.ItemDescription,
                                    LocationCode = inventoryItem.LocationCode,
                                    LogisticUnitIdentKey = inventoryItem.LogisticUnitIdentKey,
                                    QualityStatusCode = inventoryItem.QualityStatusCode,
                                    QuantityUsed = inventoryItem.Quantity,
                                    QuantityUom2Used = inventoryItem.QuantityUom2,
                                    SSCC = inventoryItem.SSCC,
                                };

                                string itemBatchKey = string.Format("{0}~{1}~{2}~{3}", inputItemInfo.ItemCode, inputItemInfo.BatchNumber1, inputItemInfo.BatchNumber2, inputItemInfo.BestBeforeDate);
                                if (!inputItemInfosPerItemBatch.ContainsKey(itemBatchKey))
                                {
                                    inputItemInfosPerItemBatch[itemBatchKey] = new List<ConsumeItemInfo>();
                                }

                                inputItemInfosPerItemBatch[itemBatchKey].Add(inputItemInfo);
                            }

                            foreach (var linedUpItemInfo in inputItemInfosPerItemBatch)
                            {
                                // Get available quantity for this location and item.
                                string itemLocKey = item + "~" + stor;
                                // Theoretical totals are reread from the member dictionaries for
                                // each batch. The indexer throws if the "item~location" key was
                                // never built at load.
                                double theoreticalQuantityPerItemLocation = this.m_theoreticalQuantitiesPerItemLocation[itemLocKey];
                                double? theoriticalQuantityUom2PerItemLocation = this.m_theoreticalQuantitiesUom2PerItemLocation[itemLocKey];
                                // Every component row of any order with this location and item
                                // takes a share. For a batch of 12 and rows needing 4 and 6, the
                                // first gets 12*4/10 = 4.8 and the second the remaining 7.2. Any
                                // amount consumed beyond the theoretical quantity is therefore
                                // split in proportion.
                                foreach (DataRow pickingRow in this.m_prodOrdersItemDetailsTable.Rows)
                                {
                                    if (stor == Convert.ToString(pickingRow["Code"]) && item == Convert.ToString(pickingRow["ItemCode"]))
                                    {
                                        double baseQty = Convert.ToDouble(pickingRow["BaseQty"]);
                                        int decimals = m_listOfItemInfos[item].UomDecimals;

                                        double consumedQtyForTheLoc = 0.0;
                                        foreach (ConsumeItemInfo itemInfo in linedUpItemInfo.Value)
                                        {
                                            consumedQtyForTheLoc += itemInfo.QuantityUsed;
                                        }

                                        double rowQty = FormattingHelper.RoundSAPDecimal((consumedQtyForTheLoc * baseQty) / Math.Max(0.000001, theoreticalQuantityPerItemLocation), decimals);
                                        theoreticalQuantityPerItemLocation = FormattingHelper.RoundSAPDecimal(theoreticalQuantityPerItemLocation - baseQty, decimals);

                                        double totalConsumedQtyUom2ForTheLoc = 0.0;
                                        if (m_listOfItemInfos[item].IsCatchWeightItem)
                                        {
                                            double rowUom2Weight = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(baseQty, m_listOfItemInfos[item]).Value;
                                            double total = 0.0;

                                            foreach (ConsumeItemInfo itemInfo in linedUpItemInfo.Value)
                                            {
                                                total += itemInfo.QuantityUom2Used.Value;
                                            }

                                            // Weight share for the row: the batch's total weight
                                            // times the row's weight, divided by the remaining
                                            // theoretical weight, floored at 0.000001.
                                            totalConsumedQtyUom2ForTheLoc = FormattingHelper.RoundSAPDecimal(total * rowUom2Weight / Math.Max(0.000001, theoriticalQuantityUom2PerItemLocation.Value), m_listOfItemInfos[item].Uom2Decimals);
                                            theoriticalQuantityUom2PerItemLocation = FormattingHelper.RoundSAPDecimal(theoriticalQuantityUom2PerItemLocation.Value - rowUom2Weight, m_listOfItemInfos[item].Uom2Decimals);
                                        }

                                        /* RESOLVE ITEM INFO TO PROD ORDER MAPPING */
                                        foreach (ConsumeItemInfo inputItemInfo in linedUpItemInfo.Value)
                                        {
                                            if (inputItemInfo.QuantityUsed > 0.0000005)
                                            {
                                                if (rowQty < 0.0000005)
                                                {
                                                    break;
                                                }

                                                ConsumeItemInfo consumeItemInfo = RuntimeHelper.DeepCopy(inputItemInfo);
                                                if (consumeItemInfo.QuantityUsed > rowQty)
                                                {
                                                    consumeItemInfo.QuantityUsed = rowQty;
                                                }

                                                // The row's outstanding share falls by the rounded
                                                // amount given to this copy.
                                                double currentConsumedQtyForTheLoc = FormattingHelper.RoundSAPDecimal(consumeItemInfo.QuantityUsed, decimals);
                                                rowQty = rowQty - currentConsumedQtyForTheLoc;
                                                inputItemInfo.QuantityUsed = FormattingHelper.RoundSAPDecimal(inputItemInfo.QuantityUsed - consumeItemInfo.QuantityUsed, decimals);

                                                if (m_listOfItemInfos[item].IsCatchWeightItem)
                                                {
                                                    if (consumeItemInfo.QuantityUom2Used > totalConsumedQtyUom2ForTheLoc)
                                                    {
                                                        consumeItemInfo.QuantityUom2Used = totalConsumedQtyUom2ForTheLoc;
                                                    }

                                                    double currentConsumedQtyUom2ForTheLoc = FormattingHelper.RoundSAPDecimal(consumeItemInfo.QuantityUom2Used.Value, m_listOfItemInfos[item].Uom2Decimals);
                                                    // The weight share is reduced by what this copy
                                                    // took, capping later copies in the same row.
                                                    totalConsumedQtyUom2ForTheLoc = totalConsumedQtyUom2ForTheLoc - currentConsumedQtyUom2ForTheLoc;

                                                    inputItemInfo.QuantityUom2Used = FormattingHelper.RoundSAPDecimal(inputItemInfo.QuantityUom2Used.Value - consumeItemInfo.QuantityUom2Used.Value, m_listOfItemInfos[item].Uom2Decimals);
                                                }

                                                // No serial numbers are attached in this pass.
                                                int prodDocEntry = Convert.ToInt32(pickingRow["DocEntry"]);
                                                if (!itemInfosPerProdOrder.ContainsKey(prodDocEntry))
                                                {
                                                    itemInfosPerProdOrder.Add(prodDocEntry, new List<ConsumeItemInfo>());
                                                }

                                                itemInfosPerProdOrder[prodDocEntry].Add(consumeItemInfo);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        /* UPDATE WHOLE INVENTORY LOCKING TABLE */
                        TordeniaDictionary<string, CollectionWithDispose<TordeniaInventoryLockingDetail>> lockingDictionary
                            = new TordeniaDictionary<string, CollectionWithDispose<TordeniaInventoryLockingDetail>>();

                        // Pre-populate updated entries in the locking collection.
                        Collection<int> internalKeysToUpdate = new Collection<int>();
                        TordeniaProductionOrderProvider productionOrderProvider = new TordeniaProductionOrderProvider(sboConnection);
                        TordeniaTimeRegistrationProvider timeRegistrationProvider = new TordeniaTimeRegistrationProvider(sboConnection);
                        foreach (var itemInfoList in itemInfosPerProdOrder)
                        {
                            foreach (var itemInfo in itemInfoList.Value)
                            {
                                // Best-before dates are written as yyyyMMdd, or as an empty string
                                // when there is none, to form a stable key.
                                string itemBatchKey = string.Format("{0}|{1}|{2}|{3}",
                                    itemInfo.ItemCode,
                                    itemInfo.BatchNumber1,
                                    itemInfo.BatchNumber2,
                                    itemInfo.BestBeforeDate == null
                                        ? string.Empty
                                        : itemInfo.BestBeforeDate.Value.ToString("yyyyMMdd"));

                                if (!prodOrderInvLockingItemTransInfoBuffer.ContainsKey(itemBatchKey))
                                {
                                    prodOrderInvLockingItemTransInfoBuffer.Add(
                                        itemBatchKey,
                                        itemTransInfoProvider.GetItemTransactionalInfoKey(itemInfo.ItemCode, itemInfo.BatchNumber1, itemInfo.BatchNumber2, itemInfo.BestBeforeDate));
                                }

                                string lockingDictionaryKey = string.Format(
                                    "{0}|{1}|{2}|{3}|{4}",
                                    itemInfo.ItemCode,
                                    prodOrderInvLockingItemTransInfoBuffer[itemBatchKey],
                                    itemInfo.LogisticUnitIdentKey,
                                    itemInfo.QualityStatusCode,
                                    itemInfo.LocationCode);
                                if (!lockingDictionary.ContainsKey(lockingDictionaryKey))
                                {
                                    // Production-order-level locking details are loaded once per
                                    // key. Later consume lines for the same key reduce the same
                                    // in-memory rows.
                                    lockingDictionary.Add(
                                        lockingDictionaryKey,
                                        inventoryLockingDetailProvider.GetInventoryLockingDetailsByProductAndBase(
                                            itemInfo.ItemCode,
                                            prodOrderInvLockingItemTransInfoBuffer[itemBatchKey],
                                            itemInfo.LogisticUnitIdentKey,
                                            itemInfo.QualityStatusCode,
                                            itemInfo.LocationCode,
                                            TordeniaInventoryLockingLevel.ProdOrder,
                                            prodOrderObjectType, null, null, null, false));
                                }

                                CollectionWithDispose<TordeniaInventoryLockingDetail> lockingCollection = lockingDictionary[lockingDictionaryKey];
                                // Locks are consumed in the order returned. For locks of 3 and 5
                                // and a use of 4, the first drops to 0 (1 still owed), the second
                                // to 4, and the loop stops.
                                double usedQty = itemInfo.QuantityUsed;
                                foreach (TordeniaInventoryLockingDetail lockingRow in lockingCollection)
                                {
                                    if (!internalKeysToUpdate.Contains(lockingRow.InternalKey))
                                    {
                                        internalKeysToUpdate.Add(lockingRow.InternalKey);
                                    }

                                    // The used amount is rounded to 6 decimals before comparing,
                                    // so tiny floating remainders do not leave a lock a hair above
                                    // zero.
                                    if (lockingRow.Quantity <= FormattingHelper.RoundSAPDecimal(usedQty, 6))
                                    {
                                        usedQty -= lockingRow.Quantity;
                                        lockingRow.Quantity = 0;
                                    }
                                    else
                                    {
                                        lockingRow.Quantity -= usedQty;
                                        usedQty = 0;
                                    }

                                    if (usedQty <= 0)
                                    {
                                        break;
                                    }
                                }
                            }

                            // Runs inside the per-order loop over every collection cached so far.
                            // A lock left above 0.0000001 is updated and any other touched lock is
                            // deleted.
                            foreach (CollectionWithDispose<TordeniaInventoryLockingDetail> lockCollection in lockingDictionary.Values)
                            {
                                foreach (TordeniaInventoryLockingDetail lockingRow in lockCollection)
                                {
                                    if (internalKeysToUpdate.Contains(lockingRow.InternalKey))
                                    {
                                        if (lockingRow.Quantity > 0.0000001)
                                        {
                                            // Catch-weight locks get a weight recomputed from the
                                            // remaining pieces before the update.
                                            if (m_listOfItemInfos[lockingRow.ItemCode].IsCatchWeightItem)
                                            {
                                                lockingRow.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(lockingRow.Quantity, m_listOfItemInfos[lockingRow.ItemCode]);
                                            }

                                            inventoryLockingDetailProvider.UpdateBO(lockingRow);
                                        }
                                        else
                                        {
                                            inventoryLockingDetailProvider.DeleteBO(lockingRow);
                                        }
                                    }
                                }
                            }
                        }

                        // Every loaded order is handled, including orders that received no consume
                        // lines.
                        foreach (int prodDocEntry in allDocEntries)
                        {
                            // Check if there are existing consumes for the current production order.
                            var consumedItems = timeRegistrationProvider.GetItemsToConsumeForProduction(prodDocEntry);
                            if (consumedItems != null && consumedItems.Count > 0)
                            {
                                if (!itemInfosPerProdOrder.ContainsKey(prodDocEntry))
                                {
                                    itemInfosPerProdOrder.Add(prodDocEntry, new List<ConsumeItemInfo>());
                                }

                                // In case there is, we need to take them also because all of the items are issued in the same batch.
                                foreach (var item in consumedItems)
                                {
                                    itemInfosPerProdOrder[prodDocEntry].Add(item);
                                }
                            }

                            // Only orders with at least one consume line are consumed; all orders
                            // are then closed.
                            if (itemInfosPerProdOrder.ContainsKey(prodDocEntry))
                            {
                                productionOrderProvider.Consume(prodDocEntry, itemInfosPerProdOrder[prodDocEntry], true);
                            }

                            productionOrderProvider.CloseBO(productionOrderProvider.GetBO(prodDocEntry));
                        }

                        // Clean production lining from selected production lines.
                        TordeniaLinedUpLocationProvider linedUpLocProvider = new TordeniaLinedUpLocationProvider(sboConnection);
                        foreach (DataRow prodOrder in ((DataTable)m_tordeniaProductionOrdersViewBindingSource.DataSource).Rows)
                        {
                            linedUpLocProvider.DeleteAllLinedUpLocationsForProductionLine(Convert.ToString(prodOrder["ProdLineCode"]), Convert.ToInt32(prodOrder["ProdOrderDocEntry"]));
                        }

                        // Only this call makes the inventory, lock and order changes permanent.
                        scope.Complete();
                    }
                }

                Form parentForm = this.Parent as Form;
                // Set after the scope has been disposed, so a failure during commit never reports
                // OK to OnFormClosed.
                m_dialogResult = DialogResult.OK;
                if (parentForm == null)
                {
                    return;
                }

                // Closing raises FormClosed, and OnFormClosed then refreshes the caller form.
                parentForm.Close();
            }
            catch (Exception ex)
            {
                // By now the scope has been disposed without Complete, so no changes from this
                // stop remain.
                s_log.Error(string.Empty, ex);
                var tordeniaException = ex as FensanixException;
                // A FensanixException that carries an Error object shows that error; any other
                // exception is shown as a whole.
                if (tordeniaException != null && tordeniaException.Error != null)
                {
                    MessageBox.Show(this, m_formHelper.Localizer, "Logex.AddOn.ErrorPopup.Title", tordeniaException.Error);
                }
                else
                {
                    MessageBox.Show(this, m_formHelper.Localizer, "Logex.AddOn.ErrorPopup.Title", ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// Cleans the current cell to avoid selection of the full text when moving between line up items.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void m_grdLinedUpItems_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Entering any other column moves the current cell to the rest column of the same row,
            // so operator edits go through the rest value. The move is posted with BeginInvoke
            // because WinForms throws when CurrentCell is changed from inside a cell-enter event.
            if (e.ColumnIndex != this.m_grdLinedUpItems_QtyRestStr.Index)
            {
                ////Another place to end editing if there's something wrong
                BeginInvoke(new InvokeDelegate(() =>
                {
                    // By the time the posted call runs, the grid may have no current row, for
                    // example after a refresh.
                    if (m_grdLinedUpItems.CurrentRow != null)
                    {
                        m_grdLinedUpItems.CurrentCell = m_grdLinedUpItems.CurrentRow.Cells[m_grdLinedUpItems_QtyRestStr.Index];
                    }
                }));
            }
        }

        private void m_grdProdOrders_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the link-arrow column opens a form, and only when an add-on reference exists.
            if (e.ColumnIndex == m_grdProdOrders_LinkArrow.Index && m_sboAddOn != null)
            {
                // Open chosen production order form in SAP.
                int prodOrderDocNum = Convert.ToInt32(m_grdProdOrders[m_grdProdOrders_ProdOrderDocNum.Index, e.RowIndex].Value);
                // Opens the production order form by its DocNum from the visible column, not by
                // the hidden DocEntry.
                m_sboAddOn.ShowSystemForm(SboObjectType.ProductionOrders, default(SboObjectType), prodOrderDocNum, false);
                DoMinimizeIfNeeded();
            }
        }

        /// <summary>
        /// Keys have the form "A100#123". GetAvailableSerialNumbers relies on the "itemCode#"
        /// prefix to find every selection for an item.
        /// </summary>
        private static string GetRowUniqueKey(int docEntry, string itemCode)
        {
            return itemCode + "#" + docEntry.ToString();
        }

        /// <summary>
        /// A click on the serial-numbers cell opens the selection dialog for that item in the
        /// selected order. This happens only for items with serial numbers and a positive consumed
        /// quantity.
        /// </summary>
        private void m_grdPickingItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == m_grdPickingItems_SerialNumbers.Index)
            {
                DataRow dataRow = ((DataRowView)m_grdPickingItems.Rows[e.RowIndex].DataBoundItem).Row;
                var itemCode = dataRow["ItemCode"] as string;
                // The order is taken from the orders grid's current row, matching the filter of
                // the picking grid.
                int currentItemProdDocEntry = Convert.ToInt32(m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdOrderDocEntry.Index].Value);
                string rowKey = GetRowUniqueKey(currentItemProdDocEntry, itemCode);
                var usedQuantity = Convert.ToDouble(dataRow["Quantity"]);

                // Caches item info that is missing, using a short-lived direct connection.
                if (!m_listOfItemInfos.ContainsKey(itemCode))
                {
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(dbConnection);
                        m_listOfItemInfos.Add(itemCode, itemProvider.GetCachedItemInfo(itemCode));
                    }
                }

                var itemInfo = m_listOfItemInfos[itemCode];
                if (itemInfo.HasSAPSerialNumber || itemInfo.HasSerialNumber)
                {
                    if (usedQuantity > 0)
                    {
                        // The clicked row index is stored because OnSerialNumbersSelected is
                        // called back later and must find the same row.
                        m_currentRowForSerialNumbers = e.RowIndex;

                        TordeniaDictionary<string, SerialNumberDetails> currentSerialNumbers;
                        // currentSerialNumbers stays null when nothing has been chosen yet for
                        // this item and order.
                        m_serialNumbersByRowKey.TryGetValue(rowKey, out currentSerialNumbers);
                        
                        // May return null when no further serial numbers are free.
                        TordeniaDictionary<string, SerialNumberDetails> availableSerialNumbers = GetAvailableSerialNumbers(itemCode, null, null);

                        // Both the lambda and the argument array pass the same values in the same
                        // order. The quantity is cast to int and truncated, so a consumed 2.9
                        // allows 2 serial numbers.
                        this.m_sboAddOn.ShowDotNetFormOrSboContainer(
                            typeof(TordeniaStandardDotNETControlSboForm),
                            typeof(SerialNumbersSelection),
                            null,
                            () => 
                            {
                                var form = new SerialNumbersSelection(
                                    m_sboAddOn, 
                                    itemCode, 
                                    null, 
                                    null,
                                    null, 
                                    (int)usedQuantity, 
                                    false, 
                                    availableSerialNumbers,
                                    currentSerialNumbers, 
                                    this);

                                this.m_formHelper.CreateForm(form).ShowDialog(this);
                            },
                            this.m_sboAddOn.GetEmbeddedDotNETFormSboParent(ParentFormAsFensanixWinGuiForm),
                            this.ParentFormAsFensanixWinGuiForm,
                            new object[] { m_sboAddOn, itemCode, null, null, null, (int)usedQuantity, false, availableSerialNumbers, currentSerialNumbers, this });
                    }
                }
            }
        }

        /// <summary>
        /// Collects the serial numbers that can be consumed for the selected order, taken from the
        /// warehouse of the order row's production line. Numbers already chosen for this item in
        /// any order are removed. The item key and logistic unit filters are passed through to the
        /// query.
        /// </summary>
        private TordeniaDictionary<string, SerialNumberDetails> GetAvailableSerialNumbers(string itemCode, int? itriKey, int? luid)
        {
            TordeniaDictionary<string, SerialNumberDetails> serialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();

            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                int currentItemProdDocEntry = Convert.ToInt32(m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdOrderDocEntry.Index].Value);
                // The line code comes from the hidden column of the selected order row, so orders
                // on different lines can use different warehouses.
                string rowProdLineCode = Convert.ToString(m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdLineCode.Index].Value);

                // Get query for available serial numbers.
                TordeniaOseProvider mainProductionLineProvider = new TordeniaOseProvider(dbConnection);
                TordeniaOseWarehouseInfo warehouseInfo = mainProductionLineProvider.GetTordeniaWarehouseInfo(rowProdLineCode);
                string query = Fensanix.Sbo.Logex.Gui.SboCommands.GetQueryGetSerialNumbersToConsumeForProduction(itemCode, itriKey, luid, warehouseInfo.TordeniaWarehouseCode, currentItemProdDocEntry, dbConnection.DbCultureInfo, dbConnection.DbTool);

                // Load all available serial numbers in the data grid.
                using (ISboRecordset sns = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                {
                    while (!sns.EoF)
                    {
                        int internalKey = sns.GetTypedValue<int>("InternalKey");
                        string serialNumber = sns.GetTypedValue<string>("SerialNumber");
                        int? sysNumber = sns.GetTypedValue<int?>("SysNumber");
                        serialNumbers.Add(serialNumber, new SerialNumberDetails()
                        {
                            TordeniaInternalKey = internalKey,
                            SystemSerialNumber = sysNumber
                        });

                        sns.MoveNext();
                    }
                }
            }

            // Special case for production line stop. Current serial numbers should also not 
            // be consumidered.
            foreach (var keyValue in m_serialNumbersByRowKey)
            {
                // The "#" in the prefix stops item A1 from matching selections stored for A10.
                // This also removes the row's own earlier choice, which the caller passes
                // separately as current.
                if (keyValue.Key.StartsWith(itemCode + "#"))
                {
                    foreach (var snValue in keyValue.Value)
                    {
                        serialNumbers.Remove(snValue.Key);
                    }
                }
            }

            // An empty result is returned as null rather than an empty dictionary.
            if (serialNumbers.Count <= 0)
            {
                return null;
            }

            return serialNumbers;
        }

        /// <summary>
        /// Callback from the serial-number dialog. It stores the selection under the item and the
        /// order currently selected and shows the new count in the picking row.
        /// </summary>
        public void OnSerialNumbersSelected(TordeniaDictionary<string, SerialNumberDetails> serialNumbers, double quantityWithoutSerialNumbers)
        {
            // Uses the row saved on the click; the picking rows must not have changed in between
            // for this to be the same item.
            var dataRow = ((DataRowView)m_grdPickingItems.Rows[m_currentRowForSerialNumbers].DataBoundItem).Row;
            var itemCode = dataRow["ItemCode"] as string;
            int currentItemProdDocEntry = Convert.ToInt32(m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdOrderDocEntry.Index].Value);
            string rowKey = GetRowUniqueKey(currentItemProdDocEntry, itemCode);
            // A repeated selection for the same item and order replaces the earlier one.
            if (!m_serialNumbersByRowKey.ContainsKey(rowKey))
            {
                m_serialNumbersByRowKey.Add(rowKey, serialNumbers);
            }
            else
            {
                m_serialNumbersByRowKey[rowKey] = serialNumbers;
            }

            dataRow["SerialNumbers"] = serialNumbers.Count.ToString();
        }

        /// <summary>
        /// Column names of the lined-up table as used above. The rest column is named Quantity.
        /// </summary>
        private struct Defs
        {
            public const string QTY_CONSUMED_COL_NAME = "QtyConsumed";
            public const string QTY_UOM2_CONSUMED_COL_NAME = "QtyUom2Consumed";
            public const string SERIAL_NUMBERS_COLUMN_NAME = "SerialNumbers";
            public const string QTY_REST_COL_NAME = "Quantity";
        }

        /// <summary>
        /// Parameterless delegate for the BeginInvoke call in m_grdLinedUpItems_CellEnter.
        /// </summary>
        private delegate void InvokeDelegate();
    }
}

/*
 * Adds logic to an existing form so a price per weight unit, typed for a catch weight item,
 * becomes a per-unit cost. Initialize looks up three grids: a price grid, a FIFO lines grid and a
 * serial/batch grid. It also adds a button that fills the price grid with item codes from a
 * catch-weight query, and hooks Click, KeyDown and Validate events. When a price-by-weight cell is
 * validated, the handler reads the item's catch-weight flag and valuation method from the
 * database. It then multiplies the price by the total stock weight in the warehouse and divides by
 * the in-stock quantity. The valuation method picks the target: the price grid's new cost, every
 * FIFO line's new price, or the edited serial/batch line's new cost.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Utilities;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Binds to the form type given in the attribute and loads logic only, so every control used
    /// here is fetched by ID from the existing form except the button, which Initialize creates.
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "70001")]
    public class TordeniaInventoryRevaluationForm : SboForm
    {
        /// <summary>
        /// Control and column IDs of the hooked form and the single-letter valuation codes that
        /// GetEvalSystem results are compared against; the user-defined column IDs must match the
        /// form's definition.
        /// </summary>
        private static class Defs
        {
            // Standard SAP B1 control IDs
            public const string GETCATCHWEIGHTITEMS_BUTTON_ID = "TORDENIA_GCWI"; // Should match the XML
            public const string INFORM_ARRAY_MATRIX_ID = "41";
            public const string INFORM_ARRAY_ITEMCODE_COLUMN_ID = "6";
            public const string INFORM_ARRAY_WHSECODE_COLUMN_ID = "4";
            public const string INFORM_ARRAY_INSTOCK_COLUMN_ID = "1002";
            public const string INFORM_ARRAY_NEWCOST_COLUMN_ID = "2";
            public const string INFORM_ARRAY_PRICEBYWEIGHT_COLUMN_ID = "U_TORDENIA_PRPW"; // Should match the XML
            public const string FIFO_LINES_MATRIX_ID = "1004";
            public const string FIFO_LINES_NEWPRICE_COLUMN_ID = "1009";
            public const string SNB_LINES_MATRIX_ID = "1980001014";
            public const string SNB_LINES_SERIALBATCH_COLUMN_ID = "1980000001";
            public const string SNB_LINES_NEWCOST_COLUMN_ID = "1980000009";
            public const string SNB_LINES_PRICEBYWEIGHT_COLUMN_ID = "U_TORDENIA_PRPW"; // Should match the XML

            // Item properties
            public const string ITEM_EVALSYSTEM_MOVINGAVERAGE = "A";
            public const string ITEM_EVALSYSTEM_STANDARD = "S";
            public const string ITEM_EVALSYSTEM_FIFO = "F";
            public const string ITEM_EVALSYSTEM_SERIALBATCH = "B";
        }

        /// <summary>
        /// Shared logger passed to every query run, so all lookups in this class log under one
        /// source.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private SboMatrix m_informArrayMatrix;
        private SboMatrixEditTextColumn m_informArray_ItemCode;
        private SboMatrixEditTextColumn m_informArray_PriceByWeight;
        private SboMatrix m_fifoLinesMatrix;
        private SboMatrixEditTextColumn m_fifoLines_NewPrice;
        private SboMatrix m_snbLinesMatrix;
        private SboMatrixEditTextColumn m_snbLines_PriceByWeight;
        private SboButton m_btnGetCatchWeightItems;

        /// <summary>
        /// Set while the matching Validate handler runs, so cell writes made during that run, such
        /// as resetting the same price-by-weight cell to 0, do not start a second calculation.
        /// </summary>
        private bool m_informArrayMatrix_Validate_Lock;
        private bool m_snbLinesMatrix_Validate_Lock;

        public TordeniaInventoryRevaluationForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// The base class must initialize first so Controls can resolve the matrices before columns
        /// and events are looked up.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            m_informArrayMatrix = Controls.Get<SboMatrix>(Defs.INFORM_ARRAY_MATRIX_ID);
            m_informArray_ItemCode = m_informArrayMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.INFORM_ARRAY_ITEMCODE_COLUMN_ID);
            m_informArrayMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.INFORM_ARRAY_NEWCOST_COLUMN_ID);
            m_informArray_PriceByWeight = m_informArrayMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.INFORM_ARRAY_PRICEBYWEIGHT_COLUMN_ID);
            // Click and KeyDown only block entry into the price-by-weight column; Validate does
            // the calculation once a value is entered.
            m_informArrayMatrix.Click += m_informArrayMatrix_Click;
            m_informArrayMatrix.KeyDown += m_informArrayMatrix_KeyDown;
            m_informArrayMatrix.Validate += m_informArrayMatrix_Validate;

            m_fifoLinesMatrix = Controls.Get<SboMatrix>(Defs.FIFO_LINES_MATRIX_ID);
            m_fifoLines_NewPrice = m_fifoLinesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.FIFO_LINES_NEWPRICE_COLUMN_ID);

            m_snbLinesMatrix = Controls.Get<SboMatrix>(Defs.SNB_LINES_MATRIX_ID);
            m_snbLinesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.SNB_LINES_NEWCOST_COLUMN_ID);
            m_snbLines_PriceByWeight = m_snbLinesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.SNB_LINES_PRICEBYWEIGHT_COLUMN_ID);
            m_snbLinesMatrix.Validate += m_snbLinesMatrix_Validate;

            m_informArrayMatrix = Controls.Get<SboMatrix>(Defs.INFORM_ARRAY_MATRIX_ID);
            // The button's Left and Top set here are provisional; the OnResize call at the end
            // replaces them with a position tied to the matrix.
            m_btnGetCatchWeightItems = Controls.Add<SboButton>(Defs.GETCATCHWEIGHTITEMS_BUTTON_ID);
            m_btnGetCatchWeightItems.Width = 180;
            m_btnGetCatchWeightItems.Left = this.Width - 10 - m_btnGetCatchWeightItems.Width;
            m_btnGetCatchWeightItems.Top = m_informArrayMatrix.Top + m_informArrayMatrix.Height + 10;
            m_btnGetCatchWeightItems.LocalizationKey = "Logex.AddOn.TordeniaInventoryRevaluationForm.BtnGetCatchWeightItems";
            m_btnGetCatchWeightItems.Caption = "Get catch weight items";
            m_btnGetCatchWeightItems.Click += m_btnGetCatchWeightItems_Click;
            // The first call makes the button non-editable in every mode and the second re-enables
            // it only in Add mode; the order matters because the later call overrides the Add bit
            // set by the first.
            m_btnGetCatchWeightItems.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, (int)BoAutoFormMode.afm_All, BoModeVisualBehavior.mvb_False);
            m_btnGetCatchWeightItems.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, (int)BoAutoFormMode.afm_Add, BoModeVisualBehavior.mvb_True);
            this.OnResize();
        }

	    /// <summary>
	    /// Re-anchors the button under the price matrix whenever the form is resized.
	    /// </summary>
	    protected override void OnResize()
	    {
            using (new Freezer(this))
            {
                base.OnResize();

                // Until Initialize has created the button the field is null, and only the base
                // layout runs.
                if (m_btnGetCatchWeightItems == null)
                {
                    return;
                }

                // In right-to-left layouts the button lines up with the matrix's left edge;
                // otherwise its right edge meets the matrix's right edge, e.g. Left 10, Width 500
                // and button width 180 give Left 330. It always sits 5 below the matrix.
                if (this.RightToLeft())
                {
                    m_btnGetCatchWeightItems.Left = m_informArrayMatrix.Left;
                }
                else
                {
                    m_btnGetCatchWeightItems.Left = m_informArrayMatrix.Left + m_informArrayMatrix.Width - m_btnGetCatchWeightItems.Width;
                }
                m_btnGetCatchWeightItems.Top = m_informArrayMatrix.Top + m_informArrayMatrix.Height + 5;
            }
	    }

        /// <summary>
        /// Prefill the Price inform array with catch weight items
        /// </summary>
        private void m_btnGetCatchWeightItems_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                // Gathers the distinct item codes returned by the catch-weight query before
                // touching the grid.
                List<string> itemCodesToAdd = new List<string>();

                // Get the catch weight items and their variance
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // The query text is built for the connection's database tool, so it comes from
                    // the open connection rather than a fixed string.
                    string query = SboCommands.GetQueryGetItemsWithCatchWeightBatchVariance(dbConnection.DbTool);

                    using (ISboRecordset itemsRecordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                    {
                        while (!itemsRecordSet.EoF)
                        {
                            string itemCode = itemsRecordSet.GetTypedValue<string>("ItemCode");
                            // The query can return the same item on several rows, so Contains
                            // keeps each code once, e.g. rows A, A, B give [A, B].
                            if (!itemCodesToAdd.Contains(itemCode))
                            {
                                itemCodesToAdd.Add(itemCode);
                            }
                            itemsRecordSet.MoveNext();
                        }
                    }

                    // Runs while the connection is still open but uses only the collected list.
                    PrefillInformArrayGridWithItems(itemCodesToAdd);
                }
            }
        }

        /// <summary>
        /// Only add catch weight items which are not in the lower grid yet.
        /// </summary>
        /// <param name="itemCodesToAdd"></param>
        private void PrefillInformArrayGridWithItems(List<string> itemCodesToAdd)
        {
            // Removes every code already present in the grid, so pressing the button twice adds
            // nothing new; the list passed in is changed in place.
            for (int matrixRow = 1; matrixRow <= m_informArrayMatrix.VisualRowCount; matrixRow++)
            {
                string itemCode = m_informArray_ItemCode.GetCell(matrixRow).Value;
                if (itemCodesToAdd.Contains(itemCode))
                {
                    itemCodesToAdd.Remove(itemCode);
                }
            }

            foreach (string item in itemCodesToAdd)
            {
                // Each code is written into the item code cell of the last visible row, with
                // VisualRowCount read again on every pass of the loop.
                m_informArray_ItemCode.GetCell(m_informArrayMatrix.VisualRowCount).Value = item;
            }
        }

        #region Inform Array Matrix Event Handlers
        private void m_informArrayMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            // Checked before the action, so setting Cancel stops the click on the price-by-weight
            // cell for items that are not catch weight or that use the serial/batch method.
            if (e.BeforeAction && e.ColumnID == Defs.INFORM_ARRAY_PRICEBYWEIGHT_COLUMN_ID)
            {
                string itemCode = GetSelectedItemCode(e.Row);
                string evalSystem = GetEvalSystem(itemCode);
                bool isCatchWeightItem = GetIsCatchWeightItem(itemCode);

                // Prevent price by weight calculation for inventory items if they are batch managed and have serial-/batch system
                e.Cancel = !isCatchWeightItem || evalSystem == Defs.ITEM_EVALSYSTEM_SERIALBATCH;
            }
        }

        private void m_informArrayMatrix_KeyDown(object sender, KeyDownEventArgs e)
        {
            // Same rule as the click handler, but the row comes from the current selection because
            // the event gives no row.
            if (e.BeforeAction && e.ColumnId == Defs.INFORM_ARRAY_PRICEBYWEIGHT_COLUMN_ID)
            {
                // selection moves on key press (up & down arrows)
                string itemCode = GetSelectedItemCode(null);
                string evalSystem = GetEvalSystem(itemCode);
                bool isCatchWeightItem = GetIsCatchWeightItem(itemCode);

                // Prevent price by weight calculation for inventory items if they are batch managed and have serial-/batch system
                e.Cancel = !isCatchWeightItem || evalSystem == Defs.ITEM_EVALSYSTEM_SERIALBATCH;
            }
        }

        /// <summary>
        /// Calculates New Cost with the given Price By Weight.
        /// </summary>
        private void m_informArrayMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            // Runs after the value is committed and only for the price-by-weight column; the lock
            // skips calls caused by this handler's own cell writes.
            if (!e.BeforeAction && e.ColumnID == Defs.INFORM_ARRAY_PRICEBYWEIGHT_COLUMN_ID && !m_informArrayMatrix_Validate_Lock)
            {
                try
                {
                    m_informArrayMatrix_Validate_Lock = true;

                    string itemCode = GetSelectedItemCode(e.Row);

                    // A non-catch-weight item gets its price-by-weight reset to 0, formatted in
                    // the database culture, and a status message; nothing else changes.
                    bool isCatchWeightItem = GetIsCatchWeightItem(itemCode);
                    if (!isCatchWeightItem)
                    {
                        m_informArrayMatrix.GetCell<SboMatrixEditTextCell>(Defs.INFORM_ARRAY_PRICEBYWEIGHT_COLUMN_ID, e.Row).Value = 0d.ToString(this.Parent.SboConnection.DbCultureInfo);
                        this.Parent.SetStatusBarMessageLocalized(@"Logex.AddOn.TordeniaInventoryRevaluationForm.Messages.PriceByWeightCalculationNeedsCatchWeightItem");
                        return;
                    }

                    string whsCode = GetSelectedWhseCode(e.Row);
                    string evalSystem = GetEvalSystem(itemCode);

                    // Moving average and standard items take the cost directly in this row, while
                    // FIFO items spread a price over the FIFO lines grid.
                    if (evalSystem == Defs.ITEM_EVALSYSTEM_MOVINGAVERAGE || evalSystem == Defs.ITEM_EVALSYSTEM_STANDARD)
                    {
                        FillNewCostFromPriceByWeightInformArray(itemCode, whsCode, m_informArray_PriceByWeight.GetCell(e.Row).Value, e.Row);
                    }
                    else if (evalSystem == Defs.ITEM_EVALSYSTEM_FIFO)
                    {
                        FillNewCostFromPriceByWeightFifo(itemCode, whsCode, m_informArray_PriceByWeight.GetCell(e.Row).Value);
                    }
                    else
                    {
                        // Serial/batch items, or an item whose method lookup returned nothing,
                        // have the value reset to 0, and the message points the user to the
                        // serial/batch grid, whose own Validate handler does that case.
                        m_informArrayMatrix.GetCell<SboMatrixEditTextCell>(Defs.INFORM_ARRAY_PRICEBYWEIGHT_COLUMN_ID, e.Row).Value = 0d.ToString(this.Parent.SboConnection.DbCultureInfo);
                        this.Parent.SetStatusBarMessageLocalized(@"Logex.AddOn.TordeniaInventoryRevaluationForm.Messages.SetPriceByWeightInSnbGrid");
                        return;
                    }
                }
                finally
                {
                    m_informArrayMatrix_Validate_Lock = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Calculates New Cost with the given Price By Weight (batch / serial)
        /// </summary>
        private void m_snbLinesMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            // Serial/batch counterpart of the price grid handler; it reacts only to its own
            // price-by-weight column after the action.
            if (!e.BeforeAction && e.ColumnID == Defs.SNB_LINES_PRICEBYWEIGHT_COLUMN_ID && !m_snbLinesMatrix_Validate_Lock)
            {
                try
                {
                    m_snbLinesMatrix_Validate_Lock = true;

                    // The item and warehouse come from the selected row of the price grid, since
                    // the serial/batch lines belong to that row. A non-catch-weight item just
                    // returns, with no reset or message.
                    string itemCode = GetSelectedItemCode(null);

                    bool isCatchWeightItem = GetIsCatchWeightItem(itemCode);
                    if (!isCatchWeightItem)
                    {
                        return;
                    }

                    string whsCode = GetSelectedWhseCode(null);
                    // The batch is read from the selected serial/batch line, while the price comes
                    // from the edited row e.Row.
                    string batchNumber = GetSelectedBatchNumber();

                    FillNewCostFromPriceByWeightSnb(itemCode, whsCode, batchNumber, m_snbLines_PriceByWeight.GetCell(e.Row).Value, e.Row);
                }
                finally
                {
                    m_snbLinesMatrix_Validate_Lock = false;
                }
            }
        }

        /// <summary>
        /// Get the selected Item Code (parameter or grid selected row if parameter was null)
        /// </summary>
        private string GetSelectedItemCode(int? row)
        {
            // The selected row is always looked up, but an explicit row argument wins over it.
            int realSelectedRow = m_informArrayMatrix.GetRealSelectedRow(this);
            return m_informArrayMatrix.GetCell<SboMatrixEditTextCell>(Defs.INFORM_ARRAY_ITEMCODE_COLUMN_ID, row ?? realSelectedRow).Value;
        }

        /// <summary>
        /// Get the selected Whse Code (parameter or grid selected row if parameter was null)
        /// </summary>
        private string GetSelectedWhseCode(int? row)
        {
            int realSelectedRow = m_informArrayMatrix.GetRealSelectedRow(this);
            return m_informArrayMatrix.GetCell<SboMatrixEditTextCell>(Defs.INFORM_ARRAY_WHSECODE_COLUMN_ID, row ?? realSelectedRow).Value;
        }

        /// <summary>
        /// Get the Batch Number of the selected row of the serial/batch grid
        /// </summary>
        private string GetSelectedBatchNumber()
        {
            int realSelectedRow = m_snbLinesMatrix.GetRealSelectedRow(this);
            return m_snbLinesMatrix.GetCell<SboMatrixEditTextCell>(Defs.SNB_LINES_SERIALBATCH_COLUMN_ID, realSelectedRow).Value;
        }

        /// <summary>
        /// Get the Evaluation System of the given Item Code
        /// </summary>
        private static string GetEvalSystem(string itemCode)
        {
            // Stays empty when the item has no row, and an empty value matches none of the
            // valuation codes in Defs.
            string evalSystem = string.Empty;
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                string query = SboCommands.GetQueryGetEvalSystemOfItem(itemCode, dbConnection.DbTool);

                using (ISboRecordset itemsRecordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                {
                    if (!itemsRecordSet.EoF)
                    {
                        evalSystem = itemsRecordSet.GetTypedValue<string>("EvalSystem");
                    }
                }
            }
            return evalSystem;
        }

        /// <summary>
        /// Check whether given item code is catch weight item
        /// </summary>
        private static bool GetIsCatchWeightItem(string itemCode)
        {
            bool isCatchWeightItem = false;
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                string query = SboCommands.GetQueryGetIsCatchWeightItem(itemCode, dbConnection.DbTool);

                using (ISboRecordset itemsRecordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                {
                    if (!itemsRecordSet.EoF)
                    {
                        // Only the exact value "Y" in the first row counts as catch weight; a
                        // missing item or any other value gives false.
                        isCatchWeightItem = itemsRecordSet.GetTypedValue<string>("U_TORDENIA_ICAW") == "Y";
                    }
                }
            }
            return isCatchWeightItem;
        }

        /// <summary>
        /// Calculate new cost from BinInquiry (inform array case)
        /// </summary>
        private void FillNewCostFromPriceByWeightInformArray(string itemCode, string whsCode, string priceByWeightStr, int row)
        {
            using (new Freezer(this))
            {
                CultureInfo cultureInfo = this.Parent.SboConnection.DbCultureInfo;
                // Parsing uses the database culture, the same one used to write the 0 resets. An
                // unparsable price, or an in-stock value that does not convert to an int, leaves
                // every cell unchanged with no message.
                if (double.TryParse(priceByWeightStr, NumberStyles.Number, cultureInfo, out double priceByWeight))
                {
                    int realSelectedRow = m_informArrayMatrix.GetRealSelectedRow(this);
                    string instockQuantityStr = m_informArrayMatrix.GetCell<SboMatrixEditTextCell>(Defs.INFORM_ARRAY_INSTOCK_COLUMN_ID, row).Value;
                    int? instockQuantity = SboFormHelper.ConvertStringValueFromGridToIntGUI(instockQuantityStr);
                    if (instockQuantity.HasValue)
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            // Null batch argument, so the weight covers the item's whole stock in
                            // the warehouse.
                            string query = SboCommands.GetQueryGetTotalWeightByWarehouse(
                                itemCode, null, whsCode, cultureInfo, null, dbConnection.DbTool);

                            using (ISboRecordset itemsRecordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                            {
                                if (!itemsRecordSet.EoF)
                                {
                                    // QuantityUom2 is read as the total weight; a query with no
                                    // rows gives a stock-not-found message instead of a cost.
                                    double totalWeight = itemsRecordSet.GetTypedValue<double>("QuantityUom2");

                                    // Cost per unit is price per weight times average weight per
                                    // unit; e.g. price 4.5, weight 200 and in-stock 50 give 4.5 ×
                                    // 200 / 50 = 18.
                                    string newCostStr = SboFormHelper.ConvertDoubleToStringValueGUI(priceByWeight * totalWeight / instockQuantity.Value);
                                    m_informArrayMatrix.GetCell<SboMatrixEditTextCell>(Defs.INFORM_ARRAY_NEWCOST_COLUMN_ID, row).Value = newCostStr;
                                }
                                else
                                {
                                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaInventoryRevaluationForm.Messages.StockNotFoundForItem");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculate new cost from BinInquiry (fifo case)
        /// </summary>
        private void FillNewCostFromPriceByWeightFifo(string itemCode, string whsCode, string priceByWeightStr)
        {
            using (new Freezer(this))
            {
                CultureInfo cultureInfo = this.Parent.SboConnection.DbCultureInfo;
                // Same parse and weight lookup as the price grid case, but the in-stock quantity
                // comes from the selected row of the price grid rather than a row passed in.
                if (double.TryParse(priceByWeightStr, NumberStyles.Number, cultureInfo, out double priceByWeight))
                {
                    int realSelectedRow = m_informArrayMatrix.GetRealSelectedRow(this);
                    string instockQuantityStr = m_informArrayMatrix.GetCell<SboMatrixEditTextCell>(Defs.INFORM_ARRAY_INSTOCK_COLUMN_ID, realSelectedRow).Value;
                    int? instockQuantity = SboFormHelper.ConvertStringValueFromGridToIntGUI(instockQuantityStr);
                    if (instockQuantity.HasValue)
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            string query = SboCommands.GetQueryGetTotalWeightByWarehouse(itemCode, null,
                                whsCode, cultureInfo, null, dbConnection.DbTool);

                            using (ISboRecordset itemsRecordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                            {
                                if (!itemsRecordSet.EoF)
                                {
                                    double totalWeight = itemsRecordSet.GetTypedValue<double>("QuantityUom2");

                                    string newPriceStr = SboFormHelper.ConvertDoubleToStringValueGUI(priceByWeight * totalWeight / instockQuantity.Value);
                                    // The same computed price is written to every visible FIFO
                                    // line, so all layers get one price per unit.
                                    for (int i = 1; i <= m_fifoLinesMatrix.VisualRowCount; i++)
                                    {
                                        m_fifoLines_NewPrice.GetCell(i).Value = newPriceStr;
                                    }
                                }
                                else
                                {
                                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaInventoryRevaluationForm.Messages.StockNotFoundForItem");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculate new cost from BinInquiry (batch case)
        /// </summary>
        private void FillNewCostFromPriceByWeightSnb(string itemCode, string whsCode, string batchNumber, string priceByWeightStr, int row)
        {
            using (new Freezer(this))
            {
                CultureInfo cultureInfo = this.Parent.SboConnection.DbCultureInfo;
                if (double.TryParse(priceByWeightStr, NumberStyles.Number, cultureInfo, out double priceByWeight))
                {
                    // The in-stock quantity divisor is read from the selected price grid row, not
                    // from the serial/batch line.
                    int realSelectedRow = m_informArrayMatrix.GetRealSelectedRow(this);
                    string instockQuantityStr = m_informArrayMatrix.GetCell<SboMatrixEditTextCell>(Defs.INFORM_ARRAY_INSTOCK_COLUMN_ID, realSelectedRow).Value;
                    int? instockQuantity = SboFormHelper.ConvertStringValueFromGridToIntGUI(instockQuantityStr);
                    if (instockQuantity.HasValue)
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            // Passing the batch number limits the weight to that batch in the
                            // warehouse, e.g. price 4.5, batch weight 60 and in-stock 50 give 5.4.
                            string query = SboCommands.GetQueryGetTotalWeightByWarehouse(itemCode, batchNumber, whsCode,
                                cultureInfo, null, dbConnection.DbTool);

                            using (ISboRecordset itemsRecordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                            {
                                if (!itemsRecordSet.EoF)
                                {
                                    double totalWeight = itemsRecordSet.GetTypedValue<double>("QuantityUom2");

                                    string newCostStr = SboFormHelper.ConvertDoubleToStringValueGUI(priceByWeight * totalWeight / instockQuantity.Value);
                                    // The result goes into the new cost column of the serial/batch
                                    // line that was edited.
                                    m_snbLinesMatrix.GetCell<SboMatrixEditTextCell>(Defs.SNB_LINES_NEWCOST_COLUMN_ID, row).Value = newCostStr;
                                }
                                else
                                {
                                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaInventoryRevaluationForm.Messages.StockNotFoundForItem");
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

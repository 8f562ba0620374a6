/*
 * Shows an inventory report in a SAP Business One form: a results grid is filled from a query
 * built from InventoryReportParams, and an optional lower panel lists the serial numbers or batch
 * attributes of the first selected row. Initialize creates the controls and loads the report. It
 * then hides columns according to the grouping and binds both lower grids once, so their columns
 * exist before OnResize lays out the form. The combo buttons route to actions that read the
 * selection through the GetSelectedItem overloads and related helpers, then open child forms for
 * printing, locking, moving and batch changes. When those child forms close or report back,
 * RefreshScreen reloads the data, re-runs the visible lower search and repeats the layout, while a
 * static cache of batch attribute types supplies translated names for the batch attribute grid.
 */
namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    using System.Collections.ObjectModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Threading;
    using System.Transactions;
    using System.Windows.Forms;
    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Globalization;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Attributes;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Controls.ButtonComboBox;
    using Fensanix.Foundation.SboGui.Controls.Grid;
    using Fensanix.Foundation.SboGui.Data;
    using Fensanix.Foundation.SboGui.Forms;
    using Fensanix.Foundation.SboGui.Utilities;
    using Fensanix.Foundation.Utilities;
    using Fensanix.Foundation.WinGui.Sbo;
    using Fensanix.Sbo.Logex.AddOnPlugin.Forms;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Sbo.Logex.Data.SearchParams;
    using Fensanix.Sbo.Logex.Gui.Controls;
    using SboCommands = Fensanix.Sbo.Logex.AddOn.SboCommands;

    /// <summary>
    /// The screen that displays the report of the inventory for a certain warehouse or for a certain item.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0001")]
    public class TordeniaInventoryReportForm : SboForm
    {
        #region fields

        /// <summary>
        /// Logger shared by all instances of the form; it is handed to every
        /// SboRecordsetHelper.RunQuery call made here.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Grid row, not data-table row, captured by OnRightClick before the context menu opens.
        /// OnAllMenuEvents maps it to a data-table row to read the item code when the added menu
        /// entry is chosen, so the right-clicked row is used rather than the selection.
        /// </summary>
        private int m_rightClickRowNumber;
        /// <summary>
        /// Never null after construction, because the constructor substitutes a fresh
        /// InventoryReportParams, so ReportParameters.GroupBy can be read without a null check in
        /// Initialize and GetDataFromDB.
        /// </summary>
        private InventoryReportParams m_parameters;
        private SboButton m_btnBack;
        private SboStaticText m_lblResultsStaticText;
        private SboButton m_btnOk;
        private SboGrid m_grdResults;
        private SboGrid m_grdSerial;
        private SboGrid m_grdBatchAttributes;
        /// <summary>
        /// Data table behind the results grid. GetDataFromDB creates it on the first load and
        /// recreates it when it is no longer in the form's DataTables. Every selection helper reads
        /// values from it by the Definitions column indexes after mapping grid rows to data-table
        /// rows.
        /// </summary>
        private SboDataTable m_tblResults;
        /// <summary>
        /// The serial and batch attribute tables follow the same lazy-creation rule. Each is filled
        /// either by its real query or by its empty query, so the bound grid always has its
        /// columns.
        /// </summary>
        private SboDataTable m_tblResultsSerial;
        private SboDataTable m_tblResultsBatchAttributes;
        /// <summary>
        /// The four combo buttons act on the current results selection. Each Select handler acts
        /// only after the event, not on BeforeAction, and only when an entry is selected.
        /// </summary>
        private SboButtonCombo m_btnCmbPrintLabels;
        private SboButtonCombo m_btnCmbLocking;
        private SboButtonCombo m_btnCmbMove;
        private SboButtonCombo m_btnCmbChange;
        private SboButton m_btnSelectAll;
        private SboButton m_btnDeselectAll;
        private SboButton m_btnShowSerialNumbers;
        private SboButton m_btnShowBatchAttributes;
        private SboStaticText m_lblSerialNumberStaticText;
        private SboStaticText m_lblBatchAttributesStaticText;

        /// <summary>Show serial numbers or not.</summary>
        private bool m_showSerialNumbers;
        /// <summary>
        /// Whether the batch attribute panel is shown. The two toggle handlers keep this flag and
        /// m_showSerialNumbers from both being true, and OnResize gives the lower third of the form
        /// to whichever one is set, checking serial numbers first.
        /// </summary>
        private bool m_showBatchAttributes;
        /// <summary>
        /// Batch attribute types keyed by their Code and shared by all instances of the form. The
        /// cache is filled by the first GetDataFromDB call that finds it null, using the screen
        /// localizer of that form, so later forms reuse those translated texts.
        /// </summary>
        private static TordeniaDictionary<string, BatchAttributeInfo> s_translatedBatchAttributeTypes;
        #endregion fields

        #region enums
        /// <summary>
        /// Enumeration for the Printing Labels fixed values
        /// </summary>
        private enum CmbPrintLabels
        {
            /// <summary>
            /// Each member becomes, as its integer string, the valid-value key of the print combo.
            /// m_btnCmbPrintLabels_Select compares the selected key against the same strings, so a
            /// member and its handler branch stay paired.
            /// </summary>
            ReceptionLabel = 0,
            ShippingLabel = 1,
            ItemLabel = 2,
            ProductionLabel = 3,
            MasterSSCCLabel = 4
        }

        /// <summary>
        /// Enumeration for the Locking fixed values
        /// </summary>
        private enum CmbLocking
        {
            /// <summary>
            /// View (key "0") opens the locked quantity overview for the selected item. Add (key
            /// "1") opens the dialog that adds a lock for a single selected row.
            /// </summary>
            View = 0,
            Add = 1
        }

        /// <summary>
        /// Both entries work only in the detail grouping; MakeMoveOrder and PerformMove return
        /// without doing anything in every other grouping.
        /// </summary>
        private enum CmbMove
        {
            MoveOrder = 0,
            Move = 1
        }

        /// <summary>
        /// Enumeration for the Changing fixed values
        /// </summary>
        private enum CmbChange
        {
            /// <summary>
            /// No explicit values are given, so the members count up from 0 in declaration order.
            /// The Change combo keys are built from these integers, so reordering members changes
            /// the key each entry stores, and the Select handler follows along because it uses the
            /// same casts.
            /// </summary>
            PackagingQuantity,
            BBDOnBatch,
            QualityStatus,
            InternalBatchNumber,
            BatchAttributes
        }
        #endregion enums

        #region ctors
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaInventoryReportForm"/> class.
        /// </summary>
        /// <param name="parent">The sbo add on object.</param>
        /// <param name="formUID">The form uid in which results will be shown.</param>
        /// <param name="parentForm">The sbo form object that called this form (it can be null if this is the main form).</param>
        /// <param name="reportParameters">The parameters based on which the inventory report will be created.</param>
        public TordeniaInventoryReportForm(SboAddOn parent, string formUID, SboForm parentForm, InventoryReportParams reportParameters) :
            base(parent, formUID, parentForm)
        {
            this.m_parameters = reportParameters != null ? reportParameters : new InventoryReportParams();
        }
        #endregion ctors

        #region form override methods
        /// <summary>
        /// This function is called every time a new form is created from the add-on.
        /// </summary>
        public override void Initialize()
        {
            // The base form is initialized before any control is added to the collections used
            // below.
            base.Initialize();

            this.LocalizationKey = "Logex.AddOn.InvReportForm";
            this.Title = "InventoryReport";

            // The OK button is also made the form's default button. The Left values set in this
            // method are initial only, because OnResize places every bottom button: back at x 5,
            // OK at 40, then the locking, change, print and move combos 5 pixels apart at 110,
            // 215, 320 and 425 with the widths set here.
            this.m_btnOk = this.Controls.Add<SboButton>(Definitions.BTN_OK_ID);
            this.m_btnOk.Left = 40;
            this.m_btnOk.Width = 65;
            this.m_btnOk.LocalizationKey = "Logex.AddOn.InvReportForm.BtnOk";
            this.m_btnOk.Caption = "OK";
            this.DefButton = Definitions.BTN_OK_ID;

            this.m_btnBack = this.Controls.Add<SboButton>(Definitions.BTN_BACK_ID);
            this.m_btnBack.Left = 5;
            this.m_btnBack.Size = new System.Drawing.Size(30, 30);
            this.m_btnBack.ImagePath = "GO_BACK_ICON";

            // Its caption switches between the Show and Hide resource texts in
            // m_btnShowSerialNumbers_Click. It starts with Show because both lower panels start
            // hidden.
            this.m_btnShowSerialNumbers = this.Controls.Add<SboButton>(Definitions.BTN_SHOW_SERIAL_NUMBERS_ID);
            this.m_btnShowSerialNumbers.Left = 110;
            this.m_btnShowSerialNumbers.Width = 120;
            this.m_btnShowSerialNumbers.Caption = Convert.ToString(this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.InvReportForm.BtnShowSerialNumbers.Show"));
            this.m_btnShowSerialNumbers.Click += new EventHandler<SboButtonEventArgs>(this.m_btnShowSerialNumbers_Click);

            this.m_btnShowBatchAttributes = this.Controls.Add<SboButton>(Definitions.BTN_SHOW_BATCH_ATTRIBUTES_ID);
            this.m_btnShowBatchAttributes.Left = 110;
            this.m_btnShowBatchAttributes.Width = 120;
            this.m_btnShowBatchAttributes.Caption = Convert.ToString(this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.InvReportForm.BtnShowBatchAttributes.Show"));
            this.m_btnShowBatchAttributes.Click += new EventHandler<SboButtonEventArgs>(this.m_btnShowBatchAttributes_Click);

            this.m_btnCmbPrintLabels = this.Controls.Add<SboButtonCombo>(Definitions.BTN_CMB_PRINT_LABELS_ID);
            this.m_btnCmbPrintLabels.Left = 315;
            this.m_btnCmbPrintLabels.Width = 100;
            this.m_btnCmbPrintLabels.LocalizationKey = "Logex.AddOn.InvReportForm.BtnPrintLabels";
            this.m_btnCmbPrintLabels.Caption = "Print labels cmb";
            this.m_btnCmbPrintLabels.AffectsFormMode = false;
            this.m_btnCmbPrintLabels.Select += new EventHandler<SboButtonComboBoxEventArgs>(this.m_btnCmbPrintLabels_Select);
            this.m_btnCmbPrintLabels.DisplayValidValueDescription = true;
            // The five print entries are added in CmbPrintLabels order, and each key is the
            // member's integer as a string, so ReceptionLabel stores "0" and MasterSSCCLabel
            // stores "4".
            this.m_btnCmbPrintLabels.ValidValues.AddLocalizedDescription(((int)CmbPrintLabels.ReceptionLabel).ToString(), "Logex.AddOn.InvReportForm.PrintReceptionLabel", this.Parent.ScreenLocalizer);
            this.m_btnCmbPrintLabels.ValidValues.AddLocalizedDescription(((int)CmbPrintLabels.ShippingLabel).ToString(), "Logex.AddOn.InvReportForm.PrintShippingLabel", this.Parent.ScreenLocalizer);
            this.m_btnCmbPrintLabels.ValidValues.AddLocalizedDescription(((int)CmbPrintLabels.ItemLabel).ToString(), "Logex.AddOn.InvReportForm.PrintItemLabel", this.Parent.ScreenLocalizer);
            this.m_btnCmbPrintLabels.ValidValues.AddLocalizedDescription(((int)CmbPrintLabels.ProductionLabel).ToString(), "Logex.AddOn.InvReportForm.PrintProductionLabel", this.Parent.ScreenLocalizer);
            this.m_btnCmbPrintLabels.ValidValues.AddLocalizedDescription(((int)CmbPrintLabels.MasterSSCCLabel).ToString(), "Logex.AddOn.InvReportForm.PrintNewMasterSSCCLabel", this.Parent.ScreenLocalizer);

            this.m_btnCmbLocking = this.Controls.Add<SboButtonCombo>(Definitions.BTN_CMB_LOCKING_ID);
            this.m_btnCmbLocking.Left = 315;
            this.m_btnCmbLocking.Width = 100;
            this.m_btnCmbLocking.LocalizationKey = "Logex.AddOn.InvReportForm.BtnCmbLock";
            this.m_btnCmbLocking.Caption = "Locking";
            this.m_btnCmbLocking.AffectsFormMode = false;
            this.m_btnCmbLocking.Select += new EventHandler<SboButtonComboBoxEventArgs>(this.m_btnCmbLocking_Select);
            this.m_btnCmbLocking.DisplayValidValueDescription = true;
            this.m_btnCmbLocking.ValidValues.AddLocalizedDescription(((int)CmbLocking.View).ToString(), "Logex.AddOn.InvReportForm.BtnLockingView", this.Parent.ScreenLocalizer);
            this.m_btnCmbLocking.ValidValues.AddLocalizedDescription(((int)CmbLocking.Add).ToString(), "Logex.AddOn.InvReportForm.BtnLockingAdd", this.Parent.ScreenLocalizer);

            this.m_btnCmbMove = this.Controls.Add<SboButtonCombo>(Definitions.BTN_CMB_MOVE_ID);
            this.m_btnCmbMove.Left = 110;
            this.m_btnCmbMove.Width = 100;
            this.m_btnCmbMove.LocalizationKey = "Logex.AddOn.InvReportForm.BtnCmbMove";
            this.m_btnCmbMove.Caption = "Move";
            this.m_btnCmbMove.AffectsFormMode = false;
            this.m_btnCmbMove.Select += new EventHandler<SboButtonComboBoxEventArgs>(this.m_btnCmbMove_Select);
            this.m_btnCmbMove.DisplayValidValueDescription = true;
            this.m_btnCmbMove.ValidValues.AddLocalizedDescription(((int)CmbMove.MoveOrder).ToString(), "Logex.AddOn.InvReportForm.BtnMakeMoveOrder", this.Parent.ScreenLocalizer);
            this.m_btnCmbMove.ValidValues.AddLocalizedDescription(((int)CmbMove.Move).ToString(), "Logex.AddOn.InvReportForm.BtnPerformMove", this.Parent.ScreenLocalizer);

            this.m_btnCmbChange = this.Controls.Add<SboButtonCombo>(Definitions.BTN_CMB_CHANGE_ID);
            this.m_btnCmbChange.Left = 315;
            this.m_btnCmbChange.Width = 100;
            this.m_btnCmbChange.LocalizationKey = "Logex.Addon.InvReportForm.BtnCmbChange";
            this.m_btnCmbChange.Caption = "Change";
            this.m_btnCmbChange.AffectsFormMode = false;
            this.m_btnCmbChange.Select += new EventHandler<SboButtonComboBoxEventArgs>(this.m_btnCmbChange_Select);
            this.m_btnCmbChange.DisplayValidValueDescription = true;
            // The Change entries use the implicit CmbChange values 0 to 4 as keys, in the same
            // order as the enum.
            this.m_btnCmbChange.ValidValues.AddLocalizedDescription(((int)CmbChange.PackagingQuantity).ToString(), "Logex.AddOn.InvReportForm.BtnChangePackagingQuantity", this.Parent.ScreenLocalizer);
            this.m_btnCmbChange.ValidValues.AddLocalizedDescription(((int)CmbChange.BBDOnBatch).ToString(), "Logex.Addon.InvReportForm.BtnChangeBBDOnBatch", this.Parent.ScreenLocalizer);
            this.m_btnCmbChange.ValidValues.AddLocalizedDescription(((int)CmbChange.QualityStatus).ToString(), "Logex.AddOn.InvReportForm.BtnChangeQualityStatus", this.Parent.ScreenLocalizer);
            this.m_btnCmbChange.ValidValues.AddLocalizedDescription(((int)CmbChange.InternalBatchNumber).ToString(), "Logex.AddOn.InvReportForm.BtnChangeInternalBatchForm", this.Parent.ScreenLocalizer);
            this.m_btnCmbChange.ValidValues.AddLocalizedDescription(((int)CmbChange.BatchAttributes).ToString(), "Logex.AddOn.InvReportForm.BtnChangeBatchAttributes", this.Parent.ScreenLocalizer);

            // The three labels share the position (10, 8). Only the results label is visible at
            // the start, and OnResize moves the serial or batch attribute label under the results
            // grid when its panel is shown.
            this.m_lblResultsStaticText = this.Controls.Add<SboStaticText>(Definitions.LBL_STATIC_TEXT_ID);
            this.m_lblResultsStaticText.Location = new System.Drawing.Point(10, 8);
            this.m_lblResultsStaticText.Size = new System.Drawing.Size(65, 14);
            this.m_lblResultsStaticText.LocalizationKey = "Logex.AddOn.InvReportForm.LblResults";
            this.m_lblResultsStaticText.Caption = "Results";

            this.m_lblSerialNumberStaticText = this.Controls.Add<SboStaticText>(Definitions.LBL_SERIAL_STATIC_TEXT_ID);
            this.m_lblSerialNumberStaticText.Location = new System.Drawing.Point(10, 8);
            this.m_lblSerialNumberStaticText.Size = new System.Drawing.Size(75, 14);
            this.m_lblSerialNumberStaticText.LocalizationKey = "Logex.AddOn.InvReportForm.LblSerialNumbers";
            this.m_lblSerialNumberStaticText.Caption = "Serial numbers";
            this.m_lblSerialNumberStaticText.Visible = false;

            this.m_lblBatchAttributesStaticText = this.Controls.Add<SboStaticText>(Definitions.LBL_BATCH_ATTRIBUTES_STATIC_TEXT_ID);
            this.m_lblBatchAttributesStaticText.Location = new System.Drawing.Point(10, 8);
            this.m_lblBatchAttributesStaticText.Size = new System.Drawing.Size(75, 14);
            this.m_lblBatchAttributesStaticText.LocalizationKey = "Logex.AddOn.InvReportForm.LblBatchAttributes";
            this.m_lblBatchAttributesStaticText.Caption = "Batch attributes";
            this.m_lblBatchAttributesStaticText.Visible = false;

            // The results grid starts disabled, with automatic selection mode. GetDataFromDB(true)
            // is called only after the grid exists, so the data table can be bound to it and, in
            // the detail grouping, its localization key can be replaced by a configured value. The
            // click and link handlers are attached after that first load.
            this.m_grdResults = this.Controls.Add<SboGrid>(Definitions.GRID_ID);
            this.m_grdResults.Location = new System.Drawing.Point(10, 25);
            this.m_grdResults.Size = new System.Drawing.Size(600, 300);
            this.m_grdResults.Enabled = false;
            this.m_grdResults.LocalizationKey = "Logex.AddOn.InvReportForm.GridResults";
            this.m_grdResults.SelectionMode = SboGridSelectionMode.Auto;
            this.GetDataFromDB(true);
            this.m_grdResults.Click += new EventHandler<SboGridEventArgs>(this.m_grdResults_Click);
            this.m_grdResults.LinkPressed += new EventHandler<SboLinkPressedEventArgs>(this.m_grdResults_LinkPressed);

            // These indexes match GRID_COLUMN_INDEX_QUANTITY and GRID_COLUMN_INDEX_QUANTITYUOM2.
            // They refer to columns that exist only after the data table has been bound, which is
            // why these lines follow GetDataFromDB.
            this.m_grdResults.Columns[13].RightJustified = true; // Quantity
            this.m_grdResults.Columns[15].RightJustified = true; // Uom2 quantity
            // Every column is made visible first, and the grouping's list below then hides the
            // rest. Hiding only affects display: the values stay in m_tblResults and the selection
            // helpers still read them, for example the KEY column in the detail grouping.
            for (int i = 0; i < this.m_grdResults.Columns.Count; i++)
            {
                m_grdResults.Columns[i].Visible = true;
            }

            int[] columnsToHide = null;
            // Coarser groupings hide more columns. Item hides the batch, logistic unit, warehouse,
            // storage location and document columns. Warehouse keeps both warehouse codes. Batch
            // keeps the batch numbers, best before date and ITRI. StorageLocation keeps the
            // warehouse and location columns. Detail hides only KEY and the second warehouse
            // column at index 24.
            switch (this.ReportParameters.GroupBy)
            {
                case InventoryReportGroupByParameter.Item:
                    columnsToHide = new int[]
                    {
                        Definitions.GRID_COLUMN_INDEX_BATCHNUMBER1,
                        Definitions.GRID_COLUMN_INDEX_BATCHNUMBER2,
                        Definitions.GRID_COLUMN_INDEX_BESTBEFOREDATE,
                        Definitions.GRID_COLUMN_INDEX_ITEMTRANSACTIONALINFOKEY,
                        Definitions.GRID_COLUMN_INDEX_LUID,
                        Definitions.GRID_COLUMN_INDEX_SSCC,
                        Definitions.GRID_COLUMN_INDEX_WAREHOUSE,
                        Definitions.GRID_COLUMN_INDEX_STORLOCCODE,
                        Definitions.GRID_COLUMN_INDEX_STORLOCNAME,
                        Definitions.GRID_COLUMN_INDEX_KEY,
                        Definitions.GRID_COLUMN_INDEX_SUPPLIER_LOGISTIC_UNIT_ID,
                        Definitions.GRID_COLUMN_INDEX_DOCENTRY,
                        Definitions.GRID_COLUMN_INDEX_DOCNUM,
                        Definitions.GRID_COLUMN_INDEX_DOCDATE,
                        Definitions.GRID_COLUMN_INDEX_CARDCODE,
                        Definitions.GRID_COLUMN_INDEX_CARDNAME,
                        Definitions.GRID_COLUMN_INDEX_TORDENIA_WAREHOUSE,
                        Definitions.GRID_COLUMN_INDEX_MASTER_LUID,
                        Definitions.GRID_COLUMN_INDEX_MASTER_SSCC,
                        Definitions.GRID_COLUMN_INDEX_IS_FULL_PALLET
                    };
                    break;
                case InventoryReportGroupByParameter.Warehouse:
                    columnsToHide = new int[]
                    { //GRID_COLUMN_INDEX_ITEM is needed
                        Definitions.GRID_COLUMN_INDEX_BATCHNUMBER1,
                        Definitions.GRID_COLUMN_INDEX_BATCHNUMBER2,
                        Definitions.GRID_COLUMN_INDEX_BESTBEFOREDATE,
                        Definitions.GRID_COLUMN_INDEX_ITEMTRANSACTIONALINFOKEY,
                        Definitions.GRID_COLUMN_INDEX_LUID,
                        Definitions.GRID_COLUMN_INDEX_SSCC,
                        Definitions.GRID_COLUMN_INDEX_STORLOCCODE,
                        Definitions.GRID_COLUMN_INDEX_STORLOCNAME,
                        Definitions.GRID_COLUMN_INDEX_KEY,
                        Definitions.GRID_COLUMN_INDEX_SUPPLIER_LOGISTIC_UNIT_ID,
                        Definitions.GRID_COLUMN_INDEX_DOCENTRY,
                        Definitions.GRID_COLUMN_INDEX_DOCNUM,
                        Definitions.GRID_COLUMN_INDEX_DOCDATE,
                        Definitions.GRID_COLUMN_INDEX_CARDCODE,
                        Definitions.GRID_COLUMN_INDEX_CARDNAME,
                        Definitions.GRID_COLUMN_INDEX_MASTER_LUID,
                        Definitions.GRID_COLUMN_INDEX_MASTER_SSCC,
                        Definitions.GRID_COLUMN_INDEX_IS_FULL_PALLET
                    };
                    break;

                case InventoryReportGroupByParameter.Batch:
                    columnsToHide = new int[]
                    { //GRID_COLUMN_INDEX_ITEM is needed
                        Definitions.GRID_COLUMN_INDEX_LUID,
                        Definitions.GRID_COLUMN_INDEX_SSCC,
                        Definitions.GRID_COLUMN_INDEX_STORLOCCODE,
                        Definitions.GRID_COLUMN_INDEX_STORLOCNAME,
                        Definitions.GRID_COLUMN_INDEX_KEY,
                        Definitions.GRID_COLUMN_INDEX_SUPPLIER_LOGISTIC_UNIT_ID,
                        Definitions.GRID_COLUMN_INDEX_DOCENTRY,
                        Definitions.GRID_COLUMN_INDEX_DOCNUM,
                        Definitions.GRID_COLUMN_INDEX_DOCDATE,
                        Definitions.GRID_COLUMN_INDEX_CARDCODE,
                        Definitions.GRID_COLUMN_INDEX_CARDNAME,
                        Definitions.GRID_COLUMN_INDEX_MASTER_LUID,
                        Definitions.GRID_COLUMN_INDEX_MASTER_SSCC,
                        Definitions.GRID_COLUMN_INDEX_IS_FULL_PALLET
                    };
                    break;
                case InventoryReportGroupByParameter.StorageLocation:
                    columnsToHide = new int[]
                    {
                        Definitions.GRID_COLUMN_INDEX_BATCHNUMBER1,
                        Definitions.GRID_COLUMN_INDEX_BATCHNUMBER2,
                        Definitions.GRID_COLUMN_INDEX_BESTBEFOREDATE,
                        Definitions.GRID_COLUMN_INDEX_ITEMTRANSACTIONALINFOKEY,
                        Definitions.GRID_COLUMN_INDEX_LUID,
                        Definitions.GRID_COLUMN_INDEX_SSCC,
                        Definitions.GRID_COLUMN_INDEX_KEY,
                        Definitions.GRID_COLUMN_INDEX_SUPPLIER_LOGISTIC_UNIT_ID,
                        Definitions.GRID_COLUMN_INDEX_DOCENTRY,
                        Definitions.GRID_COLUMN_INDEX_DOCNUM,
                        Definitions.GRID_COLUMN_INDEX_DOCDATE,
                        Definitions.GRID_COLUMN_INDEX_CARDCODE,
                        Definitions.GRID_COLUMN_INDEX_CARDNAME,
                        Definitions.GRID_COLUMN_INDEX_MASTER_LUID,
                        Definitions.GRID_COLUMN_INDEX_MASTER_SSCC,
                        Definitions.GRID_COLUMN_INDEX_IS_FULL_PALLET
                    };
                    break;
                // Detail shows the document, logistic unit and master columns, and GetDataFromDB
                // turns the full-pallet column into a checkbox for this grouping only.
                case InventoryReportGroupByParameter.Detail:
                    columnsToHide = new int[]
                    { //GRID_COLUMN_INDEX_ITEM is needed
                        Definitions.GRID_COLUMN_INDEX_KEY,
                        Definitions.GRID_COLUMN_INDEX_TORDENIA_WAREHOUSE
                    };
                    break;
                default:
                    break;
            }

            // Columns are hidden by index, so the Definitions indexes must match the column order
            // that the report query returns.
            foreach (int columnIndex in columnsToHide)
            {
                m_grdResults.Columns[columnIndex].Visible = false;
            }

            // The serial grid sits at the same spot as the results grid and stays hidden.
            // PerformSearchForSerialNumbers(true) runs even without a selection: with no item it
            // queries with null filters, so the grid is bound and has the columns OnResize widens
            // when the panel is later shown.
            this.m_grdSerial = this.Controls.Add<SboGrid>(Definitions.GRID_SERIAL_ID);
            this.m_grdSerial.Visible = false;
            this.m_grdSerial.Location = new System.Drawing.Point(10, 25);
            this.m_grdSerial.Size = new System.Drawing.Size(600, 300);
            this.m_grdSerial.Enabled = false;
            this.m_grdSerial.LocalizationKey = "Logex.AddOn.InvReportForm.GridSerial";
            this.m_grdSerial.SelectionMode = SboGridSelectionMode.Auto;
            this.PerformSearchForSerialNumbers(true);

            // Same pattern for batch attributes. With no selected row, the forced search takes the
            // empty-query path, so the grid gets its columns and its key and type columns are
            // hidden before any row is chosen.
            this.m_grdBatchAttributes = this.Controls.Add<SboGrid>(Definitions.GRID_BATCH_ATTRIBUTES_ID);
            this.m_grdBatchAttributes.Visible = false;
            this.m_grdBatchAttributes.Location = new System.Drawing.Point(10, 25);
            this.m_grdBatchAttributes.Size = new System.Drawing.Size(600, 300);
            this.m_grdBatchAttributes.Enabled = false;
            this.m_grdBatchAttributes.LocalizationKey = "Logex.AddOn.InvReportForm.GridBatchAttributes";
            this.m_grdBatchAttributes.SelectionMode = SboGridSelectionMode.Auto;
            this.PerformSearchForBatchAttributes(true);

            // The two narrow buttons sit over the grid's top-left corner at y 27, side by side at
            // x 5 and x 16 and 11 pixels wide. They call SelectAllRows and DeselectAllRows on the
            // results grid.
            this.m_btnSelectAll = this.Controls.Add<SboButton>(Definitions.BTN_SELECT_ALL_BUTTON_ID);
            this.m_btnSelectAll.Left = 5;
            this.m_btnSelectAll.Top = 27;
            this.m_btnSelectAll.Width = 11;
            this.m_btnSelectAll.Caption = "X";
            this.m_btnSelectAll.Click += new EventHandler<SboButtonEventArgs>(this.m_btnSelectAll_Click);

            this.m_btnDeselectAll = this.Controls.Add<SboButton>(Definitions.BTN_DESELECT_ALL_BUTTON_ID);
            this.m_btnDeselectAll.Left = 16;
            this.m_btnDeselectAll.Top = 27;
            this.m_btnDeselectAll.Width = 11;
            this.m_btnDeselectAll.Caption = " ";
            this.m_btnDeselectAll.Click += new EventHandler<SboButtonEventArgs>(this.m_btnDeselectAll_Click);

            // The first layout pass runs only now, when every control that OnResize touches
            // exists. The form settings are then disabled, pointed at the results grid through
            // MatrixUID and enabled again; RefreshScreen repeats this same sequence after each
            // reload.
            this.OnResize();
            this.InternalSboFormObject.Settings.Enabled = false;
            this.InternalSboFormObject.Settings.MatrixUID = Definitions.GRID_ID;
            this.InternalSboFormObject.Settings.Enabled = true;
            this.EnableMenu("1304");
        }

        /// <summary>
        /// Toggles the batch attribute panel. Turning it on also turns the serial panel off and
        /// resets that button's caption, so at most one panel is shown. The search runs with
        /// forceQuery false, so it queries only when the panel is now on. OnResize runs after the
        /// Freezer block and applies the new visibility and sizes.
        /// </summary>
        private void m_btnShowBatchAttributes_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                this.m_showBatchAttributes = !this.m_showBatchAttributes;
                if (!this.m_showBatchAttributes)
                {
                    this.m_btnShowBatchAttributes.Caption = Convert.ToString(this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.InvReportForm.BtnShowBatchAttributes.Show"));
                }
                else
                {
                    this.m_showSerialNumbers = false; // Turn off the serial number data.
                    this.m_btnShowSerialNumbers.Caption = Convert.ToString(this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.InvReportForm.BtnShowSerialNumbers.Show"));
                    this.m_btnShowBatchAttributes.Caption = Convert.ToString(this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.InvReportForm.BtnShowBatchAttributes.Hide"));
                }

                this.PerformSearchForBatchAttributes(false);
            }

            this.OnResize();
        }

        /// <summary>
        /// After a click has changed the selection, the shown lower panel is reloaded for the new
        /// first selected row. Because the flags are tested first, only the visible panel queries,
        /// and with both flags false a click does no database work.
        /// </summary>
        private void m_grdResults_Click(object sender, SboGridEventArgs e)
        {
            if (!e.BeforeAction)
            {
                using (new Freezer(this))
                {
                    if (this.m_showSerialNumbers)
                    {
                        this.PerformSearchForSerialNumbers(true);
                    }

                    if (this.m_showBatchAttributes)
                    {
                        this.PerformSearchForBatchAttributes(true);
                    }
                }
            }
        }

        /// <summary>
        /// Only the storage location column is handled here. Before the default link action runs,
        /// the location code read from column 10 opens the storage location form through the form
        /// factory. The links on the other columns use the linked object types set in
        /// GetDataFromDB.
        /// </summary>
        private void m_grdResults_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            if (e.BeforeAction == true)
            {
                // The grid row is converted because all columns are sortable, so the grid's row
                // order need not match the row order of m_tblResults.
                int currentRow = this.m_grdResults.GetDataTableRowIndex(e.Row);

                switch (e.ColumnID)
                {
                    case "StorLocCode":
                        TordeniaOseFormParameters ositeFormParameters = new TordeniaOseFormParameters(Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_STORLOCCODE, currentRow)));
                        TordeniaFormFactory.Me.CreateTordeniaOseForm(ositeFormParameters);
                        e.Cancel = true; //We below open the linked business object, not the default
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the click event of the button that shows the serial numbers.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnShowSerialNumbers_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                // Mirror of the batch attribute toggle: turning this panel on clears
                // m_showBatchAttributes. Turning it off leaves the serial grid's data in place,
                // because the following search with forceQuery false then does nothing.
                this.m_showSerialNumbers = !this.m_showSerialNumbers;
                if (this.m_showSerialNumbers == false)
                {
                    this.m_btnShowSerialNumbers.Caption = Convert.ToString(this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.InvReportForm.BtnShowSerialNumbers.Show"));
                }
                else
                {
                    this.m_showBatchAttributes = false; // Turn off the Batch Attribute data
                    this.m_btnShowBatchAttributes.Caption = Convert.ToString(this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.InvReportForm.BtnShowBatchAttributes.Show"));
                    this.m_btnShowSerialNumbers.Caption = Convert.ToString(this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.InvReportForm.BtnShowSerialNumbers.Hide"));
                }

                this.PerformSearchForSerialNumbers(false);
            }

            this.OnResize();
        }

        /// <summary>
        /// Perform the serial number lookup.
        /// </summary>
        /// <param name="forceQuery">
        /// True if we want to requery the data, regardless of if the serial number grid is shown or not.
        /// </param>
        private void PerformSearchForSerialNumbers(bool forceQuery)
        {
            // Runs when the panel is shown or when the caller forces it. Each call reads the first
            // selected row through GetSelectedItem, decides which filters the item's tracking
            // needs, and either binds the empty serial query or the real one.
            if (this.m_showSerialNumbers || forceQuery)
            {
                // Each search opens its own connection from the connection manager and disposes it
                // at the end of the using block; the helper methods below receive it as a
                // parameter.
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    string batchNumber;
                    DateTime? bestBeforeDate;
                    int? itriKey;
                    string batchNr2;
                    string itemDescription;
                    string uom;
                    string tordeniaWhsCode;
                    Double? weight;
                    string weightUom;
                    // Only the item code, ITRI and warehouse code are used from this call; the
                    // other outputs are discarded.
                    string itemCode = this.GetSelectedItem(out batchNumber, out bestBeforeDate, out itriKey, out batchNr2, out itemDescription, out uom, out tordeniaWhsCode, out weight, out weightUom);

                    int? luid = null;
                    bool hasSAPSerialNumber = false;
                    // With no selected item, an unforced call stops here, while a forced call
                    // falls through to the final query with a null item, LUID and ITRI. This is
                    // how Initialize binds the grid before any selection.
                    if (string.IsNullOrEmpty(itemCode))
                    {
                        if (forceQuery == false)
                        {
                            // We do not need to do anything.
                            return;
                        }
                    }
                    else
                    {
                        // GetCachedItemInfo supplies the tracking flags that decide which filters
                        // the serial query needs.
                        TordeniaItemInfo itemInfo = new TordeniaItemAllConnectionsProvider(dbConn).GetCachedItemInfo(itemCode);
                        // Because && binds tighter than ||, the condition reads as (batch-tracked
                        // item with no ITRI) or (not exactly one selected row). Example: two
                        // selected rows of an item without batch data give an empty grid and no
                        // message, while one row of a batch item whose ITRI cell is 0 gives the
                        // NoRowSelectedWithBatch message and an empty grid.
                        if ((itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate) && itriKey == null
                            || this.m_grdResults.GetSelectedRows().Length != 1)
                        {
                            if ((itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate)
                                && itriKey == null)
                            {
                                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedWithBatch");
                            }

                            // The empty query keeps the serial grid bound with no rows, so serials
                            // of a previously selected row are not left on screen.
                            this.GetEmptySerialDataFromDB(dbConn);
                            return;
                        }

                        // Items tracked by location serial number also need a LUID.
                        // GetSelectedLUID returns null for a 0 LUID, so such a row shows a message
                        // and an empty grid.
                        if (itemInfo.TrackLocationSerialNumber)
                        {
                            luid = this.GetSelectedLUID();
                            if (luid == null)
                            {
                                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedWithLUID");
                                this.GetEmptySerialDataFromDB(dbConn);
                                return;
                            }
                        }

                        // For items not tracked by location, luid stays null and the query is
                        // filtered only by item and ITRI, plus the warehouse code when the flag
                        // set here is true.
                        hasSAPSerialNumber = itemInfo.HasSAPSerialNumber;
                    }

                    // The Fensanix warehouse code is passed only for items with SAP serial numbers.
                    // Otherwise null is passed and the lookup is not filtered by warehouse.
                    GetSerialDataFromDB(itemCode, luid, itriKey, hasSAPSerialNumber ? tordeniaWhsCode : null, dbConn);
                }
            }
        }

        /// <summary>
        /// Perform the batch attribute lookup.
        /// </summary>
        /// <param name="forceQuery">
        /// True if we want to requery the data, regardless of if the batch attribute grid is shown or not.
        /// </param>
        private void PerformSearchForBatchAttributes(bool forceQuery)
        {
            // Unlike the serial search, this search checks no item flags. A real query needs a
            // non-null ITRI and exactly one selected row, and every other case binds the empty
            // batch attribute table; the column widths are set after either path.
            if (this.m_showBatchAttributes || forceQuery)
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    string batchNumber;
                    DateTime? bestBeforeDate;
                    int? itriKey;
                    string batchNr2;
                    string itemDescription;
                    string uom;
                    string tordeniaWhsCode;
                    Double? weight;
                    string weightUom;
                    string itemCode = this.GetSelectedItem(out batchNumber, out bestBeforeDate, out itriKey, out batchNr2, out itemDescription, out uom, out tordeniaWhsCode, out weight, out weightUom);

                    // Forced calls continue even without an item; itriKey is then null, so they
                    // bind the empty table below.
                    if ((string.IsNullOrEmpty(itemCode) && forceQuery == false))
                    {
                        // We do not need to do anything.
                        return;
                    }

                    if (itriKey == null || this.m_grdResults.GetSelectedRows().Length != 1)
                    {
                        this.GetEmptyBatchAttributesFromDB(dbConn);
                    }
                    else
                    {
                        // itriKey.Value is read only after the null test above has passed.
                        this.GetBatchAttributesDataFromDB(itemCode, itriKey.Value, dbConn);
                    }

                    this.SetColumnWidthForBatchAttributesGrid();
                }
            }
        }

        /// <summary>
        /// Handles the select (click) event of the combo box that contains the printing of labels
        /// related settings.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnCmbPrintLabels_Select(object sender, SboButtonComboBoxEventArgs e)
        {
            // Each branch compares the selected key with the integer string of a CmbPrintLabels
            // member. Every print action reads only the first selected row, or for master labels
            // the first master LUID found, even when several rows are selected.
            if (!e.BeforeAction && this.m_btnCmbPrintLabels.Selected != null)
            {
                string currentSelectedValue = this.m_btnCmbPrintLabels.Selected.Value;
                if (currentSelectedValue == ((int)CmbPrintLabels.ItemLabel).ToString())
                {
                    this.PrintItemLabel();
                }
                else if (currentSelectedValue == ((int)CmbPrintLabels.ProductionLabel).ToString())
                {
                    this.PrintProductionLabel();
                }
                else if (currentSelectedValue == ((int)CmbPrintLabels.ReceptionLabel).ToString())
                {
                    this.PrintLULabelReception();
                }
                else if (currentSelectedValue == ((int)CmbPrintLabels.ShippingLabel).ToString())
                {
                    this.PrintLULabelShipping();
                }
                else if (currentSelectedValue == ((int)CmbPrintLabels.MasterSSCCLabel).ToString())
                {
                    this.PrintMasterLULabel();
                }
            }
        }

        /// <summary>
        /// Perform the logic to print the production label.
        /// </summary>
        private void PrintProductionLabel()
        {
            // A LUID of 0 in the first selected row counts as none and produces the warning.
            // GetSelectedLUID is called twice, and both calls read the same first selected row, so
            // the value checked is the value passed on.
            if (GetSelectedLUID() == null)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedCannotPrint",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }
            // The report selection form is opened as a user form with the report type and the LUID
            // as its key. The shipping and reception variants below differ only in their report
            // type.
            TordeniaSelectReportForm finalForm = new TordeniaSelectReportForm(this.Parent);
            finalForm.ReportType = SelectReportType.ProductionLabel;
            finalForm.Key = GetSelectedLUID().Value;

            this.Parent.AddUserForm(finalForm);
        }

        /// <summary>
        /// Perform the logic to print the logistic units label.
        /// </summary>
        private void PrintLULabelShipping()
        {
            if (GetSelectedLUID() == null)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedCannotPrint",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }
            var finalForm = new TordeniaSelectReportForm(this.Parent);
            finalForm.ReportType = SelectReportType.SalesLUReports;
            finalForm.Key = GetSelectedLUID().Value;

            this.Parent.AddUserForm(finalForm);
        }

        /// <summary>
        /// Perform the logic to print the logistic units label.
        /// </summary>
        private void PrintLULabelReception()
        {
            if (GetSelectedLUID() == null)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedCannotPrint",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }

            TordeniaSelectReportForm finalForm = new TordeniaSelectReportForm(this.Parent);
            finalForm.ReportType = SelectReportType.PurchaseLUReports;
            finalForm.Key = GetSelectedLUID().Value;

            this.Parent.AddUserForm(finalForm);
        }

        /// <summary>
        /// Perform the logic to print the item label.
        /// </summary>
        private void PrintItemLabel()
        {
            string batchNumber;
            DateTime? bestBeforeDate;
            int? itriKey;
            string batchNr2;
            string itemDescription;
            string uom;
            string tordeniaWhsCode;
            Double? weight;
            string weightUom;
            Double? quantity;
            // The ten-output overload is the only one that returns the quantity, which the label
            // needs. Weight and weight unit come from columns 15 and 16, and a weight of 0 has
            // already been turned into null.
            string itemCode = GetSelectedItem(out batchNumber, out bestBeforeDate, out itriKey, out batchNr2, out itemDescription, out uom, out tordeniaWhsCode, out weight, out weightUom, out quantity);

            // Without a selected row the item code is null, and no label dialog is opened.
            if (string.IsNullOrEmpty(itemCode))
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedCannotPrint",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }

            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                // Weight data is kept only for catch weight items; for other items the label gets
                // a null weight and weight unit even when the grid shows a second-unit quantity.
                if (!new TordeniaItemAllConnectionsProvider(dbConn).GetCachedItemInfo(itemCode).IsCatchWeightItem)
                {
                    weight = null;
                    weightUom = null;
                }
            }

            var finalForm = new TordeniaSelectReportForm(this.Parent);
            finalForm.ReportType = SelectReportType.ItemLabel;
            finalForm.SetItemInfo(itemCode, batchNumber, batchNr2, uom, bestBeforeDate, weight, weightUom, quantity);

            this.Parent.AddUserForm(finalForm);
        }

        /// <summary>
        /// Perform the logic to print the logistic units label for a master SSCC.
        /// </summary>
        private void PrintMasterLULabel()
        {
            // GetSelectedMasterLUID collects the master LUID of every selected row in order, and
            // it returns null when none has one. Only the first is printed: rows with no master
            // LUID, then 500, then 501 print 500.
            var selectedMasterLUIDs = GetSelectedMasterLUID();
            if (selectedMasterLUIDs == null || selectedMasterLUIDs.Count == 0)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedCannotPrint",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }

            var masterLuid = selectedMasterLUIDs[0];

            var finalForm = new TordeniaSelectReportForm(this.Parent);
            finalForm.ReportType = SelectReportType.MasterLUReports;
            finalForm.Key = masterLuid;

            this.Parent.AddUserForm(finalForm);
        }

        #region BATCH
        /// <summary>
        /// Handles the Change combo box select event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnCmbChange_Select(object sender, SboButtonComboBoxEventArgs e)
        {
            // Routes each Change entry to its action. Every action except the quality status
            // change works on the first selected row only; the quality status change uses all
            // selected rows.
            if (!e.BeforeAction && this.m_btnCmbChange.Selected != null)
            {
                string currentSelectedValue = this.m_btnCmbChange.Selected.Value;
                if (currentSelectedValue.Equals(((int)CmbChange.PackagingQuantity).ToString()))
                {
                    this.ChangePackagingQuantity();
                }
                else if (currentSelectedValue.Equals(((int)CmbChange.QualityStatus).ToString()))
                {
                    this.ChangeQualityStatus();
                }
                else if (currentSelectedValue.Equals(((int)CmbChange.BBDOnBatch).ToString()))
                {
                    this.ChangeBBDOnBatch();
                }
                else if (currentSelectedValue.Equals(((int)CmbChange.InternalBatchNumber).ToString()))
                {
                    this.ChangeInternalBatchNumber();
                }
                else if (currentSelectedValue.Equals(((int)CmbChange.BatchAttributes).ToString()))
                {
                    this.ChangeBatchAttributes();
                }
            }
        }

        /// <summary>
        /// Changing the Packaging Quantity.
        /// </summary>
        private void ChangePackagingQuantity()
        {
            string batchNr;
            DateTime? bestBeforeDate;
            int? itriKey;
            string batchNr2;
            string itemDescription;
            string uom;
            string itemCode = this.GetSelectedItem(out batchNr, out bestBeforeDate, out itriKey, out batchNr2, out itemDescription, out uom);

            // Rows without an ITRI (null, or 0 read from the cell) are refused, because the dialog
            // is keyed by ItriKey.
            if (itriKey == null || itriKey.Value == 0)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedWithBatch",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }

            // The dialog receives the item and batch identity of the selected row and is opened as
            // a user form of the add-on.
            TordeniaChangePackagingQuantityForm changePQForm = new TordeniaChangePackagingQuantityForm(this.Parent);
            changePQForm.ItemCode = itemCode;
            changePQForm.ItemDescription = itemDescription;
            changePQForm.BestBeforeDate = bestBeforeDate;
            changePQForm.BatchNumber = batchNr;
            changePQForm.BatchNumber2 = batchNr2;
            changePQForm.ItriKey = itriKey.Value;

            this.Parent.AddUserForm(changePQForm);
        }

        /// <summary>
        /// Changing the Quality Status.
        /// </summary>
        private void ChangeQualityStatus()
        {
            // The quality status change is only available in the detail grouping. In the
            // other groupings the key column is hidden, and rows may combine several inventory
            // lines.
            if (this.ReportParameters != null
                && this.ReportParameters.GroupBy == InventoryReportGroupByParameter.Detail)
            {
                // GetSelectedKeys returns null both when nothing is selected and when the selected
                // rows have different quality statuses. In the second case a message box is shown
                // first, and the status-bar warning follows in either case.
                string qualityStatusCode;
                var inventoryTransactionKeyCollection = GetSelectedKeys(out qualityStatusCode);
                if (inventoryTransactionKeyCollection == null)
                {
                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedCannotChangeQualityStatus",
                        SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                    return;
                }

                // The dialog gets the shared source status and the key of every selected row;
                // closing it triggers form_FormClose, which reloads the report.
                var changeDialog = new TordeniaChangeQualityStatusForm(this.Parent, this);
                changeDialog.SourceQualityStatusCode = qualityStatusCode;
                changeDialog.InventoryKeyCollection = inventoryTransactionKeyCollection;
                changeDialog.FormClose += new EventHandler<CancelEventArgs>(this.form_FormClose);

                this.Parent.AddUserForm(changeDialog);
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.InventoryReportForm.NotAllowedToChangeQualityStatus",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Changing the BBD on batch.
        /// </summary>
        private void ChangeBBDOnBatch()
        {
            string batchNr;
            DateTime? bestBeforeDate;
            int? itriKey;
            string batchNr2;
            string itemDescription;
            string uom;
            string itemCode = this.GetSelectedItem(out batchNr, out bestBeforeDate, out itriKey, out batchNr2, out itemDescription, out uom);

            // The checks run in this order: the item must use best before dates (read through
            // GetItemInfo, not the cached variant used elsewhere), then the row must have an ITRI,
            // and then the row must carry a best before date. Each failure shows a warning and
            // stops the action.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                if (!new TordeniaItemAllConnectionsProvider(dbConn).GetItemInfo(itemCode).HasBestBeforeDate)
                {
                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.ItemHasNoBestBefore",
                        SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                    return;
                }
            }

            var changeDialog = new TordeniaChangeBBDOnBatchForm(this.Parent, this);

            if (itriKey == null || itriKey.Value == 0)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedWithBatch",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }

            if (bestBeforeDate == null)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedWithBBD",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }

            // The dialog receives the row's batch identity and its current best before date, and
            // its FormClose reloads the report.
            changeDialog.ItriKey = itriKey.Value;
            changeDialog.BatchNumber = batchNr;
            changeDialog.BatchNumber2 = batchNr2;
            changeDialog.ItemCode = itemCode;
            changeDialog.ItemDescription = itemDescription;
            changeDialog.BestBeforeDate = bestBeforeDate;
            changeDialog.FormClose += new EventHandler<CancelEventArgs>(this.form_FormClose);

            this.Parent.AddUserForm(changeDialog);
        }

        /// <summary>
        /// Changing the internal batch number.
        /// </summary>
        private void ChangeInternalBatchNumber()
        {
            string batchNr;
            DateTime? bestBeforeDate;
            int? itriKey;
            string batchNr2;
            string itemDescription;
            string uom;
            string itemCode = this.GetSelectedItem(out batchNr, out bestBeforeDate, out itriKey, out batchNr2, out itemDescription, out uom);

            // Only items with a second batch number can have it changed. This item-master check
            // happens before the row's ITRI is examined.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                if (!new TordeniaItemAllConnectionsProvider(dbConn).GetItemInfo(itemCode).HasSecondBatchNumber)
                {
                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.ItemHasNoSecondBatchNumber",
                        SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                    return;
                }
            }

            var changeDialog = new TordeniaChangeInternalBatchForm(this.Parent, this);

            if (itriKey == null || itriKey.Value == 0)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedWithBatch",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }

            changeDialog.ItriKey = itriKey.Value;
            changeDialog.BatchNumber = batchNr;
            changeDialog.BatchNumber2 = batchNr2;
            changeDialog.ItemCode = itemCode;
            changeDialog.ItemDescription = itemDescription;
            changeDialog.FormClose += new EventHandler<CancelEventArgs>(this.form_FormClose);

            this.Parent.AddUserForm(changeDialog);
        }

        /// <summary>
        /// Changing the Batch Attribute.
        /// </summary>
        private void ChangeBatchAttributes()
        {
            int? itriKey;
            string batchNr;
            DateTime? bestBeforeDate;
            string batchNr2;
            string itemDescription;
            string uom;
            string itemCode = this.GetSelectedItem(out batchNr, out bestBeforeDate, out itriKey, out batchNr2, out itemDescription, out uom);

            // Here the ITRI check comes first, before any database access.
            if (itriKey == null || itriKey.Value == 0)
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedWithBatch",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                return;
            }

            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                // The attribute-type query for this item serves only as an existence test. If it
                // returns no row there is nothing to edit, and the warning names the item when one
                // is known.
                string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllBatchAttributeTypes(itemCode, dbConn.DbTool);

                // The recordset is disposed at the end of the using block, and only EoF is read
                // from it.
                using (ISboRecordset reader = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
                {
                    if (reader.EoF)
                    {
                        if (string.IsNullOrEmpty(itemCode))
                        {
                            this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoBatchAttributesFound",
                                                                       SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);
                        }
                        else
                        {
                            this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoBatchAttributesFoundForItem",
                                                                       SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning, itemCode);
                        }
                        return;
                    }
                }
            }
            // Opens the batch attribute selection control through the add-on's container helper.
            // The lambda is the alternative path: it builds the control on a new thread marked
            // STA, which Windows Forms needs for its UI, and shows it modally there, so the dialog
            // blocks that thread and not this method. The trailing arguments match the control's
            // constructor arguments used in the lambda.
            Parent.ShowDotNetFormOrSboContainer(
                   typeof(TordeniaStandardDotNETControlSboForm),
                   typeof(BatchAttributeSelectionControl),
                   null,
                   () =>
                   {
                       Thread t = new Thread(new ParameterizedThreadStart((object state) =>
                       {
                           var ctrl = new BatchAttributeSelectionControl(this.Parent, this, null, itemCode, null, true, null, itriKey);
                           this.Parent.FormHelper.CreateForm(ctrl).ShowDialog();
                       }));
                       t.SetApartmentState(ApartmentState.STA);
                       t.Start();
                   },
                   this,
                   null,
                   this.Parent, this, null, itemCode, null, true, null, itriKey);
        }

        /// <inheritdoc />
        public override void RefreshDataOnCloseChildForm(object sender, object[] returnValues)
        {
            // Any child form that reports back through this override causes a full reload,
            // whatever it returns; returnValues is not inspected.
            this.RefreshScreen();
        }
        #endregion

        /// <summary>
        /// Handles the select combo box event for the locking button group.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnCmbLocking_Select(object sender, SboButtonComboBoxEventArgs e)
        {
            // View opens the locked quantity overview for the item of the first selected row, and
            // Add opens the lock dialog for a single row.
            if (!e.BeforeAction && this.m_btnCmbLocking.Selected != null)
            {
                string currentSelectedValue = this.m_btnCmbLocking.Selected.Value;
                if (currentSelectedValue == ((int)CmbLocking.Add).ToString())
                {
                    this.AddLocking();
                }
                else if (currentSelectedValue == ((int)CmbLocking.View).ToString())
                {
                    string batchNr;
                    DateTime? bestBeforeDate;
                    // The two-output overload is enough here because only the item code is used.
                    string itemCode = this.GetSelectedItem(out batchNr, out bestBeforeDate);
                    ShowLockedQuantityForm(itemCode);
                }
            }
        }

        /// <summary>
        /// Perform the logic to add the selected items to locking.
        /// </summary>
        private void AddLocking()
        {
            // Returns silently unless exactly one row is selected, and also returns silently in
            // the Item grouping.
            if (this.m_grdResults.GetSelectedRows().Length != 1)
            {
                return;
            }

            if (this.ReportParameters != null
                && this.ReportParameters.GroupBy == InventoryReportGroupByParameter.Item)
            {
                return;
            }

            // A lock is allowed only for quality statuses that can be shipped. If the provider
            // returns null, the check below is skipped and any status is accepted.
            ReadOnlyCollection<string> qualityStatusesForLocking = null;
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                qualityStatusesForLocking = new TordeniaQualityStatusProvider(dbConn).GetQualityStatusesCanBeShippedAsCollection();
            }

            // This cannot be null here, because exactly one selected row was checked above; it is
            // then mapped to its data-table row.
            int? selectedRow = this.m_grdResults.GetFirstSelectedRow();
            selectedRow = this.m_grdResults.GetDataTableRowIndex(selectedRow.Value);

            var luid = Convertor.ConvertToInt32Nullable(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_LUID, selectedRow.Value));
            // A value of 0 in the grid stands for "no value" and is passed to the lock form as
            // null. The same rule applies to the ITRI, location and Fensanix warehouse below.
            if (luid == 0)
            {
                luid = null;
            }
            string uom = (string)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_INVENTORYUOM, selectedRow.Value);
            string itemCode = (string)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_ITEM, selectedRow.Value);
            var itri = Convertor.ConvertToInt32Nullable(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_ITEMTRANSACTIONALINFOKEY, selectedRow.Value));
            if (itri == 0)
            {
                itri = null;
            }
            // Location and warehouse codes are read as text, so their no-value marker is the
            // string "0" rather than the number 0.
            string location = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_STORLOCCODE, selectedRow.Value));
            if (location == "0")
            {
                location = null;
            }
            string qualityStatusCode = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_QUALITYSTATUSCODE, selectedRow.Value));
            // Contains is an exact string match on the row's quality status code. A row whose code
            // is missing reads as an empty string and is refused unless that value is in the list.
            if (qualityStatusesForLocking != null
                && !qualityStatusesForLocking.Contains(qualityStatusCode))
            {
                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.InventoryReportForm.QualityStatusNotAllowedForLocking");
                return;
            }

            string tordeniaWhsCode = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_TORDENIA_WAREHOUSE, selectedRow.Value));
            if (tordeniaWhsCode == "0")
            {
                tordeniaWhsCode = null;
            }

            // The lock dialog gets a fresh unique form ID and this form as its parent, and it
            // starts with a current quantity of 0.
            var newLockedQuantityForm = new TordeniaAdjustLockedQuantityForm(this.Parent, SboApplicationHelper.GetUniqueID(), this);
            newLockedQuantityForm.ItemCode = itemCode;
            newLockedQuantityForm.ItriKey = itri;
            newLockedQuantityForm.LocationCode = location;
            newLockedQuantityForm.LUID = luid;
            newLockedQuantityForm.QualityStatusCode = qualityStatusCode;
            newLockedQuantityForm.Uom = uom;
            newLockedQuantityForm.TordeniaWhsCode = tordeniaWhsCode;
            newLockedQuantityForm.CurrentQuantity = 0;

            this.Parent.AddUserForm(newLockedQuantityForm);
        }

        /// <summary>
        /// Shows the form with the locking inventory view.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        private void ShowLockedQuantityForm(string itemCode)
        {
            // An empty item code means nothing usable was selected, or the right-clicked row held
            // no item. Otherwise the overview is opened for the item alone, with the two other
            // filters passed as null.
            if (string.IsNullOrEmpty(itemCode))
            {
                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedWithItemCode");
                return;
            }

            TordeniaFormFactory.Me.CreateTordeniaLockedQuantityForm(itemCode, null, null);
        }

        /// <summary>
        /// Handles the select combo box event of the combo box that contains the move and make
        /// move order related settings.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnCmbMove_Select(object sender, SboButtonComboBoxEventArgs e)
        {
            if (!e.BeforeAction && this.m_btnCmbMove.Selected != null)
            {
                string currentSelectedValue = this.m_btnCmbMove.Selected.Value;
                if (currentSelectedValue == ((int)CmbMove.MoveOrder).ToString())
                {
                    this.MakeMoveOrder();
                }
                else if (currentSelectedValue == ((int)CmbMove.Move).ToString())
                {
                    this.PerformMove();
                }
            }
        }

        /// <summary>
        /// Perform the logic to make a move order.
        /// </summary>
        private void MakeMoveOrder()
        {
            // A move order can only be created in the detail grouping. In other
            // groupings the call does nothing.
            if (this.ReportParameters != null
                && this.ReportParameters.GroupBy == InventoryReportGroupByParameter.Detail)
            {
                // errorShown separates the two null results of GetSelectedKeysForMoveOrder. When a
                // specific error has already been reported (an incomplete master unit or mixed
                // warehouses), the generic no-selection message is not added.
                bool errorShown;
                string sboWarehouse;
                Collection<int> keysForMoveOrder = this.GetSelectedKeysForMoveOrder(out sboWarehouse, out errorShown);
                if (keysForMoveOrder == null)
                {
                    if (!errorShown)
                    {
                        this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedForMoveOrder");
                    }
                    return;
                }

                // The move order form receives the common source warehouse and the inventory keys
                // of all selected rows.
                TordeniaMoveOrderForm moveOrderForm = new TordeniaMoveOrderForm(this.Parent, this);
                moveOrderForm.FromSboWarehouseCode = sboWarehouse;
                moveOrderForm.ListOfInventoryKeysToMove = keysForMoveOrder;

                this.Parent.AddUserForm(moveOrderForm);
            }
        }

        /// <summary>
        /// Perform the logic to move goods.
        /// </summary>
        private void PerformMove()
        {
            bool errorShown;
            string sboWarehouse;
            // Like MakeMoveOrder, a move can only be performed in the detail grouping.
            if (this.ReportParameters == null
                || this.ReportParameters.GroupBy != InventoryReportGroupByParameter.Detail)
            {
                return;
            }

            Collection<int> keysForMoveOrder = this.GetSelectedKeysForMoveOrder(out sboWarehouse, out errorShown);
            if (keysForMoveOrder == null)
            {
                if (!errorShown)
                {
                    this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.InventoryReportForm.NoRowSelectedForMoveOrder");
                }
                return;
            }

            // The move form receives the same inputs as the move order form, and closing it also
            // reloads the report through form_FormClose.
            var moveForm = new TordeniaPerformMoveForm(this.Parent, this);
            moveForm.FromSboWarehouseCode = sboWarehouse;
            moveForm.ListOfInventoryKeysToMove = keysForMoveOrder;
            moveForm.FormClose += new EventHandler<CancelEventArgs>(this.form_FormClose);

            this.Parent.AddUserForm(moveForm);
        }

        /// <summary>
        /// Handles the FormClose event for the form that are created from this report.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void form_FormClose(object sender, CancelEventArgs e)
        {
            // Shared by the quality status, best before date, internal batch and move dialogs;
            // every close reloads the report, whatever the dialog's outcome.
            this.RefreshScreen();
        }

        /// <summary>
        /// Handles the deselect all button click event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnDeselectAll_Click(object sender, SboButtonEventArgs e)
        {
            this.m_grdResults.DeselectAllRows();
        }

        /// <summary>
        /// Handles the select all button click event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnSelectAll_Click(object sender, SboButtonEventArgs e)
        {
            this.m_grdResults.SelectAllRows();
        }

        /// <summary>
        /// Gets the report parameters.
        /// </summary>
        /// <value>The report parameters.</value>
        public InventoryReportParams ReportParameters
        {
            // Returns the parameter object held since construction, which the constructor
            // guarantees is not null.
            get { return this.m_parameters; }
        }

        /// <summary>
        /// Refreshes the information on the screen.
        /// </summary>
        private void RefreshScreen()
        {
            // Without the underlying form object there is nothing to reload into, so the call
            // ends.
            if (this.InternalSboFormObject == null)
            {
                return;
            }

            using (new Freezer(this))
            {
                // The settings are switched off during the reload and pointed back at the results
                // grid afterwards, as in Initialize. Only the lower panel that is shown is queried
                // again, forced so that it reflects the current first selected row.
                this.InternalSboFormObject.Settings.Enabled = false;
                this.GetDataFromDB();
                if (this.m_showSerialNumbers)
                {
                    this.PerformSearchForSerialNumbers(true);
                }
                if (this.m_showBatchAttributes)
                {
                    this.PerformSearchForBatchAttributes(true);
                }
                // The results grid is localized again after GetDataFromDB has rebound it, and
                // OnResize redoes the positions and widths for the new data.
                this.Parent.ScreenLocalizer.LocalizeSboControl(this.m_grdResults);

                this.InternalSboFormObject.Settings.MatrixUID = Definitions.GRID_ID;
                this.InternalSboFormObject.Settings.Enabled = true;

                this.OnResize();
            }
        }

        /// <summary>
        /// Gets the keys for the selected rows, together with the selected quality status.
        /// </summary>
        /// <param name="qualityStatusCode">The quality status of all the rows. If some rows have different quality status, we return null.</param>
        /// <returns>A list of inventory transaction keys.</returns>
        private Collection<int> GetSelectedKeys(out string qualityStatusCode)
        {
            // Collects the KEY values of all selected rows in selection order while requiring a
            // single quality status. Rows with statuses A and A give both keys and A. Rows with A
            // and B show the QualityStatusAreDifferent message and return null, with
            // qualityStatusCode left at A. No selection returns null with the status null.
            int[] selectedRows = this.m_grdResults.GetSelectedRows();
            qualityStatusCode = null;

            if (selectedRows.Length == 0)
            {
                return null;
            }

            Collection<int> inventoryKeyCollection = new Collection<int>();
            foreach (int selectedRow in selectedRows)
            {
                // Each grid row is mapped to its data-table row before reading, because the grid
                // can be sorted.
                int currentRow = this.m_grdResults.GetDataTableRowIndex(selectedRow);
                string currentQualityStatusCode = this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_QUALITYSTATUSCODE, currentRow) as string;
                if (qualityStatusCode == null)
                {
                    qualityStatusCode = currentQualityStatusCode;
                }

                if (qualityStatusCode != currentQualityStatusCode)
                {
                    this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.InventoryReportForm.QualityStatusAreDifferent");
                    return null;
                }
                // The KEY cell is unboxed straight to int, so the query must deliver that column
                // as an integer.
                inventoryKeyCollection.Add((int)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_KEY, currentRow));                 
            }

            return inventoryKeyCollection;
        }

        /// <summary>
        /// Gets the keys for the selected rows, together with the selected from Sbo warehouse.
        /// </summary>
        /// <param name="sboWarehouse">The Sbo warehouse of all the rows.</param>
        /// <param name="errorShown">True if an error message was already shown.</param>
        /// <returns>A list of inventory transaction keys.</returns>
        private Collection<int> GetSelectedKeysForMoveOrder(out string sboWarehouse, out bool errorShown)
        {
            // Builds the key list for a move and enforces two rules, reporting each through
            // errorShown: a master logistic unit may only move whole, and all rows must share one
            // SBO warehouse. An empty selection returns null with errorShown false, so callers add
            // the generic message.
            int[] selectedRows = this.m_grdResults.GetSelectedRows();
            sboWarehouse = null;
            errorShown = false;

            if (selectedRows.Length == 0)
            {
                return null;
            }

            Collection<int> inventoryKeyCollection = new Collection<int>();

            // If any selected row belongs to a master LUID, the query looks for LUIDs on those
            // masters that are not among the selected LUIDs. Example: master 500 holds LUIDs 11
            // and 12 and only the row with 11 is selected, so the query returns 12 and the move is
            // refused.
            Collection<int> masterLUIDs = GetSelectedMasterLUID();
            if (masterLUIDs != null && masterLUIDs.Count > 0)
            {
                Collection<int?> selectedLUIDs = GetSelectedLUIDs();
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    // The query builder takes the master LUIDs, the selected LUIDs (null when no
                    // selected row has one) and the database culture.
                    string sqlQuery = SboCommands.GetLuidsOnMasterLuidNotInList(masterLUIDs, selectedLUIDs, dbConn.DbCultureInfo);
                    using (ISboRecordset reader = SboRecordsetHelper.RunQuery(s_log, sqlQuery, dbConn))
                    {
                        if (!reader.EoF)
                        {
                            this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.InventoryReportForm.MovingMasterLogUnitAllSubLogUnitsNeedToBeSelected",
                                        SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            errorShown = true;
                            return null;
                        }
                    }
                }
            }

            // The first row fixes the expected warehouse code, and any later row with a different
            // code stops the whole operation after one message.
            foreach (int selectedRow in selectedRows)
            {
                int currentRow = this.m_grdResults.GetDataTableRowIndex(selectedRow);

                // The as cast gives null for a non-string cell instead of throwing.
                string currentSboWarehouseCode = this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_WAREHOUSE, currentRow) as string;
                if (sboWarehouse == null)
                {
                    sboWarehouse = currentSboWarehouseCode;
                }

                if (sboWarehouse != currentSboWarehouseCode)
                {
                    this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.InventoryReportForm.WarehousesAreDifferent");
                    errorShown = true;
                    return null;
                }

                inventoryKeyCollection.Add((int)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_KEY, currentRow));                
            }

            return inventoryKeyCollection;
        }

        /// <summary>
        /// Gets the value of luid from the selected row.
        /// </summary>
        /// <returns>The selected luid</returns>
        private int? GetSelectedLUID()
        {
            // Reads only the first selected row. The cell is unboxed directly as Int32, and 0
            // becomes null, matching the zero-means-none rule used for ITRI and LUID elsewhere in
            // this form.
            int? selectedRow = this.m_grdResults.GetFirstSelectedRow();
            if (selectedRow == null)
            {
                return null;
            }

            selectedRow = this.m_grdResults.GetDataTableRowIndex(selectedRow.Value);
            Int32 luid = (Int32)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_LUID, selectedRow.Value);

            if (luid == 0)
                return null;
            else
                return Convert.ToInt32(luid);
        }

        /// <summary>
        /// Gets the luids of the selected rows.
        /// </summary>
        /// <returns>The selected luids</returns>
        private Collection<int?> GetSelectedLUIDs()
        {
            // Unlike GetSelectedLUID, this covers every selected row and uses the nullable
            // converter. Rows whose LUID converts to null are skipped, and a result with no
            // entries becomes null rather than an empty collection. The result is the exclusion
            // list for the master LUID query.
            var selectedRows = this.m_grdResults.GetSelectedRows();
            var result = new Collection<int?>();
            foreach (var selectedRow in selectedRows)
            {
                var dataRow = this.m_grdResults.GetDataTableRowIndex(selectedRow);

                var luid = Convertor.ConvertToInt32Nullable(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_LUID, dataRow));
                if (luid != null)
                {
                    result.Add(luid);
                }
            }

            if (result.Count == 0)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Gets the value of MasterLuid from the selected row.
        /// </summary>
        /// <returns>The selected luid</returns>
        private Collection<int> GetSelectedMasterLUID()
        {
            // Same scheme for the master LUID column: one entry per selected row that has one, in
            // selection order, or null when there are none. Both PrintMasterLULabel and the move
            // check test for null and for an empty count.
            var selectedRows = this.m_grdResults.GetSelectedRows();
            var result = new Collection<int>();
            foreach (var selectedRow in selectedRows)
            {
                var dataRow = this.m_grdResults.GetDataTableRowIndex(selectedRow);

                var luid = Convertor.ConvertToInt32Nullable(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_MASTER_LUID, dataRow));
                if (luid != null)
                {
                    result.Add(luid.Value);
                }
            }

            if (result.Count == 0)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Gets the item code, batch number, best before date and uom from the selected row.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="bestBeforeDate">The best before date.</param>
        /// <returns>The selected item code.</returns>
        private string GetSelectedItem(out string batchNumber, out DateTime? bestBeforeDate)
        {
            // The overloads form a chain: each one fills the outputs it does not expose with
            // locals and calls the next larger overload, so every read ends in the ten-output
            // version below.
            int? itriKey;
            string batchNr2;
            string itemDescription;
            string uom;
            return this.GetSelectedItem(out batchNumber, out bestBeforeDate, out itriKey, out batchNr2, out itemDescription, out uom);
        }

        /// <summary>
        /// Gets the item code, batch number, best before date and uom from the selected row.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="bestBeforeDate">The best before date.</param>
        /// <param name="uom">The uom.</param>
        /// <returns>The selected item code.</returns>
        private string GetSelectedItem(out string batchNumber, out string batch2, out DateTime? bestBeforeDate, out string uom)
        {
            // Variant for callers that need both batch numbers and the unit; it discards the ITRI
            // and the description.
            int? itriKey;
            string itemDescr;
            return this.GetSelectedItem(out batchNumber, out bestBeforeDate, out itriKey, out batch2, out itemDescr, out uom);
        }

        /// <summary>
        /// Gets the item code, batch number, best before date and itri key from the selected row.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="bestBeforeDate">The best before date.</param>
        /// <param name="itriKey">The itri key.</param>
        /// <param name="batchNumber2">The internal batch number.</param>
        /// <param name="itemDescription">The item description.</param>
        /// <param name="uom">The uom.</param>
        /// <returns>The selected item code.</returns>
        private string GetSelectedItem(out string batchNumber, out DateTime? bestBeforeDate, out int? itriKey, out string batchNumber2, out string itemDescription, out string uom)
        {
            string tordeniaWhsCode;
            Double? weight;
            string weightUom;
            return this.GetSelectedItem(out batchNumber, out bestBeforeDate, out itriKey, out batchNumber2, out itemDescription, out uom, out tordeniaWhsCode, out weight, out weightUom);
        }

        /// <summary>
        /// Gets the item code, batch number, best before date and itri key from the selected row.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="bestBeforeDate">The best before date.</param>
        /// <param name="itriKey">The itri key.</param>
        /// <param name="batchNumber2">The internal batch number.</param>
        /// <param name="itemDescription">The item description.</param>
        /// <param name="uom">The uom.</param>
        /// <param name="tordeniaWhsCode">The Fensanix warehouse code.</param>
        /// <param name="weight">The weight.</param>
        /// <param name="weightUom">The weightUom.</param>
        /// <returns>The selected item code.</returns>
        private string GetSelectedItem(out string batchNumber, out DateTime? bestBeforeDate, out int? itriKey
                                     , out string batchNumber2, out string itemDescription, out string uom
                                     , out string tordeniaWhsCode, out Double? weight, out string weightUom)
        {
            Double? quantity;
            return this.GetSelectedItem(out batchNumber, out bestBeforeDate, out itriKey, out batchNumber2, out itemDescription, out uom, out tordeniaWhsCode, out weight, out weightUom, out quantity);
        }

        /// <summary>
        /// Gets the item code, batch number, best before date and itri key from the selected row.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="bestBeforeDate">The best before date.</param>
        /// <param name="itriKey">The itri key.</param>
        /// <param name="batchNumber2">The internal batch number.</param>
        /// <param name="itemDescription">The item description.</param>
        /// <param name="uom">The uom.</param>
        /// <param name="tordeniaWhsCode">The Fensanix warehouse code.</param>
        /// <param name="weight">The weight.</param>
        /// <param name="weightUom">The weightUom.</param>
        /// <param name="quantity">The quantity.</param>
        /// <returns>The selected item code.</returns>
        private string GetSelectedItem(out string batchNumber, out DateTime? bestBeforeDate, out int? itriKey
                                     , out string batchNumber2, out string itemDescription
                                     , out string uom, out string tordeniaWhsCode
                                     , out Double? weight, out string weightUom, out Double? quantity)
        {
            // All outputs are reset first, so when no row is selected every output is null and the
            // return value is null.
            batchNumber = null;
            bestBeforeDate = null;
            itriKey = null;
            itemDescription = null;
            batchNumber2 = null;
            uom = null;
            tordeniaWhsCode = null;
            weight = null;
            weightUom = null;
            quantity = null;

            // Only the first selected row is read, even when several are selected.
            int? selectedRow = this.m_grdResults.GetFirstSelectedRow();
            if (selectedRow == null)
            {
                return null;
            }

            selectedRow = this.m_grdResults.GetDataTableRowIndex(selectedRow.Value);
            // Text columns go through Convert.ToString, which turns a null value into an empty
            // string, so callers test with string.IsNullOrEmpty.
            string retValue = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_ITEM, selectedRow.Value));
            batchNumber = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_BATCHNUMBER1, selectedRow.Value));
            batchNumber2 = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_BATCHNUMBER2, selectedRow.Value));
            itemDescription = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_ITEMDESCR, selectedRow.Value));
            uom = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_INVENTORYUOM, selectedRow.Value));
            weightUom = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_UOM2, selectedRow.Value));
            // The quantity is unboxed directly as Double, so it is set for every selected row.
            quantity = (Double)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_QUANTITY, selectedRow.Value);
            tordeniaWhsCode = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_TORDENIA_WAREHOUSE, selectedRow.Value));
            // The best before date, ITRI and weight are taken only when the cell holds exactly the
            // type tested, and any other content leaves them null. An ITRI of 0 and a weight of 0
            // are also turned into null.
            if (this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_BESTBEFOREDATE, selectedRow.Value) is DateTime)
            {
                bestBeforeDate = (DateTime)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_BESTBEFOREDATE, selectedRow.Value);
            }

            if (this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_ITEMTRANSACTIONALINFOKEY, selectedRow.Value) is Int32)
            {
                itriKey = (Int32)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_ITEMTRANSACTIONALINFOKEY, selectedRow.Value);
                if (itriKey == 0)
                    itriKey = null;
            }

            if (this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_QUANTITYUOM2, selectedRow.Value) is Double)
            {
                weight = (Double)this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_QUANTITYUOM2, selectedRow.Value);
                if (weight == 0)
                {
                    weight = null;
                }
            }
            return retValue;
        }

        #endregion
        #region controls
        #region overrides
        /// <summary>
        /// This function is called when a size of a form is changed.
        /// </summary>
        protected override void OnResize()
        {
            // Lays out the form from its client size: buttons along the bottom edge, the results
            // grid under its label, and, when a lower panel is on, a two-thirds and one-third
            // split between the results grid and that panel.
            using (new Freezer(this))
            {
                base.OnResize();

                Size clientSize = this.ClientSize;
                if (this.m_btnBack == null)
                {
                    //Skip the processing if the form is not loaded
                    return;
                }

                // Visibility follows the flags on every call, so the toggle handlers only change a
                // flag and call OnResize.
                this.m_grdSerial.Visible = this.m_showSerialNumbers;
                this.m_lblSerialNumberStaticText.Visible = this.m_showSerialNumbers;
                this.m_grdBatchAttributes.Visible = this.m_showBatchAttributes;
                this.m_lblBatchAttributesStaticText.Visible = this.m_showBatchAttributes;
                // The show buttons are anchored at the bottom right: serial numbers is outermost,
                // 20 pixels from the form's right edge measured with Width rather than ClientSize,
                // and batch attributes sits 5 pixels to its left. The other buttons run left to
                // right from the back button, 5 pixels apart.
                this.m_btnShowSerialNumbers.Location = new System.Drawing.Point(this.Width - this.m_btnShowSerialNumbers.Width - 20, this.ClientSize.Height - 5 - this.m_btnShowSerialNumbers.Size.Height);
                this.m_btnShowBatchAttributes.Location = new System.Drawing.Point(this.m_btnShowSerialNumbers.Left - 5 - this.m_btnShowBatchAttributes.Width, this.m_btnShowSerialNumbers.Top);
                this.m_btnBack.Location = new System.Drawing.Point(5, this.ClientSize.Height - 5 - this.m_btnBack.Size.Height);
                this.m_btnOk.Location = new System.Drawing.Point(this.m_btnBack.Location.X + this.m_btnBack.Size.Width + 5, this.ClientSize.Height - 5 - this.m_btnOk.Size.Height);
                this.m_btnCmbLocking.Location = new Point(this.m_btnOk.Left + this.m_btnOk.Width + 5, this.m_btnOk.Top);
                this.m_btnCmbChange.Location = new Point(this.m_btnCmbLocking.Left + this.m_btnCmbLocking.Width + 5, this.m_btnCmbLocking.Top);
                this.m_btnCmbPrintLabels.Location = new Point(this.m_btnCmbChange.Left + this.m_btnCmbChange.Width + 5, this.m_btnCmbChange.Top);
                this.m_btnCmbMove.Location = new Point(this.m_btnCmbPrintLabels.Left + this.m_btnCmbPrintLabels.Width + 5, this.m_btnCmbPrintLabels.Top);

                // With the results label at y 8 and 14 pixels high, the grid starts at 8 + 14 + 5
                // = 27.
                this.m_grdResults.Location = new System.Drawing.Point(5, this.m_lblResultsStaticText.Size.Height + this.m_lblResultsStaticText.Location.Y + 5);

                // Height left between the grid's top and the bottom buttons. Example: a client
                // height of 600, a grid top of 27 and a back button 30 high give 600 - 27 - 30 - 5
                // = 538.
                int gridAvailableHeight = clientSize.Height - this.m_grdResults.Location.Y - this.m_btnBack.Size.Height - 5;
                if (this.m_showSerialNumbers)
                {
                    // The division truncates before the multiplication: 538 / 3 = 179, so the
                    // results grid gets 358 pixels.
                    this.m_grdResults.Size = new System.Drawing.Size(clientSize.Width - 10, gridAvailableHeight / 3 * 2);//2/3 of the form

                    int labelMargin = 10;
                    // The label sits directly under the results grid (27 + 358 = 385) and the
                    // serial grid 10 pixels below the label (385 + 14 + 10 = 409); in the example
                    // the serial grid is 179 - 24 = 155 pixels high.
                    this.m_lblSerialNumberStaticText.Location = new System.Drawing.Point(5, this.m_grdResults.Size.Height + this.m_grdResults.Location.Y);
                    this.m_grdSerial.Location = new System.Drawing.Point(5, this.m_grdResults.Size.Height + this.m_grdResults.Location.Y + this.m_lblSerialNumberStaticText.Size.Height + labelMargin);
                    this.m_grdSerial.Size = new System.Drawing.Size(clientSize.Width - 10, (gridAvailableHeight / 3) - (labelMargin + this.m_lblSerialNumberStaticText.Size.Height));//1/3 of the form

                    // The first four serial columns keep their widths, and the fifth
                    // (GRID_SERIAL_COLUMN_INDEX_LUID) takes the rest, with 100 as minimum.
                    // Example: a results width of 790 and four columns summing to 400 give 790 -
                    // 400 - 40 = 350. This relies on the serial grid already being bound, which
                    // the forced search in Initialize ensures.
                    int columnWidth = 0;
                    columnWidth += this.m_grdSerial.Columns[0].Width;
                    columnWidth += this.m_grdSerial.Columns[1].Width;
                    columnWidth += this.m_grdSerial.Columns[2].Width;
                    columnWidth += this.m_grdSerial.Columns[3].Width;
                    this.m_grdSerial.Columns[4].Width = Math.Max(100, this.m_grdResults.Size.Width - columnWidth - 40);//-40 to keep scrollbar
                }
                else if (this.m_showBatchAttributes)
                {
                    // Same split for the batch attribute panel;
                    // SetColumnWidthForBatchAttributesGrid then widens the value column.
                    this.m_grdResults.Size = new System.Drawing.Size(clientSize.Width - 10, gridAvailableHeight / 3 * 2);//2/3 of the form

                    int labelMargin = 10;
                    this.m_lblBatchAttributesStaticText.Location = new System.Drawing.Point(5, this.m_grdResults.Size.Height + this.m_grdResults.Location.Y);
                    this.m_grdBatchAttributes.Location = new System.Drawing.Point(5, this.m_grdResults.Size.Height + this.m_grdResults.Location.Y + this.m_lblBatchAttributesStaticText.Size.Height + labelMargin);
                    this.m_grdBatchAttributes.Size = new System.Drawing.Size(clientSize.Width - 10, (gridAvailableHeight / 3) - (labelMargin + this.m_lblBatchAttributesStaticText.Size.Height));//1/3 of the form
                    this.SetColumnWidthForBatchAttributesGrid();
                }
                else
                {
                    // With no panel, the results grid takes the whole available height, and the
                    // hidden lower grids get the same size.
                    this.m_grdResults.Size = new System.Drawing.Size(clientSize.Width - 10, gridAvailableHeight);
                    this.m_grdSerial.Size = new System.Drawing.Size(clientSize.Width - 10, gridAvailableHeight);
                    this.m_grdBatchAttributes.Size = new System.Drawing.Size(clientSize.Width - 10, gridAvailableHeight);
                }

                // The KEY column is set to width 0 on every layout pass, in addition to being
                // hidden, before AutoResizeColumns runs on the underlying SAP grid object.
                this.m_grdResults.Columns[Definitions.GRID_COLUMN_INDEX_KEY].Width = 0;
                this.m_grdResults.InternalSboGridObject.AutoResizeColumns();
            }
        }

        /// <summary>
        /// The column count check covers a grid that has not been bound yet. Column 2 (the name)
        /// keeps its width, and column 3 (the value) fills the results grid width minus 40, with
        /// 100 as minimum. Example: a width of 790 and a name column of 150 give 600.
        /// </summary>
        private void SetColumnWidthForBatchAttributesGrid()
        {
            if (this.m_grdBatchAttributes.Columns.Count > 0)
            {
                int columnWidth = 0;
                columnWidth += this.m_grdBatchAttributes.Columns[2].Width;
                this.m_grdBatchAttributes.Columns[3].Width = Math.Max(100, this.m_grdResults.Size.Width - columnWidth - 40);//-40 to keep scrollbar
            }
        }

        /// <summary>
        /// Populates the data on the grid.
        /// </summary>
        public void GetDataFromDB(bool initLocalizationKey = false)
        {
            // Builds and runs the report query, binds it to the results grid and, while the static
            // cache is null, loads the batch attribute types. initLocalizationKey is true only
            // from Initialize: then, in the detail grouping, the grid's localization key comes
            // from the inventory controller parameter IC-LKDE, with the standard detail key as
            // default.
            string query = "";
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                //1st get the query
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // The provider reads through this connection inside the transaction scope, and
                    // the scope is completed only after the grid is bound.
                    TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(dbConn);
                    string balanceDateQuery;

                    if (initLocalizationKey && this.ReportParameters.GroupBy == InventoryReportGroupByParameter.Detail)
                    {
                        TordeniaDictionary<string, TordeniaParameterValue> allParam = invProvider.GetParametersInventoryController();
                        this.m_grdResults.LocalizationKey = TordeniaParameterValueProvider.GetParameterValue<string>(allParam, "IC-LKDE",
                                                                                                                 "Logex.AddOn.InvReportForm.GridResults.Detail");
                    }

                    // The provider returns the main query and, through balanceDateQuery, an
                    // optional statement that is executed on the same data table before it.
                    query = invProvider.GetInventoryReportQuery(this.ReportParameters, out balanceDateQuery, true);

                    // The table is created on first use and recreated when it has been removed
                    // from the form's DataTables; later loads reuse it and run their queries into
                    // it.
                    if (m_tblResults == null || !DataTables.Contains(m_tblResults))
                    {
                        m_tblResults = this.DataTables.Add(Definitions.DATA_TABLE_ID);
                    }

                    if (!string.IsNullOrEmpty(balanceDateQuery))
                    {
                        this.m_tblResults.ExecuteQuery(balanceDateQuery);
                    }

                    this.m_tblResults.ExecuteQuery(query);

                    // Binding is skipped when the grid does not exist. In Initialize the grid
                    // already exists, so the first call binds too.
                    if (this.m_grdResults != null)
                    {
                        // The link types, checkbox type and sortable flags are set again after
                        // every bind, right after the table is assigned to the grid.
                        this.m_grdResults.DataTable(this.m_tblResults);

                        // Set the columns LinkedObjectType.                    
                        m_grdResults.Columns.GetColumn<SboGridEditTextColumn>(0).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Items); // ItemCode
                        m_grdResults.Columns.GetColumn<SboGridEditTextColumn>(9).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Warehouses);  // WhsCode
                        m_grdResults.Columns.GetColumn<SboGridEditTextColumn>(19).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.GoodsReceiptPO); // DocEntry
                        // Column 10 holds a storage location code but gets the warehouse object
                        // type; m_grdResults_LinkPressed cancels that default link and opens the
                        // storage location form instead.
                        m_grdResults.Columns.GetColumn<SboGridEditTextColumn>(10).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Warehouses); // StorLocCode
                        // The business partner link on column 22 is set only when the server type
                        // is not HANA.
                        if (dbConn.ConnectionStringObject.ServerType != SboServerType.HANA)
                        {
                            m_grdResults.Columns.GetColumn<SboGridEditTextColumn>(22).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.BusinessPartner);//CardCode
                        }

                        if (this.ReportParameters.GroupBy == InventoryReportGroupByParameter.Detail)
                        {
                            // The full-pallet column is shown as a checkbox only in the
                            // detail grouping.
                            m_grdResults.InternalSboGridObject.Columns.Item(Definitions.GRID_COLUMN_INDEX_IS_FULL_PALLET).Type = SAPbouiCOM.BoGridColumnType.gct_CheckBox;
                        }

                        // Allow sorting of all columns
                        for (int i = 0; i < this.m_grdResults.Columns.Count; i++)
                        {
                            m_grdResults.Columns[i].Sortable = true;
                        }
                    }
                    // Completing the scope commits the work done under it; a TransactionScope
                    // disposed without Complete rolls back.
                    scope.Complete();
                }

                // The cache is filled outside the transaction scope on the same connection, and
                // only while the static field is null, so later loads and other instances skip
                // this query.
                if (s_translatedBatchAttributeTypes == null)
                {
                    query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllBatchAttributeTypes((IList<string>)null, dbConn.DbTool);
                    s_translatedBatchAttributeTypes = new TordeniaDictionary<string, BatchAttributeInfo>();
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
                    {
                        while (!rs.EoF)
                        {
                            // The Code column is the dictionary key, kept in a variable named
                            // itemCode. A translation is stored only when U_TranslationKey is
                            // non-empty, and GetBatchAttributesDataFromDB later uses
                            // TranslatedName to replace the name shown in the grid.
                            string itemCode = rs.GetTypedValue<string>("Code");
                            BatchAttributeInfo info = new BatchAttributeInfo();
                            info.Code = itemCode;
                            info.ConvertorCode = rs.GetTypedValue<string>("U_Convertor");
                            info.Name = rs.GetTypedValue<string>("Name");
                            string translationKey = rs.GetTypedValue<string>("U_TranslationKey");
                            if (!string.IsNullOrEmpty(translationKey))
                            {
                                info.Translation = LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, translationKey);
                            }

                            s_translatedBatchAttributeTypes.Add(itemCode, info);
                            rs.MoveNext();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the serial number information from the database.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="luid">The luid.</param>
        /// <param name="itri">The transaction key.</param>
        /// <param name="dbConn">The dbConn.</param>
        public void GetSerialDataFromDB(string itemCode, int? luid, int? itri, string tordeniaWhsCode, TordeniaDbConnection dbConn)
        {
            // Uses the caller's open connection. Null item, LUID, ITRI and warehouse arguments are
            // passed unchanged to the query builder, as in the first forced search from
            // Initialize.
            string query = "";
            query = Fensanix.Sbo.Logex.Data.SboCommands.GetAllSerialNumbersInStock(itemCode, luid, itri, tordeniaWhsCode, dbConn);

            if (m_tblResultsSerial == null || !DataTables.Contains(m_tblResultsSerial))
            {
                m_tblResultsSerial = this.DataTables.Add(Definitions.SERIAL_DATA_TABLE_ID);
            }
            this.m_tblResultsSerial.ExecuteQuery(query);

            if (this.m_grdSerial != null)
            {
                // After each rebind, every column is made sortable and the grid is localized
                // again.
                this.m_grdSerial.DataTable(this.m_tblResultsSerial);
                // Allow sorting of all columns
                for (int i = 0; i < this.m_grdSerial.Columns.Count; i++)
                {
                    m_grdSerial.Columns[i].Sortable = true;
                }
                this.Parent.ScreenLocalizer.LocalizeSboControl(this.m_grdSerial);
            }
        }

        /// <summary>
        /// Gets the batch attributes input information from the database.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="itri">The transaction key.</param>
        /// <param name="dbConn">The dbConn.</param>
        public void GetBatchAttributesDataFromDB(string itemCode, int itri, TordeniaDbConnection dbConn)
        {
            string query = "";
            // The real query needs a concrete ITRI; callers without one use
            // GetEmptyBatchAttributesFromDB instead.
            query = SboCommands.GetBatchAttributesData(itemCode, itri, dbConn.DbCultureInfo);

            if (this.m_tblResultsBatchAttributes == null || !this.DataTables.Contains(this.m_tblResultsBatchAttributes))
            {
                this.m_tblResultsBatchAttributes = this.DataTables.Add(Definitions.BATCH_ATTRIBUTES_DATA_TABLE_ID);
            }
            this.m_tblResultsBatchAttributes.ExecuteQuery(query);
            // Names are replaced in the data table before binding. Each row's type code (column 1)
            // is looked up in the static cache, and when it is found, column 2 gets the translated
            // name; unknown types keep the name from the query.
            for (int i = 0; i < m_tblResultsBatchAttributes.Rows.Count; i++)
            {
                string typeCode = Convert.ToString(this.m_tblResultsBatchAttributes.Rows[i][Definitions.DATA_TABLE_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_TYPE]);
                if (s_translatedBatchAttributeTypes != null && s_translatedBatchAttributeTypes.ContainsKey(typeCode))
                {
                    m_tblResultsBatchAttributes.Rows[i][Definitions.DATA_TABLE_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_NAME] = s_translatedBatchAttributeTypes[typeCode].TranslatedName;
                }
            }

            if (this.m_grdBatchAttributes != null)
            {
                this.m_grdBatchAttributes.DataTable(this.m_tblResultsBatchAttributes);
                // Allow sorting of all columns
                for (int i = 0; i < this.m_grdBatchAttributes.Columns.Count; i++)
                {
                    m_grdBatchAttributes.Columns[i].Sortable = true;
                }

                // The key and type columns are hidden after every bind, so the grid shows the name
                // and value, which SetColumnWidthForBatchAttributesGrid sizes.
                m_grdBatchAttributes.Columns[Definitions.GRID_BATCH_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_KEY].Visible = false;
                m_grdBatchAttributes.Columns[Definitions.GRID_BATCH_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_TYPE].Visible = false;

                this.Parent.ScreenLocalizer.LocalizeSboControl(this.m_grdBatchAttributes);
            }
        }

        /// <summary>
        /// Gets a serial number information that results in no rows from the database.
        /// </summary>
        /// <param name="dbConn">The database connection.</param>
        public void GetEmptySerialDataFromDB(TordeniaDbConnection dbConn)
        {
            // Runs a query with no rows into the same data table, so the grid keeps the serial
            // columns while showing nothing. It is used when the selection cannot identify serial
            // numbers.
            string query = "";
            query = SboCommands.GetNoSerialNumbersInStock(dbConn);

            if (this.m_tblResultsSerial == null || !this.DataTables.Contains(this.m_tblResultsSerial))
            {
                this.m_tblResultsSerial = this.DataTables.Add(Definitions.SERIAL_DATA_TABLE_ID);
            }

            this.m_tblResultsSerial.ExecuteQuery(query);

            if (this.m_grdSerial != null)
            {
                this.m_grdSerial.DataTable(this.m_tblResultsSerial);
                // Allow sorting of all columns
                for (int i = 0; i < this.m_grdSerial.Columns.Count; i++)
                {
                    m_grdSerial.Columns[i].Sortable = true;
                }

                this.Parent.ScreenLocalizer.LocalizeSboControl(this.m_grdSerial);
            }
        }

        /// <summary>
        /// Gets a batch attribute information that results in no rows from the database.
        /// </summary>
        /// <param name="dbConn">The database connection.</param>
        public void GetEmptyBatchAttributesFromDB(TordeniaDbConnection dbConn)
        {
            // Empty counterpart of GetBatchAttributesDataFromDB: same table, same hidden columns
            // and no rows, so the column indexes stay valid for the width code.
            string query = "";
            query = SboCommands.GetNoBatchAttributes(dbConn);

            if (this.m_tblResultsBatchAttributes == null || !this.DataTables.Contains(this.m_tblResultsBatchAttributes))
            {
                this.m_tblResultsBatchAttributes = this.DataTables.Add(Definitions.BATCH_ATTRIBUTES_DATA_TABLE_ID);
            }

            this.m_tblResultsBatchAttributes.ExecuteQuery(query);

            if (this.m_grdBatchAttributes != null)
            {
                this.m_grdBatchAttributes.DataTable(this.m_tblResultsBatchAttributes);

                // Allow sorting of all columns
                for (int i = 0; i < this.m_grdBatchAttributes.Columns.Count; i++)
                {
                    m_grdBatchAttributes.Columns[i].Sortable = true;
                }

                m_grdBatchAttributes.Columns[Definitions.GRID_BATCH_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_KEY].Visible = false;
                m_grdBatchAttributes.Columns[Definitions.GRID_BATCH_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_TYPE].Visible = false;

                this.Parent.ScreenLocalizer.LocalizeSboControl(this.m_grdBatchAttributes);
            }
        }

        /// <summary>
        /// Refresh button was pressed.
        /// </summary>
        /// <param name="e">Event information.</param>
        protected override void OnRefreshPressed(MenuEventArgs e)
        {
            // Base handling runs for both phases, and the report is reloaded only after the
            // action.
            base.OnRefreshPressed(e);

            if (!e.BeforeAction)
            {
                this.RefreshScreen();
            }
        }

        /// <summary>
        /// This function is called every time a form is right clicked.
        /// </summary>
        /// <param name="sender">The sbo form on which the event was fired.</param>
        /// <param name="e">Some extra information about the event.</param>
        protected override void OnRightClick(SboForm sender, ItemEventArgs e)
        {
            // Row -1 is skipped, so the entry appears only when a row is right-clicked. Before the
            // menu opens, an entry for the locked quantity overview is added under the data menu
            // and the row is remembered; after the action, the entry is removed again.
            if (e.Row != -1)
            {
                if (e.BeforeAction)
                {
                    SAPbouiCOM.MenuItem parent = null;
                    parent = this.InternalSboApplicationObject.Menus.Item(SboMenuUID.DATA);
                    SboApplicationHelper.AddMenuItem(this.InternalSboApplicationObject, parent, "TORDENIA_0022", LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.InventoryReportForm.Menu.ShowLockedQuantity"), SAPbouiCOM.BoMenuType.mt_STRING);

                    this.m_rightClickRowNumber = e.Row;
                }
                else
                {
                    this.InternalSboApplicationObject.Menus.RemoveEx("TORDENIA_0022");
                }
            }
        }

        /// <summary>
        /// This function will be called every time any SAP menu is executed.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            base.OnAllMenuEvents(e);

            // Reacts before the action, for the entry added in OnRightClick: the remembered grid
            // row is mapped to its data-table row, and that row's item code opens the locked
            // quantity overview.
            if (e.MenuUID == "TORDENIA_0022" && e.BeforeAction)
            {
                string itemCode = Convert.ToString(this.m_tblResults.GetValue(Definitions.GRID_COLUMN_INDEX_ITEM
                                                                           , this.m_grdResults.GetDataTableRowIndex(this.m_rightClickRowNumber)));
                ShowLockedQuantityForm(itemCode);
            }
        }
        #endregion overrides

        #endregion controls
        #region definitions

        /// <summary>
        /// Control and data table IDs, and column indexes into the report, serial and batch
        /// attribute queries. The column indexes are positions, so if a query's column order
        /// changes, every GetValue, visibility and width call that uses these constants reads or
        /// changes the wrong column.
        /// </summary>
        private static class Definitions
        {
            // Control IDs
            public const string BTN_OK_ID = "1";
            public const string BTN_BACK_ID = "2";
            public const string LBL_STATIC_TEXT_ID = "TORDENIA_0001";
            public const string GRID_ID = "TORDENIA_0002";
            public const string DATA_TABLE_ID = "TORDENIA_0003";
            public const string BTN_PRINT_LABELS_ID = "TORDENIA_0004";
            public const string BTN_ADD_TO_LOCKING_ID = "TORDENIA_0005";
            public const string BTN_SELECT_ALL_BUTTON_ID = "TORDENIA_0006";
            public const string BTN_DESELECT_ALL_BUTTON_ID = "TORDENIA_0007";
            public const string BTN_CHANGE_QUALITY_STATUS_ID = "TORDENIA_0008";
            public const string BTN_PRINT_ITEM_LABEL_ID = "TORDENIA_0010";
            public const string BTN_PRINT_PRODUCTION_LABEL_ID = "TORDENIA_0011";
            public const string BTN_LOCKED_QUANTITY_ID = "TORDENIA_0012";
            public const string BTN_CHANGE_PACKAGING_QUANTITY_ID = "TORDENIA_0013";
            public const string CMB_LABELS_ID = "TORDENIA_0014";
            public const string BTN_CMB_PRINT_LABELS_ID = "TORDENIA_0015";
            public const string BTN_MAKE_MOVE_ORDER_ID = "TORDENIA_0016";
            public const string BTN_PERFORM_MOVE_ID = "TORDENIA_0017";
            public const string BTN_CMB_LOCKING_ID = "TORDENIA_0018";
            public const string BTN_CMB_MOVE_ID = "TORDENIA_0019";
            public const string BTN_CMB_CHANGE_ID = "TORDENIA_0020";
            public const string BTN_SHOW_SERIAL_NUMBERS_ID = "TORDENIA_0021";
            public const string GRID_SERIAL_ID = "TORDENIA_0022";
            public const string SERIAL_DATA_TABLE_ID = "TORDENIA_0023";
            public const string LBL_SERIAL_STATIC_TEXT_ID = "TORDENIA_0024";
            public const string BTN_SHOW_BATCH_ATTRIBUTES_ID = "TORDENIA_0025";
            public const string GRID_BATCH_ATTRIBUTES_ID = "TORDENIA_0026";
            public const string BATCH_ATTRIBUTES_DATA_TABLE_ID = "TORDENIA_0027";
            public const string LBL_BATCH_ATTRIBUTES_STATIC_TEXT_ID = "TORDENIA_0028";

            // Grid column index, our query column indexes
            public const int GRID_COLUMN_INDEX_ITEM = 0;
            /// <summary>
            /// The literal numbers used in Initialize and GetDataFromDB (0, 9, 10, 13, 15, 19 and
            /// 22) are these same positions written out directly.
            /// </summary>
            public const int GRID_COLUMN_INDEX_BARCODE = 1;
            public const int GRID_COLUMN_INDEX_ITEMDESCR = 2;
            public const int GRID_COLUMN_INDEX_BATCHNUMBER1 = 3;
            public const int GRID_COLUMN_INDEX_BATCHNUMBER2 = 4;
            public const int GRID_COLUMN_INDEX_BESTBEFOREDATE = 5;
            public const int GRID_COLUMN_INDEX_ITEMTRANSACTIONALINFOKEY = 6;
            public const int GRID_COLUMN_INDEX_LUID = 7;
            public const int GRID_COLUMN_INDEX_SSCC = 8;
            public const int GRID_COLUMN_INDEX_WAREHOUSE = 9;
            public const int GRID_COLUMN_INDEX_STORLOCCODE = 10;
            public const int GRID_COLUMN_INDEX_STORLOCNAME = 11;
            public const int GRID_COLUMN_INDEX_QUALITYSTATUSCODE = 12;
            public const int GRID_COLUMN_INDEX_QUANTITY = 13;
            public const int GRID_COLUMN_INDEX_INVENTORYUOM = 14;
            public const int GRID_COLUMN_INDEX_QUANTITYUOM2 = 15;
            public const int GRID_COLUMN_INDEX_UOM2 = 16;
            public const int GRID_COLUMN_INDEX_KEY = 17;
            public const int GRID_COLUMN_INDEX_SUPPLIER_LOGISTIC_UNIT_ID = 18;
            public const int GRID_COLUMN_INDEX_DOCENTRY = 19;
            public const int GRID_COLUMN_INDEX_DOCNUM = 20;
            public const int GRID_COLUMN_INDEX_DOCDATE = 21;
            public const int GRID_COLUMN_INDEX_CARDCODE = 22;
            public const int GRID_COLUMN_INDEX_CARDNAME = 23;
            public const int GRID_COLUMN_INDEX_TORDENIA_WAREHOUSE = 24;
            public const int GRID_COLUMN_INDEX_MASTER_LUID = 25;
            public const int GRID_COLUMN_INDEX_MASTER_SSCC = 26;
            public const int GRID_COLUMN_INDEX_IS_FULL_PALLET = 27;
            public const int GRID_COLUMN_INDEX_ITEM_GROUP_CODE = 28;

            // Serial grid column index.
            public const int GRID_SERIAL_COLUMN_INDEX_SERIAL_NUMBER = 0;
            /// <summary>
            /// OnResize keeps the widths of serial columns 0 to 3 and stretches column 4, so the
            /// serial query must return at least five columns.
            /// </summary>
            public const int GRID_SERIAL_COLUMN_INDEX_INFO1 = 1;
            public const int GRID_SERIAL_COLUMN_INDEX_INFO2 = 2;
            public const int GRID_SERIAL_COLUMN_INDEX_ITEMTRANSACTIONALINFOKEY = 3;
            public const int GRID_SERIAL_COLUMN_INDEX_LUID = 4;

            // Batch Attribute grid column index.
            public const int GRID_BATCH_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_KEY = 0;
            /// <summary>
            /// Key and type are hidden after each bind; the name column is overwritten with
            /// translations, and the value column fills the remaining width.
            /// </summary>
            public const int GRID_BATCH_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_TYPE = 1;
            public const int GRID_BATCH_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_NAME = 2;
            public const int GRID_BATCH_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_VALUE = 3;

            // SERIAL & BATCH DATATEBLE COLUMNS
            public const int DATA_TABLE_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_TYPE = 1;
            /// <summary>
            /// Data-table indexes used while replacing names; their values match the grid indexes
            /// for type and name.
            /// </summary>
            public const int DATA_TABLE_ATT_COLUMN_INDEX_BATCH_ATTRIBUTE_NAME = 2;
        }

        #endregion definitions
    }
}

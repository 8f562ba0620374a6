/*
 * Builds, in code, an SAP Business One form for creating, viewing, browsing and duplicating one
 * move order at a time. Initialize lays out the header controls and the line matrix, fills the
 * combo boxes from the database, and then either loads the order given by MoveOrderEntry or starts
 * a new one through NewMoveOrder. Loaded orders go through LoadFormData, which fills the shared
 * items data table, rebinds the matrix through RefreshFormData and sets editability through
 * EnableControls. Matrix event handlers edit that data table and call RefreshFormData so the
 * matrix shows the change. Saving from OK or on close runs AddUpdate, then ValidateData, then
 * SaveFormData, which writes the table back into a business object inside a transaction and
 * reloads the stored order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui;
using SAPbouiCOM;
using TordeniaMoveOrder = Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaMoveOrder;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The form keeps one order in m_moveOrder and its lines in m_itemsDataTable, and the matrix
    /// only displays that table. Handlers that change lines write the data table first and then
    /// rebind and reload the matrix. The warehouse combo events fill the two location lists that
    /// ValidateData later checks, so their contents depend on the last warehouse selection.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.GuiByCode, "TORDENIA_0035", "TORDENIA_0037")]
    public class TordeniaMoveOrderForm : SboForm
    {
        #region Private fields
        /// <summary>
        /// OK button
        /// </summary>
        private SboButton m_okButton;

        /// <summary>
        /// Cancel button
        /// </summary>
        private SboButton m_cancelButton;

        /// <summary>
        /// Static with text Number
        /// </summary>
        private SboStaticText m_numberStaticText;

        /// <summary>
        /// Number edit text box.
        /// </summary>
        private SboEditText m_numberEditText;

        /// <summary>
        /// Static with text Due date
        /// </summary>
        private SboStaticText m_dateStaticText;

        /// <summary>
        /// Date edit text box.
        /// </summary>
        private SboEditText m_dateEditText;

        /// <summary>
        /// TORDENIA_0002: Move order items data table.
        /// </summary>
        private SboDataTable m_itemsDataTable;

        /// <summary>
        /// TORDENIA_0011: Move order items matrix.
        /// </summary>
        private SboMatrix m_itemsMatrix;

        /// <summary>
        /// TORDENIA_0012: Matrix cell with line number
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixLineNumberColumn;

        /// <summary>
        /// TORDENIA_0013: Matrix cell with item code
        /// </summary>
        private SboMatrixLinkedButtonColumn m_itemsMatrixItemCodeColumn;

        /// <summary>
        /// TORDENIA_0014: Matrix cell with description
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixDescriptionColumn;

        /// <summary>
        /// TORDENIA_0016: Matrix cell with quantity
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixQuantityColumn;

        /// <summary>
        /// TORDENIA_0017: Matrix cell with open quantity.
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixOpenQuantityColumn;

        /// <summary>
        /// TORDENIA_0019: Matrix cell with itemtransactioninfokey
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixItemTransactionalInfoKeyColumn;

        /// <summary>
        /// TORDENIA_0020: Matrix cell with source storage location.
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixSourceStorageLocationColumn;

        /// <summary>
        /// TORDENIA_0021: Matrix cell with source logistic unit identifier
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixSourceLogisticUnitIdentColumn;

        /// <summary>
        /// TORDENIA_0023: Matrix cell with destination storage location.
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixDestinationStorageLocationColumn;

        /// <summary>
        /// TORDENIA_0024: Matrix cell with destination logistic unit identifier
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixDestinationLogisticUnitIdentColumn;

        /// <summary>
        /// TORDENIA_0032: Matrix cell with source master logistic unit identifier
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixSourceMasterLogisticUnitIdentColumn;

        /// <summary>
        /// TORDENIA_0022: Matrix cell with quality status
        /// </summary>
        private SboMatrixComboBoxColumn m_itemsMatrixQualityStatusColumn;

        /// <summary>
        /// TORDENIA_0031: Matrix cell with stock level
        /// </summary>
        private SboMatrixComboBoxColumn m_itemsMatrixStockLevelColumn;

        /// <summary>
        /// Class TordeniaMoveOrder, base for form data.
        /// </summary>
        private Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaMoveOrder m_moveOrder;

        /// <summary>
        /// Form. Choose from list for Item codes
        /// </summary>
        private SboChooseFromList m_itemChooseFromList;

        /// <summary>
        /// TORDENIA_0015: Matrix cell with item codebars.
        /// </summary>
        private SboMatrixEditTextColumn m_itemsMatrixItemCodeBarsColumn;

        /// <summary>
        /// Unique ID of the last clicked button.
        /// </summary>
        private string m_lastButtonClicked;

        /// <summary>
        /// Document entry of the order to open, set through MoveOrderEntry. Only Initialize reads
        /// it: with a value it loads that order in View mode, and when it is null it starts a new
        /// order.
        /// </summary>
        private int? CurrentMoveOrderDocEntry;

        private SboComboBox m_cmbMoveOrderType;
        private SboStaticText m_lblMoveOrderType;

        private SboComboBox m_cmbFromWhs;
        private SboStaticText m_lblFromWhs;

        private SboComboBox m_cmbToWhs;
        private SboStaticText m_lblToWhs;

        private SboMultiLineEditText m_txtRemarks;
        private SboStaticText m_lblRemarks;

        private SboStaticText m_priorityStaticText;
        private SboComboBox m_priorityComboBox;

        /// <summary>
        /// Edit text placed at a negative location, outside the visible form area. EnableControls
        /// writes the current date text into it before changing which controls are enabled.
        /// </summary>
        private SboEditText m_dummy;
        /// <summary>
        /// SBO warehouse code that Initialize compares with each warehouse's SboWarehouseCode to
        /// preselect one entry in both the From and To combo boxes. It has an effect only if set
        /// before Initialize runs.
        /// </summary>
        string m_fromSboWarehouseCode;

        /// <summary>
        /// Inventory keys supplied from outside the form. When non-empty, LoadFormData builds the
        /// lines from inventory instead of from stored order lines, and NewMoveOrder skips its
        /// extra blank row. SaveFormData sets it to null after a save, so later loads read the
        /// stored lines.
        /// </summary>
        Collection<int> m_listOfInventoryKeysToMove;

        /// <summary>
        /// Location codes allowed as destination and as source. AddLocations refills both lists
        /// after each warehouse selection, and ValidateData checks each non-empty line location
        /// against them.
        /// </summary>
        private Collection<string> m_listOfDestinationLocations;
        private Collection<string> m_listOfSourceLocations;

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Public properties
        /// <summary>
        /// The setter only stores the reference and updates no control. LoadFormData and the
        /// duplicate menu handler assign it and then refresh the controls themselves.
        /// </summary>
        public TordeniaMoveOrder CurrentMoveOrder
        {
            get { return m_moveOrder; }
            set
            {
                m_moveOrder = value;
            }
        }

        /// <summary>
        /// Wraps CurrentMoveOrderDocEntry. Only Initialize reads the value, so setting it after
        /// Initialize does not reload the form.
        /// </summary>
        public int? MoveOrderEntry
        {
            get { return CurrentMoveOrderDocEntry; }
            set { CurrentMoveOrderDocEntry = value; }
        }

        /// <summary>
        /// Read only in Initialize, when it chooses which warehouse to preselect in both warehouse
        /// combos.
        /// </summary>
        public string FromSboWarehouseCode
        {
            get { return m_fromSboWarehouseCode; }
            set { m_fromSboWarehouseCode = value; }
        }

        /// <summary>
        /// A non-empty collection makes a new order's lines come from the inventory query in
        /// LoadFormData. It is reset to null after each successful save.
        /// </summary>
        public Collection<int> ListOfInventoryKeysToMove
        {
            get { return m_listOfInventoryKeysToMove; }
            set { m_listOfInventoryKeysToMove = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Public constructor creating new child form.
        /// </summary>
        /// <param name="parent">parent of the form</param>
        /// <param name="formUID">UID of the form</param>
        /// <param name="parentForm">parent form</param>
        public TordeniaMoveOrderForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            CurrentMoveOrder = null;
        }

        /// <summary>
        /// Public constructor creating child form with automaticaly generated unique UID.
        /// </summary>
        /// <param name="parent">parent of the form</param>
        /// <param name="parentForm">parent form</param>
        public TordeniaMoveOrderForm(SboAddOn parent, SboForm parentForm) :
            base(parent, parentForm)
        {
        }
        #endregion

        #region Form events
        /// <summary>
        /// Initializes form, sets controls up etc.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.Title = "Move order";
            // Set form location.
            this.Location = new Point(400, 100);
            this.LocalizationKey = "Logex.AddOn.MoveOrderForm";
            // The dummy edit text is enabled but positioned off the visible area. EnableControls
            // writes into it at the start of every call.
            m_dummy = Controls.Add<SboEditText>(Definitions.DUMMY_ID);
            m_dummy.Enabled = true;
            m_dummy.Location = new Point(-110, -10);
            // The due date edit text is bound to this date user data source further below, so the
            // data source has to exist before that binding.
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_DUE_DATE, SboUserDataSourceDataType.Date);
            
            // Number - edit
            int top = 5;
            // Header controls stack downward from top = 5 in steps of NEXT_CONTROL_HEIGHT (15):
            // Number at 5, Date at 20, Move order type at 35, From Whs at 50, To Whs at 65 and
            // Priority at 80. Each label sits at x 5 and its input at x 110.
            m_numberEditText = Controls.Add<SboEditText>(Definitions.NUMBER_EDIT_TEXT_ID);
            m_numberEditText.Location = new Point(Definitions.LEFT_EDIT, top);
            m_numberEditText.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_numberEditText.LinkTo = Definitions.NUMBER_STATIC_TEXT_ID;
            // The number is display only: it is disabled and does not switch the form mode.
            // LoadFormData fills it from DocEntry, and the duplicate handler clears it.
            m_numberEditText.AffectsFormMode = false;
            m_numberEditText.Enabled = false;
            
            // Number - static
            m_numberStaticText = Controls.Add<SboStaticText>(Definitions.NUMBER_STATIC_TEXT_ID);
            m_numberStaticText.Location = new Point(Definitions.LEFT_STATIC, top);
            m_numberStaticText.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_numberStaticText.LinkTo = Definitions.NUMBER_EDIT_TEXT_ID;
            m_numberStaticText.Caption = "Number";
            
            
            m_numberStaticText.LocalizationKey = "Logex.AddOn.MoveOrderForm.LblNumber";
            top += Definitions.NEXT_CONTROL_HEIGHT;
            // Date - edit

            m_dateEditText = Controls.Add<SboEditText>(Definitions.DATE_EDIT_TEXT_ID);
            m_dateEditText.Location = new Point(Definitions.LEFT_EDIT, top);
            m_dateEditText.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_dateEditText.LinkTo = Definitions.DATE_STATIC_TEXT_ID;
            // Changes to the date mark the form as modified. The field stays disabled until
            // EnableControls(true) enables it, and SaveFormData reads the due date back from it.
            m_dateEditText.AffectsFormMode = true;
            m_dateEditText.Enabled = false;
            m_dateEditText.BindToDataSource("", Definitions.USER_DATA_SOURCE_DUE_DATE);

            // Date - static

            m_dateStaticText = Controls.Add<SboStaticText>(Definitions.DATE_STATIC_TEXT_ID);
            m_dateStaticText.Location = new Point(Definitions.LEFT_STATIC, top);
            m_dateStaticText.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_dateStaticText.LinkTo = Definitions.DATE_EDIT_TEXT_ID;
            m_dateStaticText.Caption = "Date";
            
            m_dateStaticText.LocalizationKey = "Logex.AddOn.MoveOrderForm.LblDate";
            top += Definitions.NEXT_CONTROL_HEIGHT;
            
            // Move order type - combo
            m_cmbMoveOrderType = Controls.Add<SboComboBox>(Definitions.MOVE_ORDER_COMBO_ID);
            m_cmbMoveOrderType.Location = new Point(Definitions.LEFT_EDIT, top);
            m_cmbMoveOrderType.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_cmbMoveOrderType.LinkTo = Definitions.MOVE_ORDER_STATIC_ID;
            m_cmbMoveOrderType.AffectsFormMode = true;
            m_cmbMoveOrderType.Enabled = false;
            // The type combo is not enabled anywhere in this form. For Move and WarehouseTransfer
            // orders, SaveFormData derives the type from the selected warehouses instead of
            // reading this combo.
            m_cmbMoveOrderType.DisplayValidValueDescription = true;
            
            m_lblMoveOrderType = Controls.Add<SboStaticText>(Definitions.MOVE_ORDER_STATIC_ID);
            m_lblMoveOrderType.Location = new Point(Definitions.LEFT_STATIC, top);
            m_lblMoveOrderType.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_lblMoveOrderType.LinkTo = Definitions.MOVE_ORDER_COMBO_ID;
            m_lblMoveOrderType.Caption = "Move order type";
            
            m_lblMoveOrderType.LocalizationKey = "Logex.AddOn.MoveOrderForm.LblMoveOrderType";
            // Each valid value is the enum's integer written as text, shown with a localized
            // description whose key ends in a letter. LoadFormData selects the entry using the
            // same integer text: ((int)move.MoveOrderType).ToString().
            m_cmbMoveOrderType.ValidValues.AddLocalizedDescription(((int)TordeniaMoveOrderType.Move).ToString(), "Logex.AddOn.MoveOrderType." + 'M', Parent.ScreenLocalizer);
            m_cmbMoveOrderType.ValidValues.AddLocalizedDescription(((int)TordeniaMoveOrderType.WarehouseTransfer).ToString(), "Logex.AddOn.MoveOrderType." + 'W', Parent.ScreenLocalizer);
            m_cmbMoveOrderType.ValidValues.AddLocalizedDescription(((int)TordeniaMoveOrderType.Replenish).ToString(), "Logex.AddOn.MoveOrderType." + 'R', Parent.ScreenLocalizer);
            m_cmbMoveOrderType.ValidValues.AddLocalizedDescription(((int)TordeniaMoveOrderType.PutAway).ToString(), "Logex.AddOn.MoveOrderType." + 'A', Parent.ScreenLocalizer);
            top += Definitions.NEXT_CONTROL_HEIGHT;
            
            // Whs from - combo
            m_cmbFromWhs = Controls.Add<SboComboBox>(Definitions.FROM_WHS_COMBO_ID);
            m_cmbFromWhs.Location = new Point(Definitions.LEFT_EDIT, top);
            m_cmbFromWhs.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_cmbFromWhs.LinkTo = Definitions.FROM_WHS_STATIC_ID;
            m_cmbFromWhs.AffectsFormMode = true;
            m_cmbFromWhs.Enabled = true;
            m_cmbFromWhs.DisplayValidValueDescription = true;
            // Selecting a source warehouse rebuilds the allowed location lists through
            // m_cmbFromWhs_Select. The To combo does the same through its own handler.
            m_cmbFromWhs.Select += m_cmbFromWhs_Select;

            m_lblFromWhs = Controls.Add<SboStaticText>(Definitions.FROM_WHS_STATIC_ID);
            m_lblFromWhs.Location = new Point(Definitions.LEFT_STATIC, top);
            m_lblFromWhs.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_lblFromWhs.LinkTo = Definitions.FROM_WHS_COMBO_ID;
            m_lblFromWhs.Caption = "From Whs";

            m_lblFromWhs.LocalizationKey = "Logex.AddOn.MoveOrderForm.LblFromWhs";
            top += Definitions.NEXT_CONTROL_HEIGHT;

            // Whs to - combo
            m_cmbToWhs = Controls.Add<SboComboBox>(Definitions.TO_WHS_COMBO_ID);
            m_cmbToWhs.Location = new Point(Definitions.LEFT_EDIT, top);
            m_cmbToWhs.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_cmbToWhs.LinkTo = Definitions.TO_WHS_STATIC_ID;
            m_cmbToWhs.AffectsFormMode = true;
            m_cmbToWhs.Enabled = true;
            m_cmbToWhs.DisplayValidValueDescription = true;
            m_cmbToWhs.Select += m_cmbToWhs_Select;
            
            m_lblToWhs = Controls.Add<SboStaticText>(Definitions.TO_WHS_STATIC_ID);
            m_lblToWhs.Location = new Point(Definitions.LEFT_STATIC, top);
            m_lblToWhs.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_lblToWhs.LinkTo = Definitions.TO_WHS_COMBO_ID;
            m_lblToWhs.Caption = "To Whs";
            
            m_lblToWhs.LocalizationKey = "Logex.AddOn.MoveOrderForm.LblToWhs";
            top += Definitions.NEXT_CONTROL_HEIGHT;
            
            // Priority - ComboBox
            m_priorityComboBox = Controls.Add<SboComboBox>(Definitions.PRIORITY_EDIT_TEXT_ID);
            m_priorityComboBox.Location = new Point(Definitions.LEFT_EDIT, top);
            m_priorityComboBox.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_priorityComboBox.LinkTo = Definitions.PRIORITY_STATIC_TEXT_ID;
            m_priorityComboBox.AffectsFormMode = true;
            // Priority starts disabled. EnableControls enables it only for open orders or when no
            // order is set.
            m_priorityComboBox.Enabled = false;
            m_priorityComboBox.DisplayValidValueDescription = true;
            
            m_priorityStaticText = Controls.Add<SboStaticText>(Definitions.PRIORITY_STATIC_TEXT_ID);
            m_priorityStaticText.Location = new Point(Definitions.LEFT_STATIC, top);
            m_priorityStaticText.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_priorityStaticText.LinkTo = Definitions.PRIORITY_EDIT_TEXT_ID;
            m_priorityStaticText.Caption = "Priority";
            
            m_priorityStaticText.LocalizationKey = "Logex.AddOn.MoveOrderForm.LblPriority";
            
            // OK button                        
            m_okButton = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            // The OK button sits 60 pixels above the form's bottom edge. The matrix height
            // computed below depends on this position, so moving the button resizes the matrix.
            m_okButton.Location = new Point(Definitions.LEFT_STATIC, Size.Height - 60);
            m_okButton.Size = new Size(65, 19);
            m_okButton.Click += new EventHandler<SboButtonEventArgs>(m_okButton_Click);
            this.DefButton = Definitions.OK_BUTTON_ID;

            // Cancel button                        
            m_cancelButton = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            // Cancel is placed at x 80, on the same row as OK. Its click only records its ID,
            // which OnFormClose uses to skip the save prompt.
            m_cancelButton.Location = new Point(80, m_okButton.Top);
            m_cancelButton.Size = new Size(65, 19);
            m_cancelButton.Click += new EventHandler<SboButtonEventArgs>(m_cancelButton_Click);

            // The item choose-from-list always requires InvntItem = Y. When
            // LogexGuiData.GI.VisibleItemGroups is non-empty, it also limits items to those
            // groups. RefreshFormData attaches the list to the item code column through
            // ITEM_CODE_CHOOSE_FROM_LIST_ID and the ItemCode alias.
            m_itemChooseFromList = this.ChooseFromLists.Add(Definitions.ITEM_CODE_CHOOSE_FROM_LIST_ID, SboBusinessObjectType.Items, false);
            if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
            {
                m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                // With two or more groups, the first group condition uses the overload with extra
                // integer arguments 1 and 0, the middle groups are joined with Or, and the last
                // uses 0 and 1 with no relationship. For three groups, Keys[0] goes first, the
                // loop runs once for Keys[1], and Keys[2] goes last. For exactly two groups the
                // loop does not run.
                if (LogexGuiData.GI.VisibleItemGroups.Count > 1)
                {
                    m_itemChooseFromList.Conditions.Add(1, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString(), SboConditionReleationship.Or, 0);
                    for (int x = 1; x < LogexGuiData.GI.VisibleItemGroups.Count - 1; x++)
                    {
                        m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[x].ToString(), SboConditionReleationship.Or);
                    }

                    m_itemChooseFromList.Conditions.Add(0, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[LogexGuiData.GI.VisibleItemGroups.Count - 1].ToString(), SboConditionReleationship.None, 1);
                }
                else
                {
                    // A single visible group adds one group condition after the inventory-item
                    // condition, which was added with And.
                    m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString());
                }
            }
            else
            {
                m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y");
            }

            // One data table holds every line shown in the matrix. Handlers address it by
            // zero-based row, while matrix events report one-based rows, which is why e.Row - 1
            // appears throughout.
            m_itemsDataTable = this.DataTables.Add(Definitions.ITEMS_DATA_TABLE_ID);

            // The matrix starts 30 pixels below the Priority row, at 110. Its height is the space
            // above the OK button minus 15: with OK at Height - 60, that is Height - 110 - 15 -
            // 60, which equals Height - 185.
            top += 30;
            // Items matrix
            m_itemsMatrix = Controls.Add<SboMatrix>(Definitions.ITEMS_MATRIX_ID);
            m_itemsMatrix.Location = new Point(5, top);
            m_itemsMatrix.Size = new Size(Width - 10, Height - top - 15 - (Height - m_okButton.Location.Y));
            m_itemsMatrix.SelectionMode = SboMatrixSelectionMode.Single;
            m_itemsMatrix.Click += new EventHandler<SboMatrixEventArgs>(m_itemsMatrix_Click);
            m_itemsMatrix.LocalizationKey = "Logex.AddOn.MoveOrderForm.MatrixItems";
            m_itemsMatrix.ChooseFromList += new EventHandler<SboChooseFromListEventArgs>(m_itemsMatrix_ChooseFromList);
            m_itemsMatrix.KeyDown += new EventHandler<KeyDownEventArgs>(m_itemsMatrix_KeyDown);
            m_itemsMatrix.Validate += new EventHandler<SboMatrixEventArgs>(m_itemsMatrix_Validate);
            // Matrix edits do not switch the form mode on their own. The header controls with
            // AffectsFormMode set to true do.
            m_itemsMatrix.AffectsFormMode = false;
            m_itemsMatrix.ComboBoxSelect += m_itemsMatrix_ComboBoxSelect;

            // Line numers column
            m_itemsMatrixLineNumberColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_LINE_NUM_COLUMN_ID);
            m_itemsMatrixLineNumberColumn.Title = "#";
            m_itemsMatrixLineNumberColumn.Width = 30;
            m_itemsMatrixLineNumberColumn.Editable = false;

            // Item code column
            m_itemsMatrixItemCodeColumn = m_itemsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.ITEMS_MATRIX_ITEM_CODE_COLUMN_ID);
            m_itemsMatrixItemCodeColumn.Title = "Item Code";
            m_itemsMatrixItemCodeColumn.Width = 80;
            m_itemsMatrixItemCodeColumn.Editable = false;
            m_itemsMatrixItemCodeColumn.LinkedBusinessObject = SboBusinessObjectType.Items;

            // Item description column           
            m_itemsMatrixDescriptionColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_DESCRIPTION_COLUMN_ID);
            m_itemsMatrixDescriptionColumn.Title = "Item Description";
            m_itemsMatrixDescriptionColumn.Width = 120;
            m_itemsMatrixDescriptionColumn.Editable = false;

            // Item bars column
            m_itemsMatrixItemCodeBarsColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_CODEBARS_COLUMN_ID);
            m_itemsMatrixItemCodeBarsColumn.Title = "Item Barcode";
            m_itemsMatrixItemCodeBarsColumn.Width = 80;
            m_itemsMatrixItemCodeBarsColumn.Editable = false;

            // Quantity column
            m_itemsMatrixQuantityColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_QUANTITY_COLUMN_ID);
            m_itemsMatrixQuantityColumn.Title = "Qty";
            m_itemsMatrixQuantityColumn.Width = 80;
            m_itemsMatrixQuantityColumn.Editable = false;

            // Open quantity is filled only by the line queries and is not read back by
            // SaveFormData.
            m_itemsMatrixOpenQuantityColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_OPEN_QUANTITY_COLUMN_ID);
            m_itemsMatrixOpenQuantityColumn.Title = "Open Qty.";
            m_itemsMatrixOpenQuantityColumn.Width = 80;
            m_itemsMatrixOpenQuantityColumn.Editable = false;

            m_itemsMatrixItemTransactionalInfoKeyColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_ITEMTRANSACTIONALINFOKEY_COLUMN_ID);
            m_itemsMatrixItemTransactionalInfoKeyColumn.Title = "Item Transactional Info Key";
            m_itemsMatrixItemTransactionalInfoKeyColumn.Width = 80;
            m_itemsMatrixItemTransactionalInfoKeyColumn.Editable = false;

            m_itemsMatrixSourceStorageLocationColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_SOURCE_STORAGE_LOCATION_COLUMN_ID);
            m_itemsMatrixSourceStorageLocationColumn.Title = "Src. Stor. Loc.";
            m_itemsMatrixSourceStorageLocationColumn.Width = 80;
            m_itemsMatrixSourceStorageLocationColumn.Editable = false;
            m_itemsMatrixSourceStorageLocationColumn.RightJustified = false;

            m_itemsMatrixSourceLogisticUnitIdentColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID);
            m_itemsMatrixSourceLogisticUnitIdentColumn.Title = "Src. Log. Unit";
            m_itemsMatrixSourceLogisticUnitIdentColumn.Width = 80;
            m_itemsMatrixSourceLogisticUnitIdentColumn.Editable = false;
            m_itemsMatrixSourceLogisticUnitIdentColumn.RightJustified = false;

            m_itemsMatrixDestinationStorageLocationColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID);
            m_itemsMatrixDestinationStorageLocationColumn.Title =  "Dest. Stor. Loc.";
            m_itemsMatrixDestinationStorageLocationColumn.Width = 80;
            m_itemsMatrixDestinationStorageLocationColumn.Editable = false;
            m_itemsMatrixDestinationStorageLocationColumn.RightJustified = false;

            m_itemsMatrixDestinationLogisticUnitIdentColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID);
            m_itemsMatrixDestinationLogisticUnitIdentColumn.Title = "Dest. Log. Unit";
            m_itemsMatrixDestinationLogisticUnitIdentColumn.Width = 80;
            m_itemsMatrixDestinationLogisticUnitIdentColumn.Editable = false;
            m_itemsMatrixDestinationLogisticUnitIdentColumn.RightJustified = false;

            // Quality status values are filled from the database later in Initialize, after this
            // column's list is cleared.
            m_itemsMatrixQualityStatusColumn = m_itemsMatrix.Columns.Add<SboMatrixComboBoxColumn>(Definitions.ITEMS_MATRIX_QUALITY_STATUS_COLUMN_ID);
            m_itemsMatrixQualityStatusColumn.Title = "Quality Status";
            m_itemsMatrixQualityStatusColumn.Width = 80;
            m_itemsMatrixQualityStatusColumn.Editable = false;
            m_itemsMatrixQualityStatusColumn.RightJustified = false;

            m_itemsMatrixSourceMasterLogisticUnitIdentColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_SOURCE_MASTER_LOGISTIC_UNIT_IDENT_COLUMN_ID);
            m_itemsMatrixSourceMasterLogisticUnitIdentColumn.Title = "Src. master Log. Unit";
            m_itemsMatrixSourceMasterLogisticUnitIdentColumn.Width = 80;
            m_itemsMatrixSourceMasterLogisticUnitIdentColumn.Editable = false;
            m_itemsMatrixSourceMasterLogisticUnitIdentColumn.RightJustified = false;

            // Stock level offers three one-letter values with localized descriptions. New rows get
            // D through InitializeNewRow, ValidateData and SaveFormData convert the letter with
            // TordeniaMoveOrderStockLevelConvertor, and a quantity of 0 is accepted only for the
            // MasterLuid level.
            m_itemsMatrixStockLevelColumn = m_itemsMatrix.Columns.Add<SboMatrixComboBoxColumn>(Definitions.ITEMS_MATRIX_STOCK_LEVEL_COLUMN_ID);
            m_itemsMatrixStockLevelColumn.Title =  "Stock level";
            m_itemsMatrixStockLevelColumn.Width = 80;
            m_itemsMatrixStockLevelColumn.Editable = false;
            m_itemsMatrixStockLevelColumn.RightJustified = false;
            m_itemsMatrixStockLevelColumn.DisplayValidValueDescription = true;
            m_itemsMatrixStockLevelColumn.ValidValues.AddLocalizedDescription('D'.ToString(), "Logex.AddOn.MoveOrderStockLevel." + 'D', this.Parent.ScreenLocalizer);
            m_itemsMatrixStockLevelColumn.ValidValues.AddLocalizedDescription('I'.ToString(), "Logex.AddOn.MoveOrderStockLevel." + 'I', this.Parent.ScreenLocalizer);
            m_itemsMatrixStockLevelColumn.ValidValues.AddLocalizedDescription('M'.ToString(), "Logex.AddOn.MoveOrderStockLevel." + 'M', this.Parent.ScreenLocalizer);

            // Remarks edit
            top = 5;
            // Remarks go in a second column that starts at the same top as Number: the label at x
            // 255 and the box at x 360, running to 20 pixels short of the form's right edge and 89
            // pixels high.
            m_txtRemarks = Controls.Add<SboMultiLineEditText>(Definitions.REMARKS_ID);
            m_txtRemarks.Location = new Point(Definitions.LEFT_EDIT_SECOND_COLUMN, top);
            m_txtRemarks.Size = new Size(this.Width - Definitions.LEFT_EDIT_SECOND_COLUMN - 20, 89);
            m_txtRemarks.LinkTo = Definitions.REMARKS_STATIC_ID;
            m_txtRemarks.AffectsFormMode = true;
            m_txtRemarks.Enabled = false;

            // Remarks text
            m_lblRemarks = Controls.Add<SboStaticText>(Definitions.REMARKS_STATIC_ID);
            m_lblRemarks.Location = new Point(Definitions.LEFT_STATIC_SECOND_COLUMN, top);
            m_lblRemarks.Size = new Size(Definitions.STATIC_WIDTH, 14);
            m_lblRemarks.LinkTo = Definitions.REMARKS_ID;
            m_lblRemarks.Caption = "Remarks";

            m_lblRemarks.LocalizationKey = "Logex.AddOn.MoveOrderForm.LblRemarks";
            top += 90;
            EnableMenu("1290"); // Next
            EnableMenu("1289"); // Prev
            EnableMenu("1288"); // First
            EnableMenu("1291"); // Last
            EnableMenu("1282"); // Add
            DisableMenu("1281"); // Find otherwise we could bypass controls

            // The quality status column's values are cleared here and refilled below inside the
            // same transaction as the other lookups.
            m_itemsMatrixQualityStatusColumn.ValidValues.Clear();
            // All lookups and the initial load share one transaction scope and one direct
            // connection. Complete is reached only when every step inside succeeds.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    TordeniaPriorityProvider priorityProvider = new TordeniaPriorityProvider(dbConn);
                    foreach (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaPriority tordeniaPriority in priorityProvider.GetAllPriorities())
                    {
                       
                        // Each priority's Sequence is both the stored value and the localization
                        // key suffix, with the stored name passed as an extra argument. For
                        // example, sequence 3 gives value "3" and key "TordeniaPriority.3", and
                        // SaveFormData converts the selected value back to an int.
                        m_priorityComboBox.ValidValues.AddLocalizedDescription(tordeniaPriority.Sequence.ToString(), "TordeniaPriority." + tordeniaPriority.Sequence.ToString(), this.Parent.ScreenLocalizer, tordeniaPriority.Name);
                       
                    }

                    TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(dbConn);
                    // The quality status view is disposed after reading. Each row adds its Code as
                    // the value and its Name as the description, and nothing is added when
                    // RecordCount is 0.
                    using (var tordeniaGetAllQualityStatusesView = qualityStatusProvider.GetAllQualityStatusesView())
                    {
                        if (tordeniaGetAllQualityStatusesView.RecordCount > 0)
                        {
                            while (!tordeniaGetAllQualityStatusesView.EoF)
                            {

                                m_itemsMatrixQualityStatusColumn.ValidValues.Add(tordeniaGetAllQualityStatusesView.Code, tordeniaGetAllQualityStatusesView.Name);
                                tordeniaGetAllQualityStatusesView.MoveNext();

                            }
                        }
                    }

                    TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(dbConn);
                    // Both warehouse combos start with a blank entry, so a blank choice is
                    // possible. ValidateData rejects a blank From or To for Move and
                    // WarehouseTransfer orders, and SaveFormData stores a blank code as null.
                    m_cmbFromWhs.ValidValues.Add("", "");
                    m_cmbToWhs.ValidValues.Add("", "");
                    SboComboBoxValidValue selected = null;
                    using (var tordeniaGetAllOseWarehouses = warehouseProvider.GetAllOseWarehousesNotCancelled(true, false))
                    {
                        while (!tordeniaGetAllOseWarehouses.EoF)
                        {
                            // Both combos receive the same entries. Only the From combo's entry
                            // object is kept for matching, and its Value then selects the same
                            // code in both combos.
                            var val = m_cmbFromWhs.ValidValues.Add(tordeniaGetAllOseWarehouses.Code, tordeniaGetAllOseWarehouses.Name);
                            m_cmbToWhs.ValidValues.Add(tordeniaGetAllOseWarehouses.Code, tordeniaGetAllOseWarehouses.Name);
                            // The entry whose SboWarehouseCode equals m_fromSboWarehouseCode is
                            // remembered. If several warehouses match, the last one read wins
                            // because selected is overwritten.
                            if (tordeniaGetAllOseWarehouses.SboWarehouseCode == m_fromSboWarehouseCode)
                            {
                                selected = val;
                            }
                            tordeniaGetAllOseWarehouses.MoveNext();
                        }
                    }

                    // The same warehouse is preselected as both source and destination. Saved
                    // without changes, SaveFormData would make such an order a Move because From
                    // equals To.
                    if (selected != null)
                    {
                        m_cmbFromWhs.SetSelection(selected.Value);
                        m_cmbToWhs.SetSelection(selected.Value);
                    }

                    if (CurrentMoveOrderDocEntry.HasValue)
                    {
                        // If no order has the requested entry, nothing is loaded and the form
                        // keeps its empty matrix and initial mode.
                        using (TordeniaMoveOrder moveOrder = new TordeniaMoveOrderProvider(dbConn).GetBO(CurrentMoveOrderDocEntry.Value))
                        {
                            if (moveOrder != null)
                            {
                                this.LoadFormData(moveOrder);
                                this.FormMode = SboFormMode.View;
                            }
                        }
                    }
                    else
                    {
                        // Without a requested entry the form starts a new unsaved order in Add
                        // mode, using the same path as the Add menu.
                        NewMoveOrder(dbConn);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// After a cell in the destination logistic unit column or the destination storage location
        /// column is validated, its new value is copied to every line, so all lines share one
        /// destination. The logistic unit is copied on every validation. The storage location is
        /// copied only when it differs from the value held before the flush.
        /// </summary>
        void m_itemsMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                bool refreshFormData = false;
                if (e.ColumnID == Definitions.ITEMS_MATRIX_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID)
                {
                    // The flush moves the typed value from the matrix into the data table so it
                    // can be read back there. e.Row is one-based, so editing matrix row 3 reads
                    // data table row 2.
                    m_itemsMatrix.FlushToDataSource();
                    // Is Logestic unit identifier
                    string lui = Convert.ToString(m_itemsDataTable.GetValue(Definitions.ITEMS_DATA_TABLE_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID, e.Row - 1));
                    for (int x = 0; x < m_itemsDataTable.Rows.Count; x++)
                    {
                        m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID, x, lui);
                    }

                    refreshFormData = true;
                }

                if (e.ColumnID == Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID)
                {
                    // The old value has to be read before FlushToDataSource overwrites it.
                    // Comparing old and new skips rewriting every row and reloading the matrix
                    // when the cell was left unchanged.
                    string orgValue = Convert.ToString(m_itemsDataTable.GetValue(Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID, e.Row - 1));
                    m_itemsMatrix.FlushToDataSource();
                    string sl = Convert.ToString(m_itemsDataTable.GetValue(Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID, e.Row - 1));
                    if (sl != orgValue)
                    {
                        for (int x = 0; x < m_itemsDataTable.Rows.Count; x++)
                        {
                            m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID, x, sl);
                        }

                        refreshFormData = true;
                    }
                }
                // Reloading the matrix makes the values copied into the other rows visible.
                if (refreshFormData)
                {
                    RefreshFormData();
                }
            }
        }

        /// <summary>
        /// When a combo value is chosen in the destination storage location column, the chosen
        /// value is copied to every line, as in m_itemsMatrix_Validate. Here it is copied without
        /// comparing against the previous value.
        /// </summary>
        void m_itemsMatrix_ComboBoxSelect(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                if (e.ColumnID == Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID)
                {
                    m_itemsMatrix.FlushToDataSource();
                    string sl = Convert.ToString(m_itemsDataTable.GetValue(Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID, e.Row - 1));
                    for (int x = 0; x < m_itemsDataTable.Rows.Count; x++)
                    {
                        m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID, x, sl);
                    }

                    RefreshFormData();
                }
            }
        }

        void m_itemsMatrix_KeyDown(object sender, KeyDownEventArgs e)
        {
            // Only a Tab pressed before the action inside the items matrix is handled. In the
            // source or destination storage location columns, the Tab itself is cancelled and the
            // key combination below is sent to the host instead.
            if (e.BeforeAction && e.Key == '\t' && e.ItemId == Definitions.ITEMS_MATRIX_ID)
            {
                if (e.ColumnId == Definitions.ITEMS_MATRIX_SOURCE_STORAGE_LOCATION_COLUMN_ID || e.ColumnId == Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID)
                {
                    Parent.Host.SendKeys("+{F2}"); // Shift F2
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// After a pick from the item list, the chosen code and name are written to the clicked
        /// line. When that line is the last data table row (Rows.Count equals the one-based e.Row),
        /// a blank row with stock level D is appended, so there is always an empty row for the next
        /// pick. For example, picking on matrix row 3 of a 3-row table adds row 4.
        /// </summary>
        void m_itemsMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (e.SelectedObjects != null && !e.BeforeAction)
            {
                // Flushing first keeps other pending cell edits in the table, since
                // RefreshFormData reloads the matrix from the table below.
                m_itemsMatrix.FlushToDataSource();
                string sic = e.SelectedCodeValue;
                string sin = e.SelectedNameValue;
                m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID, e.Row - 1, sic);
                m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID, e.Row - 1, sin);
                if (m_itemsDataTable.Rows.Count == e.Row)
                {
                    AddAndInitializeNewDataTableRow();
                }
                RefreshFormData();
            }
        }

        /// <summary>
        /// Appends a data table row and gives it stock level D. The matrix is not reloaded here, so
        /// callers follow up with RefreshFormData.
        /// </summary>
        private void AddAndInitializeNewDataTableRow()
        {
            m_itemsDataTable.Rows.Add();
            InitializeNewRow();
        }

        /// <summary>
        /// Row 0 is the column header, so header clicks are cancelled. A click on a line selects
        /// that single row before the action, and the delete-row handler relies on this through
        /// GetFirstSelectedMatrixRow.
        /// </summary>
        void m_itemsMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
            }
            else
            {
                if (e.BeforeAction)
                {
                    m_itemsMatrix.SelectRow(e.Row);
                }
            }
        }

        /// <summary>
        /// Builds the navigation filter that keeps move orders whose source or destination code
        /// matches a TORDENIA_OSEL row whose warehouse maps to a visible SBO warehouse. The SQL
        /// form is: DocEntry IN (SELECT DocEntry FROM TORDENIA_MOHE JOIN TORDENIA_OSEL ON either
        /// code JOIN TORDENIA_OSWH WHERE SboWhsCode IN the visible keys). With no visible
        /// warehouses, it returns an empty builder and navigation is unfiltered.
        /// </summary>
        private StringBuilder GetWhereClause(TordeniaDbConnection dbConn)
        {
            StringBuilder sb = new StringBuilder();

            if (LogexGuiData.GI.VisibleSboWarehouses.Count > 0)
            {
                // warehouse conditions
                sb.AppendFormat("{0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));
                sb.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));
                sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_MOHE"));

                sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                sb.AppendFormat(" ON ( {0} = {1}", 
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"), 
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "FromTordeniaWhsCode"));
                sb.AppendFormat(" OR {0} = {1} )",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "ToTordeniaWhsCode"));

                sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                sb.AppendFormat(" ON {0} = {1}", 
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));

                sb.AppendFormat("\r\n    WHERE {0} IN ( {1} )",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(LogexGuiData.GI.VisibleSboWarehouses.Keys, dbConn.DbCultureInfo));
                
                sb.Append("\r\n )");
            }

            // A StringBuilder is returned rather than a string because the previous and next
            // handlers append a DocEntry bound to it.
            return sb;
        }

        /// <summary>
        /// Loads the order with the lowest DocEntry that the filter allows, after confirming that
        /// unsaved changes may be dropped. It acts only before the action. When no order matches,
        /// the shown order stays but the form is still switched to View.
        /// </summary>
        protected override void OnFirstRecordPressed(bool beforeAction)
        {
            base.OnFirstRecordPressed(beforeAction);
            if (beforeAction)
            {
                if (!CheckIfChangesWillBeLostAndShowMessage())
                {
                    return;
                }

                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        StringBuilder whereClause = this.GetWhereClause(dbConn);
                        StringBuilder orderBy = new StringBuilder();
                        orderBy.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));

                        List<TordeniaMoveOrder> moveOrders = new List<TordeniaMoveOrder>();
                        // Results are ordered by DocEntry ascending, and only the first one
                        // returned is used.
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaMoveOrder),
                            whereClause.ToString(), orderBy.ToString(), 1, false, moveOrders);

                        if (moveOrders.Count > 0)
                        {
                            this.LoadFormData(moveOrders[0]);
                        }
                    }

                    trans.Complete();
                }

                this.FormMode = SboFormMode.View;
            }
        }

        /// <summary>
        /// Loads the nearest earlier order: DocEntry below the current one, ordered descending. For
        /// example, with visible entries 40, 41 and 43 and order 43 shown, this loads 41.
        /// </summary>
        protected override void OnPreviousRecordPressed(bool beforeAction)
        {
            base.OnPreviousRecordPressed(beforeAction);
            if (beforeAction)
            {
                if (!CheckIfChangesWillBeLostAndShowMessage())
                {
                    return;
                }

                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        StringBuilder whereClause = this.GetWhereClause(dbConn);
                        if (this.CurrentMoveOrder != null)
                        {
                            if (this.CurrentMoveOrder.DocEntry.HasValue)
                            {
                                // AND is prefixed only when GetWhereClause produced a warehouse
                                // filter. For an unsaved order no DocEntry bound is added, so the
                                // highest visible DocEntry is loaded instead.
                                whereClause.AppendFormat("\r\n {0} {1} < {2}",
                                                        (whereClause.Length > 0 ? " AND " : ""),
                                                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"),
                                                        SqlCommandHelper.FormatAndEscapeColumnValue(this.CurrentMoveOrder.DocEntry.Value, dbConn.DbCultureInfo));
                            }
                        }

                        StringBuilder orderBy = new StringBuilder();
                        orderBy.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));
                        orderBy.Append(" DESC");

                        List<TordeniaMoveOrder> moveOrders = new List<TordeniaMoveOrder>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaMoveOrder),
                            whereClause.ToString(), orderBy.ToString(), 1, false, moveOrders);

                        if (moveOrders.Count > 0)
                        {
                            this.LoadFormData(moveOrders[0]);
                        }
                    }

                    trans.Complete();
                }

                this.FormMode = SboFormMode.View;
            }
        }

        /// <summary>
        /// Loads the nearest later order: DocEntry above the current one, ordered ascending. With
        /// visible entries 40, 41 and 43 and order 41 shown, this loads 43. For an unsaved order no
        /// bound is added, so the lowest entry is loaded.
        /// </summary>
        protected override void OnNextRecordPressed(bool beforeAction)
        {
            base.OnNextRecordPressed(beforeAction);
            if (beforeAction)
            {
                if (!CheckIfChangesWillBeLostAndShowMessage())
                {
                    return;
                }

                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        StringBuilder whereClause = this.GetWhereClause(dbConn);
                        if (this.CurrentMoveOrder != null)
                        {
                            if (this.CurrentMoveOrder.DocEntry.HasValue)
                            {
                                whereClause.AppendFormat("\r\n {0} {1} > {2}",
                                                        (whereClause.Length > 0 ? " AND " : ""),
                                                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"),
                                                        SqlCommandHelper.FormatAndEscapeColumnValue(this.CurrentMoveOrder.DocEntry.Value, dbConn.DbCultureInfo));
                            }
                        }

                        StringBuilder orderBy = new StringBuilder();
                        orderBy.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));

                        List<TordeniaMoveOrder> moveOrders = new List<TordeniaMoveOrder>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaMoveOrder),
                            whereClause.ToString(), orderBy.ToString(), 1, false, moveOrders);

                        if (moveOrders.Count > 0)
                        {
                            this.LoadFormData(moveOrders[0]);
                        }
                    }

                    trans.Complete();
                }

                this.FormMode = SboFormMode.View;
            }
        }

        /// <summary>
        /// Loads the order with the highest DocEntry that the filter allows, ordered descending and
        /// taking the first result. Like the other navigation handlers, it confirms dropping
        /// changes first and always ends in View mode once past that check.
        /// </summary>
        protected override void OnLastRecordPressed(bool beforeAction)
        {
            base.OnLastRecordPressed(beforeAction);
            if (beforeAction)
            {
                if (!CheckIfChangesWillBeLostAndShowMessage())
                {
                    return;
                }

                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        StringBuilder whereClause = this.GetWhereClause(dbConn);
                        StringBuilder orderBy = new StringBuilder();
                        orderBy.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));
                        orderBy.Append(" DESC");

                        List<TordeniaMoveOrder> moveOrders = new List<TordeniaMoveOrder>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaMoveOrder),
                            whereClause.ToString(), orderBy.ToString(), 1, false, moveOrders);

                        if (moveOrders.Count > 0)
                        {
                            this.LoadFormData(moveOrders[0]);
                        }
                    }

                    trans.Complete();
                }

                this.FormMode = SboFormMode.View;
            }
        }

        /// <summary>
        /// Checks if the user wants to lose the changes and returns true if yes. Return false if the user do not want to lose the changes.
        /// </summary>
        /// <returns>Return true if the user wants to leave the form and lose the changes</returns>
        private bool CheckIfChangesWillBeLostAndShowMessage()
        {
            // Only Add and Update mode ask the question. In any other mode it returns true without
            // a prompt, and any answer other than OK keeps the changes.
            if (this.FormMode == SboFormMode.Add || this.FormMode == SboFormMode.Update)
            {
                DialogResult result = this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel);

                if (result != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Unlocks the editable line columns and enables the remove-row menu. The line number,
        /// description, barcode and open quantity columns stay read-only.
        /// </summary>
        private void EnableMatrixColumns()
        {
            m_itemsMatrixItemCodeColumn.Editable = true;
            m_itemsMatrixQuantityColumn.Editable = true;
            m_itemsMatrixItemTransactionalInfoKeyColumn.Editable = true;
            m_itemsMatrixSourceStorageLocationColumn.Editable = true;
            m_itemsMatrixSourceLogisticUnitIdentColumn.Editable = true;
            m_itemsMatrixDestinationStorageLocationColumn.Editable = true;
            m_itemsMatrixDestinationLogisticUnitIdentColumn.Editable = true;
            m_itemsMatrixSourceMasterLogisticUnitIdentColumn.Editable = true;
            m_itemsMatrixQualityStatusColumn.Editable = true;
            m_itemsMatrixStockLevelColumn.Editable = true;
            EnableMenu("1293"); //remove row
        }

        private void DisableMatrixColumns()
        {
            // The matrix is reloaded from the data table before the columns are locked, which
            // replaces any cell edits not yet flushed with the table's values.
            m_itemsMatrix.LoadFromDataSource();
            m_itemsMatrixItemCodeColumn.Editable = false;
            m_itemsMatrixQuantityColumn.Editable = false;
            m_itemsMatrixItemTransactionalInfoKeyColumn.Editable = false;
            m_itemsMatrixSourceStorageLocationColumn.Editable = false;
            m_itemsMatrixSourceLogisticUnitIdentColumn.Editable = false;
            m_itemsMatrixDestinationStorageLocationColumn.Editable = false;
            m_itemsMatrixDestinationLogisticUnitIdentColumn.Editable = false;
            m_itemsMatrixQualityStatusColumn.Editable = false;
            m_itemsMatrixStockLevelColumn.Editable = false;
            DisableMenu("1293");  //remove row
        }

        /// <summary>
        /// Before the action, in Add or Update mode, it asks whether changes may be dropped. Only a
        /// Cancel answer stops it; otherwise a fresh order is started on a direct connection.
        /// </summary>
        protected override void OnAddPressed(bool beforeAction)
        {
            if (beforeAction)
            {
                // If is new BO than won't be changes lost because no changes were done
                if (this.FormMode == SboFormMode.Add || this.FormMode == SboFormMode.Update)
                {
                    DialogResult result = this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel);

                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    NewMoveOrder(dbConn);
                }
            }
        }

        /// <summary>
        /// Fetches a new business object and loads it. LoadFormData fills the lines, either from
        /// the inventory keys or as an empty unsaved order, and calls EnableControls(true) because
        /// the object has no DocEntry. The form is then set to Add mode.
        /// </summary>
        private void NewMoveOrder(TordeniaDbConnection dbConn)
        {
            using (var freezer = new SboForm.Freezer(this))
            {
                using (TordeniaMoveOrder moveOrder = new TordeniaMoveOrderProvider(dbConn).GetNewBO())
                {
                    this.LoadFormData(moveOrder);
                    // Add mode is set after LoadFormData, so the load itself runs in whatever mode
                    // the form was in before.
                    this.FormMode = SboFormMode.Add;
                    // Only one new row for non-automaticaly created move orders
                    if (m_listOfInventoryKeysToMove == null ||
                        m_listOfInventoryKeysToMove.Count == 0)
                    {
                        AddAndInitializeNewDataTableRow();
                    }

                    // Reloads the matrix so the blank row added above becomes visible.
                    RefreshFormData();
                }
            }
        }

        /// <summary>
        /// Handles all menu events, whether the form is active or not.
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            // The base handling runs before this form's own checks for every menu event.
            base.OnAllMenuEvents(e);

            // DELETE_ROW is handled only before the action and only when this form is the active
            // one. The selected matrix row index is used directly as the data table row index.
            // Nothing is removed when no row is selected (-1), but the matrix is reloaded either
            // way.
            if (e.MenuUID == SboMenuUID.DELETE_ROW && e.BeforeAction &&
                this.InternalSboApplicationObject.Forms.ActiveForm.UniqueID == this.UniqueID)
            {
                if (m_itemsMatrix.GetFirstSelectedMatrixRow() != -1)
                {
                    m_itemsDataTable.Rows[m_itemsMatrix.GetFirstSelectedMatrixRow()].Remove();
                }
                RefreshFormData();
            }

            // TORDENIA_0042 is the Duplicate entry that OnRightClick adds. For a saved order, it
            // turns the form into an unsaved copy. The lines of the shown DocEntry are queried
            // into the data table, CurrentMoveOrder becomes a fresh business object, the number is
            // cleared and the lines become editable. The warehouse, type, remarks and priority
            // controls keep their current values.
            if (e.MenuUID == "TORDENIA_0042" && e.BeforeAction && m_moveOrder != null)
            {
               
                if (this.m_moveOrder.DocEntry.HasValue)
                {
                    using (var freezer = new SboForm.Freezer(this))
                    {
                        using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            // Add mode is set first, so the form counts as unsaved and the close
                            // and navigation prompts apply to the copy.
                            this.FormMode = SboFormMode.Add;
                            TordeniaMoveOrderProvider provider = new TordeniaMoveOrderProvider(dbConn);
                            m_itemsDataTable.Clear();
                            m_itemsMatrix.LoadFromDataSource();

                            // The DocEntry has to be captured before CurrentMoveOrder is replaced,
                            // because the setter overwrites m_moveOrder.
                            int docentry = this.m_moveOrder.DocEntry.Value;
                            CurrentMoveOrder = provider.GetNewBO();

                            // m_moveOrder already refers to the new business object at this point,
                            // so the due date shown comes from that object, not from the order
                            // being copied.
                            m_dateEditText.Value = SboHelper.ConvertDateToBoundEditTextValue(m_moveOrder.DueDate.Value);

                            // The copied lines keep the source order's LineNum values. The new
                            // object has no lines, so SaveFormData finds no match for them and
                            // adds each one as a new line.
                            string query = TordeniaMoveOrderProvider.GetQueryGetAllMoveOrderLines(docentry, dbConn.DbCultureInfo, dbConn.DbTool);
                            m_itemsDataTable.ExecuteQuery(query);

                            AddAndInitializeNewMatrixRow();
                            RefreshFormData();
                            m_numberEditText.Value = "";
                            // EnableControls(true) unlocks the line columns and, as it always does
                            // with true, appends another blank data table row and reloads the
                            // matrix.
                            EnableControls(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a matrix row first, then sets stock level D in the data table row whose index
        /// equals the matrix's RowCount after that addition.
        /// </summary>
        private void AddAndInitializeNewMatrixRow()
        {
            m_itemsMatrix.AddRow();
            InitializeNewRow();
        }

        /// <summary>
        /// Sets stock level D on the data table row whose index equals the matrix's current
        /// RowCount. Through AddAndInitializeNewDataTableRow the matrix has not been reloaded yet:
        /// with two lines displayed, the table grows to three rows and index 2 is the new row.
        /// </summary>
        private void InitializeNewRow()
        {
            m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_STOCK_LEVEL_COLUMN_ID, m_itemsMatrix.RowCount,
                'D'.ToString());
        }

        /// <summary>
        /// Reads the order with the given DocEntry on its own direct connection and shows it. If no
        /// order has that entry, the form is left unchanged. SaveFormData uses it to show the
        /// stored result after a save.
        /// </summary>
        public void LoadFormData(int docEntry)
        {
            using(var freezer = new SboForm.Freezer(this))
            {
                using (TordeniaDbConnection transactionalConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    using (var bo = new TordeniaMoveOrderProvider(transactionalConn).GetBO(docEntry))
                    {
                        if (bo != null)
                        {
                            this.LoadFormData(bo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows a business object. It clears and requeries the lines, fills the header controls
        /// and sets editability. Any exception is logged and shown on the status bar instead of
        /// being thrown, which can leave the form partly filled.
        /// </summary>
        private void LoadFormData(TordeniaMoveOrder move)
        {
            try
            {
                using (var freezer = new SboForm.Freezer(this))
                {
                    // The SBO connection is used only for its DbCultureInfo and DbTool when the
                    // line query is built.
                    using (SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null))
                    {
                        // Clearing the table and reloading the matrix before anything else empties
                        // the grid, even if a later step fails.
                        m_itemsDataTable.Clear();
                        m_itemsMatrix.LoadFromDataSource();
                        CurrentMoveOrder = move;
                        if (move.DocEntry.HasValue)
                        {
                            this.m_numberEditText.Value = move.DocEntry.ToString();
                            // Warehouse combos are set only for saved orders, and only when the
                            // current selection differs. For a new order they keep whatever was
                            // selected before, such as the warehouse preselected in Initialize.
                            if (this.m_cmbFromWhs.Selected == null ||
                                this.m_cmbFromWhs.Selected.Value != move.FromTordeniaWhsCode)
                            {
                                this.m_cmbFromWhs.SetSelection(move.FromTordeniaWhsCode);
                            }
                            if (this.m_cmbToWhs.Selected == null ||
                                this.m_cmbToWhs.Selected.Value != move.ToTordeniaWhsCode)
                            {
                                this.m_cmbToWhs.SetSelection(move.ToTordeniaWhsCode);
                            }
                        }
                        else
                        {
                            this.m_numberEditText.Value = String.Empty;
                        }

                        m_dateEditText.Value = SboHelper.ConvertDateToBoundEditTextValue(move.DueDate.Value);

                        string query = null;
                        // Inventory keys take precedence over the order's own lines. For a new
                        // order without keys, the order-lines query is built with a null DocEntry.
                        if (m_listOfInventoryKeysToMove != null && m_listOfInventoryKeysToMove.Count > 0)
                        {
                            query = TordeniaMoveOrderProvider.GetQueryGetAllMoveOrderLinesFromInventory(m_listOfInventoryKeysToMove, sboConn.DbCultureInfo, sboConn.DbTool);
                        }
                        else
                        {
                            query = TordeniaMoveOrderProvider.GetQueryGetAllMoveOrderLines(move.DocEntry, sboConn.DbCultureInfo, sboConn.DbTool);
                        }

                        m_itemsDataTable.ExecuteQuery(query);

                        // The type and priority are selected by the same text forms used when
                        // their valid values were added: the enum integer and the priority
                        // sequence number.
                        this.m_cmbMoveOrderType.SetSelection(((int)move.MoveOrderType).ToString());
                       

                        this.m_txtRemarks.Value = move.Remarks;
                        this.m_priorityComboBox.SetSelection(move.Priority.ToString());


                        RefreshFormData();
                        // Lines are editable for an unsaved order, and for a saved Move or
                        // WarehouseTransfer order in which nothing has been moved yet. Every other
                        // saved order is shown read-only.
                        EnableControls(!this.CurrentMoveOrder.DocEntry.HasValue || (this.CurrentMoveOrder.MoveOrderStatus == TordeniaMoveOrderStatus.NothingMoved &&
                                                                                    (this.CurrentMoveOrder.MoveOrderType == TordeniaMoveOrderType.WarehouseTransfer || this.CurrentMoveOrder.MoveOrderType == TordeniaMoveOrderType.Move)));
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long,
                                           SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Rebinds every matrix column to its data table column, reattaches the item
        /// choose-from-list through the ItemCode alias, and reloads the matrix. This is the step
        /// that makes changes to m_itemsDataTable visible, so handlers that write the table call it
        /// afterward.
        /// </summary>
        private void RefreshFormData()
        {
           
            m_itemsMatrixLineNumberColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID);
            m_itemsMatrixItemCodeColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID);
            m_itemsMatrixItemCodeColumn.ChooseFromListUID = Definitions.ITEM_CODE_CHOOSE_FROM_LIST_ID;
            m_itemsMatrixItemCodeColumn.ChooseFromListAlias = "ItemCode";
            m_itemsMatrixDescriptionColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID);
            m_itemsMatrixItemCodeBarsColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_CODEBARS_COLUMN_ID);
            m_itemsMatrixQuantityColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_QUANTITY_COLUMN_ID);
            m_itemsMatrixOpenQuantityColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_OPEN_QUANTITY_COLUMN_ID);
            m_itemsMatrixItemTransactionalInfoKeyColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEMTRANSACTIONALINFOKEY_COLUMN_ID);

            m_itemsMatrixSourceStorageLocationColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SOURCE_STORAGE_LOCATION_COLUMN_ID);
            m_itemsMatrixSourceLogisticUnitIdentColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID);
            m_itemsMatrixSourceMasterLogisticUnitIdentColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SOURCE_MASTER_LOGISTIC_UNIT_IDENT_COLUMN_ID);

            m_itemsMatrixDestinationStorageLocationColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID);
            m_itemsMatrixDestinationLogisticUnitIdentColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID);
            m_itemsMatrixQualityStatusColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_QUALITY_STATUS_COLUMN_ID);
            m_itemsMatrixStockLevelColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_STOCK_LEVEL_COLUMN_ID);
            m_itemsMatrix.LoadFromDataSource();
        }

        /// <summary>
        /// Writes the form into a business object and stores it in one transaction, then reloads
        /// the saved order. It returns true on success. Any exception is logged, shown on the
        /// status bar and turned into false, and the business object read or created here is
        /// disposed in every case.
        /// </summary>
        private bool SaveFormData(TordeniaMoveOrder tempMove)
        {
            bool retVal = false;
            int? saveDocNum = default(int?);
            TordeniaMoveOrder bo = null;
            TordeniaMoveOrderStockLevelConvertor psc = new TordeniaMoveOrderStockLevelConvertor();
            try
            {
                using (var freezer = new SboForm.Freezer(this))
                {
                    // Deactivating the active edit cell and flushing makes sure the value still
                    // being typed reaches the data table before it is read.
                    SboMatrixEditTextCell cell = this.m_itemsMatrix.ActiveCell as SboMatrixEditTextCell;
                    if (cell != null)
                    {
                        cell.Active = false;
                    }

                    m_itemsMatrix.FlushToDataSource();

                    using (var trans = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            TordeniaMoveOrderProvider provider = new TordeniaMoveOrderProvider(dbConn);

                            if (tempMove != null)
                            {
                                if (tempMove.DocEntry.HasValue)
                                {
                                    // The stored order is read again and its Version compared with
                                    // the one loaded in the form. A mismatch throws, which ends in
                                    // the catch below, so the transaction is not completed and
                                    // nothing is saved.
                                    bo = provider.GetBO(tempMove.DocEntry.Value);
                                    if (bo.Version != m_moveOrder.Version)
                                    {
                                        throw new
                                          FensanixException(Foundation.Data.Sbo.FensanixErrors.BusinessObjectChangedByOtherUser(s_log, typeof(TordeniaMoveOrder).ToString(), Convert.ToString(bo.DocEntry.Value, System.Globalization.CultureInfo.InvariantCulture)));
                                    }
                                }
                                else
                                {
                                    bo = provider.GetNewBO();
                                }                                
                            }
                            else
                            {
                                bo = provider.GetNewBO();
                            }
                            
                            // Lines, due date, warehouses and type are written only for Move or
                            // WarehouseTransfer orders whose stored status is NothingMoved. Other
                            // orders save only remarks and priority.
                            if ((bo.MoveOrderType == TordeniaMoveOrderType.WarehouseTransfer) || 
                                (bo.MoveOrderType == TordeniaMoveOrderType.Move))
                            {
                                if(bo.MoveOrderStatus == TordeniaMoveOrderStatus.NothingMoved)
                                {
                                // Each data table row except the last is written. The last row is
                                // the blank entry row, so a table holding only that row writes no
                                // lines at all.
                                foreach (SboDataTableRow row in m_itemsDataTable.Rows)
                                {
                                    // Skip empty row
                                    if (row.RowNumber == m_itemsDataTable.Rows.Count - 1)
                                    {
                                        break;
                                    }

                                    string itemCode = row[Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID].ToString();
                                    int? sourceLogisticUnit = SystemInt32Convertor.ObjectToIntOrNull(row[Definitions.ITEMS_DATA_TABLE_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID], 0);
                                    int? destLogisticUnit = SystemInt32Convertor.ObjectToIntOrNull(row[Definitions.ITEMS_DATA_TABLE_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID], 0);
                                    string qualityStatusCode = SboHelper.GetValueCanBeNull(row[Definitions.ITEMS_DATA_TABLE_QUALITY_STATUS_COLUMN_ID].ToString());
                                    int? sourceMasterLogisticUnit = SystemInt32Convertor.ObjectToIntOrNull(row[Definitions.ITEMS_DATA_TABLE_SOURCE_MASTER_LOGISTIC_UNIT_IDENT_COLUMN_ID], 0);

                                    string lineNumStr = row[Definitions.ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID].ToString();
                                    int lineNum = -1;
                                    // Rows added in the form have no line number, so parsing fails
                                    // and lineNum stays -1. That value never matches a stored
                                    // line, so GetNewAddedLine creates one.
                                    if (!Int32.TryParse(lineNumStr, out lineNum))
                                    {
                                        lineNum = -1;
                                    }

                                    // Try to find existing line
                                    TordeniaMoveOrderLine line = null;
                                    foreach (TordeniaMoveOrderLine alreadyTordeniaMoveOrderLine in bo.Lines)
                                    {
                                        if (alreadyTordeniaMoveOrderLine.LineNum == lineNum && lineNum != -1)
                                        {
                                            line = alreadyTordeniaMoveOrderLine;
                                            break;
                                        }
                                    }

                                    if (line == null)
                                    {
                                        line = provider.GetNewAddedLine(bo);
                                    }

                                    line.ItemCode = itemCode;
                                    line.ItemDescription = row[Definitions.ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID].ToString();
                                    line.Quantity = Convert.ToDouble(row[Definitions.ITEMS_DATA_TABLE_QUANTITY_COLUMN_ID]);
                                    line.Uom = row[Definitions.ITEMS_DATA_TABLE_UOM_COLUMN_ID].ToString();
                                    line.ItemTransactionalInfoKey = SboHelper.GetValueCanBeNull((int)row[Definitions.ITEMS_DATA_TABLE_ITEMTRANSACTIONALINFOKEY_COLUMN_ID]);
                                    line.SourceLogisticUnitIdentKey = sourceLogisticUnit;
                                    line.SourceStorageLocationCode = row[Definitions.ITEMS_DATA_TABLE_SOURCE_STORAGE_LOCATION_COLUMN_ID].ToString(); ;
                                    line.SourceMasterLogisticUnitIdentKey = sourceMasterLogisticUnit;
                                    // Empty location codes are stored as null rather than as empty
                                    // strings, for both the source and the destination.
                                    if (line.SourceStorageLocationCode == "") line.SourceStorageLocationCode = null;
                                    line.DestinationLogisticUnitIdentKey = destLogisticUnit;
                                    line.DestinationStorageLocationCode = row[Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID].ToString();
                                    if (line.DestinationStorageLocationCode == "") line.DestinationStorageLocationCode = null;
                                    line.QualityStatusCode = qualityStatusCode;
                                    // The stock level letter in the row is turned into the enum
                                    // through the convertor created at the start of the method.
                                    line.StockLevel = (TordeniaMoveOrderStockLevel)psc.ConvertColumnToBOProperty(row[Definitions.ITEMS_DATA_TABLE_STOCK_LEVEL_COLUMN_ID].ToString());
                                }

                                // Stored lines whose LineNum appears in no data table row,
                                // including rows the user deleted, are collected first and removed
                                // afterward. This way bo.Lines is not changed while it is being
                                // enumerated.
                                Collection<TordeniaMoveOrderLine> elementsToRemove = new Collection<TordeniaMoveOrderLine>();
                                foreach (TordeniaMoveOrderLine line in bo.Lines)
                                {
                                    bool found = false;
                                    int lineNum = line.LineNum.Value;
                                    foreach (SboDataTableRow row in m_itemsDataTable.Rows)
                                    {
                                        string lineNumStr = row[Definitions.ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID].ToString();
                                        int keyRow = -1;
                                        if (!Int32.TryParse(lineNumStr, out keyRow))
                                        {
                                            keyRow = -1;
                                        }

                                        if (lineNum == keyRow)
                                        {
                                            found = true;
                                            break;
                                        }

                                        found = false;
                                    }
                                    if (!found)
                                    {
                                        elementsToRemove.Add(line);
                                    }
                                }

                                foreach (TordeniaMoveOrderLine line in elementsToRemove)
                                {
                                    bo.Lines.Remove(line);
                                }

                                // The due date is read back from the bound edit text and converted
                                // to the SBO date form before it is stored.
                                DateTime dd = SboHelper.ConvertBoundEditTextValueToDate(m_dateEditText.Value);
                                bo.DueDate = SboHelper.ConvertDateToSboDate(dd);

                                if (!string.IsNullOrEmpty(this.m_cmbFromWhs.Selected.Value))
                                {
                                    bo.FromTordeniaWhsCode = this.m_cmbFromWhs.Selected.Value;
                                }
                                else
                                {
                                    bo.FromTordeniaWhsCode = null;
                                }

                                if (!string.IsNullOrEmpty(this.m_cmbToWhs.Selected.Value))
                                {
                                    bo.ToTordeniaWhsCode = this.m_cmbToWhs.Selected.Value;
                                }
                                else
                                {
                                    bo.ToTordeniaWhsCode = null;
                                }

                                // The type follows the warehouses: the same code on both sides
                                // makes a Move, different codes make a WarehouseTransfer. For
                                // example, From W1 and To W1 gives Move, and From W1 and To W2
                                // gives WarehouseTransfer. Two null codes also count as equal.
                                if (bo.MoveOrderType == TordeniaMoveOrderType.WarehouseTransfer ||
                                    bo.MoveOrderType == TordeniaMoveOrderType.Move)
                                {
                                    if (bo.FromTordeniaWhsCode == bo.ToTordeniaWhsCode)
                                    {
                                        bo.MoveOrderType = TordeniaMoveOrderType.Move;
                                    }
                                    else
                                    {
                                        bo.MoveOrderType = TordeniaMoveOrderType.WarehouseTransfer;
                                    }
                                }
                                else
                                {
                                    bo.MoveOrderType = (TordeniaMoveOrderType)Convert.ToInt32(this.m_cmbMoveOrderType.Selected.Value);
                                }
                                }

                            }

                            bo.Remarks = m_txtRemarks.Value;
                            // Priority is the selected sequence number, matching the values added
                            // in Initialize. Remarks and priority are written for every order
                            // type.
                            bo.Priority = Convert.ToInt32(this.m_priorityComboBox.Selected.Value);

                            // A DocEntry means the order already exists and is updated in place.
                            // Otherwise it is added, and the key returned by AddBO is kept for the
                            // reload.
                            if (bo.DocEntry.HasValue)
                            {
                                saveDocNum = bo.DocEntry;
                                provider.UpdateBO(bo, false);
                            }
                            else
                            {
                                saveDocNum = Convert.ToInt32(provider.AddBO(bo));
                            }
                        }

                        trans.Complete();
                    }

                    if (saveDocNum != null)
                    {
                        // Clearing the inventory keys before the reload makes LoadFormData read
                        // the stored lines of the saved order, not the inventory lines again.
                        m_listOfInventoryKeysToMove = null;
                        LoadFormData(saveDocNum.Value);
                    }
                }
                m_listOfInventoryKeysToMove = null;

                retVal = true;
                return retVal;
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessageLocalized(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                return retVal;
            }
            finally
            {
                // The business object is disposed on success and on failure alike. The reload
                // above has already replaced CurrentMoveOrder with a freshly read object.
                if (bo != null)
                {
                    bo.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves the move order and switches the form to view mode.
        /// </summary>
        void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            // In any mode other than View, the click is cancelled whether saving succeeds or
            // fails, so the form stays open. On success it switches to View. In View mode the
            // click is left alone.
            m_lastButtonClicked = ((SboButton)sender).UniqueID;

            if (this.FormMode != SboFormMode.View)
            {
                if (!this.AddUpdate())
                {
                    e.Cancel = true;
                    return;
                }

                e.Cancel = true;
                FormMode = SboFormMode.View;
            }
        }

        /// <summary>
        /// Remembers that the cancel button was clicked.
        /// </summary>
        void m_cancelButton_Click(object sender, SboButtonEventArgs e)
        {           
            // OnFormClose compares against this ID. Nothing resets it except another button click,
            // so after Cancel the save prompt is skipped until OK is clicked.
            m_lastButtonClicked = ((SboButton)sender).UniqueID;            
        }

         /// <summary>
        /// Asks whether pending changes should be saved before the form closes.
        /// </summary>
        /// <param name="sender">form</param>
        /// <param name="e">event arguments</param>
        protected override void OnFormClose(SboForm sender, CancelEventArgs e)
        {
            // Only Add and Update mode prompt, and not after Cancel was clicked. Yes tries to save
            // and keeps the form open if saving fails or throws. No disposes the shown business
            // object and lets the form close. Cancel keeps the form open.
            if (this.FormMode == SboFormMode.Add || this.FormMode == SboFormMode.Update)
            {
                if (m_lastButtonClicked != Definitions.CANCEL_BUTTON_ID)
                {
                    DialogResult result = this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.SaveChanges", MessageBoxButtons.YesNoCancel);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            try
                            {
                                e.Cancel = !this.AddUpdate();
                            }
                            catch (Exception ex)
                            {
                                s_log.Debug(ex.Message, ex);
                                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                                e.Cancel = true;
                            }
                            break;
                        case DialogResult.No:
                            if (m_moveOrder != null)
                            {
                                m_moveOrder.Dispose();
                            }
                            return;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the allowed locations after the source warehouse changed.
        /// </summary>
        /// <param name="sender">combo box</param>
        /// <param name="e">event arguments</param>
        void m_cmbFromWhs_Select(object sender, SboComboBoxEventArgs e)
        {
            // With a destination selected, onlyDock is passed as null when both warehouses are the
            // same and as true when they differ. With no destination, both the flag and the
            // destination code stay null. For example, From W1 and To W2 calls AddLocations(W1,
            // true, W2).
            if (!e.BeforeAction)
            {
                bool? includeDock = default(bool?);
                string toWhsCode = null;

                if (this.m_cmbToWhs.Selected != null)
                {
                    if (this.m_cmbFromWhs.Selected.Value == this.m_cmbToWhs.Selected.Value)
                    {
                        includeDock = default(bool?);
                    }
                    else
                    {
                        includeDock = true;
                    }

                    toWhsCode = this.m_cmbToWhs.Selected.Value;
                }                

                AddLocations(this.m_cmbFromWhs.Selected.Value, includeDock, toWhsCode);
            }        
        }

        /// <summary>
        /// Reloads the allowed locations after the destination warehouse changed.
        /// </summary>
        /// <param name="sender">combo box</param>
        /// <param name="e">event arguments</param>
        void m_cmbToWhs_Select(object sender, SboComboBoxEventArgs e)
        {
            // The flag starts as true and becomes null when the source equals the destination.
            // With no source selected, the source code is passed as null and compared as such. For
            // example, From W1 and To W1 calls AddLocations(W1, null, W1).
            if (!e.BeforeAction)
            {
                bool? includeDock = true;
                string fromWhsCode = null;

                if (this.m_cmbFromWhs.Selected != null)
                {
                    fromWhsCode = this.m_cmbFromWhs.Selected.Value;
                }
                if (fromWhsCode == this.m_cmbToWhs.Selected.Value)
                {
                    includeDock = default(bool?);
                }

                AddLocations(fromWhsCode, includeDock, this.m_cmbToWhs.Selected.Value);
            }
        }
        

        /// <summary>
        /// Event handler for customizing context menu
        /// </summary>
        /// <param name="sender">The form.</param>
        /// <param name="e">ItemEvent arguments</param>
        protected override void OnRightClick(SboForm sender, ItemEventArgs e)
        {
            // In View mode, while handling the before-action event for a Move or WarehouseTransfer
            // order, the TORDENIA_0042 Duplicate entry is added under the DATA menu and the method
            // returns. Any other call removes that entry if it exists.
            base.OnRightClick(sender, e);

            if (this.FormMode == SboFormMode.View)
            {
                if (e.BeforeAction)
                {
                    if (this.m_moveOrder.MoveOrderType == TordeniaMoveOrderType.Move || 
                        this.m_moveOrder.MoveOrderType == TordeniaMoveOrderType.WarehouseTransfer)
                    {
                        SAPbouiCOM.MenuItem editItem = null;
                        editItem = (SAPbouiCOM.MenuItem)InternalSboApplicationObject.Menus.Item(SboMenuUID.DATA);

                        SboApplicationHelper.AddMenuItem(this.InternalSboApplicationObject,
                                                        editItem,
                                                        "TORDENIA_0042",
                                                        LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer,
                                                                    "Logex.AddOn.MoveOrderForm.Menu.Duplicate"),
                                                        BoMenuType.mt_STRING);
                        return;
                    }
                }

                if (this.InternalSboApplicationObject.Menus.Exists("TORDENIA_0042"))
                {
                    this.InternalSboApplicationObject.Menus.RemoveEx("TORDENIA_0042");
                }
            }
            else
            {
                if (this.InternalSboApplicationObject.Menus.Exists("TORDENIA_0042"))
                {
                    this.InternalSboApplicationObject.Menus.RemoveEx("TORDENIA_0042");
                }
            }
        }

        /// <summary>
        /// Rebuilds both allowed-location lists from the database. Destination codes come from
        /// GetAllLocationsForMoveOrders with both warehouses and the onlyDock flag. Source codes
        /// come from GetAllLocationsForWarehouse for the source warehouse only. The lists are
        /// created on first use, cleared, and refilled with the Code column of every returned row,
        /// all within one transaction.
        /// </summary>
        private void AddLocations(string tordeniaFromWhsCode, bool? onlyDock, string tordeniaToWhsCode)
        {
            if (m_listOfDestinationLocations == null)
            {
                m_listOfDestinationLocations = new Collection<string>();
            }

            if (m_listOfSourceLocations == null)
            {
                m_listOfSourceLocations = new Collection<string>();
            }

            using (var freezer = new SboForm.Freezer(this))
            {
                m_listOfDestinationLocations.Clear();
                m_listOfSourceLocations.Clear();

                using (var trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // get destination locations
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        string sql = SboCommands.GetAllLocationsForMoveOrders(tordeniaFromWhsCode, onlyDock, tordeniaToWhsCode, dbConn.DbTool);

                        using (var recordSet = SboRecordsetHelper.RunQuery(s_log, sql, dbConn))
                        {
                            while (!recordSet.EoF)
                            {
                                m_listOfDestinationLocations.Add(recordSet.GetTypedValue<string>("Code"));
                                recordSet.MoveNext();
                            }
                        }


                        sql = SboCommands.GetAllLocationsForWarehouse(tordeniaFromWhsCode);
                        using (var recordSet = SboRecordsetHelper.RunQuery(s_log, sql, dbConn))
                        {
                            while (!recordSet.EoF)
                            {
                                m_listOfSourceLocations.Add(recordSet.GetTypedValue<string>("Code"));
                                recordSet.MoveNext();
                            }
                        }
                    }

                    trans.Complete();
                }
            }
        }

        /// <summary>
        /// Sets what the user can edit. With true, the line columns unlock and a blank row is
        /// appended and shown; with false, the columns lock. The warehouse combos and the due date
        /// follow the flag. The matrix, remarks and priority are decided from CurrentMoveOrder, and
        /// for a saved order the matrix is disabled even when the flag is true.
        /// </summary>
        private void EnableControls(bool enable)
        {

            try
            {
                // The write into the off-screen dummy field may throw. Any exception is only
                // logged, and the finally block still applies the enable state.
                m_dummy.Value = DateTime.Now.ToLongDateString();
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
            finally
            {
                if (enable)
                {
                    EnableMatrixColumns();
                    AddAndInitializeNewDataTableRow();
                    RefreshFormData();
                }
                else
                {
                    DisableMatrixColumns();
                }
                m_cmbToWhs.Enabled = enable;
                m_cmbFromWhs.Enabled = enable;
                m_dateEditText.Enabled = enable;
                if (CurrentMoveOrder != null)
                {
                    if (CurrentMoveOrder.DocEntry.HasValue)
                    {
                        m_itemsMatrix.Enabled = false;
                    }
                    else
                    {
                        m_itemsMatrix.Enabled = true;
                    }

                    // Remarks and priority are editable only on open orders, or when no order is loaded
                    // at all.
                    if (CurrentMoveOrder.DocStatus == TordeniaDocumentStatus.Open)
                    {
                        m_txtRemarks.Enabled = true;
                        m_priorityComboBox.Enabled = true;
                    }
                    else
                    {
                        m_txtRemarks.Enabled = false;
                        m_priorityComboBox.Enabled = false;
                    }

                }
                else
                {
                    m_txtRemarks.Enabled = true;
                    m_priorityComboBox.Enabled = true;
                    m_itemsMatrix.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Checks run only for Move and WarehouseTransfer orders, and other types pass unchecked.
        /// Both warehouses have to be selected and non-blank. Then each data table row except the
        /// trailing blank row is checked for quantity and allowed locations, and the first failure
        /// shows a message and returns false.
        /// </summary>
        private bool ValidateData()
        {
            if (this.m_moveOrder.MoveOrderType == TordeniaMoveOrderType.WarehouseTransfer || this.m_moveOrder.MoveOrderType == TordeniaMoveOrderType.Move)
            {
                // Whs from validation           
                if ((this.m_cmbFromWhs.Selected == null || string.IsNullOrEmpty(this.m_cmbFromWhs.Selected.Value)))
                {
                    Parent.ShowMessageBoxLocalized("Logex.AddOn.MoveOrderForm.Errors.NoFromWhs", MessageBoxButtons.OK);
                    return false;
                }

                //To warehouse validation
                if ((this.m_cmbToWhs.Selected == null || string.IsNullOrEmpty(this.m_cmbToWhs.Selected.Value)))
                {
                    Parent.ShowMessageBoxLocalized("Logex.AddOn.MoveOrderForm.Errors.NoToWhs", MessageBoxButtons.OK);
                    return false;
                }

                // The active cell is deactivated and the matrix flushed so the value still being
                // typed is part of the checks.
                SboMatrixEditTextCell cell = this.m_itemsMatrix.ActiveCell as SboMatrixEditTextCell;
                if (cell != null)
                {
                    cell.Active = false;
                }
                m_itemsMatrix.FlushToDataSource();

                foreach (SboDataTableRow row in m_itemsDataTable.Rows)
                {
                    // Skip empty row
                    if (row.RowNumber == m_itemsDataTable.Rows.Count - 1)
                    {
                        break;
                    }

                    //Invalid quantity
                    double quantity = Convert.ToDouble(row[Definitions.ITEMS_DATA_TABLE_QUANTITY_COLUMN_ID]);
                    TordeniaMoveOrderStockLevelConvertor convertor = new TordeniaMoveOrderStockLevelConvertor();
                    // A quantity of 0 is accepted only when the row's stock level converts to
                    // MasterLuid. Any other stock level with 0 stops the save and names the 0-based row
                    // number.
                    if (quantity == 0 && (TordeniaMoveOrderStockLevel)convertor.ConvertColumnToBOProperty(row[Definitions.ITEMS_DATA_TABLE_STOCK_LEVEL_COLUMN_ID].ToString()) != TordeniaMoveOrderStockLevel.MasterLuid)
                    {
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.MoveOrderForm.Errors.NoQuantity",
                                                       MessageBoxButtons.OK,
                                                       row.RowNumber);
                        return false;
                    }

                    // Invalid source location
                    string sourceLocation = row[Definitions.ITEMS_DATA_TABLE_SOURCE_STORAGE_LOCATION_COLUMN_ID].ToString();
                    string destinationLocation = row[Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID].ToString();
                    // An empty location passes. A non-empty one has to be in the list filled by
                    // the last warehouse selection through AddLocations.
                    if (!string.IsNullOrEmpty(sourceLocation) &&
                        !m_listOfSourceLocations.Contains(sourceLocation))
                    {
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.MoveOrderForm.Errors.SourceLocationNotAllowed",
                                                       MessageBoxButtons.OK, row.RowNumber);
                        return false;
                    }

                    // Invalid destination location
                    if (!string.IsNullOrEmpty(destinationLocation) &&
                        !m_listOfDestinationLocations.Contains(destinationLocation))
                    {
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.MoveOrderForm.Errors.DestinationLocationNotAllowed",
                                                       MessageBoxButtons.OK, row.RowNumber);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Validates and saves only in Add or Update mode; in any other mode it returns true
        /// without saving. A validation failure or a failed save returns false, and the OK and
        /// close handlers use that to keep the form open.
        /// </summary>
        private bool AddUpdate()
        {
            if (this.FormMode == SboFormMode.Add || this.FormMode == SboFormMode.Update)
            {
                if (ValidateData())
                {
                    if (!SaveFormData(CurrentMoveOrder))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Private classes        
        /// <summary>
        /// Definitions class.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// OnFormClose compares the recorded button ID with CANCEL_BUTTON_ID to decide whether
            /// to ask about saving.
            /// </summary>
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";

            /// <summary>
            /// The ITEMS_DATA_TABLE_* values are column names read and written in m_itemsDataTable,
            /// so the line queries have to return columns with these names.
            /// </summary>
            public const string ITEMS_DATA_TABLE_ID = "TORDENIA_0002";
            public const string ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID = "LineNum";
            public const string ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID = "ItemCode";
            public const string ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID = "Dscription";
            public const string ITEMS_DATA_TABLE_CODEBARS_COLUMN_ID = "CodeBars";
            public const string ITEMS_DATA_TABLE_OPEN_QUANTITY_COLUMN_ID = "OpenQty";
            public const string ITEMS_DATA_TABLE_ITEMTRANSACTIONALINFOKEY_COLUMN_ID = "ItemTransactionalInfoKey";
            public const string ITEMS_DATA_TABLE_SOURCE_STORAGE_LOCATION_COLUMN_ID = "SrcStorLocCode";
            public const string ITEMS_DATA_TABLE_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID = "SrcLogUnitIdentKey";
            public const string ITEMS_DATA_TABLE_SOURCE_MASTER_LOGISTIC_UNIT_IDENT_COLUMN_ID = "SrcMasterLogUnitIdentKey";
            public const string ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID = "DestStorLocCode";
            public const string ITEMS_DATA_TABLE_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID = "DestLogUnitIdentKey";
            public const string ITEMS_DATA_TABLE_QUANTITY_COLUMN_ID = "Quantity";
            public const string ITEMS_DATA_TABLE_QUALITY_STATUS_COLUMN_ID = "QualityStatusCode";
            public const string ITEMS_DATA_TABLE_STOCK_LEVEL_COLUMN_ID = "StockLevel";
            /// <summary>
            /// The unit of measure is read from the data table by SaveFormData even though no
            /// matrix column shows it.
            /// </summary>
            public const string ITEMS_DATA_TABLE_UOM_COLUMN_ID = "Uom";

            public const string ITEMS_MATRIX_ID = "TORDENIA_0011";
            public const string ITEMS_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_0012";
            public const string ITEMS_MATRIX_ITEM_CODE_COLUMN_ID = "TORDENIA_0013";
            public const string ITEMS_MATRIX_DESCRIPTION_COLUMN_ID = "TORDENIA_0014";
            public const string ITEMS_MATRIX_CODEBARS_COLUMN_ID = "TORDENIA_0015";
            public const string ITEMS_MATRIX_QUANTITY_COLUMN_ID = "TORDENIA_0016";
            public const string ITEMS_MATRIX_OPEN_QUANTITY_COLUMN_ID = "TORDENIA_0017";
            public const string ITEMS_MATRIX_ITEMTRANSACTIONALINFOKEY_COLUMN_ID = "TORDENIA_0019";
            public const string ITEMS_MATRIX_SOURCE_STORAGE_LOCATION_COLUMN_ID = "TORDENIA_0020";
            public const string ITEMS_MATRIX_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID = "TORDENIA_0021";
            public const string ITEMS_MATRIX_QUALITY_STATUS_COLUMN_ID = "TORDENIA_0022";
            public const string ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID = "TORDENIA_0023";
            public const string ITEMS_MATRIX_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID = "TORDENIA_0024";

            public const string NUMBER_STATIC_TEXT_ID = "TORDENIA_0026";
            public const string NUMBER_EDIT_TEXT_ID = "TORDENIA_0027";
            public const string DATE_STATIC_TEXT_ID = "TORDENIA_0028";
            public const string DATE_EDIT_TEXT_ID = "TORDENIA_0029";
            public const string ITEM_CODE_CHOOSE_FROM_LIST_ID = "TORDENIA_0030";
            public const string ITEMS_MATRIX_STOCK_LEVEL_COLUMN_ID = "TORDENIA_0031";
            public const string ITEMS_MATRIX_SOURCE_MASTER_LOGISTIC_UNIT_IDENT_COLUMN_ID = "TORDENIA_0032";

            public const string DUMMY_ID = "TORDENIA_9999";
            public const string MOVE_ORDER_COMBO_ID = "TORDENIA_1000";
            public const string MOVE_ORDER_STATIC_ID = "TORDENIA_1001";

            public const string FROM_WHS_COMBO_ID = "TORDENIA_1002";
            public const string FROM_WHS_STATIC_ID = "TORDENIA_1003";

            public const string TO_WHS_COMBO_ID = "TORDENIA_1004";
            public const string TO_WHS_STATIC_ID = "TORDENIA_1005";

            public const string REMARKS_ID = "TORDENIA_1006";
            public const string REMARKS_STATIC_ID = "TORDENIA_1007";

            public const string BTN_ADD_ROW_ID = "TORDENIA_1008";

            public const string PRIORITY_STATIC_TEXT_ID = "TORDENIA_1009";
            public const string PRIORITY_EDIT_TEXT_ID = "TORDENIA_1010";

            public const string USER_DATA_SOURCE_DUE_DATE = "TORDENIA_1011";

            /// <summary>
            /// Header rows are 15 pixels apart. Labels start at x 5 and inputs at x 110, each 100
            /// wide. The second column places labels at x 255 and inputs at x 360.
            /// </summary>
            public const int NEXT_CONTROL_HEIGHT = 15;
            public const int LEFT_STATIC = 5;
            public const int LEFT_EDIT = 110;

            public const int LEFT_STATIC_SECOND_COLUMN = 255;
            public const int LEFT_EDIT_SECOND_COLUMN = 360;
            public const int STATIC_WIDTH = 100;
        }
        #endregion
    }
}

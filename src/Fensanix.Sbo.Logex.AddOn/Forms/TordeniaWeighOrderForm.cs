/*
 * Shows one weigh order in an SBO form built in code, and also works as a search form. With no
 * order entry the form opens in Find mode, and OK runs a filtered query that opens a single hit
 * here or a list form for several. Loading runs LoadFormData(int) → private LoadFormData →
 * RefreshCurrentData. That path fills the header from the order and a production-order query,
 * rebuilds the combos through FillComboboxes and requeries the lines data table, which
 * RefreshFormData binds to the matrix. Orders are read from the original database first and then
 * from the archive, as ArchiveUse allows, and m_loadedFrom and the title suffix record the source.
 * Record navigation, Close, Print and Update all work from the DocEntry held in WeighOrderEntry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// All controls are created in code by Initialize, which matches the GuiByCode load type named
    /// here; the two string IDs are passed to the attribute as given.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0068", "TORDENIA_0060")]
    public class TordeniaWeighOrderForm : SboForm
    {
        /// <summary>
        /// Class-wide logger keyed by this form type; it is also passed to the record and recordset
        /// helpers, so their queries log under the same name.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Control, data table and column IDs shared by Initialize, RefreshFormData and the event
        /// handlers. The ITEMS_DATA_TABLE_*_COLUMN_ID values must match the column names returned
        /// by the weigh-order-lines query, because RefreshFormData binds each matrix column to one
        /// of them by name.
        /// </summary>
        public static class Definitions
        {
            // Ok button ID
            public const string OK_BUTTON_ID = "1";
            // Cancel button ID
            public const string CANCEL_BUTTON_ID = "2";
            // Close button ID
            public const string CLOSE_BUTTON_ID = "TORDENIA_BTN_CL";
            // Print button ID
            public const string PRINT_BUTTON_ID = "TORDENIA_BTN_PR";
            // Data table for lines
            public const string ITEMS_DATA_TABLE_ID = "TORDENIA_0002";
            // Data table column for lines
            public const string ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID = "BaseLine";
            // Data table column for lines
            public const string ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID = "ItemCode";
            // Data table column for lines
            public const string ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID = "ItemName";
            // Data table column for lines
            public const string ITEMS_DATA_TABLE_QUANTITY_TO_WEIGH_COLUMN_ID = "Quantity";
            // Data table column for lines
            public const string ITEMS_DATA_TABLE_WEIGHED_QUANTITY_COLUMN_ID = "QuantityWeighed";
            // Data table column for lines
            public const string ITEMS_DATA_TABLE_OPEN_QUANTITY_COLUMN_ID = "OpenQty";
            // Data table column for lines
            public const string ITEMS_DATA_TABLE_UOM_COLUMN_ID = "Uom";
            // Form matrix
            public const string ITEMS_MATRIX_ID = "TORDENIA_0011";
            // Form matrix column
            public const string ITEMS_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_0012";
            // Form matrix column
            public const string ITEMS_MATRIX_ITEM_CODE_COLUMN_ID = "TORDENIA_0013";
            // Form matrix column
            public const string ITEMS_MATRIX_DESCRIPTION_COLUMN_ID = "TORDENIA_0014";
            // Form matrix column
            public const string ITEMS_MATRIX_QUANTITY_TO_WEIGH_COLUMN_ID = "TORDENIA_1015";
            // Form matrix column
            public const string ITEMS_MATRIX_WEIGHED_QUANTITY_COLUMN_ID = "TORDENIA_0016";
            // Form matrix column
            public const string ITEMS_MATRIX_OPEN_QUANTITY_COLUMN_ID = "TORDENIA_0017";
            // Form matrix column
            public const string ITEMS_MATRIX_UOM_COLUMN_ID = "TORDENIA_0018";
            // Header item code static text
            public const string ITEM_CODE_CODE_STATIC_TEXT_ID = "TORDENIA_0020";
            // Header item code link button
            public const string ITEM_CODE_LINKED_BUTTON_ID = "TORDENIA_0021";
            // Header item code edit text
            public const string ITEM_CODE_EDIT_TEXT_ID = "TORDENIA_0022";
            // Header item name edit text
            public const string ITEM_NAME_EDIT_TEXT_ID = "TORDENIA_0023";
            // Header item name static text
            public const string ITEM_NAME_STATIC_TEXT_ID = "TORDENIA_0024";
            // Header priority static text
            public const string PRIORITY_STATIC_TEXT_ID = "TORDENIA_0025";
            // Header priority combo
            public const string PRIORITY_EDIT_TEXT_ID = "TORDENIA_0026";
            // Header status static text
            public const string STATUS_STATIC_TEXT_ID = "TORDENIA_0027";
            // Header status combo
            public const string STATUS_COMBO_ID = "TORDENIA_0028";
            // Header number static text
            public const string NUMBER_STATIC_TEXT_ID = "TORDENIA_0029";
            // Header number edit text
            public const string NUMBER_EDIT_TEXT_ID = "TORDENIA_0030";
            // Header weigh strategy static text
            public const string WEIGH_STRATEGY_STATIC_TEXT_ID = "TORDENIA_0031";
            // Header weigh strategy edit text
            public const string WEIGH_STRATEGY_TEXT_ID = "TORDENIA_0032";
            // Header due date static text
            public const string DUE_DATE_STATIC_TEXT_ID = "TORDENIA_0033";
            // Header due date edit text
            public const string DUE_DATE_EDIT_TEXT_ID = "TORDENIA_0034";
            // Header production order static text
            public const string PRODUCTION_ORDER_STATIC_TEXT_ID = "TORDENIA_0035";
            // Header production order link
            public const string PRODUCTION_ORDER_LINK_ID = "TORDENIA_0036";
            // Header production order edit text
            public const string PRODUCTION_ORDER_EDIT_TEXT_ID = "TORDENIA_0037";
            // Header weigh room combo
            public const string WEIGH_ROOM_COMBO_ID = "TORDENIA_0038";
            // Header weigh room static text
            public const string WEIGH_ROOM_STATIC_TEXT_ID = "TORDENIA_0039";
            // Form production order docentry edit text
            public const string PRODUCTION_ORDER_DOC_ENTRY_EDIT_TEXT_ID = "TORDENIA_0040";

            /// <summary>
            /// Left header column: edit boxes start at x = 120, and the item code and name boxes
            /// are 180 wide, so they end at x = 300, just left of the second column's labels at x =
            /// 305.
            /// </summary>
            public const int X_LOCATION_LEFT_EDIT_TEXT = 120;
            public const int WIDTH_LEFT_EDIT_TEXT = 180;
            
            /// <summary>
            /// Second header column: labels at x = 305 and their boxes or combos at x = 395; with
            /// the 100 wide fields used there they end at 495, inside the matrix, which spans x =
            /// 10 to 510.
            /// </summary>
            public const int COLUMN_2_LABEL_LEFT = 305;
            public const int COLUMN_2_EDIT_LEFT = 395;

            /// <summary>
            /// ID of the off-screen 1×1 edit box that takes focus when a closed order leaves every
            /// visible header field disabled.
            /// </summary>
            public const string TXT_DUMMY_ID = "TORDENIA_DUMMY";

            /// <summary>
            /// UID of the date user data source; Initialize both creates the source and binds the
            /// due-date edit box under this same ID, so the two uses must stay equal.
            /// </summary>
            public const string USER_DATA_DUE_DATE = "400";
        }
        /// <summary>
        /// OK and Cancel use the form's IDs "1" and "2"; only OK gets a handler here, and that
        /// handler branches on FormMode.
        /// </summary>
        private SboButton m_okButton;
        private SboButton m_cancelButton;
        private SboButton m_closeButton;
        private SboButton m_printWeighOrderButton;

        private SboStaticText m_statusStaticText;
        private SboComboBox m_statusComboBox;
        private SboStaticText m_priorityStaticText;
        private SboComboBox m_priorityComboBox;
        private SboStaticText m_itemCodeStaticText;
        private SboStaticText m_itemNameStaticText;
        private SboEditText m_itemCodeEditText;
        private SboEditText m_itemNameEditText;
        private SboLinkedButton m_itemLinkedButton;
        private SboStaticText m_productionOrderStaticText;
        private SboLinkedButton m_productionOrderLink;
        private SboEditText m_productionOrderEditText;
        private SboEditText m_productionOrderDocEntryEditText;
        private SboEditText m_weighStrategyEditText;
        private SboStaticText m_weighStrategyStaticText;
        private SboStaticText m_duedateStaticText;
        private SboEditText m_dueDateEditText;
        private SboStaticText m_numberStaticText;
        private SboEditText m_numberEditText;
        private SboComboBox m_weighRoomComboBox;
        private SboStaticText m_weighRoomStaticText;

        /// <summary>
        /// Focus sink kept off screen with AffectsFormMode turned off, so RefreshCurrentData can
        /// move focus onto it for a closed order.
        /// </summary>
        private SboEditText m_txtDummy;

        /// <summary>
        /// Hides the base Title with a setter that appends the archived suffix while the shown
        /// order came from the archive database. Code that holds a plain SboForm reference reaches
        /// base.Title directly and skips this suffix logic.
        /// </summary>
        public string Title
        {
            get { return base.Title; }
            set 
            {
                if (m_loadedFrom != ArchiveUse.ArchiveDb)
                {
                    base.Title = value;
                }
                else
                {
                    base.Title = value + m_archivedTitlePostfix;
                }
            }
        }

        /// <summary>
        /// Suffix that marks an archived order in the title; LoadFormData adds or strips it by
        /// comparing the end of the title, so the text must match exactly, leading space included.
        /// </summary>
        private string m_archivedTitlePostfix = " (archived)";


        /// <summary>
        /// Backing table for the items matrix; RefreshCurrentData fills it with a lines query and
        /// RefreshFormData binds each matrix column to one of its columns.
        /// </summary>
        private SboDataTable m_itemsDataTable;
        private SboMatrix m_itemsMatrix;
        private SboMatrixEditTextColumn m_itemsMatrixLineNumberColumn;
        private SboMatrixLinkedButtonColumn m_itemsMatrixItemCodeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixDescriptionColumn;
        private SboMatrixEditTextColumn m_itemsMatrixQuantityToWeighColumn;
        private SboMatrixEditTextColumn m_itemsMatrixWeighedQuantityColumn;
        private SboMatrixEditTextColumn m_itemsMatrixOpenQuantityColumn;
        private SboMatrixEditTextColumn m_itemsMatrixUomColumn;
        /// <summary>
        /// Database the current order was read from. LoadFormData resets it to None before each
        /// load, so it stays None when the entry is found in neither database. It drives the Title
        /// setter, the menu setup in Initialize and the archive choice passed to the SQL builders
        /// through ArchivingInfo.GI.Derive.
        /// </summary>
        private ArchiveUse m_loadedFrom;
        /// <summary>
        /// One-shot reload flag read by OnFormActivated, which clears it before it reloads.
        /// </summary>
        private bool m_refreshOnActivation;

        /// <summary>
        /// DocEntry of the shown order, or null in Find mode. Set it before Initialize runs to open
        /// the form straight onto an order. RefreshCurrentData overwrites it on every load and
        /// clears it when clearing. Close, Print and Update read .Value, and RefreshCurrentData
        /// disables the Close and Print buttons while it is null.
        /// </summary>
        public int? WeighOrderEntry { get; set; }

        /// <summary>
        /// Databases LoadFormData may read from, tested with Has for OriginalDb and ArchiveDb.
        /// </summary>
        public ArchiveUse ArchiveUse { get; set; }

        public TordeniaWeighOrderForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
            // Seeds the allowed sources from the global archiving setting; ArchiveUse is a public
            // property, so a caller can change it before Initialize loads an order.
            this.ArchiveUse = ArchivingInfo.GI.Use;
        }

        public override void Initialize()
        {
            // The form is set to 530×400 only while controls are placed, because the Close and
            // Print button positions are computed from Width; the size saved here is restored at
            // the end of Initialize.
            base.Initialize();

            this.Title = "Weigh order";
            Size initialSize = Size;
            Size = new Size(530, 400);
            this.Location = new Point(400, 100);

            LocalizationKey = "Logex.AddOn.WeighOrderForm";

            // Date user data source behind the due-date edit box; RefreshCurrentData writes a
            // loaded date through this source rather than through the box.
            m_dueDateDataSource = UserDataSources.Add(Definitions.USER_DATA_DUE_DATE, SboUserDataSourceDataType.Date);

            // Hidden focus sink placed at (-10, -10) with a 1×1 size.
            m_txtDummy = Controls.Add<SboEditText>(Definitions.TXT_DUMMY_ID);
            m_txtDummy.Location = new Point(-10, -10);
            m_txtDummy.Size = new Size(1, 1);
            m_txtDummy.AffectsFormMode = false;

            // Header fields start read-only; RefreshCurrentData later enables the ones that may be
            // searched or edited in the current mode.
            this.m_itemCodeEditText = Controls.Add<SboEditText>(Definitions.ITEM_CODE_EDIT_TEXT_ID);
            this.m_itemCodeEditText.Location = new Point(Definitions.X_LOCATION_LEFT_EDIT_TEXT, 5);
            this.m_itemCodeEditText.Size = new Size(Definitions.WIDTH_LEFT_EDIT_TEXT, 14);
            this.m_itemCodeEditText.Enabled = false;

            this.m_itemCodeStaticText = Controls.Add<SboStaticText>(Definitions.ITEM_CODE_CODE_STATIC_TEXT_ID);
            this.m_itemCodeStaticText.Location = new Point(5, 5);
            this.m_itemCodeStaticText.Size = new Size(80, 14);
            this.m_itemCodeStaticText.LinkTo = Definitions.ITEM_CODE_EDIT_TEXT_ID;
            this.m_itemCodeStaticText.Caption = "Item code";
            this.m_itemCodeStaticText.LocalizationKey = "Logex.AddOn.WeighOrderForm.LblItemCode";

            // Opens the item whose code is in the item code box, which the button reaches through
            // LinkTo.
            this.m_itemLinkedButton = Controls.Add<SboLinkedButton>(Definitions.ITEM_CODE_LINKED_BUTTON_ID);
            this.m_itemLinkedButton.Location = new Point(105, 6);
            this.m_itemLinkedButton.LinkedBusinessObject = SboBusinessObjectType.Items;
            this.m_itemLinkedButton.LinkTo = Definitions.ITEM_CODE_EDIT_TEXT_ID;
            this.m_itemLinkedButton.Size = new Size(9, 9);

            this.m_itemNameEditText = Controls.Add<SboEditText>(Definitions.ITEM_NAME_EDIT_TEXT_ID);
            this.m_itemNameEditText.Location = new Point(Definitions.X_LOCATION_LEFT_EDIT_TEXT, 20);
            this.m_itemNameEditText.Size = new Size(Definitions.WIDTH_LEFT_EDIT_TEXT, 14);
            this.m_itemNameEditText.LinkTo = Definitions.ITEM_NAME_STATIC_TEXT_ID;
            this.m_itemNameEditText.Enabled = false;

            this.m_itemNameStaticText = Controls.Add<SboStaticText>(Definitions.ITEM_NAME_STATIC_TEXT_ID);
            this.m_itemNameStaticText.Location = new Point(5, 20);
            this.m_itemNameStaticText.Size = new Size(80, 14);
            this.m_itemNameStaticText.LinkTo = Definitions.ITEM_NAME_EDIT_TEXT_ID;
            this.m_itemNameStaticText.Caption = "Item name";
            this.m_itemNameStaticText.LocalizationKey = "Logex.AddOn.WeighOrderForm.LblItemName";

            this.m_numberEditText = Controls.Add<SboEditText>(Definitions.NUMBER_EDIT_TEXT_ID);
            this.m_numberEditText.Location = new Point(Definitions.COLUMN_2_EDIT_LEFT, 5);
            this.m_numberEditText.Size = new Size(100, 14);
            this.m_numberEditText.LinkTo = Definitions.NUMBER_STATIC_TEXT_ID;
            this.m_numberEditText.Enabled = false;

            this.m_numberStaticText = Controls.Add<SboStaticText>(Definitions.NUMBER_STATIC_TEXT_ID);
            this.m_numberStaticText.Location = new Point(Definitions.COLUMN_2_LABEL_LEFT, 5);
            this.m_numberStaticText.Size = new Size(55, 14);
            this.m_numberStaticText.LinkTo = Definitions.NUMBER_EDIT_TEXT_ID;
            this.m_numberStaticText.Caption = "Number";
            this.m_numberStaticText.LocalizationKey = "Logex.AddOn.WeighOrderForm.LblNumber";

            this.m_statusComboBox = Controls.Add<SboComboBox>(Definitions.STATUS_COMBO_ID);
            this.m_statusComboBox.Location = new Point(Definitions.COLUMN_2_EDIT_LEFT, 20);
            this.m_statusComboBox.Size = new Size(100, 14);
            this.m_statusComboBox.Enabled = false;
            this.m_statusComboBox.DisplayValidValueDescription = true;

            this.m_statusStaticText = Controls.Add<SboStaticText>(Definitions.STATUS_STATIC_TEXT_ID);
            this.m_statusStaticText.Location = new Point(Definitions.COLUMN_2_LABEL_LEFT, 20);
            this.m_statusStaticText.Size = new Size(55, 14);
            this.m_statusStaticText.LinkTo = Definitions.STATUS_COMBO_ID;
            this.m_statusStaticText.Caption = "Status";
            this.m_statusStaticText.LocalizationKey = "Logex.AddOn.WeighOrderForm.LblStatus";

            this.m_priorityComboBox = Controls.Add<SboComboBox>(Definitions.PRIORITY_EDIT_TEXT_ID);
            this.m_priorityComboBox.Location = new Point(Definitions.COLUMN_2_EDIT_LEFT, 35);
            this.m_priorityComboBox.Size = new Size(100, 14);
            this.m_priorityComboBox.LinkTo = Definitions.PRIORITY_STATIC_TEXT_ID;
            this.m_priorityComboBox.Enabled = false;
            this.m_priorityComboBox.DisplayValidValueDescription = true;

            this.m_priorityStaticText = Controls.Add<SboStaticText>(Definitions.PRIORITY_STATIC_TEXT_ID);
            this.m_priorityStaticText.Location = new Point(Definitions.COLUMN_2_LABEL_LEFT, 35);
            this.m_priorityStaticText.Size = new Size(55, 14);
            this.m_priorityStaticText.LinkTo = Definitions.PRIORITY_EDIT_TEXT_ID;
            this.m_priorityStaticText.Caption = "Priority";
            this.m_priorityStaticText.LocalizationKey = "Logex.AddOn.WeighOrderForm.LblPriority";

            this.m_weighStrategyEditText = Controls.Add<SboEditText>(Definitions.WEIGH_STRATEGY_TEXT_ID);
            this.m_weighStrategyEditText.Location = new Point(Definitions.X_LOCATION_LEFT_EDIT_TEXT, 50);
            this.m_weighStrategyEditText.Size = new Size(100, 14);
            this.m_weighStrategyEditText.LinkTo = Definitions.WEIGH_STRATEGY_STATIC_TEXT_ID;
            this.m_weighStrategyEditText.Enabled = false;

            this.m_weighStrategyStaticText = Controls.Add<SboStaticText>(Definitions.WEIGH_STRATEGY_STATIC_TEXT_ID);
            this.m_weighStrategyStaticText.Location = new Point(5, 50);
            this.m_weighStrategyStaticText.Size = new Size(75, 14);
            this.m_weighStrategyStaticText.LinkTo = Definitions.WEIGH_STRATEGY_TEXT_ID;
            this.m_weighStrategyStaticText.Caption = "Weigh strategy";
            this.m_weighStrategyStaticText.LocalizationKey = "Logex.AddOn.WeighOrderForm.LblWeighStrategy";

            this.m_dueDateEditText = Controls.Add<SboEditText>(Definitions.DUE_DATE_EDIT_TEXT_ID);
            this.m_dueDateEditText.Location = new Point(Definitions.COLUMN_2_EDIT_LEFT, 50);
            this.m_dueDateEditText.Size = new Size(100, 14);
            this.m_dueDateEditText.LinkTo = Definitions.DUE_DATE_STATIC_TEXT_ID;
            this.m_dueDateEditText.Enabled = false;
            this.m_dueDateEditText.BindToDataSource(String.Empty, Definitions.USER_DATA_DUE_DATE);

            this.m_duedateStaticText = Controls.Add<SboStaticText>(Definitions.DUE_DATE_STATIC_TEXT_ID);
            this.m_duedateStaticText.Location = new Point(Definitions.COLUMN_2_LABEL_LEFT, 50);
            this.m_duedateStaticText.Size = new Size(55, 14);
            this.m_duedateStaticText.LinkTo = Definitions.DUE_DATE_EDIT_TEXT_ID;
            this.m_duedateStaticText.Caption = "Due Date";
            this.m_duedateStaticText.LocalizationKey = "Logex.AddOn.WeighOrderForm.LblDueDate";

            this.m_productionOrderEditText = Controls.Add<SboEditText>(Definitions.PRODUCTION_ORDER_EDIT_TEXT_ID);
            this.m_productionOrderEditText.Location = new Point(Definitions.COLUMN_2_EDIT_LEFT, 65);
            this.m_productionOrderEditText.Size = new Size(100, 14);
            this.m_productionOrderEditText.Enabled = false;

            // This 1-wide box sits over the production order box and holds the order's DocEntry,
            // while the visible box shows its DocNum; the production order link points at this
            // box, so it opens the record by DocEntry.
            this.m_productionOrderDocEntryEditText = Controls.Add<SboEditText>(Definitions.PRODUCTION_ORDER_DOC_ENTRY_EDIT_TEXT_ID);
            this.m_productionOrderDocEntryEditText.Location = new Point(Definitions.COLUMN_2_EDIT_LEFT, 65);
            this.m_productionOrderDocEntryEditText.Size = new Size(1, 14);
            this.m_productionOrderDocEntryEditText.Visible = true;
            this.m_productionOrderDocEntryEditText.Enabled = false;

            this.m_productionOrderStaticText = Controls.Add<SboStaticText>(Definitions.PRODUCTION_ORDER_STATIC_TEXT_ID);
            this.m_productionOrderStaticText.Location = new Point(Definitions.COLUMN_2_LABEL_LEFT, 65);
            this.m_productionOrderStaticText.Size = new Size(60, 14);
            this.m_productionOrderStaticText.LinkTo = Definitions.PRODUCTION_ORDER_EDIT_TEXT_ID;
            this.m_productionOrderStaticText.Caption = "Prod. order";
            this.m_productionOrderStaticText.LocalizationKey = "Logex.AddOn.WeighOrder.LblProductionOrder";

            this.m_productionOrderLink = Controls.Add<SboLinkedButton>(Definitions.PRODUCTION_ORDER_LINK_ID);
            this.m_productionOrderLink.Location = new Point(380, 67);
            this.m_productionOrderLink.LinkedBusinessObject = SboBusinessObjectType.ProductionOrder;
            this.m_productionOrderLink.LinkTo = Definitions.PRODUCTION_ORDER_DOC_ENTRY_EDIT_TEXT_ID;
            this.m_productionOrderLink.Size = new Size(9, 9);

            // The weigh room choices come from FillComboboxes; the combo stays disabled until
            // RefreshCurrentData settles the mode.
            this.m_weighRoomComboBox = Controls.Add<SboComboBox>(Definitions.WEIGH_ROOM_COMBO_ID);
            this.m_weighRoomComboBox.Location = new Point(Definitions.X_LOCATION_LEFT_EDIT_TEXT, 65);
            this.m_weighRoomComboBox.Size = new Size(100, 14);
            this.m_weighRoomComboBox.DisplayValidValueDescription = true;
            this.m_weighRoomComboBox.Enabled = false;

            this.m_weighRoomStaticText = Controls.Add<SboStaticText>(Definitions.WEIGH_ROOM_STATIC_TEXT_ID);
            this.m_weighRoomStaticText.Location = new Point(5, 65);
            this.m_weighRoomStaticText.Size = new Size(100, 14);
            this.m_weighRoomStaticText.LinkTo = Definitions.WEIGH_ROOM_COMBO_ID;
            this.m_weighRoomStaticText.Caption = "Weigh room";
            this.m_weighRoomStaticText.LocalizationKey = "Logex.AddOn.WeighOrderForm.LblWeighRoom";

            // OK button. Its handler searches in Find mode and saves in Update mode, and DefButton
            // makes it the form's default button.
            m_okButton = Controls.Add<SboButton>("1");
            this.m_okButton.Location = new Point(5, 338);
            this.m_okButton.Size = new Size(65, 19);
            this.m_okButton.Click += new EventHandler<SboButtonEventArgs>(m_okButton_Click);
            this.DefButton = "1";

            m_cancelButton = Controls.Add<SboButton>("2");
            this.m_cancelButton.Location = new Point(80, 338);
            this.m_cancelButton.Size = new Size(65, 19);

            m_closeButton = Controls.Add<SboButton>(Definitions.CLOSE_BUTTON_ID);
            this.m_closeButton.Size = new Size(85, 19);
            // With Width at 530 during layout, Close sits at x = 530 - (85 + 30) = 415, on the
            // same y of 338 as OK.
            this.m_closeButton.Location = new Point(Width - (this.m_closeButton.Size.Width + 30), this.m_okButton.Location.Y);
            this.m_closeButton.Click += new EventHandler<SboButtonEventArgs>(m_closeButton_Click);
            this.m_closeButton.Caption = "Close";
            this.m_closeButton.LocalizationKey = "Logex.AddOn.WeighOrderForm.BtnClose";

            m_printWeighOrderButton = Controls.Add<SboButton>(Definitions.PRINT_BUTTON_ID);
            this.m_printWeighOrderButton.Size = new Size(85, 19);
            // Print sits 10 units left of Close: 415 - 85 - 10 = 320.
            this.m_printWeighOrderButton.Location = new Point(this.m_closeButton.Location.X - this.m_printWeighOrderButton.Size.Width - 10, this.m_okButton.Location.Y);
            this.m_printWeighOrderButton.Click += new EventHandler<SboButtonEventArgs>(m_printPickListButton_Click);
            this.m_printWeighOrderButton.Caption = "Print";
            this.m_printWeighOrderButton.LocalizationKey = "Logex.AddOn.WeighOrderForm.BtnPrint";

            // Created empty here. RefreshCurrentData runs a lines query into it, and that must
            // happen before RefreshFormData binds the matrix columns to its column names.
            this.m_itemsDataTable = DataTables.Add(Definitions.ITEMS_DATA_TABLE_ID);

            // Create matrix
            this.m_itemsMatrix = Controls.Add<SboMatrix>(Definitions.ITEMS_MATRIX_ID);
            this.m_itemsMatrix.Location = new Point(10, 105);
            this.m_itemsMatrix.Size = new Size(500, 225);
            // All matrix columns below are read-only; they are bound to the data table later in
            // RefreshFormData, not here.
            this.m_itemsMatrix.SelectionMode = SboMatrixSelectionMode.Auto;
            this.m_itemsMatrix.LocalizationKey = "Logex.AddOn.WeighOrderForm.MatrixItems";

            // Create matrix columns
            this.m_itemsMatrixLineNumberColumn = this.m_itemsMatrix.Columns
                .Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_LINE_NUM_COLUMN_ID);
            this.m_itemsMatrixLineNumberColumn.Title = "#";
            this.m_itemsMatrixLineNumberColumn.Width = 30;
            this.m_itemsMatrixLineNumberColumn.Editable = false;

            this.m_itemsMatrixItemCodeColumn = this.m_itemsMatrix.Columns
                .Add<SboMatrixLinkedButtonColumn>(Definitions.ITEMS_MATRIX_ITEM_CODE_COLUMN_ID);
            // The item code column is a linked-button column, so each row can open its item.
            this.m_itemsMatrixItemCodeColumn.Title = "Item Code";
            this.m_itemsMatrixItemCodeColumn.Width = 80;
            this.m_itemsMatrixItemCodeColumn.Editable = false;
            this.m_itemsMatrixItemCodeColumn.LinkedBusinessObject = SboBusinessObjectType.Items;

            this.m_itemsMatrixDescriptionColumn = this.m_itemsMatrix.Columns
                .Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_DESCRIPTION_COLUMN_ID);
            this.m_itemsMatrixDescriptionColumn.Title = "Item Description";
            this.m_itemsMatrixDescriptionColumn.Width = 80;
            this.m_itemsMatrixDescriptionColumn.Editable = false;

            this.m_itemsMatrixQuantityToWeighColumn = this.m_itemsMatrix.Columns
                .Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_QUANTITY_TO_WEIGH_COLUMN_ID);
            this.m_itemsMatrixQuantityToWeighColumn.Title = "Qty. to weigh";
            this.m_itemsMatrixQuantityToWeighColumn.Width = 80;
            this.m_itemsMatrixQuantityToWeighColumn.Editable = false;

            this.m_itemsMatrixWeighedQuantityColumn = this.m_itemsMatrix.Columns
                .Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_WEIGHED_QUANTITY_COLUMN_ID);
            // Shows the QuantityWeighed column of the lines data table.
            this.m_itemsMatrixWeighedQuantityColumn.Title = "Picked Qty";
            this.m_itemsMatrixWeighedQuantityColumn.Width = 80;
            this.m_itemsMatrixWeighedQuantityColumn.Editable = false;

            this.m_itemsMatrixOpenQuantityColumn = this.m_itemsMatrix.Columns
                .Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_OPEN_QUANTITY_COLUMN_ID);
            this.m_itemsMatrixOpenQuantityColumn.Title = "Open Qty.";
            this.m_itemsMatrixOpenQuantityColumn.Width = 80;
            this.m_itemsMatrixOpenQuantityColumn.Editable = false;

            this.m_itemsMatrixUomColumn = this.m_itemsMatrix.Columns
                .Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_UOM_COLUMN_ID);
            this.m_itemsMatrixUomColumn.Title = "Uom";
            this.m_itemsMatrixUomColumn.Width = 80;
            this.m_itemsMatrixUomColumn.Editable = false;

            // With an entry preset, the order is loaded from the original database and then the
            // archive; without one, the form opens in Find mode with empty, searchable fields.
            if (this.WeighOrderEntry.HasValue)
            {
                this.LoadFormData(this.WeighOrderEntry.Value);
            }
            else
            {
                FormMode = SboFormMode.Find;
                ClearData();
            }

            // Menu IDs are passed as given. One is disabled on every Initialize, five more are
            // enabled unless the order came from the archive, and another is disabled for archived
            // orders.
            DisableMenu("1282");

            if (m_loadedFrom != ArchiveUse.ArchiveDb)
            {
                EnableMenu("1290");
                EnableMenu("1289");
                EnableMenu("1288");
                EnableMenu("1291");
                EnableMenu("1304");
            }
            else
            {
                DisableMenu("1281");
            }
            // Restores the size saved before layout; the Close and Print positions were already
            // fixed from the 530 width.
            Size = initialSize;
            // Form settings are turned off while MatrixUID is pointed at the items matrix, then
            // turned back on.
            InternalSboFormObject.Settings.Enabled = false;
            InternalSboFormObject.Settings.MatrixUID = Definitions.ITEMS_MATRIX_ID;
            InternalSboFormObject.Settings.Enabled = true;
        }

        /// <summary>
        /// Closes the shown order inside a transaction and then reloads it, so the status, the
        /// Close button and which fields are editable reflect the closed state. RefreshCurrentData
        /// enables this button only for an open order with an entry.
        /// </summary>
        void m_closeButton_Click(object sender, SboButtonEventArgs e)
        {
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaWeighOrderProviderCommon weighOrderProvider = new TordeniaWeighOrderProviderCommon(dbConn);

                    using (TordeniaWeighOrder weighOrder = weighOrderProvider.GetBO(this.WeighOrderEntry.Value))
                    {
                        weighOrderProvider.CloseDocument(weighOrder);
                    }
                }
                // Complete runs after the connection is disposed and commits the close. An
                // exception from CloseDocument skips Complete, so the scope rolls back and the
                // reload below does not run.
                trans.Complete();
            }
            LoadFormData(this.WeighOrderEntry.Value);
        }

        void m_printPickListButton_Click(object sender, SboButtonEventArgs e)
        {
            // Reloads first so the report chooser opens against current data; the chooser gets the
            // weigh order report type and this order's DocEntry as its key.
            LoadFormData( this.WeighOrderEntry.Value );

            TordeniaSelectReportForm sf = new TordeniaSelectReportForm(Parent, null);
            sf.ReportType = SelectReportType.WeighOrder;
            sf.Key = WeighOrderEntry.Value;
            Parent.AddUserForm(sf);
        }

        /// <summary>
        /// When an order is shown and the flag is set, reloads once on activation; the flag is
        /// cleared before the reload, so a later activation does not reload again.
        /// </summary>
        protected override void OnFormActivated(SboForm sender)
        {
            base.OnFormActivated(sender);
            if (this.WeighOrderEntry.HasValue && this.m_refreshOnActivation)
            {
                this.m_refreshOnActivation = false;
                this.LoadFormData(this.WeighOrderEntry.Value);
            }
        }

        /// <summary>
        /// Before the action, loads the order with the lowest DocEntry. The call has no filter,
        /// sorts by DocEntry ascending and passes a count of 1, and only the first result is used.
        /// RefreshFormData then rebinds the matrix even when no order exists.
        /// </summary>
        protected override void OnFirstRecordPressed(bool beforeAction)
        {
            base.OnFirstRecordPressed(beforeAction);
            if (beforeAction)
            {
                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        StringBuilder whereClause = new StringBuilder();
                        whereClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOHE", "DocEntry"));

                        List<TordeniaWeighOrder> bos = new List<TordeniaWeighOrder>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaWeighOrder), null, whereClause.ToString(),1, false,  bos);

                        if (bos.Count > 0)
                        {
                            this.LoadFormData(bos[0].DocEntry.Value);
                        }
                    }

                    trans.Complete();
                }
                this.RefreshFormData();
            }
        }

        /// <summary>
        /// Moves to the nearest lower DocEntry: the filter is DocEntry &lt; current, the sort is
        /// descending and the first hit is loaded. With entries 50, 55 and 60 and 57 shown, the
        /// filter keeps 50 and 55 and the descending sort puts 55 first. With no current entry the
        /// where text stays empty, and the descending sort alone picks the highest entry. No hit
        /// leaves the header as it was.
        /// </summary>
        protected override void OnPreviousRecordPressed(bool beforeAction)
        {
            base.OnPreviousRecordPressed(beforeAction);
            if (beforeAction)
            {
                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        StringBuilder whereClause = new StringBuilder();
                        // The current entry is formatted with the connection's culture and escaped
                        // by SqlCommandHelper before it goes into the SQL text.
                        if (this.WeighOrderEntry.HasValue)
                            whereClause.AppendFormat("\r\n {0} < {1}"
                                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOHE", "DocEntry")
                                , SqlCommandHelper.FormatAndEscapeColumnValue(this.WeighOrderEntry.Value, dbConn.DbCultureInfo));

                        StringBuilder orderByClause = new StringBuilder();
                        orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOHE", "DocEntry"));
                        orderByClause.Append(" DESC");

                        List<TordeniaWeighOrder> bos = new List<TordeniaWeighOrder>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log ,dbConn, typeof(TordeniaWeighOrder), whereClause.ToString(), orderByClause.ToString(), 1, false,  bos);

                        if (bos.Count > 0)
                        {
                            this.LoadFormData(bos[0].DocEntry.Value);
                        }
                    }

                    trans.Complete();
                }
                this.RefreshFormData();
            }
        }

        /// <summary>
        /// Mirrors the previous-record handler with DocEntry &gt; current and an ascending sort, so
        /// 57 among 50, 55 and 60 yields 60; with no current entry the lowest entry is taken.
        /// </summary>
        protected override void OnNextRecordPressed(bool beforeAction)
        {
            base.OnNextRecordPressed(beforeAction);
            if (beforeAction)
            {
                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        StringBuilder whereClause = new StringBuilder();
                        if (this.WeighOrderEntry.HasValue)
                            whereClause.AppendFormat("\r\n {0} > {1}"
                                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOHE", "DocEntry")
                                , SqlCommandHelper.FormatAndEscapeColumnValue(this.WeighOrderEntry.Value, dbConn.DbCultureInfo));

                        StringBuilder orderByClause = new StringBuilder();
                        orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOHE", "DocEntry"));

                        List<TordeniaWeighOrder> bos = new List<TordeniaWeighOrder>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaWeighOrder), whereClause.ToString(), orderByClause.ToString(), 1,false,  bos);

                        if (bos.Count > 0)
                        {
                            this.LoadFormData(bos[0].DocEntry.Value);
                        }
                    }

                    trans.Complete();
                }
                this.RefreshFormData();
            }
        }

        /// <summary>
        /// Loads the highest DocEntry: no filter, descending sort, first hit.
        /// </summary>
        protected override void OnLastRecordPressed(bool beforeAction)
        {
            base.OnLastRecordPressed(beforeAction);
            if (beforeAction)
            {
                using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        StringBuilder orderByClause = new StringBuilder();
                        orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOHE", "DocEntry"));
                        orderByClause.Append(" DESC");

                        List<TordeniaWeighOrder> bos = new List<TordeniaWeighOrder>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log,dbConn, typeof(TordeniaWeighOrder), null, orderByClause.ToString(), 1, false, bos);

                        if (bos.Count > 0)
                        {
                            this.LoadFormData(bos[0].DocEntry.Value);
                        }
                    }

                    trans.Complete();
                }
                this.RefreshFormData();
            }
        }


        /// <summary>
        /// Public entry point for showing an order. It tries the original database when ArchiveUse
        /// allows it, and only when nothing is found there does it try the archive. The title
        /// suffix is set to match the source before the form is filled. If neither source has the
        /// entry, the header fields keep their previous contents and m_loadedFrom stays None.
        /// </summary>
        public void LoadFormData(int weighOrderEntry)
        {
            m_loadedFrom = ArchiveUse.None;

            // One Freezer scope covers the database reads, the field updates and the final matrix
            // rebind.
            using ( new Freezer(this) )
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaWeighOrderProviderCommon weighOrderProvider = new TordeniaWeighOrderProviderCommon(dbConn);
                    
                    TordeniaWeighOrder weighOrder = null;
                    try
                    {
                        if (ArchiveUse.Has(ArchiveUse.OriginalDb))
                        {
                            weighOrder = weighOrderProvider.GetBO(weighOrderEntry);

                            if (weighOrder != null)
                            {
                                this.m_loadedFrom = ArchiveUse.OriginalDb;

                                // The Title setter works here because m_loadedFrom is already
                                // OriginalDb and the setter passes the value through unchanged;
                                // for example, "Weigh order (archived)" loses its last 11
                                // characters and becomes "Weigh order".
                                if (this.Title.EndsWith(this.m_archivedTitlePostfix))
                                {
                                    this.Title = this.Title.Remove(this.Title.Length - this.m_archivedTitlePostfix.Length);
                                }

                                this.LoadFormData(weighOrder , dbConn);
                            }
                        }

                        if (weighOrder == null && ArchiveUse.Has(ArchiveUse.ArchiveDb))
                        {
                            // The archive lookup takes the entry as a string formatted with the
                            // invariant culture.
                            weighOrder = weighOrderProvider.GetArchivedBO(weighOrderEntry.ToString(CultureInfo.InvariantCulture));

                            if (weighOrder != null)
                            {
                                this.m_loadedFrom = ArchiveUse.ArchiveDb;

                                if (!this.Title.EndsWith(this.m_archivedTitlePostfix))
                                {
                                    // Writes base.Title directly because m_loadedFrom is already
                                    // ArchiveDb, and going through the Title setter would append
                                    // the suffix a second time.
                                    base.Title = base.Title + m_archivedTitlePostfix;
                                }

                                this.LoadFormData(weighOrder, dbConn);
                            }
                        }
                    }
                    finally
                    {
                        // The order is disposed whichever branch loaded it, and also when filling
                        // the form throws.
                        weighOrder?.Dispose();
                    }
                }
                this.RefreshFormData();
            }
        }

        /// <summary>
        /// Fills the form from an order that is already loaded, then puts the form in OK mode,
        /// assigning FormMode only when it differs.
        /// </summary>
        private void LoadFormData(TordeniaWeighOrder weighOrder, TordeniaDbConnection dbConn)
        {
            this.RefreshCurrentData(weighOrder, dbConn);
            if ( FormMode != SboFormMode.OK)
            {
                FormMode = SboFormMode.OK;
            }
        }

        /// <summary>
        /// Reloads from the original database only and leaves m_loadedFrom, the title and the form
        /// mode untouched; the Update branch of OK calls it after saving. A missing entry leaves
        /// the fields as they were.
        /// </summary>
        private void RefreshCurrentData(int weighOrderEntry)
        {
            using (new Freezer(this))
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaWeighOrderProviderCommon weighOrderProvider = new TordeniaWeighOrderProviderCommon(dbConn);

                    using (TordeniaWeighOrder weighOrder = weighOrderProvider.GetBO(weighOrderEntry))
                    {
                        if (weighOrder != null)
                        {
                            this.RefreshCurrentData(weighOrder, dbConn);
                        }
                    }
                }
                this.RefreshFormData();
            }
        }

        /// <summary>
        /// Fills every header field, the combos and the lines table from one order, or, given null,
        /// resets the form for searching. It also decides which fields are enabled and which
        /// buttons work. Any exception is logged and shown in the status bar rather than rethrown,
        /// so the form can be left partly filled.
        /// </summary>
        private void RefreshCurrentData(TordeniaWeighOrder weighOrder, TordeniaDbConnection dbConn)
        {
            try
            {
                if (weighOrder != null)
                {
                    Collection<string> itemCodeCollection = new Collection<string>();

                    foreach (TordeniaWeighOrderLine line in weighOrder.Lines)
                    {
                        if (!itemCodeCollection.Contains(line.ItemCode))
                        {
                            itemCodeCollection.Add(line.ItemCode);
                        }
                    }
                }

                using ( new Freezer(this) )
                {
                    // A null order means search mode. Number, due date, priority, weigh room and
                    // status become editable filters, the combos get empty entries, and the
                    // order-specific fields, links and buttons are cleared or disabled.
                    if (weighOrder == null)
                    {
                        m_numberEditText.Enabled = true;
                        m_dueDateEditText.Enabled = true;
                        m_priorityComboBox.Enabled = true;
                        m_weighRoomComboBox.Enabled = true;
                        m_statusComboBox.Enabled = true;
                        FillComboboxes(dbConn, null, null, true);
                        this.WeighOrderEntry = null;
                        this.m_numberEditText.Value = "";
                        // The due date is cleared through the edit box here, while a loaded date
                        // is written through the user data source.
                        this.m_dueDateEditText.Value = null;
                        this.m_productionOrderEditText.Value = "";
                        this.m_productionOrderDocEntryEditText.Value = "";
                        this.m_itemCodeEditText.Value = "";
                        this.m_itemNameEditText.Value = "";
                        this.m_weighStrategyEditText.Value = "";
                        this.m_itemsMatrix.Enabled = false;
                        this.m_closeButton.Enabled = false;
                        this.m_printWeighOrderButton.Enabled = false;
                        // Runs the lines query for entry 0, so the data table holds the query's
                        // columns before the matrix is reloaded and bound.
                        String query = SboCommands.GetAllWeighOrderLines( 0, Parent.SboConnection.DbTool , ArchivingInfo.GI.Derive(m_loadedFrom));
                        m_itemsDataTable.ExecuteQuery(query);
                        this.m_itemsMatrix.LoadFromDataSource();
                        this.m_productionOrderLink.Visible = false;
                        this.m_itemLinkedButton.Visible = false;
                        // Focus goes to the number box, the first search field.
                        SetActiveControl(m_numberEditText);
                        return;
                    }

                    TordeniaDocumentStatusConvertor statusConvertor = new TordeniaDocumentStatusConvertor();

                    // Extra header values come from a separate query on the order: production
                    // order number and DocEntry, item code and name, warehouse and weigh strategy
                    // code. Only the first row is read. With no row those fields are blanked, and
                    // the warehouse and strategy stay null for the combo fill below.
                    String productionOrderSql = SboCommands.GetWeighOrder(weighOrder.DocEntry.Value, Parent.SboConnection.DbTool, ArchivingInfo.GI.Derive(m_loadedFrom));
                    String warehouse = null;
                    String weighStrategy = null;

                    // The reader is disposed before the combo queries below run on the same
                    // connection.
                    using (DbDataReader reader = dbConn.CreateCommand(productionOrderSql).ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            this.m_productionOrderEditText.Value = Convert.ToString(reader["DocNum"]);
                            this.m_productionOrderDocEntryEditText.Value = Convert.ToString(reader["OWOR_DocEntry"]);
                            this.m_itemCodeEditText.Value = Convert.ToString(reader["ItemCode"]);
                            this.m_itemNameEditText.Value = Convert.ToString(reader["ItemName"]);
                            warehouse = Convert.ToString(reader["Warehouse"]);

                            weighStrategy = Convert.ToString(reader["U_TORDENIA_WOST"]);
                            // A blank strategy shows as empty. Otherwise the text is looked up
                            // under the "TordeniaWeighStrategy.{code}" localization key.
                            if (String.IsNullOrWhiteSpace(weighStrategy))
                            {
                                this.m_weighStrategyEditText.Value = "";
                            }
                            else
                            {
                                this.m_weighStrategyEditText.Value = LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaWeighStrategy.{0}", weighStrategy);
                            }
                        }
                        else
                        {
                            this.m_productionOrderEditText.Value = "";
                            this.m_productionOrderDocEntryEditText.Value = "";
                            this.m_itemCodeEditText.Value = "";
                            this.m_itemNameEditText.Value = "";
                            this.m_weighStrategyEditText.Value = "";
                        }
                    }

                    TordeniaOseWarehouseProvider wareLocProvider = new TordeniaOseWarehouseProvider(dbConn);
                    // Converts the order's SBO warehouse to its structure warehouse and refills all
                    // combos for this order's warehouse and strategy.
                    FillComboboxes(dbConn, wareLocProvider.GetTordeniaWarehouseCodeForSboWarehouse(warehouse), weighStrategy, false);

                    // The combo lists only the active rooms for this warehouse and strategy. An
                    // order whose room is not among them gets that room added from its own record,
                    // so the selection can still show it.
                    if (weighOrder.WeighingRoomCode != null)
                    {
                        if (!m_weighLocations.ContainsKey(weighOrder.WeighingRoomCode))
                        {
                            TordeniaOseWeighingRoomProvider weighingRoomProvider = new TordeniaOseWeighingRoomProvider(dbConn);
                            TordeniaOseWeighingRoom weighingRoom = weighingRoomProvider.GetBO(weighOrder.WeighingRoomCode);
                            this.m_weighRoomComboBox.ValidValues.Add(weighingRoom.Code, weighingRoom.Name);
                        }
                        this.m_weighRoomComboBox.SetSelection(weighOrder.WeighingRoomCode);
                    }

                    // WeighOrderEntry now follows the loaded order; navigation, Close, Print and
                    // Update all rely on it.
                    this.WeighOrderEntry = weighOrder.DocEntry;
                    this.m_numberEditText.Value = weighOrder.DocEntry.Value.ToString(CultureInfo.InvariantCulture);
                    // The due date goes through the user data source in the bound text format
                    // produced by SboHelper.ConvertDateToBoundEditTextValue.
                    this.m_dueDateDataSource.Value = SboHelper.ConvertDateToBoundEditTextValue(weighOrder.DueDate);
                    // The priority must match one of the combo's keys, which FillComboboxes builds
                    // from each priority's Sequence as text; for example, priority 2 selects the
                    // entry added for sequence 2.
                    this.m_priorityComboBox.SetSelection(weighOrder.Priority.ToString());
                    // The status convertor turns the status into its column code, which has to be
                    // one of the two codes FillComboboxes adds.
                    this.m_statusComboBox.SetSelection((string)statusConvertor.ConvertBOPropertyToColumn(weighOrder.DocStatus));
                    this.m_itemsMatrix.Enabled = false;
                    // Close is enabled only while the order is open.
                    this.m_closeButton.Enabled = (weighOrder.DocStatus == TordeniaDocumentStatus.Open);
                    this.m_printWeighOrderButton.Enabled = true;

                    String whColumn = SboCommands.GetAllWeighOrderLines(weighOrder.DocEntry.Value, Parent.SboConnection.DbTool, ArchivingInfo.GI.Derive(m_loadedFrom));
                    m_itemsDataTable.ExecuteQuery(whColumn);
                    this.m_itemsMatrix.LoadFromDataSource();
                    this.m_itemLinkedButton.Visible = true;
                    this.m_productionOrderLink.Visible = true;

                    // An order that is not closed allows editing of due date, priority and weigh
                    // room, and focus goes to the weigh room; number and status stay read-only. A
                    // closed order disables all of them and moves focus to the hidden dummy box.
                    if (weighOrder.DocStatus != TordeniaDocumentStatus.Closed)
                    {
                        SetActiveControl(m_weighRoomComboBox);
                        m_numberEditText.Enabled = false;
                        m_dueDateEditText.Enabled = true;
                        m_priorityComboBox.Enabled = true;
                        m_weighRoomComboBox.Enabled = true;
                        m_statusComboBox.Enabled = false;
                    }
                    else
                    {
                        SetActiveControl(m_txtDummy);
                        m_numberEditText.Enabled = false;
                        m_dueDateEditText.Enabled = false;
                        m_priorityComboBox.Enabled = false;
                        m_weighRoomComboBox.Enabled = false;
                        m_statusComboBox.Enabled = false;
                    }

                    this.m_itemsMatrix.LoadFromDataSource();
                    this.m_productionOrderLink.Visible = true;
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message , ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Rebuilds the weigh room, priority and status choices. The weigh room list holds an empty
        /// entry plus the active rooms for the given warehouse and strategy, and those rooms are
        /// also recorded in m_weighLocations. Priority gets every priority GetAllPriorities
        /// returns, and status gets two codes. addEmpty adds empty entries to priority and status
        /// for searching and selects them. Weigh room is reset to its empty entry on every call.
        /// </summary>
        private void FillComboboxes(TordeniaDbConnection dbConn, string warehouse, string weighStrategy, bool addEmpty)
        {
            this.m_weighRoomComboBox.ValidValues.Clear();
            this.m_priorityComboBox.Clear();
            this.m_statusComboBox.Clear();

            if (addEmpty)
            {
                this.m_statusComboBox.ValidValues.Add("", "");
                this.m_priorityComboBox.ValidValues.Add("", "");
            }

            // The empty weigh room entry is added in both modes; when saving, the OK handler
            // stores an empty selection as a null room.
            this.m_weighRoomComboBox.ValidValues.Add("", "");

            TordeniaOseWeighingRoomProvider weighingRoomProvider = new TordeniaOseWeighingRoomProvider(dbConn);

            // A new dictionary on each call, so afterwards it holds only the rooms just listed;
            // RefreshCurrentData checks the order's room against it.
            this.m_weighLocations = new TordeniaDictionary<string, string>();

            using (TordeniaOseStorageLocationView rooms = weighingRoomProvider.GetAllActiveWeighingRoomsOfWarehouse(warehouse, weighStrategy, true))
            {
                // Walks the view until EoF, advancing with MoveNext; the using block disposes the
                // view afterwards.
                while (!rooms.EoF) 
                {
                    this.m_weighLocations.Add(rooms.Code, rooms.Name);
                    this.m_weighRoomComboBox.ValidValues.Add(rooms.Code, rooms.Name);
                    rooms.MoveNext();
                }
            }

            TordeniaPriorityProvider priorityProvider = new TordeniaPriorityProvider(dbConn);
            IList<TordeniaPriority> priorities = priorityProvider.GetAllPriorities();
            foreach (TordeniaPriority priority in priorities)
            {
                // Keys are the priority's sequence as text and descriptions are its name; both the
                // load and the save paths depend on this key format.
                this.m_priorityComboBox.ValidValues.Add(priority.Sequence.ToString(), priority.Name);
            }

            // Status codes 'O' and 'C'. Their descriptions come from the
            // "TordeniaDocumentStatus.{code}" localization keys.
            this.m_statusComboBox.ValidValues.Add('O'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaDocumentStatus.{0}", 'O'));
            this.m_statusComboBox.ValidValues.Add('C'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaDocumentStatus.{0}", 'C'));
            
            if (addEmpty)
            {
                this.m_priorityComboBox.SetSelection("");
                this.m_statusComboBox.SetSelection("");
            }
            this.m_weighRoomComboBox.SetSelection("");
        }

        private void RefreshFormData()
        {
            this.m_itemsMatrixLineNumberColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID);
            this.m_itemsMatrixItemCodeColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID);
            this.m_itemsMatrixDescriptionColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID);
            this.m_itemsMatrixQuantityToWeighColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_QUANTITY_TO_WEIGH_COLUMN_ID);
            this.m_itemsMatrixWeighedQuantityColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_WEIGHED_QUANTITY_COLUMN_ID);
            this.m_itemsMatrixOpenQuantityColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_OPEN_QUANTITY_COLUMN_ID);
            this.m_itemsMatrixUomColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_UOM_COLUMN_ID);

            this.m_itemsMatrix.LoadFromDataSource();
        }



        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {

            switch (FormMode)
            {
                case SboFormMode.Find:
                    try
                    {
                        using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                            {
                                List<int> weighOrders = new List<int>();
                                int? docEntry = null;

                                DateTime? dueDate = null;
                                int? priority = null;
                                string weighRoom = null;
                                string status = null;

                                int intVal;
                                if (Int32.TryParse(this.m_numberEditText.Value, out intVal))
                                {
                                    docEntry = intVal;
                                }
                                // A priority is used only when the selection parses as an integer,
                                // so the empty entry gives no priority filter.
                                if (this.m_priorityComboBox.Selected != null && Int32.TryParse(this.m_priorityComboBox.SelectedValue, out intVal))
                                {
                                    priority = intVal;
                                }
                                // Weigh room and status pass the selected value as is; the empty
                                // entry passes an empty string rather than null.
                                if (this.m_weighRoomComboBox.Selected != null)
                                {
                                    weighRoom = this.m_weighRoomComboBox.SelectedValue;
                                }
                                if (this.m_statusComboBox.Selected != null)
                                {
                                    status = this.m_statusComboBox.SelectedValue;
                                }
                                // A blank due date gives no date filter; otherwise the bound text
                                // is turned into a date and then into the SBO date form.
                                if (!String.IsNullOrWhiteSpace(this.m_dueDateEditText.Value))
                                {
                                    dueDate = this.m_dueDateEditText.Value.ConvertBoundEditTextValueToDate().ConvertDateToSboDate();
                                }

                                string query = SboCommands.GetQueryGetAllWeighOrderEntries(docEntry, status, dueDate, priority, weighRoom, dbConn.DbTool);
                                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConn, null))
                                {
                                    while (!rs.EoF)
                                    {
                                        int docEnt = rs.GetTypedValue<int>("DocEntry");
                                        // Repeated entries in the result are kept once, in the
                                        // order they first appear.
                                        if (!weighOrders.Contains(docEnt))
                                        {
                                            weighOrders.Add(docEnt);
                                        }
                                        rs.MoveNext();
                                    }
                                }

                                // One hit opens that order in a new form through the form factory
                                // and closes this search form. No hit leaves the form open with a
                                // warning. Several hits open a list form with all entries and
                                // close this one.
                                if (weighOrders.Count == 1)
                                {
                                    TordeniaFormFactory.Me.CreateTordeniaWeighOrderForm(this, weighOrders[0]);
                                    this.Close();
                                }
                                else if (weighOrders.Count == 0)
                                {
                                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoWeighOrderFound", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning);
                                }
                                else
                                {
                                    TordeniaWeighOrdersForm form = new TordeniaWeighOrdersForm(Parent, SboApplicationHelper.GetUniqueID(), this);
                                    form.DocEntries = weighOrders;
                                    Parent.AddUserForm(form);
                                    this.Close();
                                }
                            }
                            // Complete is reached only when no exception occurred; errors are
                            // caught below, logged, shown in the status bar, and they cancel the
                            // button event.
                            trans.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Debug(ex.Message  , ex);
                        this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                        e.Cancel = true;
                    }
                    break;
                // Saves the editable header fields onto a freshly read order: due date, priority
                // (0 when nothing is selected) and weigh room (null when nothing or the empty
                // entry is selected).
                case SboFormMode.Update:
                    try
                    {
                        using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                            {
                                TordeniaWeighOrderProviderCommon weighOrderProvider = new TordeniaWeighOrderProviderCommon(dbConn);
                                
                                // The order is read again inside the transaction, and its fields
                                // are then overwritten from the controls.
                                using (TordeniaWeighOrder weighOrder = weighOrderProvider.GetBO(this.WeighOrderEntry.Value))
                                {
                                    // The due date is written from the edit box text on every
                                    // save, converted the same way as in the search branch.
                                    weighOrder.DueDate = this.m_dueDateEditText.Value.ConvertBoundEditTextValueToDate().ConvertDateToSboDate();

                                    if (this.m_priorityComboBox.Selected != null)
                                    {
                                        // Convert.ToInt32 relies on the selected key being a
                                        // sequence number; for a loaded order the combo was filled
                                        // with addEmpty false, so it holds only sequence keys.
                                        weighOrder.Priority = Convert.ToInt32(this.m_priorityComboBox.Selected.Value);
                                    }
                                    else
                                    {
                                        weighOrder.Priority = 0;
                                    }

                                    if (this.m_weighRoomComboBox.Selected != null && this.m_weighRoomComboBox.SelectedValue.Length > 0)
                                    {
                                        weighOrder.WeighingRoomCode = m_weighRoomComboBox.SelectedValue;
                                    }
                                    else
                                    {
                                        weighOrder.WeighingRoomCode = null;
                                    }
                                    
                                    weighOrderProvider.UpdateBO(weighOrder, false, false);
                                    

                                }
                                
                                
                            }
                            trans.Complete();
                        }
                        // Reloads after the scope completes so the form shows the stored values;
                        // this reload reads the original database only.
                        this.RefreshCurrentData(this.WeighOrderEntry.Value);
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex.Message , ex);
                        this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// After the Find action has run, clears the form into search mode.
        /// </summary>
        protected override void OnFindPressed(bool beforeAction)
        {
            base.OnFindPressed(beforeAction);

            if (!beforeAction)
            {
                this.ClearData();
            }
        }

        /// <summary>
        /// Before a refresh in Update mode, asks the user whether unsaved edits may be lost and
        /// cancels the refresh on Cancel. After the refresh, reloads the shown order if there is
        /// one; with no entry nothing is reloaded.
        /// </summary>
        protected override void OnRefreshPressed(MenuEventArgs e)
        {
            base.OnRefreshPressed(e);

            if (e.BeforeAction)
            {
                if (FormMode == SboFormMode.Update)
                {
                    if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else
            {
                if(WeighOrderEntry != null)
                {
                    this.LoadFormData(this.WeighOrderEntry.Value);
                }
            }
        }

        /// <summary>
        /// Resets the form to search mode by passing a null order; the connection is opened because
        /// FillComboboxes needs one to list weigh rooms and priorities.
        /// </summary>
        private void ClearData()
        {
            using (new Freezer(this))
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    RefreshCurrentData(null, dbConn);
                }
            }

        }

        /// <summary>
        /// User data source behind the due-date edit box, created in Initialize.
        /// </summary>
        private SboUserDataSource m_dueDateDataSource;

        /// <summary>
        /// Map from code to name of the weigh rooms listed by the last FillComboboxes call; it is
        /// null until the first call.
        /// </summary>
        private TordeniaDictionary<string , string> m_weighLocations;
    }

}

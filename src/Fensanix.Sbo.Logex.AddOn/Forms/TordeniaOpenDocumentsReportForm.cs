/*
 * Lists the open logistics documents of one type at a time in an SAP Business One add-on form. The
 * types are routes, pick lists, pick list proposals, move orders, containers, weigh orders and
 * sales shippings, and the user picks one in a combo box. Initialize builds the form in code and
 * creates one grid and data table per type, stored in m_listOfGrids under the type's integer value
 * written as text. LoadFormData shows the selected type's grid and runs the report query,
 * optionally filtered by item code. It then formats the columns and sets the captions and
 * visibility of four generic action buttons. The button handlers, the close button and the
 * right-click close menu read the DocEntry values of the selected rows from m_resultsGridCurrent
 * and m_resultsDataTableCurrent. They call data providers, mostly inside TransactionScopes, and
 * then reload. Those handlers depend on at least one load having run, and the first load is
 * started at the end of Initialize.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Generators;
using OpenDocumentsScreenController = Fensanix.Sbo.Logex.Data.Generators.OpenDocumentsScreenController;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The form is registered with GuiByCode loading, so every item on it is created and positioned
    /// in Initialize below.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0011","TORDENIA_0011")]
    public class TordeniaOpenDocumentsReportForm : SboForm
    {
        /// <summary>
        /// Shared logger for the whole class; the handlers log each caught exception through it
        /// before repeating the message on the status bar.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Item unique ids used by this form. Grid ids ending _1 to _7 pair with the data table ids
        /// of the same suffix, one pair per document type, and the control ids are also used as
        /// LinkTo targets between items.
        /// </summary>
        private static class Definitions
        {
            public const string OK_BUTTON_ID = "1";
            public const string STATIC_TEXT_ID = "TORDENIA_0001";
            public const string GRID_ID_ROUTE = "TORDENIA_02_1";
            public const string GRID_ID_PICK_LIST = "TORDENIA_02_2";
            public const string GRID_ID_PICK_LIST_PROPOSAL = "TORDENIA_02_3";
            public const string GRID_ID_CONTAINER = "TORDENIA_02_4";
            public const string GRID_ID_MOVES = "TORDENIA_02_5";
            public const string GRID_ID_TORDENIA_SALES_SHIPPING = "TORDENIA_02_6";
            public const string GRID_ID_WEIGH_ORDER = "TORDENIA_02_7";
            public const string DATA_TABLE_ID_ROUTE = "TORDENIA_03_1";
            public const string DATA_TABLE_ID_PICK_LIST = "TORDENIA_03_2";
            public const string DATA_TABLE_ID_PICK_LIST_PROPOSAL = "TORDENIA_03_3";
            public const string DATA_TABLE_ID_CONTAINER = "TORDENIA_03_4";
            public const string DATA_TABLE_ID_MOVES = "TORDENIA_03_5";
            public const string DATA_TABLE_ID_TORDENIA_SALES_SHIPPING = "TORDENIA_03_6";
            public const string DATA_TABLE_ID_WEIGH_ORDER = "TORDENIA_03_7";
            public const string DOCUMENT_TYPE_COMBOBOX_ID = "TORDENIA_0004";
            public const string DOCUMENT_TYPE_STATIC_TEXT_ID = "TORDENIA_0005";
            public const string CLOSE_BUTTON_ID = "TORDENIA_BTN_CL";
            public const string INFORMATION_STATIC_TEXT_ID = "TORDENIA_LBL_IN";
            public const string BUTTON_1_ID = "TORDENIA_BTN_1";
            public const string BUTTON_2_ID = "TORDENIA_BTN_2";
            public const string BUTTON_3_ID = "TORDENIA_BTN_3";
            public const string BUTTON_4_ID = "TORDENIA_BTN_4";
            public const string TXT_ITEM_ID = "TORDENIA_E_01";
            public const string TXT_ITEM_NAME_ID = "TORDENIA_E_01_1";
            public const string LBL_ITEM_ID = "TORDENIA_L_01";
            public const string ITEM_DS_ID = "OITMDS";
            public const string CFL_ITEM_ID = "TORDENIA_CL_01";

            /// <summary>
            /// Gap, in form units, kept between right-aligned items (the document type combo box,
            /// its label and the close button) and the next item or the form's right edge.
            /// </summary>
            public const int MARGIN_RIGHT = 30;
        }

        #region Components

        /// <summary>
        /// Label shown above the results grid; its caption is set to "Results" and localized by key
        /// in Initialize.
        /// </summary>
        private SboStaticText m_resultsStaticText;

        private SboButton m_okButton;

        private SboButton m_closeButton;

        /// <summary>
        /// One grid per document type. All of them are created in Initialize at the same position
        /// and size, and LoadFormData hides every one except the grid of the selected type.
        /// </summary>
        private SboGrid m_resultsGridRoute;

        private SboGrid m_resultsGridPickList;

        private SboGrid m_resultsGridPickListProposal;

        private SboGrid m_resultsGridMoves;

        private SboGrid m_resultsGridContainer;

        private SboGrid m_resultsGridWeighOrder;

        private SboGrid m_resultsGridTordeniaSalesShipping;

        /// <summary>
        /// Data tables holding the query results behind each grid; each is bound to its grid in
        /// Initialize and refilled by ExecuteQuery in LoadFormData.
        /// </summary>
        private SboDataTable m_resultsDataTableRoute;

        private SboDataTable m_resultsDataTablePickList;

        private SboDataTable m_resultsDataTablePickListProposal;

        private SboDataTable m_resultsDataTableMoves;

        private SboDataTable m_resultsDataTableContainer;

        private SboDataTable m_resultsDataTableWeighOrder;

        private SboDataTable m_resultsDataTableTordeniaSalesShipping;

        /// <summary>
        /// Generic action buttons whose caption, visibility and meaning depend on the selected
        /// document type: LoadFormData sets their captions, and m_button1_Click to m_button4_Click
        /// dispatch on the type.
        /// </summary>
        private SboButton m_button1;

        private SboButton m_button2;

        private SboButton m_button3;

        private SboButton m_button4;

        private SboStaticText m_lblItem;

        /// <summary>
        /// Item code filter; ENTER or a choose-from-list pick reloads the grid filtered by this
        /// value.
        /// </summary>
        private SboEditText m_txtItem;

        private SboEditText m_txtItemName;

        /// <summary>
        /// Holds the item code shown in m_txtItem. The field is bound to it, so the
        /// choose-from-list handler sets the field by writing this data source.
        /// </summary>
        private SboUserDataSource m_itemDataSource;

        /// <summary>
        /// Item choose-from-list attached to m_txtItem; its conditions are built in Initialize from
        /// the visible item groups.
        /// </summary>
        private SboChooseFromList m_itemChooseFromList;

        private SboStaticText m_documentTypeStaticText;

        private SboComboBox m_documentTypeComboBox;

        /// <summary>
        /// Data table and grid of the type currently shown. Only LoadFormData assigns them, and
        /// every handler that reads selected rows or clicked cells uses them, so those handlers
        /// need a completed load.
        /// </summary>
        private SboDataTable m_resultsDataTableCurrent;

        private SboGrid m_resultsGridCurrent;

        #endregion

        #region Constructors

        /// <summary>
        /// TordeniaOpenDocumentsReportForm constructor.
        /// </summary>
        public TordeniaOpenDocumentsReportForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Creates the controls needed by this form.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            LocalizationKey = "Logex.AddOn.OpenDocumentsReportForm";
            Title = "Open documents report";
            // Fixed screen position of the form when it opens.
            Location = new Point(400, 100);

            // create the OK button
            m_okButton = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            // The OK button sits 65 units above the bottom edge of the form. Its Top is the anchor
            // for the other bottom-row buttons and for the height of every grid.
            m_okButton.Location = new Point(5, Size.Height - 65);
            m_okButton.Size = new Size(65, 19);

            // The key is the document type's integer value as text, the same format used for the
            // combo box values added below, so LoadFormData can find the pair from the combo
            // selection.
            m_listOfGrids = new TordeniaDictionary<string, KeyValuePair<SboGrid, SboDataTable>>();
            ((SAPbouiCOM.IForm) InternalSboFormObject).Settings.Enabled = true;
            // The connection is opened only to read the current user's group authorizations, but
            // nearly all of the remaining setup sits inside this using block, so it stays open
            // until the grids are configured.
            using (
           var c =
               TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                var userBO = ((new TordeniaUserProvider()).GetAllTordeniaGroupAuthorizationsOfUser(null, c.InternalKeySboUser, c));
            // If the user has no entry for a key, TryGetValue leaves the field at the enum's
            // default value. LoadFormData and OnRightClick later compare these fields with
            // Enabled, Disabled and Hidden.
            userBO.TryGetValue("PROPOSAL_CLOSE_BUTTON", out m_closePickListProposalButtonAuthorization);
            userBO.TryGetValue("PICK_LIST_CLOSE_BUTTON", out m_closePickListButtonAuthorization);

            // create document type combobox
            m_documentTypeComboBox = Controls.Add<SboComboBox>(Definitions.DOCUMENT_TYPE_COMBOBOX_ID);
            // Combo box geometry; its width enters the right alignment on the next line.
            m_documentTypeComboBox.Size = new Size(140, 14);
            // Right aligned with the margin: with a form width of 600 the combo box starts at 600
            // - 140 - 30 = 430.
            m_documentTypeComboBox.Location = new Point(base.Width - m_documentTypeComboBox.Size.Width - Definitions.MARGIN_RIGHT, 5);
            m_documentTypeComboBox.LinkTo = Definitions.DOCUMENT_TYPE_STATIC_TEXT_ID;
            // Changing the document type is not meant to switch the form's mode; the combo box
            // only drives reloading.
            m_documentTypeComboBox.AffectsFormMode = false;
            // The Select handler reloads the grid, without an item filter, each time a type is
            // chosen.
            m_documentTypeComboBox.Select += m_documentTypeComboBox_Select;
            m_documentTypeComboBox.DisplayValidValueDescription = true;

            m_documentTypeStaticText = Controls.Add<SboStaticText>(Definitions.DOCUMENT_TYPE_STATIC_TEXT_ID);
            m_documentTypeStaticText.Size = new Size(80, 14);
            // The label sits left of the combo box with the same margin: with the combo box at 430
            // it starts at 430 - 80 - 30 = 320.
            m_documentTypeStaticText.Location = new Point(m_documentTypeComboBox.Left - m_documentTypeStaticText.Width - Definitions.MARGIN_RIGHT, 5);
            m_documentTypeStaticText.LinkTo = Definitions.DOCUMENT_TYPE_COMBOBOX_ID;
            m_documentTypeStaticText.Caption = "Document Type";
            m_documentTypeStaticText.LocalizationKey = "Logex.AddOn.OpenDocumentsReportForm.LblDocumentType";

            // Valid values are cleared so the loop below is the only source of entries, one per
            // enum value.
            m_documentTypeComboBox.ValidValues.Clear();

            // For each enum value a combo entry is added with the integer as text as its value and
            // a description localized by key ...CmbDocumentType.ValidValue.<EnumName>. The switch
            // then creates that type's data table and grid. An enum value with no case here would
            // get a combo entry but no grid, and LoadFormData could not find a pair for it.
            foreach (int openDocumentsScreenDocumentType in Enum.GetValues(typeof(OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)))
            {
                m_documentTypeComboBox.ValidValues.AddLocalizedDescription(openDocumentsScreenDocumentType.ToString(),
                "Logex.AddOn.OpenDocumentsReportForm.CmbDocumentType.ValidValue." + Enum.GetName(typeof(OpenDocumentsScreenController.OpenDocumentsScreenDocumentType), openDocumentsScreenDocumentType),
               Parent.ScreenLocalizer);

                switch ((OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)openDocumentsScreenDocumentType)
                {
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:
                        m_resultsDataTableContainer = DataTables.Add(Definitions.DATA_TABLE_ID_CONTAINER);

                        m_resultsGridContainer = Controls.Add<SboGrid>(Definitions.GRID_ID_CONTAINER);

                        // Each pair is stored under the same text key that the combo entry for the
                        // type uses as its value.
                        m_listOfGrids.Add(openDocumentsScreenDocumentType.ToString(), new KeyValuePair<SboGrid, SboDataTable>(m_resultsGridContainer, m_resultsDataTableContainer));

                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.WeighOrder:
                        m_resultsDataTableWeighOrder = DataTables.Add(Definitions.DATA_TABLE_ID_WEIGH_ORDER);

                        m_resultsGridWeighOrder = Controls.Add<SboGrid>(Definitions.GRID_ID_WEIGH_ORDER);

                        m_listOfGrids.Add(openDocumentsScreenDocumentType.ToString(), new KeyValuePair<SboGrid, SboDataTable>(m_resultsGridWeighOrder, m_resultsDataTableWeighOrder));

                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                        m_resultsDataTableMoves = DataTables.Add(Definitions.DATA_TABLE_ID_MOVES);

                        m_resultsGridMoves = Controls.Add<SboGrid>(Definitions.GRID_ID_MOVES);

                        m_listOfGrids.Add(openDocumentsScreenDocumentType.ToString(), new KeyValuePair<SboGrid, SboDataTable>(m_resultsGridMoves, m_resultsDataTableMoves));

                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                        m_resultsDataTablePickList = DataTables.Add(Definitions.DATA_TABLE_ID_PICK_LIST);

                        m_resultsGridPickList = Controls.Add<SboGrid>(Definitions.GRID_ID_PICK_LIST);

                        m_listOfGrids.Add(openDocumentsScreenDocumentType.ToString(), new KeyValuePair<SboGrid, SboDataTable>(m_resultsGridPickList, m_resultsDataTablePickList));

                        break;

                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                        m_resultsDataTablePickListProposal = DataTables.Add(Definitions.DATA_TABLE_ID_PICK_LIST_PROPOSAL);

                        m_resultsGridPickListProposal = Controls.Add<SboGrid>(Definitions.GRID_ID_PICK_LIST_PROPOSAL);

                        m_listOfGrids.Add(openDocumentsScreenDocumentType.ToString(), new KeyValuePair<SboGrid, SboDataTable>(m_resultsGridPickListProposal, m_resultsDataTablePickListProposal));

                        break;

                    #region TordeniaSalesShipping

                 
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                        m_resultsDataTableTordeniaSalesShipping = DataTables.Add(Definitions.DATA_TABLE_ID_TORDENIA_SALES_SHIPPING);

                        m_resultsGridTordeniaSalesShipping = Controls.Add<SboGrid>(Definitions.GRID_ID_TORDENIA_SALES_SHIPPING);

                        // Sales shippings follow the same pattern: a data table, a grid and one
                        // entry in m_listOfGrids.
                        m_listOfGrids.Add(openDocumentsScreenDocumentType.ToString(), new KeyValuePair<SboGrid, SboDataTable>(m_resultsGridTordeniaSalesShipping, m_resultsDataTableTordeniaSalesShipping));


                        break;
                    #endregion

                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                        m_resultsDataTableRoute = DataTables.Add(Definitions.DATA_TABLE_ID_ROUTE);

                        m_resultsGridRoute = Controls.Add<SboGrid>(Definitions.GRID_ID_ROUTE);

                        m_listOfGrids.Add(openDocumentsScreenDocumentType.ToString(), new KeyValuePair<SboGrid,SboDataTable>(m_resultsGridRoute, m_resultsDataTableRoute));


                        break;
                }
            }

            // All grids share one position and one size and overlap, which is why LoadFormData
            // hides all but one. Each grid reaches down to 10 units above the OK button: with a
            // form height of 500 the OK button's Top is 435, so a grid at 45 is 435 - 45 - 10 =
            // 380 high, and it is 25 units narrower than the form.
            foreach (KeyValuePair<SboGrid, SboDataTable> pair in m_listOfGrids.Values)
            {
                SboGrid grid = pair.Key;
                grid.Location = new Point(5, 45);
                grid.Size = new Size(Size.Width - 25, m_okButton.Top - grid.Top - 10);
                grid.Enabled = false;
                // Binds each grid to its own data table once here; LoadFormData binds the current
                // pair again before each query.
                grid.DataTable(pair.Value);
                // One handler serves all the grids. It reads from m_resultsGridCurrent and
                // m_resultsDataTableCurrent, so it works on whichever grid is visible.
                grid.LinkPressed += m_resultsGrid_LinkPressed;
                // Auto selection mode lets the user pick rows; GetDocumentDocEntries and
                // GetWaveList read them back with GetSelectedRows.
                grid.SelectionMode = SboGridSelectionMode.Auto;
            }
        }
            // create the close button
            m_closeButton = Controls.Add<SboButton>(Definitions.CLOSE_BUTTON_ID);
            m_closeButton.Size = new Size(85, 19);
            // The close button is right aligned in the OK button's row, and the numbered buttons
            // chain leftwards from it, 180 wide with 5-unit gaps. With a form width of 1000 the
            // close button starts at 1000 - 115 = 885, button 1 at 700, button 2 at 515, button 3
            // at 330 and button 4 at 145.
            m_closeButton.Location = new Point(Width - (m_closeButton.Width + Definitions.MARGIN_RIGHT),
                m_okButton.Top);
            // Closes every selected row of the current type after one confirmation; see
            // m_closeButton_Click.
            m_closeButton.Click += m_closeButton_Click;
            m_closeButton.LocalizationKey = "Logex.AddOn.OpenDocumentsReportForm.BtnClose";

            m_button1 = Controls.Add<SboButton>(Definitions.BUTTON_1_ID);
            m_button1.Size = new Size(180, 19);
            m_button1.Location = new Point(
                m_closeButton.Left - (m_button1.Width + 5),
                m_okButton.Top);
            m_button1.Click += m_button1_Click;
            // All four buttons start hidden; LoadFormData shows them and sets their captions for
            // each document type.
            m_button1.Visible = false;
            m_button1.LinkTo = Definitions.CLOSE_BUTTON_ID;

            // Button 2 is placed relative to button 1's Left, so button 1 must be positioned
            // first; the same holds for buttons 3 and 4.
            m_button2 = Controls.Add<SboButton>(Definitions.BUTTON_2_ID);
            m_button2.Size = new Size(180, 19);
            m_button2.Location = new Point(
                m_button1.Left - (m_button2.Width + 5),
                m_okButton.Top);
            m_button2.Click += m_button2_Click;
            m_button2.Visible = false;
            m_button2.LinkTo = Definitions.BUTTON_1_ID;

            m_button3 = Controls.Add<SboButton>(Definitions.BUTTON_3_ID);
            m_button3.Size = new Size(180, 19);
            m_button3.Location = new Point(
                m_button2.Left - (m_button3.Width + 5),
                m_okButton.Top);
            m_button3.Click += m_button3_Click;
            m_button3.Visible = false;
            m_button3.LinkTo = Definitions.BUTTON_2_ID;

            m_button4 = Controls.Add<SboButton>(Definitions.BUTTON_4_ID);
            m_button4.Size = new Size(180, 19);
            m_button4.Location = new Point(
                m_button3.Left - (m_button4.Width + 5),
                m_okButton.Top);
            m_button4.Click += m_button4_Click;
            m_button4.Visible = false;
            m_button4.LinkTo = Definitions.BUTTON_3_ID;

            // item filter
            m_txtItem = Controls.Add<SboEditText>(Definitions.TXT_ITEM_ID);
            m_txtItem.Size = new Size(140, 14);
            // The item code field starts after the 80-unit label at 5, at x = 85.
            m_txtItem.Location = new Point(85, 5);
            m_txtItem.LinkTo = Definitions.LBL_ITEM_ID;
            m_txtItem.AffectsFormMode = false;
            // Picking an item through the choose-from-list sets the code and name and reloads the
            // grid filtered by that item.
            m_txtItem.ChooseFromList += m_txtItem_ChooseFromList;
            // KeyDown reloads on ENTER, and once each time the field is found empty; see
            // m_txtItem_KeyDown.
            m_txtItem.KeyDown += m_txtItem_KeyDown;

            m_txtItemName = Controls.Add<SboEditText>(Definitions.TXT_ITEM_NAME_ID);
            m_txtItemName.Size = new Size(200, 14);
            // The name field starts 5 units after the code field ends (85 + 140 + 5 = 230). It is
            // disabled and is only filled from the choose-from-list.
            m_txtItemName.Location = new Point(230, 5);
            m_txtItemName.AffectsFormMode = false;
            m_txtItemName.Enabled = false;

            // User data source of length 50; m_txtItem is bound to it below.
            m_itemDataSource = UserDataSources.Add(Definitions.ITEM_DS_ID, 50);
            // Item choose-from-list; the false argument is passed as it stands to
            // ChooseFromLists.Add.
            m_itemChooseFromList = ChooseFromLists.Add(Definitions.CFL_ITEM_ID, SboBusinessObjectType.Items, false);
            // Limits the list to inventory items. With one visible item group the second condition
            // is that group's ItmsGrpCod. With several groups, an OR chain of ItmsGrpCod
            // conditions follows the InvntItem condition. For groups g0, g1 and g2: g0 is added
            // with a leading 1, the loop runs once (i = 1) to add g1, and g2 is added with a
            // trailing 1 and no relationship after it. With exactly two groups the loop adds
            // nothing.
            if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
            {
                m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                if(LogexGuiData.GI.VisibleItemGroups.Count > 1)
                {
                    m_itemChooseFromList.Conditions.Add(1, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString(), 
                                                         SboConditionReleationship.Or, 0);
                    for (int i = 1; i < LogexGuiData.GI.VisibleItemGroups.Count - 1; i++)
                        m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[i].ToString(),
                                                             SboConditionReleationship.Or);
                    m_itemChooseFromList.Conditions.Add(0, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[LogexGuiData.GI.VisibleItemGroups.Count - 1].ToString(),
                                                         SboConditionReleationship.None, 1);
                }
                else
                {
                    m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, 
                                                         LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString());
                }
            }
            else
            {
                // With no visible item groups, only the inventory item condition applies.
                m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y");
            }
            
            // The binding and the choose-from-list link come after the conditions are built; the
            // choose-from-list returns the ItemCode value into this field.
            m_txtItem.BindToUserDataSource(Definitions.ITEM_DS_ID);
            m_txtItem.SetChooseFromList(Definitions.CFL_ITEM_ID, "ItemCode");

            m_lblItem = Controls.Add<SboStaticText>(Definitions.LBL_ITEM_ID);
            m_lblItem.Size = new Size(80, 14);
            // The label takes the top-left corner, and the item code field starts right after its
            // 80-unit width.
            m_lblItem.Location = new Point(5, 5);
            m_lblItem.LinkTo = Definitions.TXT_ITEM_ID;
            m_lblItem.Caption = "Item";
            m_lblItem.LocalizationKey = "Logex.AddOn.OpenDocumentsReportForm.LblItem";

            // create the results static text button
            m_resultsStaticText = Controls.Add<SboStaticText>(Definitions.STATIC_TEXT_ID);
            // The results label sits between the filter row at y = 5 and the grids at y = 45.
            m_resultsStaticText.Location = new Point(5, 25);
            m_resultsStaticText.Size = new Size(65, 14);
            m_resultsStaticText.LocalizationKey = "Logex.AddOn.OpenDocumentsReportForm.LblResults";


            m_resultsStaticText.Caption = "Results";

            // set the combobox to route
            // now that the routes grid is initialized I can simluate the click on the change event of the combobox
            // forcing the data to load
            m_documentTypeComboBox.SetSelection(0);

            ((SAPbouiCOM.IForm)InternalSboFormObject).Settings.Enabled = false;

            EnableMenu("1304");
        }

        #endregion

        #region Events

        /// <summary>
        /// Refresh menu handling: after the base class has run and the action has completed,
        /// reloads the current type with no item filter. Because itemCode is null, LoadFormData
        /// also clears the item code and name fields.
        /// </summary>
        protected override void OnRefreshPressed(MenuEventArgs e)
        {
            base.OnRefreshPressed(e);

            if (!e.BeforeAction)
                LoadFormData(null);
        }

        /// <summary>
        /// Runs after each key press in the item field. It reloads without a filter once when the
        /// field is found empty, and with the typed filter on ENTER.
        /// </summary>
        private void m_txtItem_KeyDown(object sender, KeyDownEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // The flag limits empty-field reloads to one. It is true from construction, so an
                // empty field triggers nothing until a filtered load has cleared it. Example:
                // ENTER on "A100" loads filtered and clears the flag. The next key event that
                // finds the field empty reloads without a filter and sets the flag, and further
                // keys in the empty field do nothing. Because the empty check comes first, ENTER
                // in an empty field with the flag set also does nothing.
                if (String.IsNullOrEmpty(m_txtItem.Value) && !m_justLoadedAfterItemEmpty)
                {
                    LoadFormData(null);
                    m_justLoadedAfterItemEmpty = true;
                }
                else if (e.Key == '\r') // ENTER key
                {
                    // The value is captured before loading and written back after it, so the field
                    // still shows the filter that was used.
                    String currentItemValue = m_txtItem.Value;
                    LoadFormData(currentItemValue);
                    m_txtItem.Value = currentItemValue; // Item filter stays after ENTER key
                    // A filtered load re-arms the empty-field reload.
                    m_justLoadedAfterItemEmpty = false;
                }
            }
        }

        /// <summary>
        /// Runs after a choose-from-list selection in the item field.
        /// </summary>
        private void m_txtItem_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                if (!String.IsNullOrEmpty(e.SelectedCodeValue))
                {
                    // Writing the bound data source puts the code into m_txtItem. The flag is
                    // cleared so that emptying the field later triggers an unfiltered reload.
                    m_itemDataSource.Value = e.SelectedCodeValue;
                    m_txtItemName.Value = e.SelectedNameValue;
                    m_justLoadedAfterItemEmpty = false;
                    LoadFormData(e.SelectedCodeValue);

                }
                else
                {
                    // An empty pick clears the code and name without reloading, so the grid keeps
                    // its previous contents.
                    m_itemDataSource.Value = "";
                    m_txtItemName.Value = "";
                }
            }
        }

        /// <summary>
        /// Button 1. For pick lists it unlocks the waves and then the pick lists; for proposals it
        /// generates pick lists from all selected proposals together; for a single sales shipping
        /// it opens report selection. LoadFormData keeps this button hidden for the other types,
        /// and this switch has no case for them.
        /// </summary>
        private void m_button1_Click(object sender, SboButtonEventArgs e)
        {
            // A null result means no grid row is selected; GetDocumentDocEntries never returns an
            // empty collection.
            Collection<int> documentDocEntries = GetDocumentDocEntries();

            if (documentDocEntries == null)
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Errors.NoRowSelected", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                return;
            }

            // The combo value is the enum's integer as text, so Convert.ToInt32 followed by a cast
            // gives back the document type.
            var documentType = (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);

            switch (documentType)
            {
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                    // Wave keys come from the WaveKey column of the same selected rows. A wave
                    // shared by several selected pick lists therefore appears once per row and is
                    // unlocked once per row. UnlockWave and UnlockPickListsForPacking each run
                    // their own transaction, and this case does not reload the grid.
                    Collection<int> waveList = GetWaveList();
                    UnlockWave(waveList);
                    UnlockPickListsForPacking(documentDocEntries);
                    break;
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                    // All selected proposals go into one GeneratePickListWave call inside one
                    // transaction, whereas button 2 generates pick lists one proposal at a time.
                    GeneratePickListWave(documentDocEntries);
                    LoadFormData(m_txtItem.Value);
                    break;

                #region TordeniaSalesShipping

               case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                    // Report selection takes a single key; with two or more rows selected this
                    // case does nothing and shows no message.
                    if (documentDocEntries.Count == 1)
                    {
                        TordeniaSelectReportForm selectReportForm = new TordeniaSelectReportForm(Parent, null);
                        selectReportForm.ReportType = SelectReportType.TordeniaSalesShippingReports;
                        // The one selected sales shipping DocEntry is the key of the report
                        // selection form.
                        selectReportForm.Key = documentDocEntries[0];
                        Parent.AddUserForm(selectReportForm);
                    }

                    break;
                #endregion
            }
        }

        /// <summary>
        /// Unlocks the given pick lists for packing in one transaction. A null list does nothing.
        /// On any exception the scope is disposed without Complete, so the transaction is not
        /// committed, and the error is logged and shown on the status bar instead of being thrown.
        /// </summary>
        private void UnlockPickListsForPacking(Collection<int> pickListEntries)
        {
            if (pickListEntries != null)
            {
                try
                {
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Direct))
                        {
                            TordeniaPickListProvider provider = new TordeniaPickListProvider(dbConnection);
                            provider.UnlockPickListsForPacking(pickListEntries);
                        }

                        // Complete is reached only after the provider call returned normally.
                        scope.Complete();
                    }
                }
                catch (Exception ex)
                {
                    // unhandled exceptions
                    s_log.Error("Error when unlocking the picklists for packing ", ex);
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.PickListProposalForm.Errors.UnlockWave", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
                }
            }
        }

        /// <summary>
        /// Button 2. For weigh orders and pick lists it opens a print dialog; for proposals it
        /// generates pick lists one proposal at a time; for sales shippings it creates sales
        /// deliveries on a worker thread.
        /// </summary>
        private void m_button2_Click(object sender, SboButtonEventArgs e)
        {
            Collection<int> documentDocEntries = GetDocumentDocEntries();

            if (documentDocEntries == null)
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Errors.NoRowSelected", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                return;
            }

            // The print paths clear this flag because form_ReportPrinted reloads after printing,
            // so the grid is not reloaded twice here.
            bool shouldProcessRefreshClick = true;

            var documentType = (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);

            try
            {
                switch (documentType)
                {
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.WeighOrder:
                        PrintWeighOrder(documentDocEntries);
                        shouldProcessRefreshClick = false;
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                        // Pick lists may be made ready inside a transaction before the report
                        // selection form opens; see PrintPickLists.
                        PrintPickLists(documentDocEntries);
                        shouldProcessRefreshClick = false;
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                        // Each proposal is committed on its own, so an error part way through
                        // keeps the pick lists already generated.
                        GeneratePickLists(documentDocEntries);
                        break;

                    #region TordeniaSalesShipping
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                        // Deliveries are created on a separate STA thread that runs
                        // MakeSalesDeliveries with a progress bar. This handler does not wait for
                        // it, so the reload below runs at once, and MakeSalesDeliveries reloads
                        // again when it finishes.
                        var threadMakeSalesDelivery = new Thread(new ParameterizedThreadStart(MakeSalesDeliveries));
                        threadMakeSalesDelivery.SetApartmentState(ApartmentState.STA);
                        threadMakeSalesDelivery.Start(documentDocEntries);
                        break;
                   #endregion
                }
            }
            catch (TransactionAbortedException ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.InnerException.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }

            if (shouldProcessRefreshClick)
            {
                // The grid is reloaded with the current item filter kept.
                LoadFormData(m_txtItem.Value);
            }
        }
        
        /// <summary>
        /// Creates SBO Sales delivery documents from the selected deliveries.
        /// </summary>
        /// <param name="obj"></param>
        private void MakeSalesDeliveries(object obj)
        {
            // Thread body started by m_button2_Click. obj must be the Collection<int> of selected
            // sales shipping DocEntry values passed to Thread.Start.
            try
            {
                Collection<int> docEntries = (Collection<int>)obj;
                int generated = 0;
                // The progress bar runs to docEntries.Count, and n is raised after each document,
                // so with 3 documents it shows 1, 2 and 3. generated adds up the counts returned
                // for each document: with returns 1, 0 and 2 it ends at 3 and the success message
                // is shown, while with all zeros the warning is shown.
                using (SboProgressBar progress = Parent.Host.CreateProgressBarLocalized("Logex.AddOn.OpenDocumentsReportForm.Btn2TordeniaSalesShipping2SboSalesDelivery", docEntries.Count, false))
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                    // One controller is created and reused for every document in the loop.
                    var controller = new TordeniaCreateSAPDeliveryFromTORDENIADeliveryProvider(dbConnection).GetCreateDeliveryController();
                    int n = 0;
                    foreach (int docEntry in docEntries)
                    {
                        // The documents are handled one after another; an exception stops the
                        // loop, and the documents already processed are not undone here.
                        generated += controller.MakeSalesDeliveryForOneDocEntry(docEntry);
                        progress.Value = ++n;
                    }
                }

                if (generated == 0)
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Messages.NoDeliveryGenerated", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning);
                else
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Messages.DeliveriesGenerated", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Success);
            }
            catch (TransactionAbortedException ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.InnerException.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
            catch (Exception ex)
            {
                // A ThreadAbortException is swallowed with no log entry or message; every other
                // exception is logged at Error level and shown.
                if (ex is ThreadAbortException)
                    ; // do nothing
                else
                {
                    s_log.Error(ex.Message, ex);
                    Parent?.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                }
            }
            // The reload runs after success and after failure alike, from this worker thread.
            LoadFormData(m_txtItem.Value);
        }

        /// <summary>
        /// Button 3 acts only for pick lists, adding the selected ones to a wave. The other types
        /// listed have empty cases, and the grid reloads in every case, including after an error.
        /// </summary>
        private void m_button3_Click(object sender, SboButtonEventArgs e)
        {
            Collection<int> documentDocEntries = GetDocumentDocEntries();

            if (documentDocEntries == null)
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Errors.NoRowSelected", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                return;
            }

            var documentType = (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);

            try
            {

                switch (documentType)
                {

                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                        // MakeWaveForPickLists reloads the grid itself as well, so the grid is
                        // loaded again by the line after the try block.
                        MakeWaveForPickLists(documentDocEntries);
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                        // do nothing
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                        // do nothing
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                        // do nothing
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                        // do nothing
                        break;

                }
            }
            catch (TransactionAbortedException ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.InnerException.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }

            LoadFormData(m_txtItem.Value);
        }

        /// <summary>
        /// Button 4 acts only for pick lists: it opens the bulk change form for the selected keys.
        /// The other types listed have empty cases.
        /// </summary>
        private void m_button4_Click(object sender, SboButtonEventArgs e)
        {
            Collection<int> documentDocEntries = GetDocumentDocEntries();

            if (documentDocEntries == null)
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Errors.NoRowSelected", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                return;
            }

            var documentType = (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);

            try
            {
                switch (documentType)
                {
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                        // The bulk change form receives this form as its parent form. The reload
                        // after the try block runs as soon as the form is opened, not when the
                        // bulk change is done.
                        TordeniaBulkChangePicklistForm form = new TordeniaBulkChangePicklistForm(Parent, this);
                        form.PicklistKeyCollection = documentDocEntries;
                        Parent.AddUserForm(form);
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                        // do nothing
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                        // do nothing
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                        // do nothing
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                        // do nothing
                        break;

                }
            }
            catch (TransactionAbortedException ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.InnerException.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }

            LoadFormData(m_txtItem.Value);
        }

        /// <summary>
        /// Adds the selected picklist to the selected wave
        /// </summary>
        /// <param name="docEntries"></param>
        private void MakeWaveForPickLists(IList<int> docEntries)
        {
            if (docEntries != null)
            {
                // The wait cursor covers both the database work and the reload.
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    using (TordeniaDbConnection dbConnection =
                                           TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        TordeniaWaveProvider waveProvider = new TordeniaWaveProvider(dbConnection);

                        // The null and false arguments are passed as they stand to
                        // AddPickListsToWave.
                        waveProvider.AddPickListsToWave(docEntries, null, false);

                        scope.Complete();
                    }

                    LoadFormData(m_txtItem.Value);
                }
            }
        }

        /// <summary>
        /// Prepares the given pick lists and opens report selection for them. A null list returns
        /// at once. The printed flag is not set here; form_ReportPrinted sets it after the report
        /// has been printed.
        /// </summary>
        private void PrintPickLists(IList<int> docEntries)
        {
            if (docEntries == null)
            {
                return;
            }

            using (new CursorHelper(Cursors.WaitCursor))
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(dbConnection);
                // Reads the pick list controller parameters to find out whether the lists are made
                // ready before printing.
                TordeniaDictionary<string, TordeniaParameterValue> dictionary = pickListProvider.GetParametersPickListController();
                // Defaults to true: if no parameter has the code PLC-MRBP, every list is made
                // ready.
                bool isAutoIssue = true;
                foreach (TordeniaParameterValue tordeniaParameterValue in dictionary.Values)
                {
                    // Only the first parameter with this code counts, because the loop stops
                    // there. Its value object must be a boxed bool for the cast.
                    if (tordeniaParameterValue.GeneralParameterCode == "PLC-MRBP")
                    {
                        isAutoIssue = (bool)tordeniaParameterValue.ParameterValueObject;
                        break;
                    }

                }

                // Every list is made ready inside the same transaction, so a failure on any list
                // commits none of them, and the report form is then not opened.
                if (isAutoIssue)
                {
                    foreach (int docEntry in docEntries)
                    {
                        pickListProvider.MakePicklistReadyFromDocEntry(docEntry);
                    }
                }
                // The transaction is committed before the report form opens, so the report reads
                // the updated lists.
                scope.Complete();
            }

            TordeniaSelectReportForm form = new TordeniaSelectReportForm(Parent, null);
            form.ReportType = SelectReportType.PickListReports;
            form.Keys = docEntries;
            // ReportPrinted marks the lists as printed and refreshes this grid.
            form.ReportPrinted += form_ReportPrinted;
            Parent.AddUserForm(form);
        }

        /// <summary>
        /// Opens report selection for the given weigh orders with no database change beforehand.
        /// The same ReportPrinted handler refreshes the grid afterwards.
        /// </summary>
        private void PrintWeighOrder(Collection<int> docEntries)
        {
            TordeniaSelectReportForm form = new TordeniaSelectReportForm(Parent, null);
            form.ReportType = SelectReportType.WeighOrder;
            form.Keys = docEntries;
            form.ReportPrinted += form_ReportPrinted;
            Parent.AddUserForm(form);
        }

        /// <summary>
        /// Shared handler for report forms opened from pick list and weigh order printing.
        /// </summary>
        private void form_ReportPrinted(object sender, Sbo.Logex.Data.Utilities.ReportPrintedEventArgs e)
        {
            try
            {
                // Only report type 128 marks the printed documents with SetPickListsToPrinted;
                // other report types go straight to the refresh check.
                if (e.ReportType == 128)
                {
                    SetPickListsToPrinted(e.DocEntries);
                }
            }
            catch (TransactionAbortedException ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.InnerException.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }

            // Every report type reloads the grid unless the event asks to block the refresh.
            if (!e.BlockRefresh)
            {
                LoadFormData(m_txtItem.Value);
            }
        }

        /// <summary>
        /// Marks the given pick lists as printed. A null list does nothing. This method opens no
        /// TransactionScope of its own.
        /// </summary>
        private void SetPickListsToPrinted(IList<int> docEntries)
        {
            if (docEntries == null)
            {
                return;
            }

            using (new CursorHelper(Cursors.WaitCursor))
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                TordeniaPickListProvider provider = new TordeniaPickListProvider(dbConnection);
                provider.SetPickListPrinted(docEntries);
            }
        }

        /// <summary>
        /// Unlocks the given waves in one transaction. A null list does nothing.
        /// </summary>
        private void UnlockWave(Collection<int> waveList)
        {
            if (waveList != null)
            {
                try
                {
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            TordeniaWaveProvider waveProvider = new TordeniaWaveProvider(dbConnection);
                            TordeniaWaveLockProvider waveLockProvider = new TordeniaWaveLockProvider(dbConnection);

                            // Each wave key is handled in two steps: the wave itself, then its
                            // wave items with the true and null arguments as passed. A failure on
                            // any key leaves the scope without Complete, so none of the unlocks in
                            // this call are committed.
                            foreach (int waveKey in waveList)
                            {
                                waveProvider.UnlockWave(waveKey);
                                waveLockProvider.UnlockWaveItem(waveKey, true, null);
                            }
                        }

                        scope.Complete();
                    }
                }
                catch (Exception ex)
                {
                    // unhandled exceptions
                    s_log.Error("Error when unlocking wave ", ex);
                    // The error is shown with the exception message as a parameter and is not
                    // thrown, so the caller goes on to UnlockPickListsForPacking.
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.PickListProposalForm.Errors.UnlockWave", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
                }
            }
        }

        /// <summary>
        /// Generates pick lists one proposal at a time, each proposal in its own transaction and on
        /// its own connection.
        /// </summary>
        private void GeneratePickLists(Collection<int> listOfProposals)
        {
            try
            {
                Collection<int> listOfWaves = new Collection<int>();
                // If proposal 3 of 5 fails, proposals 1 and 2 stay committed, 4 and 5 are not
                // tried, and only the error message is shown.
                foreach (int pickListProposalKey in listOfProposals)
                {
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(dbConnection);
                            // Each proposal is passed on its own, as a collection of one element.
                            var singleProposal = new Collection<int> {pickListProposalKey};
                            Collection<int> result = pickListProvider.GeneratePickListWave(singleProposal);
                            // Ids returned for every proposal are gathered, and only their total
                            // count decides the message below.
                            foreach (int id in result)
                            {
                                listOfWaves.Add(id);
                            }
                        }

                        scope.Complete();
                    }
                }

                // With no ids returned across all proposals the warning is shown, otherwise the
                // success message.
                if (listOfWaves.Count == 0)
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.GeneratedPickListProposalForm.Messages.NoPickListGenerated", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning);
                }
                else
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.GeneratedPickListProposalForm.Messages.PickListGenerated", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Success);
                }
            }
            catch (Exception ex)
            {
                // unhandled exceptions
                s_log.Error("Error when generating pick list", ex);
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.PickListProposalForm.Errors.GeneratePickList", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Generates pick lists from all the given proposals in a single call and a single
        /// transaction, so a failure commits nothing. The returned collection decides between the
        /// warning and the success message.
        /// </summary>
        private void GeneratePickListWave(Collection<int> listOfProposals)
        {
            try
            {
                Collection<int> listOfWaves = new Collection<int>();
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Direct))
                    {
                        TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(dbConnection);

                        // The provider's result is used as returned and decides the message after
                        // the commit.
                        listOfWaves = pickListProvider.GeneratePickListWave(listOfProposals);
                    }

                    scope.Complete();
                }

                if (listOfWaves.Count == 0)
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.GeneratedPickListProposalForm.Messages.NoPickListGenerated", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning);
                }
                else
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.GeneratedPickListProposalForm.Messages.PickListGenerated", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Success);
                }
            }
            catch (Exception ex)
            {
                // unhandled exceptions
                s_log.Error("Error when generating pick list", ex);
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.PickListProposalForm.Errors.GeneratePickList", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Closes every selected document of the current type after one confirmation.
        /// </summary>
        private void m_closeButton_Click(object sender, SboButtonEventArgs e)
        {
            Collection<int> documentDocEntries = GetDocumentDocEntries();
            var documentType = (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);

            // The confirmation box is shown only when rows are selected; with no selection the
            // click does nothing and shows no message. Answering anything other than Yes closes
            // nothing.
            if (documentDocEntries != null && documentDocEntries.Count > 0 &&Parent.ShowMessageBoxLocalized("Logex.AddOn.CloseDocumentWarning", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // Each document gets its own lookup connection and its own transaction, so
                // documents closed before an exception stay closed, and the exception leaves this
                // method uncaught.
                foreach (int docEntry in documentDocEntries)
                {
                    bool shouldOpenSalesDb = false;

                    int docEntryToClose = docEntry;
                    // A DocEntry of 0 is skipped.
                    if (docEntryToClose != 0)
                    {
                        // Get database in which closed document is
                        using (TordeniaDbConnection dbConnectionToClosedDoc = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            // For routes, pick lists and proposals a check query runs first, and
                            // shouldOpenSalesDb becomes true when it returns at least one row (EoF
                            // false right after the query). Other types leave it false.
                            string queryText;

                            switch (documentType)
                            {
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                                    queryText = SboCommands.GetWhsTransferPRDProposalsForRoute(docEntryToClose, dbConnectionToClosedDoc.DbTool);
                                    using (ISboRecordset routeClosedDocReader =
                                        SboRecordsetHelper.RunQuery(s_log, queryText,
                                                                    dbConnectionToClosedDoc))
                                    {
                                        shouldOpenSalesDb = !routeClosedDocReader.EoF;
                                    }
                                    break;
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                                    queryText = SboCommands.IsPickListForWhsTransferPRD(docEntryToClose, dbConnectionToClosedDoc.DbTool);
                                    using (ISboRecordset pickListClosedDocReader =
                                        SboRecordsetHelper.RunQuery(s_log, queryText,
                                                                    dbConnectionToClosedDoc))
                                    {
                                        shouldOpenSalesDb = !pickListClosedDocReader.EoF;
                                    }
                                    break;
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                                    queryText = SboCommands.IsProposalForWhsTransferPRD(docEntryToClose, dbConnectionToClosedDoc.DbTool);
                                    using (ISboRecordset pickListProposalClosedDocReader = SboRecordsetHelper.RunQuery(s_log, queryText,
                                                                    dbConnectionToClosedDoc))
                                    {
                                        shouldOpenSalesDb = !pickListProposalClosedDocReader.EoF;
                                    }
                                    break;
                            }
                        }

                        // A new transaction per document; the connection type is chosen from
                        // shouldOpenSalesDb.
                        using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(shouldOpenSalesDb ? TordeniaDbConnectionType.Direct : TordeniaDbConnectionType.Direct))
                        {
                            // All providers are created on the transaction's connection, but only
                            // the one for the current type is used.
                            TordeniaRouteProvider routeProvider = new TordeniaRouteProvider(dbConnection);
                            TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(dbConnection);
                            TordeniaPickListProposalProviderBase pickListProposalProvider = new TordeniaPickListProposalProviderBase(dbConnection);
                            TordeniaMoveOrderProvider moveOrderProvider = new TordeniaMoveOrderProvider(dbConnection);
                            TordeniaSalesShippingProvider tordeniaSalesShippingProvider = new TordeniaSalesShippingProvider(dbConnection);
                            TordeniaContainerProvider tordeniaContainerProvider = new TordeniaContainerProvider(dbConnection);
                            TordeniaWeighOrderProviderCommon tordeniaWeighOrderProvider = new TordeniaWeighOrderProviderCommon(dbConnection);

                            switch (documentType)
                            {
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                                    // When a route cannot be closed the user is asked whether to
                                    // close all its pick lists and proposals; Yes does that inside
                                    // this document's transaction, and No changes nothing.
                                    if (!routeProvider.CanRouteBeClosed(docEntryToClose))
                                    {
                                        if (Parent.ShowMessageBoxLocalized("Logex.AddOn.OpenDocumentsReportForm.CloseRouteWithOpenPickList",
                                                                      MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            routeProvider.CloseAllPickListAndProposalsForRoute(docEntryToClose);
                                            break;
                                        }
                                        break;
                                    }

                                    break;
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                                    // GetBO may return null, for example for a DocEntry that does
                                    // not load; such rows are skipped without a message. The using
                                    // block disposes the business object after CloseDocument.
                                    using (TordeniaPickList pickList = pickListProvider.GetBO(docEntryToClose))
                                    {
                                        if (pickList != null)
                                        {
                                            pickListProvider.CloseDocument(pickList);
                                        }
                                        break;
                                    }
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                                    using (TordeniaPickListProposal pickListProposal = pickListProposalProvider.GetBO(docEntryToClose))
                                    {
                                        if (pickListProposal != null)
                                        {
                                            pickListProposalProvider.CloseDocument(pickListProposal);
                                        }
                                        break;
                                    }
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                                    using (TordeniaMoveOrder moveOrder = moveOrderProvider.GetBO(docEntryToClose))
                                    {
                                        if (moveOrder != null)
                                        {
                                            moveOrderProvider.CloseDocument(moveOrder);
                                        }
                                        break;
                                    }
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                                    using (TordeniaSalesShipping tordeniaSalesShipping = tordeniaSalesShippingProvider.GetBO(docEntryToClose))
                                    {
                                        if (tordeniaSalesShipping != null)
                                        {
                                            tordeniaSalesShippingProvider.CloseDocument(tordeniaSalesShipping);
                                        }
                                        break;
                                    }
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:
                                    using (TordeniaContainer tordeniaContainer = tordeniaContainerProvider.GetBO(docEntryToClose))
                                    {
                                        if (tordeniaContainer != null)
                                        {
                                            tordeniaContainerProvider.CloseDocument(tordeniaContainer);
                                        }
                                        break;
                                    }
                                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.WeighOrder:
                                    using (TordeniaWeighOrder tordeniaWeighOrder = tordeniaWeighOrderProvider.GetBO(docEntryToClose))
                                    {
                                        if (tordeniaWeighOrder != null)
                                        {
                                            tordeniaWeighOrderProvider.CloseDocument(tordeniaWeighOrder);
                                        }
                                        break;
                                    }
                            }

                            // The close of this document is committed before the next selected row
                            // is handled.
                            scope.Complete();
                        }
                    }
                }

                // One reload after all selected documents, keeping the item filter; it runs only
                // when the user confirmed.
                LoadFormData(m_txtItem.Value);
            }
        }

        /// <summary>
        /// Gets a list of selected documents doc entrys
        /// </summary>
        /// <returns></returns>
        private Collection<int> GetDocumentDocEntries()
        {
            // Collects the DocEntry value of each selected grid row. It returns null rather than
            // an empty collection when nothing is selected.
            Collection<int> selectedDocuments = new Collection<int>();
            OpenDocumentsScreenController.OpenDocumentsScreenDocumentType documentType =
                (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)
                Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);

            // Selected rows are grid row numbers; each is mapped to its data table row before the
            // value is read.
            int[] selectedRows = m_resultsGridCurrent.GetSelectedRows();

            if (selectedRows.Length == 0)
            {
                return null;
            }
            else
            {
 
                foreach (int selectedRow in selectedRows)
                {
                    var row = m_resultsGridCurrent.GetDataTableRowIndex(selectedRow);
                    // Every listed type reads the DocEntry column; a type missing from this switch
                    // would add nothing for its rows. The (int) cast needs the column value to be
                    // a boxed int.
                    switch (documentType)
                    {
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.WeighOrder:
                            selectedDocuments.Add((int)m_resultsDataTableCurrent.GetValue("DocEntry", row));
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                            selectedDocuments.Add((int)m_resultsDataTableCurrent.GetValue("DocEntry", row));
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                            selectedDocuments.Add((int)m_resultsDataTableCurrent.GetValue("DocEntry", row));
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                            selectedDocuments.Add((int)m_resultsDataTableCurrent.GetValue("DocEntry", row));
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                            selectedDocuments.Add((int)m_resultsDataTableCurrent.GetValue("DocEntry",row));
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                            selectedDocuments.Add((int)m_resultsDataTableCurrent.GetValue("DocEntry", row));
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:
                            selectedDocuments.Add((int)m_resultsDataTableCurrent.GetValue("DocEntry", row));
                            break;
                    }
                }

                return selectedDocuments;
            }
        }

        /// <summary>
        /// Same selection walk as GetDocumentDocEntries, but it reads the WaveKey column. That is
        /// why it is called only in the pick list case of button 1.
        /// </summary>
        private Collection<int> GetWaveList()
        {
            Collection<int> waveList = new Collection<int>();
            int[] selectedRows = m_resultsGridCurrent.GetSelectedRows();

            if (selectedRows.Length == 0)
            {
                // Null, not an empty list, when nothing is selected; UnlockWave treats null as
                // nothing to do.
                return null;
            }
            else
            {
                foreach (int selectedRow in selectedRows)
                {
                    var row = m_resultsGridCurrent.GetDataTableRowIndex(selectedRow);
                    // Duplicates are kept: two selected rows in the same wave give that wave key
                    // twice.
                    waveList.Add((int)m_resultsDataTableCurrent.GetValue("WaveKey",row));
                }

                return waveList;
            }
        }

        /// <summary>
        /// Opens this add-on's own form for the document behind a clicked link arrow, before the
        /// platform handles the click.
        /// </summary>
        private void m_resultsGrid_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            if (e.BeforeAction)
            {
                // Only columns whose LinkedObjectType equals m_linkedObjectTypeToUse are handled
                // here; SetGridOptions puts that value on the DocEntry, RouteKey and
                // RouteLineDocEntry columns. Columns linked to real object types, such as business
                // partner or item, do not match and the event goes on to the platform.
                string columnType = ((SboGrid) sender).Columns.GetColumn<SboGridEditTextColumn>(e.ColumnID).LinkedObjectType;
                if (!String.IsNullOrEmpty(columnType) &&
                    String.Compare(m_linkedObjectTypeToUse, columnType, StringComparison.Ordinal) == 0)
                {

                    // it is important to cancel the SAP event because upon return they try to call some method that
                    // ends up in a SAP error
                    e.Cancel = true;

                    try
                    {
                        // The clicked grid row is mapped to its data table row before the cell is
                        // read.
                        var row = m_resultsGridCurrent.GetDataTableRowIndex(e.Row);
                        // The clicked column's value is the key that is opened, so a RouteKey or
                        // RouteLineDocEntry click opens that route rather than the row's own
                        // document.
                        int docEntry = Convert.ToInt32(m_resultsDataTableCurrent.GetValue(e.ColumnID, row));
                        OpenDocumentsScreenController.OpenDocumentsScreenDocumentType documentType =
                                                    (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)
                                        Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);
                        switch (documentType)
                        {
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                                TordeniaFormFactory.Me.CreateTordeniaRouteDetailForm(this, docEntry);
                                break;

                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                                // For pick lists and proposals the clicked column decides which
                                // form opens; a marked column with any other id opens nothing.
                                if (String.Compare(e.ColumnID, "DocEntry", StringComparison.Ordinal) == 0)
                                {
                                    TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, null, docEntry);
                                }

                                if (String.Compare(e.ColumnID, "RouteKey", StringComparison.Ordinal) == 0)
                                {
                                    TordeniaFormFactory.Me.CreateTordeniaRouteDetailForm(this, docEntry);
                                }

                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                                if (String.Compare(e.ColumnID, "DocEntry", StringComparison.Ordinal) == 0)
                                {
                                    TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, docEntry);
                                }

                                if (String.Compare(e.ColumnID, "RouteLineDocEntry", StringComparison.Ordinal) == 0)
                                {
                                    TordeniaFormFactory.Me.CreateTordeniaRouteDetailForm(this, docEntry);
                                }

                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                                TordeniaFormFactory.Me.CreateTordeniaMoveOrderForm(this, docEntry);
                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                                // Sales shippings are opened directly, with a new unique form id
                                // and this form as parent form, instead of through the form
                                // factory.
                                TordeniaSalesShippingForm form = new TordeniaSalesShippingForm(Parent, SboApplicationHelper.GetUniqueID(), this);
                                form.DocEntry = docEntry;
                                Parent.AddUserForm(form);
                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:
                                TordeniaFormFactory.Me.CreateTordeniaContainerManagementForm(this, docEntry, null);
                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.WeighOrder:
                               
                                TordeniaFormFactory.Me.CreateTordeniaWeighOrderForm(this, docEntry);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // unhandled exceptions
                        s_log.Error("Error when opening document form", ex);
                        // A failure while opening a form is logged and shown with the exception
                        // message, and the platform event stays cancelled.
                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Errors.OpenForm", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// After each change of document type the grid reloads without a filter, which also clears
        /// the item fields.
        /// </summary>
        private void m_documentTypeComboBox_Select(object sender, SboComboBoxEventArgs e)
        {
            if (!e.BeforeAction)
            {
                LoadFormData(null);
            }
        }

        /// <summary>
        /// Before the platform shows its context menu, adds the close entry TORDENIA_0012 under the
        /// Data menu when the type and the user's authorization allow it, and remembers the clicked
        /// row for OnAllMenuEvents. On the after-action event the entry is removed again if it was
        /// added.
        /// </summary>
        protected override void OnRightClick(SboForm sender, ItemEventArgs e)
        {
            base.OnRightClick(sender, e);
            // The document type is read for both the before and the after event, although only the
            // before branch uses it.
            var documentType = (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);
            if (e.BeforeAction)
            {
                SAPbouiCOM.MenuItem parent = null;

                parent = ((SAPbouiCOM.IApplication)InternalSboApplicationObject).Menus.Item(SboMenuUID.DATA);


                switch (documentType)
                {
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                        // Pick lists and proposals show the close entry only when their close
                        // authorization is exactly Enabled; Disabled and Hidden show none and
                        // record that no entry was added.
                        if (m_closePickListButtonAuthorization == TordeniaUserGroupAuthorizationCodes.Enabled)
                        {
                            SboApplicationHelper.AddMenuItem(InternalSboApplicationObject, parent, "TORDENIA_0012", Parent.ScreenLocalizer.GetMessage("Logex.AddOn.OpenDocumentsReportForm.Menu.Close"), SAPbouiCOM.BoMenuType.mt_STRING);
                            isSubMenuCreated = true;
                        }
                        else
                        {
                            isSubMenuCreated = false;
                        }
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                        if (m_closePickListProposalButtonAuthorization == TordeniaUserGroupAuthorizationCodes.Enabled)
                        {
                            SboApplicationHelper.AddMenuItem(InternalSboApplicationObject, parent, "TORDENIA_0012", Parent.ScreenLocalizer.GetMessage("Logex.AddOn.OpenDocumentsReportForm.Menu.Close"), SAPbouiCOM.BoMenuType.mt_STRING);
                            isSubMenuCreated = true;
                        }
                        else
                        {
                            isSubMenuCreated = false;
                        }
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                     case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:    
                        // Routes, move orders, sales shippings and containers get the close entry
                        // with no authorization check.
                        SboApplicationHelper.AddMenuItem(InternalSboApplicationObject, parent, "TORDENIA_0012", Parent.ScreenLocalizer.GetMessage("Logex.AddOn.OpenDocumentsReportForm.Menu.Close"), SAPbouiCOM.BoMenuType.mt_STRING);
                        isSubMenuCreated = true;
                        break;
                }
                // A grid row number, not a data table row; OnAllMenuEvents maps it before reading
                // DocEntry.
                m_rightClickRowNumber = e.Row;
            }
            else
            {
                // Removes the entry only when the before event recorded that it was added.
                if (isSubMenuCreated)
                {
                    ((SAPbouiCOM.IApplication)InternalSboApplicationObject).Menus.RemoveEx("TORDENIA_0012");
                }
            }
        }

        /// <summary>
        /// Handles the close entry before the platform acts on it: reads the DocEntry of the
        /// right-clicked row, works through the provider of the current type inside one transaction
        /// and reloads without a filter. Other menu ids only reach the base handler.
        /// </summary>
        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            base.OnAllMenuEvents(e);
            if (string.Equals(e.MenuUID, "TORDENIA_0012") && e.BeforeAction)
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // The DocEntry column of the current data table gives the document. The grid
                    // row stored in OnRightClick is mapped to its data table row first.
                    var row = m_resultsGridCurrent.GetDataTableRowIndex(m_rightClickRowNumber);
                    int docEntryToClose = Convert.ToInt32(m_resultsDataTableCurrent.GetValue("DocEntry", row));
                    OpenDocumentsScreenController.OpenDocumentsScreenDocumentType documentType = (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)Convert.ToInt32(this.m_documentTypeComboBox.Selected.Value);
                    // The connection is opened inside the scope, so the provider calls below run
                    // within the transaction.
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        switch (documentType)
                        {
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                                TordeniaRouteProvider routeProvider = new TordeniaRouteProvider(dbConnection);
                                if (!routeProvider.CanRouteBeClosed(docEntryToClose))
                                {
                                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Errors.RouteCanNotBeClosed", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                                }
                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                                // Pick lists, proposals, move orders and containers are loaded
                                // with GetBO and passed to CloseDocument, and the business object
                                // is disposed at the end of the using block.
                                TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(dbConnection);

                                using (TordeniaPickList pickList = pickListProvider.GetBO(docEntryToClose))
                                {
                                    pickListProvider.CloseDocument(pickList);
                                }
                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                                TordeniaPickListProposalProviderBase tordeniaPickListProposalProvider = new TordeniaPickListProposalProviderBase(dbConnection);

                                using (TordeniaPickListProposal tordeniaPickListProposal = tordeniaPickListProposalProvider.GetBO(docEntryToClose))
                                {
                                    tordeniaPickListProposalProvider.CloseDocument(tordeniaPickListProposal);
                                }
                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                                TordeniaMoveOrderProvider moveOrderProvider = new TordeniaMoveOrderProvider(dbConnection);

                                using (TordeniaMoveOrder tordeniaMoveOrder = moveOrderProvider.GetBO(docEntryToClose))
                                {
                                    moveOrderProvider.CloseDocument(tordeniaMoveOrder);
                                }
                                break;
                           
                            // Sales shippings have no action in this handler; the menu still
                            // triggers the reload.
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                                break;
                            case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:
                                TordeniaContainerProvider tordeniaContainerProvider = new TordeniaContainerProvider(dbConnection);
                                using (TordeniaContainer tordeniaContainer =  tordeniaContainerProvider.GetBO(docEntryToClose))
                                {
                                    tordeniaContainerProvider.CloseDocument(tordeniaContainer);
                                }
                            break;
                        }
                    }
                    // Committed after the connection has been disposed; the reload below runs
                    // outside the transaction.
                    scope.Complete();
                }
                // Reloads without a filter, which also clears the item code and name fields.
                LoadFormData(null);
            }
        }

        #endregion

        #region Data Loading Method

        /// <summary>
        /// Loads the data or updates the content of the data grid.
        /// </summary>
        public void LoadFormData(string itemCode)
        {
            // Runs the whole reload: hides every grid, shows and binds the current type's pair,
            // makes HANA-only procedure calls for some types, then builds and runs the report
            // query. After that it formats the columns and sets button captions and visibility.
            // Any exception is logged at Debug level and shown on the status bar, and the form
            // stays as far as the load got.
            try
            {

                using (new Freezer(this))
                {
                    // The numeric combo value is parsed with Enum.Parse, which gives the same enum
                    // value as the Convert.ToInt32 cast used in the handlers.
                    OpenDocumentsScreenController.OpenDocumentsScreenDocumentType documentType = (OpenDocumentsScreenController.OpenDocumentsScreenDocumentType)Enum.Parse(typeof(OpenDocumentsScreenController.OpenDocumentsScreenDocumentType), m_documentTypeComboBox.Selected.Value);

                    ((SAPbouiCOM.IForm)InternalSboFormObject).Settings.Enabled = false;
                    string orderBy = null;
                    bool showProposalsWithPickLists = false;

                    // The item filter controls are shown for every document type.
                    m_txtItem.Visible = true;
                    m_txtItemName.Visible = true;
                    m_lblItem.Visible = true;

                    // Hides all grids, so after this step only the current type's grid is visible.
                    foreach (var grid in m_listOfGrids.Values)
                    {
                        grid.Key.Visible = false;
                    }

                    
                    // Looks the pair up by the type's integer as text, the key format Initialize
                    // used, so every type offered in the combo box needs a grid created there.
                    m_resultsGridCurrent = m_listOfGrids[((int)documentType).ToString()].Key;
                    m_resultsGridCurrent.Visible = true;
                    m_resultsDataTableCurrent = m_listOfGrids[((int)documentType).ToString()].Value;
                    // Binds the current pair again before the query fills the data table.
                    m_resultsGridCurrent.DataTable(m_resultsDataTableCurrent);

                    switch (documentType)
                    {

                        #region TordeniaSalesShipping
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                            {
                                // Only on HANA servers: a stored procedure is called into the
                                // current data table with the literal argument ', ', before the
                                // report query below runs on the same data table.
                                if (dbConnection.ConnectionStringObject.ServerType == SboServerType.HANA)
                                {
                                    DbQueryBuilder builder = dbConnection.DbTool.GetQueryBuilder();
                                    m_resultsDataTableCurrent.ExecuteQuery($"CALL {builder.AsIdentifier("TORDENIA_SP_GetGroupedInfoOpenTordeniaSalesShippingDocs")}(', ')");
                                }
                            }
                            break;
                        #endregion

                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                            TordeniaConfig tordeniaConfigPl = (new TordeniaConfigProvider(Parent.SboConnection)).GetBO("GUI/OD_PL_SRTFLDS");
                            if (tordeniaConfigPl != null)
                            {
                                orderBy = Convert.ToString(tordeniaConfigPl.ConfigValue);
                            }

                            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                            {
                                if (dbConnection.ConnectionStringObject.ServerType == SboServerType.HANA)
                                {
                                    DbQueryBuilder builder = dbConnection.DbTool.GetQueryBuilder();
                                    m_resultsDataTableCurrent.ExecuteQuery($"CALL {builder.AsIdentifier("TORDENIA_SP_GetGroupedInfoOpenPickLists")}(', ')");
                                }
                            }

                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                            TordeniaConfig tordeniaConfigPlp = (new TordeniaConfigProvider(Parent.SboConnection)).GetBO("GUI/OD_PLP_SRTFLDS");
                            if (tordeniaConfigPlp != null)
                            {
                                orderBy = Convert.ToString(tordeniaConfigPlp.ConfigValue);
                            }

                            // Proposal loads also pass the ShowProposalsWithPickLists setting to
                            // the query builder; all other types pass false.
                            showProposalsWithPickLists =
                                        (new TordeniaPickListProposalProviderBase(Parent.SboConnection).ShowProposalsWithPickLists());
                            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                            {
                                if (dbConnection.ConnectionStringObject.ServerType == SboServerType.HANA)
                                {
                                    DbQueryBuilder builder = dbConnection.DbTool.GetQueryBuilder();
                                    m_resultsDataTableCurrent.ExecuteQuery($"CALL {builder.AsIdentifier("TORDENIA_SP_GetGroupedInfoOpenPickListProposals")}(', ')");
                                }
                            }

                            break;
                    }


                    string viewName = null;
                    TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(Parent.SboConnection);

                    // The view name and sort order for the type come from the general provider.
                    viewName = generalProvider.GetOpenDocumentScreenViewName(documentType);
                    orderBy = generalProvider.GetOpenDocumentScreenOrderBy(documentType);

                    // Besides the view and sort order, the query gets the item code filter and the
                    // keys of the visible warehouses, so only documents for those warehouses are
                    // expected in the result.
                    string query = SboCommands.GetOpenDocumentsReportQuery(documentType, viewName, orderBy, Parent.SboConnection.DbTool, Parent.ScreenLocalizer, itemCode, LogexGuiData.GI.VisibleSboWarehouses.Keys,showProposalsWithPickLists);
                    // Fills the current data table and so defines the columns that SetGridOptions
                    // works on.
                    m_resultsDataTableCurrent.ExecuteQuery( query);

                    ((SAPbouiCOM.IForm)InternalSboFormObject).Settings.MatrixUID = m_resultsGridCurrent.UniqueID;
                    ((SAPbouiCOM.IForm)InternalSboFormObject).Settings.Enabled = true;

                    //Document Grids.
                    m_resultsGridCurrent.LocalizationKey = generalProvider.GetOpenDocumentScreenLocalizationKey(documentType);

                    // The grid's localization key is chosen per type first, then the localizer
                    // applies it to the grid.
                    Parent.ScreenLocalizer.LocalizeSboControl(m_resultsGridCurrent);


                    // SetGridOptions walks the grid's columns, so it must run after the query that
                    // creates them.
                    SetGridOptions(documentType);

                    // set the buttons' text
                    this.m_closeButton.Visible = true;
                    // Button sets per type: weigh orders get print on button 2; pick lists get
                    // unlock wave, print, new wave and bulk change on buttons 1 to 4; proposals
                    // get buttons 1 and 2; sales shippings get print report and create deliveries.
                    // Routes, move orders and any type that falls to default, containers included,
                    // get no numbered buttons.
                    switch (documentType)
                    {

                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.WeighOrder:
                            this.m_button1.Visible = false;
                            this.m_button2.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.BtnXPrint");
                            this.m_button2.Visible = true;
                            this.m_button3.Visible = false;
                            this.m_button4.Visible = false;
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                            this.m_button1.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.Btn1UnlockWave");
                            this.m_button1.Visible = true;
                            this.m_button2.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.BtnXPrint");
                            this.m_button2.Visible = true;
                            this.m_button3.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.BtnXMakeNewWave");
                            this.m_button3.Visible = true;
                            this.m_button4.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.BtnBulkChange");
                            this.m_button4.Visible = true;
                            // Close authorization for pick lists: Disabled greys out the close
                            // button, Hidden hides it, and Enabled leaves both settings untouched
                            // here.
                            switch (m_closePickListButtonAuthorization)
                            {
                                case TordeniaUserGroupAuthorizationCodes.Disabled:
                                    m_closeButton.Enabled = false;
                                    break;
                                case TordeniaUserGroupAuthorizationCodes.Hidden:
                                    m_closeButton.Visible = false;
                                    break;
                            }
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                            this.m_button1.Visible = false;
                            this.m_button2.Visible = false;
                            this.m_button3.Visible = false;
                            this.m_button4.Visible = false;
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                            this.m_button1.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.Btn1PicklistProposal");
                            this.m_button2.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.Btn2PicklistProposal");
                            this.m_button1.Visible = true;
                            this.m_button2.Visible = true;
                            this.m_button3.Visible = false;
                            this.m_button4.Visible = false;
                            // The same authorization rule for proposals, read from the proposal
                            // close authorization field.
                            switch (m_closePickListProposalButtonAuthorization)
                            {
                                case TordeniaUserGroupAuthorizationCodes.Disabled:
                                    m_closeButton.Enabled = false;
                                    break;
                                case TordeniaUserGroupAuthorizationCodes.Hidden:
                                    m_closeButton.Visible = false;
                                    break;
                            }
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                            this.m_button1.Visible = false;
                            this.m_button2.Visible = false;
                            this.m_button3.Visible = false;
                            this.m_button4.Visible = false;
                            break;
                        case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                            this.m_button1.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.Btn1PrintTordeniaSalesShipping");
                            this.m_button1.Visible = true;
                            this.m_button2.Caption = GetLocalizedMessage("Logex.AddOn.OpenDocumentsReportForm.Btn2TordeniaSalesShipping2SboSalesDelivery");
                            this.m_button2.Visible = true;
                            this.m_button3.Visible = false;
                            this.m_button4.Visible = false;
                            break;
                        default:
                            this.m_button1.Visible = false;
                            this.m_button2.Visible = false;
                            this.m_button3.Visible = false;
                            this.m_button4.Visible = false;
                            break;
                    }

                    // An empty or null filter clears both item fields, so an unfiltered load never
                    // leaves an old item code on screen.
                    if (String.IsNullOrEmpty(itemCode))
                    {
                        this.m_txtItemName.Value = "";
                        this.m_txtItem.Value = "";
                    }
                } //freezer
            }
            catch (Exception ex)
            {
                // A failed load is reported here; callers never see the exception.
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
        }

        #endregion

        #region Additional Methods

        /// <summary>
        /// Changes the PickListStatus column into a combo box through the underlying grid column
        /// object. It then adds one valid value per stored status letter, so the grid shows each
        /// code by its localized description.
        /// </summary>
        private void CreatePickListStatusComboboxColumn(SboGrid grid)
        {
            ((SAPbouiCOM.IGridColumn)((SAPbouiCOM.IGridColumns)((SAPbouiCOM.IGrid)grid.InternalSboGridObject).Columns).Item("PickListStatus")).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;
       
            SboGridComboBoxColumn comboBoxColumn = grid.Columns.GetColumn<SboGridComboBoxColumn>("PickListStatus");
            comboBoxColumn.DisplayValidValueDescription = true;

            // Each status code is shown by its localized description, looked up by the key
            // "TordeniaPickListStatus.<code>".
            comboBoxColumn.ValidValues.Add('N'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'N'));
            comboBoxColumn.ValidValues.Add('A'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'A'));
            comboBoxColumn.ValidValues.Add('C'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'C'));
            comboBoxColumn.ValidValues.Add('F'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'F'));
            comboBoxColumn.ValidValues.Add('K'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'K'));
            comboBoxColumn.ValidValues.Add('E'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'E'));
            comboBoxColumn.ValidValues.Add('T'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'T'));
            comboBoxColumn.ValidValues.Add('I'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'I'));
            comboBoxColumn.ValidValues.Add('L'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'L'));
            comboBoxColumn.ValidValues.Add('P'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'P'));
            comboBoxColumn.ValidValues.Add('S'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'S'));
            comboBoxColumn.ValidValues.Add('R'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaPickListStatus.{0}", 'R'));
        }


        /// <summary>
        /// Changes the given column into a combo box that shows the stored "N" and "Y" values by
        /// the localized No and Yes texts.
        /// </summary>
        private void CreateBooleanComboboxColumn(SboGrid grid, string columnID)
        {
            ((SAPbouiCOM.IGridColumn)((SAPbouiCOM.IGridColumns)((SAPbouiCOM.IGrid)grid.InternalSboGridObject).Columns).Item(columnID)).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;

            SboGridComboBoxColumn comboBoxColumn = grid.Columns.GetColumn<SboGridComboBoxColumn>(columnID);
            comboBoxColumn.DisplayValidValueDescription = true;

            comboBoxColumn.ValidValues.Add("N".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.Boolean.No"));
            comboBoxColumn.ValidValues.Add("Y".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.Boolean.Yes"));
        }

        /// <summary>
        /// Changes the given column into a combo box for the move order status letters C, N and P,
        /// each labelled from TordeniaMoveOrderStatus.&lt;code&gt;.
        /// </summary>
        private void CreateMoveOrderStatusComboboxColumn(SboGrid grid, string columnID)
        {
            ((SAPbouiCOM.IGridColumn)((SAPbouiCOM.IGridColumns)((SAPbouiCOM.IGrid)grid.InternalSboGridObject).Columns).Item(columnID)).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;

            SboGridComboBoxColumn comboBoxColumn = grid.Columns.GetColumn<SboGridComboBoxColumn>(columnID);
            comboBoxColumn.DisplayValidValueDescription = true;

            comboBoxColumn.ValidValues.Add('C'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaMoveOrderStatus.{0}", 'C'));
            comboBoxColumn.ValidValues.Add('N'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaMoveOrderStatus.{0}", 'N'));
            comboBoxColumn.ValidValues.Add('P'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaMoveOrderStatus.{0}", 'P'));
        }

        private void CreateWeighStrategyComboboxColumn(SboGrid grid, string columnID)
        {
            ((SAPbouiCOM.IGridColumn)((SAPbouiCOM.IGridColumns)((SAPbouiCOM.IGrid)grid.InternalSboGridObject).Columns).Item(columnID)).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;

            SboGridComboBoxColumn comboBoxColumn = grid.Columns.GetColumn<SboGridComboBoxColumn>(columnID);
            comboBoxColumn.DisplayValidValueDescription = true;

            comboBoxColumn.ValidValues.Add("I".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaWeighStrategy.{0}", "I"));
            comboBoxColumn.ValidValues.Add("O".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaWeighStrategy.{0}", "O"));
        }


        /// <summary>
        /// Changes the given column into a combo box for the document status letters O and C,
        /// labelled from TordeniaDocumentStatus.&lt;code&gt;.
        /// </summary>
        private void CreateDocumentStatusComboboxColumn(SboGrid grid, string columnID)
        {
            ((SAPbouiCOM.IGridColumn)((SAPbouiCOM.IGridColumns)((SAPbouiCOM.IGrid)grid.InternalSboGridObject).Columns).Item(columnID)).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;

            SboGridComboBoxColumn comboBoxColumn = grid.Columns.GetColumn<SboGridComboBoxColumn>(columnID);
            comboBoxColumn.DisplayValidValueDescription = true;

            comboBoxColumn.ValidValues.Add('O'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaDocumentStatus.{0}", 'O'));
            comboBoxColumn.ValidValues.Add('C'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaDocumentStatus.{0}", 'C'));

        }

        /// <summary>
        /// Changes the given column into a combo box for the move order type letters M, A, R, W and
        /// P, labelled from Logex.AddOn.MoveOrderType.&lt;code&gt;.
        /// </summary>
        private void CreateMoveOrderTypeComboboxColumn(SboGrid grid, string columnID)
        {
            ((SAPbouiCOM.IGridColumn)((SAPbouiCOM.IGridColumns)((SAPbouiCOM.IGrid)grid.InternalSboGridObject).Columns).Item(columnID)).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;

            SboGridComboBoxColumn comboBoxColumn = grid.Columns.GetColumn<SboGridComboBoxColumn>(columnID);
            comboBoxColumn.DisplayValidValueDescription = true;

            comboBoxColumn.ValidValues.Add('M'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.MoveOrderType.{0}", 'M'));
            comboBoxColumn.ValidValues.Add('A'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.MoveOrderType.{0}", 'A'));
            comboBoxColumn.ValidValues.Add('R'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.MoveOrderType.{0}", 'R'));
            comboBoxColumn.ValidValues.Add('W'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.MoveOrderType.{0}", 'W'));
            comboBoxColumn.ValidValues.Add('P'.ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("Logex.AddOn.MoveOrderType.{0}", 'P'));

        }

        /// <summary>
        /// Changes the given column into a combo box that shows each container type code by its
        /// localized label.
        /// </summary>
        private void CreateContainerTypeComboboxColumn(SboGrid grid, string columnID)
        {
            ((SAPbouiCOM.IGridColumn)((SAPbouiCOM.IGridColumns)((SAPbouiCOM.IGrid)grid.InternalSboGridObject).Columns).Item(columnID)).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;

            SboGridComboBoxColumn comboBoxColumn = grid.Columns.GetColumn<SboGridComboBoxColumn>(columnID);
            comboBoxColumn.DisplayValidValueDescription = true;

            // These codes are matched as text against the ContainerType values the query returns.
            // The labels come from "TordeniaContainerType.<code>".
            comboBoxColumn.ValidValues.Add("22".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaContainerType.{0}", "22"));
            comboBoxColumn.ValidValues.Add("17".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaContainerType.{0}", "17"));
            comboBoxColumn.ValidValues.Add("TORDENIA_RTHE".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaContainerType.{0}", "TORDENIA_RTHE"));

        }

        /// <summary>
        /// Changes the given column into a combo box for the container status letters C, D, T and
        /// O, labelled from TordeniaContainerStatus.&lt;code&gt;.
        /// </summary>
        private void CreateContainerStatusComboboxColumn(SboGrid grid, string columnID)
        {
            ((SAPbouiCOM.IGridColumn)((SAPbouiCOM.IGridColumns)((SAPbouiCOM.IGrid)grid.InternalSboGridObject).Columns).Item(columnID)).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;

            SboGridComboBoxColumn comboBoxColumn = grid.Columns.GetColumn<SboGridComboBoxColumn>(columnID);
            comboBoxColumn.DisplayValidValueDescription = true;

            comboBoxColumn.ValidValues.Add("C".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaContainerStatus.{0}", "C"));
            comboBoxColumn.ValidValues.Add("D".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaContainerStatus.{0}", "D"));
            comboBoxColumn.ValidValues.Add("T".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaContainerStatus.{0}", "T"));
            comboBoxColumn.ValidValues.Add("O".ToString(), Parent.ScreenLocalizer.GetMessageWithParameterizedKey("TordeniaContainerStatus.{0}", "O"));
        }

        /// <summary>
        /// Sets the grid options for columns.
        /// </summary>
        private void SetGridOptions(OpenDocumentsScreenController.OpenDocumentsScreenDocumentType type)
        {
            // Every column becomes sortable, and the column with id kEY_DocEntry is hidden. Per
            // type, listed columns are then turned into combo boxes or given a link type.
            for (int i = 0; i < m_resultsGridCurrent.Columns.Count; i++)
            {
                m_resultsGridCurrent.Columns[i].Sortable = true;
                if (string.Compare(m_resultsGridCurrent.Columns[i].UniqueID, "kEY_DocEntry", StringComparison.Ordinal) == 0)
                {
                    m_resultsGridCurrent.Columns[i].Visible = false;
                }

                // The type switch runs for each column, so a conversion happens when the loop
                // reaches the matching column id, whatever its position.
                switch (type)
                {
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "PickListStatus")
                        {
                            CreatePickListStatusComboboxColumn(m_resultsGridCurrent);
                        }

                        if (m_resultsGridCurrent.Columns[i].UniqueID == "IsPrinted")
                        {
                            CreateBooleanComboboxColumn(m_resultsGridCurrent, m_resultsGridCurrent.Columns[i].UniqueID);
                        }

                        if (m_resultsGridCurrent.Columns[i].UniqueID == "CardCode" && string.Compare(m_resultsGridCurrent.Columns[i].UniqueID, "CardCode", StringComparison.Ordinal) == 0)
                        {
                            // CardCode gets the business partner type, so
                            // m_resultsGrid_LinkPressed leaves its link to the platform.
                            m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("CardCode").LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.BusinessPartner);
                        }

                        if (m_resultsGridCurrent.Columns[i].UniqueID == "RouteKey" && string.Compare(m_resultsGridCurrent.Columns[i].UniqueID, "RouteKey", StringComparison.Ordinal) == 0)
                        {
                            // RouteKey is marked with m_linkedObjectTypeToUse, so clicking it
                            // opens the route detail form through m_resultsGrid_LinkPressed.
                            m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("RouteKey").LinkedObjectType = m_linkedObjectTypeToUse;
                        }
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "HasPickList")
                        {
                            CreateBooleanComboboxColumn(m_resultsGridCurrent, m_resultsGridCurrent.Columns[i].UniqueID);
                        }

                        if (m_resultsGridCurrent.Columns[i].UniqueID == "CardCode" && string.Compare(m_resultsGridCurrent.Columns[i].UniqueID, "CardCode", StringComparison.Ordinal) == 0)
                        {
                            m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("CardCode").LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.BusinessPartner);
                        }

                        if (m_resultsGridCurrent.Columns[i].UniqueID == "RouteLineDocEntry" && string.Compare(m_resultsGridCurrent.Columns[i].UniqueID, "RouteLineDocEntry", StringComparison.Ordinal) == 0)
                        {
                            // RouteLineDocEntry is marked the same way and opens the route detail
                            // form from a proposal row.
                            m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("RouteLineDocEntry").LinkedObjectType = m_linkedObjectTypeToUse;
                        }
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "MoveLogUnitIn1Time")
                        {
                            CreateBooleanComboboxColumn(m_resultsGridCurrent, m_resultsGridCurrent.Columns[i].UniqueID);
                        }
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "MoveOrderStatus")
                        {
                            CreateMoveOrderStatusComboboxColumn(m_resultsGridCurrent, m_resultsGridCurrent.Columns[i].UniqueID);
                        }
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "MoveOrderType")
                        {
                            CreateMoveOrderTypeComboboxColumn(m_resultsGridCurrent, m_resultsGridCurrent.Columns[i].UniqueID);
                        }

                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                    
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "CardCode" && string.Compare(m_resultsGridCurrent.Columns[i].UniqueID,"CardCode",StringComparison.Ordinal) == 0)
                        {
                            m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("CardCode").LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.BusinessPartner);
                        }
                        break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "ContainerType")
                        {
                            CreateContainerTypeComboboxColumn(m_resultsGridCurrent, m_resultsGridCurrent.Columns[i].UniqueID);
                        }
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "ContainerStatus")
                        {
                            CreateContainerStatusComboboxColumn(m_resultsGridCurrent, m_resultsGridCurrent.Columns[i].UniqueID);
                        }
                    break;
                    case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.WeighOrder:
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "DocEntry")
                        {
                            // For weigh orders, DocEntry is marked inside the loop; BaseEntry and
                            // ItemCode get production order and item types, which the platform
                            // handles.
                            m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("DocEntry").LinkedObjectType = m_linkedObjectTypeToUse;
                        }

                        if (m_resultsGridCurrent.Columns[i].UniqueID == "BaseEntry")
                        {
                            m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("BaseEntry").LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.ProductionOrder);
                        }
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "ItemCode")
                        {
                            m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("ItemCode").LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Items);
                        }
                        if (m_resultsGridCurrent.Columns[i].UniqueID == "U_TORDENIA_WOST")
                        {
                            CreateWeighStrategyComboboxColumn(m_resultsGridCurrent, m_resultsGridCurrent.Columns[i].UniqueID);
                        }

                        if (m_resultsGridCurrent.Columns[i].UniqueID == "DocStatus")
                        {
                            CreateDocumentStatusComboboxColumn(m_resultsGridCurrent,
                                                              m_resultsGridCurrent.Columns[i]
                                                                                  .UniqueID);

                        }
                    break;
                }
            }

            // After the loop, the DocEntry column of each listed type is marked so its link opens
            // this add-on's document form. Types without a case here, weigh orders included, mark
            // column 0 instead.
            switch (type)
            {
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                    m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("DocEntry").LinkedObjectType = m_linkedObjectTypeToUse;
                    break;
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                    m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("DocEntry").LinkedObjectType = m_linkedObjectTypeToUse;
                    break;
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                    m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("DocEntry").LinkedObjectType = m_linkedObjectTypeToUse;
                    break;
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                   m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("DocEntry").LinkedObjectType = m_linkedObjectTypeToUse;
                    break;
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                    m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("DocEntry").LinkedObjectType = m_linkedObjectTypeToUse;
                    break;
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:
                    m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>("DocEntry").LinkedObjectType = m_linkedObjectTypeToUse;
                    break;
                default:
                    m_resultsGridCurrent.Columns.GetColumn<SboGridEditTextColumn>(0).LinkedObjectType = m_linkedObjectTypeToUse;
                    break;
            }
        }
        #endregion



        #region Instance Variables
        /// <summary>
        /// True from construction, so an empty item field does not reload until a filtered load has
        /// cleared it; see m_txtItem_KeyDown.
        /// </summary>
        private bool m_justLoadedAfterItemEmpty = true;
        #endregion

        /// <summary>
        /// Records whether OnRightClick added the close menu entry, so the after-action event
        /// removes it only in that case.
        /// </summary>
        private bool isSubMenuCreated;

        /// <summary>
        /// Document type key (integer as text) mapped to that type's grid and data table; filled
        /// once in Initialize and read by LoadFormData.
        /// </summary>
        private TordeniaDictionary<string, KeyValuePair<SboGrid, SboDataTable>> m_listOfGrids;

        /// <summary>
        /// Close authorizations for proposals and pick lists, read in Initialize. They decide the
        /// close menu entry in OnRightClick and the close button state in LoadFormData.
        /// </summary>
        private TordeniaUserGroupAuthorizationCodes m_closePickListProposalButtonAuthorization;
        private TordeniaUserGroupAuthorizationCodes m_closePickListButtonAuthorization;

        /// <summary>
        /// The warehouse object type string is used as a marker on document key columns.
        /// m_resultsGrid_LinkPressed intercepts only links whose column carries exactly this value,
        /// and all other link types pass through to the platform.
        /// </summary>
        private string m_linkedObjectTypeToUse =
            SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Warehouses);
        
        /// <summary>
        /// Grid row of the last right-click, kept for the close entry in OnAllMenuEvents.
        /// </summary>
        private int m_rightClickRowNumber;
    }
}

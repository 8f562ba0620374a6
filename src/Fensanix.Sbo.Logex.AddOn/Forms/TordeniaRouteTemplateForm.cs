/*
 * Maintains route templates in an SBO form: a header with code, name, weekday, loading dock and
 * canceled flag, and a matrix of ordered stops, each naming a customer and optionally one of its
 * ship-to addresses. Stops are kept in an in-memory DataTable (CurrentStops) that every stop edit
 * rewrites; UpdateStops pushes it through an SboDataTable sorted by Sequence into the matrix, and
 * SaveFormData merges it back into the CurrentRouteTemplate business object by InternalKey before
 * adding or updating it through TordeniaRouteTemplateProvider. The record navigation, Find and Add
 * overrides and LoadTemplate all load a template through LoadFormData, which fills
 * CurrentRouteTemplate and CurrentStops and then refreshes the controls. In Add mode, stop edits
 * first save the new template through AddRouteTemplateIfNeeded, so stops are added to a stored
 * template. OnFormClose offers to save pending updates, and it cancels one close after
 * PressOkButton has opened or saved a template.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Gui;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Registers the form as built in code. The form type given here is also the form type that
    /// AddFormattedSearchToRouteTemplateCodeTextBox stores the code field's formatted search under,
    /// so the two strings must stay equal.
    /// </summary>
    [SboForm((SboFormLoadType.GuiByCode), "TORDENIA_0006", "TORDENIA_0006")]
    public class TordeniaRouteTemplateForm : SboForm
    {
        #region Definitions

        /// <summary>
        /// Unique IDs of the form items, user data sources, the stops data table with its columns,
        /// and the choose-from-list. Matrix columns and data table columns are paired by number
        /// through BindDataTable in Initialize: column 1 is the sequence, 2 the card code, 3 the
        /// card name, 4 the ship-to code and 5 the address.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Also assigned to DefButton in Initialize, so the form's default action runs through
            /// m_okButton_Click and PressOkButton.
            /// </summary>
            public const string OK_BUTTON_ID = "1";
            public const string STATIC_TEXT_ID = "TORDENIA_0001";

            public const string MATRIX_ID = "TORDENIA_0002";
            public const string DATA_TABLE_ID = "TORDENIA_0003";

            public const string CODE_EDIT_TEXT_ID = "TORDENIA_0004";
            public const string CODE_STATIC_TEXT_ID = "TORDENIA_0005";

            public const string NAME_EDIT_TEXT_ID = "TORDENIA_0006";
            public const string NAME_STATIC_TEXT_ID = "TORDENIA_0007";

            public const string MATRIX_COLUMN_1_ID = "TORDENIA_0008";
            public const string MATRIX_COLUMN_2_ID = "TORDENIA_0009";
            public const string MATRIX_COLUMN_3_ID = "TORDENIA_0010";

            public const string DATA_TABLE_COLUMN_1_ID = "TORDENIA_0011";
            public const string DATA_TABLE_COLUMN_2_ID = "TORDENIA_0012";
            public const string DATA_TABLE_COLUMN_3_ID = "TORDENIA_0013";

            public const string CHOOSE_FROM_LIST_ID = "TORDENIA_0014";

            public const string USER_DATA_SOURCE_ID = "TORDENIA_0015";

            public const string UP_BUTTON_ID = "TORDENIA_0016";
            public const string DOWN_BUTTON_ID = "TORDENIA_0017";

            public const string ADD_BUTTON_ID = "TORDENIA_0018";
            public const string DELETE_BUTTON_ID = "TORDENIA_0019";
            /// <summary>
            /// OnFormClose compares m_lastButtonClicked with this ID and skips the save prompt when
            /// the form was closed through this button.
            /// </summary>
            public const string CANCEL_BUTTON_ID = "TORDENIA_0020";

            public const string MATRIX_COLUMN_4_ID = "TORDENIA_0021";
            public const string MATRIX_COLUMN_5_ID = "TORDENIA_0022";

            public const string DATA_TABLE_COLUMN_4_ID = "TORDENIA_0023";
            public const string DATA_TABLE_COLUMN_5_ID = "TORDENIA_0024";

            public const string WEEKDAY_STATIC_TEXT_ID = "TORDENIA_0025";
            public const string WEEKDAY_COMBO_BOX_ID = "TORDENIA_0026";

            /// <summary>
            /// The code and name user data sources are created with lengths 8 and 100, matching the
            /// MaxLength of the edit texts bound to them.
            /// </summary>
            public const string CODE_USER_DATA_SOURCE_ID = "TORDENIA_0027";
            public const string NAME_USER_DATA_SOURCE_ID = "TORDENIA_0028";

            public const string LOADING_DOCK_COMBOBOX_ID = "TORDENIA_0029";
            public const string LOADING_DOCK_STATIC_TEXT_ID = "TORDENIA_0030";

            /// <summary>
            /// Used as the UID of the Y/N canceled combo box, m_cmbCanceled, and as the LinkTo
            /// target of its label.
            /// </summary>
            public const string CANCELED_EDIT_ID = "TORDENIA_0031";
            public const string CANCELED_STATIC_TEXT_ID = "TORDENIA_0032";
        }

        #endregion

        #region Controls

        private SboButton m_okButton;
        private SboButton m_cancelButton;

        private SboButton m_upButton;
        private SboButton m_downButton;

        private SboButton m_addButton;
        private SboButton m_deleteButton;

        private SboStaticText m_codeStaticText;
        private SboStaticText m_nameStaticText;
        private SboStaticText m_weekdayStaticText;
        private SboStaticText m_loadingDockStaticText;

        private SboEditText m_codeEditText;
        private SboEditText m_nameEditText;
        private SboComboBox m_weekdayComboBox;
        private SboComboBox m_loadingDockComboBox;

        /// <summary>
        /// SBO data table behind the matrix. UpdateStops reloads it from CurrentStops sorted by
        /// Sequence, so its zero-based row index is also the stop's position in sequence order; the
        /// add, delete, up and down handlers read sequences by that index.
        /// </summary>
        SboDataTable m_stopsDataTable;
        SboDataTableColumn m_stopsDataTableSequenceColumn;
        SboDataTableColumn m_stopsDataTableCardCodeColumn;
        SboDataTableColumn m_stopsDataTableCardNameColumn;
        SboDataTableColumn m_stopsDataTableShipToCodeColumn;
        SboDataTableColumn m_stopsDataTableAddressColumn;

        /// <summary>
        /// Shows one line per stop. Matrix rows count from 1, so data table row i is matrix row i +
        /// 1; this is the reason for the offsets passed to SelectRow in the add, up and down
        /// handlers.
        /// </summary>
        private SboMatrix m_stopsMatrix;
        private SboMatrixEditTextColumn m_stopsMatrixSequenceColumn;
        /// <summary>
        /// Card code cells link to the business partner object and open the customer
        /// choose-from-list; the chosen partner reaches the stop through
        /// m_stopsMatrix_ChooseFromList.
        /// </summary>
        private SboMatrixLinkedButtonColumn m_stopsMatrixCardCodeColumn;
        private SboMatrixEditTextColumn m_stopsMatrixCardNameColumn;
        /// <summary>
        /// The valid values of this combo column belong to the whole column; m_stopsMatrix_Click
        /// rebuilds them from the clicked row's customer before the user picks an address.
        /// </summary>
        private SboMatrixComboBoxColumn m_stopsMatrixShipToCodeColumn;
        private SboMatrixEditTextColumn m_stopsMatrixAddressColumn;
        #endregion

        #region Data Sources

        /// <summary>
        /// Values shown in the code and name fields. UpdateCodeNameWeekdayDock writes through these
        /// data sources and does not set the edit text values directly.
        /// </summary>
        private SboUserDataSource m_codeUserDataSource;
        private SboUserDataSource m_nameUserDataSource;

        #endregion

        #region Choose from lists

        /// <summary>
        /// Business partner list restricted to CardType "C" and attached to the card code column.
        /// </summary>
        private SboChooseFromList m_cardCodeChooseFromList;
        private SboStaticText m_canceledStaticText;
        private SboComboBox m_cmbCanceled;

        #endregion

        /// <summary>
        /// Business object being edited. It is null after ClearFormData, so in Find mode the key
        /// and select handlers that check for null store nothing. Header handlers write into it
        /// directly, while stop edits stay in CurrentStops until SaveFormData copies them across.
        /// </summary>
        private TordeniaRouteTemplate m_currentRouteTemplate;
        public TordeniaRouteTemplate CurrentRouteTemplate
        {
            get
            {
                return m_currentRouteTemplate;
            }
            internal set
            {
                m_currentRouteTemplate = value;
            }
        }

        /// <summary>
        /// Stops as rows with Sequence, CardCode, CardName, ShipToCode, ShipToAddress and
        /// InternalKey columns. A row added on screen has a null InternalKey until it is saved.
        /// SaveFormData treats such rows as new stops, and treats a keyed stop that has no row here
        /// as deleted.
        /// </summary>
        private DataTable m_currentStops;
        public DataTable CurrentStops
        {
            get
            {
                return m_currentStops;
            }
            internal set
            {
                m_currentStops = value;
            }
        }

        /// <summary>
        /// UID of the last OK or Cancel button pressed. OnFormClose reads it to tell a close
        /// through Cancel from any other close.
        /// </summary>
        private string m_lastButtonClicked = null;

        /// <summary>
        /// When true, OnFormClose cancels the next close once and clears the flag, so the form
        /// stays open after PressOkButton has opened a template from Find mode or saved a new one
        /// from Add mode.
        /// </summary>
        private bool m_suppressNextFormClose = false;

        /// <summary>
        /// Logger for this form's type. The OK handler and OnFormClose log caught exceptions at
        /// debug level before showing the message in the status bar.
        /// </summary>
        private static readonly ILog s_log =
           LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Creates no items; every control field stays null until Initialize runs, which is why
        /// OnResize checks m_stopsMatrix before moving anything.
        /// </summary>
        public TordeniaRouteTemplateForm(SboAddOn parent, string formUID, SboForm parentForm)
               : base(parent, formUID, parentForm)
        {
        }


        /// <summary>
        /// Initializes the controls of the route template form.
        /// </summary>
        public override void Initialize()
        {
            // The base setup runs before any data source, item, list or data table is added to
            // this form below.
            base.Initialize();

            this.Title = "Route Templates";
            this.LocalizationKey = "Logex.AddOn.RouteTemplateForm";

            #region Variables

            // Initial client size. Right-hand controls are placed relative to its width and bottom
            // buttons relative to its height, and OnResize repeats the same offsets when the form
            // is resized.
            Size formClientSize = this.ClientSize;
            #endregion

            #region Data Sources

            // Lengths 8 and 100 match the MaxLength of the code and name edit texts bound to these
            // sources.
            this.m_codeUserDataSource = this.UserDataSources.Add(Definitions.CODE_USER_DATA_SOURCE_ID, 8);
            this.m_nameUserDataSource = this.UserDataSources.Add(Definitions.NAME_USER_DATA_SOURCE_ID, 100);

            #endregion

            #region Code EditText

            this.m_codeEditText = this.Controls.Add<SboEditText>(Definitions.CODE_EDIT_TEXT_ID);
            this.m_codeEditText.Location = new Point(75, 10);
            this.m_codeEditText.Size = new Size(80, 14);
            this.m_codeEditText.MaxLength = 8;
            this.m_codeEditText.LinkTo = Definitions.CODE_STATIC_TEXT_ID;
            // With AffectsFormMode off, typing a code does not change the form mode, so entering
            // search criteria in Find mode or a new code in Add mode leaves the mode alone.
            this.m_codeEditText.AffectsFormMode = false;
            // Detect Value Change
            this.m_codeEditText.KeyDown += this.m_codeEditText_KeyDown;

            // Bound to the code user data source, which UpdateCodeNameWeekdayDock fills when a
            // template is loaded.
            this.m_codeEditText.BindToUserDataSource(Definitions.CODE_USER_DATA_SOURCE_ID);
            #endregion

            #region Static Code

            this.m_codeStaticText = this.Controls.Add<SboStaticText>(Definitions.CODE_STATIC_TEXT_ID);
            this.m_codeStaticText.Location = new Point(10, 10);
            this.m_codeStaticText.Size = new Size(65, 14);
            this.m_codeStaticText.LinkTo = Definitions.CODE_EDIT_TEXT_ID;
            this.m_codeStaticText.Caption = "Code";
            this.m_codeStaticText.LocalizationKey = "Logex.AddOn.RouteTemplateForm.LblCode";


            // Attaches the route template user query to the code field as a formatted search; this
            // writes to the database each time the form is initialized.
            AddFormattedSearchToRouteTemplateCodeTextBox();


            #endregion

            #region Name EditText

            this.m_nameEditText = this.Controls.Add<SboEditText>(Definitions.NAME_EDIT_TEXT_ID);
            this.m_nameEditText.Location = new Point(75, 25);
            this.m_nameEditText.Size = new Size(200, 14);
            this.m_nameEditText.MaxLength = 100;
            this.m_nameEditText.LinkTo = Definitions.NAME_STATIC_TEXT_ID;
            // Unlike the code field, changing the name switches the form mode, so edits to a
            // loaded template are treated as pending changes.
            this.m_nameEditText.AffectsFormMode = true;

            // Detect Value Change
            this.m_nameEditText.KeyDown += this.m_nameEditText_KeyDown;

            // Bound to the name user data source that UpdateCodeNameWeekdayDock fills from the
            // loaded template.
            this.m_nameEditText.BindToUserDataSource(Definitions.NAME_USER_DATA_SOURCE_ID);
            #endregion

            #region Static Name

            this.m_nameStaticText = this.Controls.Add<SboStaticText>(Definitions.NAME_STATIC_TEXT_ID);
            this.m_nameStaticText.Location = new Point(10, 25);
            this.m_nameStaticText.Size = new Size(65, 14);
            this.m_nameStaticText.LinkTo = Definitions.NAME_EDIT_TEXT_ID;
            this.m_nameStaticText.Caption = "Name";
            this.m_nameStaticText.LocalizationKey = "Logex.AddOn.RouteTemplateForm.LblName";

            #endregion

            #region Weekday ComboBox

            this.m_weekdayComboBox = this.Controls.Add<SboComboBox>(Definitions.WEEKDAY_COMBO_BOX_ID);
            // Kept 100 units from the right edge; OnResize moves it again with the same offset
            // when the form width changes.
            this.m_weekdayComboBox.Location = new Point(formClientSize.Width - 100, 10);
            this.m_weekdayComboBox.Size = new Size(85, 14);

            this.m_weekdayComboBox.DisplayValidValueDescription = true;
            // Disabled until a template is loaded: UpdateCodeNameWeekdayDock enables it and
            // OnFindPressed disables it again, so the select handler always has a template to
            // write into.
            this.m_weekdayComboBox.Enabled = false;
            this.m_weekdayComboBox.LinkTo = Definitions.WEEKDAY_STATIC_TEXT_ID;
            this.m_weekdayComboBox.Select += this.m_weekdayComboBox_Select;


            // The empty value stands for a template without a weekday;
            // SetWeekdayCurrentRouteTemplate turns it into a null Weekday, and a null Weekday
            // selects this entry again on load.
            m_weekdayComboBox.ValidValues.AddLocalizedDescription("",
                "Logex.AddOn.RouteTemplateForm.CmbWeekday.ValidValue.NoWeekday",
                this.Parent.ScreenLocalizer);

            // Adds one entry per DayOfWeek member, valued by its integer as text and described by
            // a key built from its name; for example the value "1" uses the key ending in
            // ".Monday". SetWeekdayCurrentRouteTemplate parses that text back into the number.
            foreach (int dayOfWeekEnumValue in Enum.GetValues(typeof(DayOfWeek)))
            {
                this.m_weekdayComboBox.ValidValues.AddLocalizedDescription(
                        dayOfWeekEnumValue.ToString(),
                        "Logex.AddOn.RouteTemplateForm.CmbWeekday.ValidValue." + Enum.GetName(typeof(DayOfWeek), dayOfWeekEnumValue),
                        this.Parent.ScreenLocalizer);
            }

            #endregion

            #region Weekday Static Text

            this.m_weekdayStaticText = this.Controls.Add<SboStaticText>(Definitions.WEEKDAY_STATIC_TEXT_ID);
            // Label kept 200 units from the right edge, left of the weekday combo, matching the
            // offsets used in OnResize.
            this.m_weekdayStaticText.Location = new Point(formClientSize.Width - 200, 10);
            this.m_weekdayStaticText.Size = new Size(75, 14);
            this.m_weekdayStaticText.LinkTo = Definitions.WEEKDAY_COMBO_BOX_ID;
            this.m_weekdayStaticText.Caption = "Weekday";
            this.m_weekdayStaticText.LocalizationKey = "Logex.AddOn.RouteTemplateForm.LblWeekday";

            #endregion

            #region Loading Dock Combobox

            this.m_loadingDockComboBox = this.Controls.Add<SboComboBox>(Definitions.LOADING_DOCK_COMBOBOX_ID);
            this.m_loadingDockComboBox.Location = new Point(formClientSize.Width - 100, 25);
            this.m_loadingDockComboBox.Size = new Size(85, 14);
            // Disabled until a template is loaded; UpdateCodeNameWeekdayDock enables it only when
            // there is a stored dock or at least one dock to choose.
            this.m_loadingDockComboBox.Enabled = false;
            this.m_loadingDockComboBox.DisplayValidValueDescription = true;
            this.m_loadingDockComboBox.LinkTo = Definitions.LOADING_DOCK_STATIC_TEXT_ID;
            this.m_loadingDockComboBox.Select += this.m_loadingDockComboBox_Select;

            // The canceled combo is enabled here, unlike the weekday and dock combos, so its
            // handler must cope with no template being loaded.
            this.m_cmbCanceled = this.Controls.Add<SboComboBox>(Definitions.CANCELED_EDIT_ID);
            this.m_cmbCanceled.Location = new Point(75, 40);
            this.m_cmbCanceled.Size = new Size(65, 14);

            this.m_cmbCanceled.Enabled = true;
            this.m_cmbCanceled.LinkTo = Definitions.CANCELED_STATIC_TEXT_ID;
            // After a selection, the handler copies Y or N into the template's Canceled flag.
            this.m_cmbCanceled.Select += this.m_cbCanceled_Select;

            // "Y" and "N" map to Canceled true and false in SetCanceledComboCurrentRouteTemplate;
            // UpdateCodeNameWeekdayDock selects the matching value when a template loads.
            this.m_cmbCanceled.ValidValues.Add("Y", "True");
            this.m_cmbCanceled.ValidValues.Add("N", "False");

            this.m_canceledStaticText = this.Controls.Add<SboStaticText>(Definitions.CANCELED_STATIC_TEXT_ID);
            this.m_canceledStaticText.Location = new Point(10, 40);
            this.m_canceledStaticText.Size = new Size(65, 14);
            this.m_canceledStaticText.LinkTo = Definitions.CANCELED_EDIT_ID;
            this.m_canceledStaticText.Caption = "Canceled";
            this.m_canceledStaticText.LocalizationKey = "Logex.AddOn.RouteTemplateForm.LblCanceled";

            // Fills the dock choices once per form instance, from the destinations of the
            // warehouses listed in VisibleSboWarehouses. Each record's Code becomes the value
            // stored in StandardLoadingDock and its Name becomes the text shown in the combo.
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
            {
                TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(connection);

                string loadingDockValidValuesQuery = SboCommands.GetQueryGetAllDestinationsForPickList(null, LogexGuiData.GI.VisibleSboWarehouses.Keys, connection.DbTool);

                using (ISboRecordset loadingDocks = provider.RunQuery(loadingDockValidValuesQuery))
                {
                    // Reads records until the end of the recordset; an empty result leaves the
                    // combo with no valid values, which later keeps it disabled.
                    while (!loadingDocks.EoF)
                    {
                        this.m_loadingDockComboBox.ValidValues.Add(loadingDocks.GetTypedValue<string>("Code"), loadingDocks.GetTypedValue<string>("Name"));
                        loadingDocks.MoveNext();
                    }
                }
            }

            this.m_loadingDockStaticText = this.Controls.Add<SboStaticText>(Definitions.LOADING_DOCK_STATIC_TEXT_ID);
            // Label placed left of the dock combo with the same right-edge offsets that OnResize
            // uses.
            this.m_loadingDockStaticText.Location = new Point(formClientSize.Width - 200, 25);
            this.m_loadingDockStaticText.Size = new Size(75, 14);
            this.m_loadingDockStaticText.LinkTo = Definitions.LOADING_DOCK_COMBOBOX_ID;
            this.m_loadingDockStaticText.Caption = "Dock";
            this.m_loadingDockStaticText.LocalizationKey = "Logex.AddOn.RouteTemplateForm.LblLoadingDock";



            #endregion

            #region Buttons

            // Ok

            this.m_okButton = this.Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            // The bottom buttons sit 30 units above the bottom edge; OnResize resets their Top
            // when the form height changes.
            this.m_okButton.Location = new Point(10, formClientSize.Height - 30);
            this.m_okButton.Size = new Size(65, 20);
            this.m_okButton.Caption = "OK";
            this.m_okButton.Click += this.m_okButton_Click;

            // Makes the OK button the form's default, so it goes through m_okButton_Click and
            // PressOkButton.
            this.DefButton = Definitions.OK_BUTTON_ID;

            //Cancel

            this.m_cancelButton = this.Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            // Cancel records its UID before closing, which lets OnFormClose skip the save prompt.
            this.m_cancelButton.Location = new Point(80, formClientSize.Height - 30);
            this.m_cancelButton.Size = new Size(65, 20);
            this.m_cancelButton.Caption = "Cancel";
            this.m_cancelButton.Click += this.m_cancelButton_Click;
            this.m_cancelButton.LocalizationKey = "Logex.AddOn.RouteTemplateForm.BtnCancel";

            // Up

            this.m_upButton = this.Controls.Add<SboButton>(Definitions.UP_BUTTON_ID);
            // Up and down buttons stay 30 units from the right edge, next to the matrix, and swap
            // the selected stop with its neighbour.
            this.m_upButton.Location = new Point(formClientSize.Width - 30, 80);
            this.m_upButton.Size = new Size(20, 20);
            this.m_upButton.ImagePath = "BUTTONUP";
            this.m_upButton.Click += this.m_upButton_Click;

            // Down

            this.m_downButton = this.Controls.Add<SboButton>(Definitions.DOWN_BUTTON_ID);
            this.m_downButton.Location = new Point(formClientSize.Width - 30, 105);
            this.m_downButton.Size = new Size(20, 20);
            this.m_downButton.ImagePath = "BUTTONDOWN";
            this.m_downButton.Click += this.m_downButton_Click;

            // Add client

            this.m_addButton = this.Controls.Add<SboButton>(Definitions.ADD_BUTTON_ID);
            this.m_addButton.Location = new Point(320, formClientSize.Height - 30);
            this.m_addButton.Size = new Size(85, 19);
            // Add and delete stay disabled until a template is loaded; UpdateCodeNameWeekdayDock
            // enables them and OnFindPressed disables them again.
            this.m_addButton.Enabled = false;
            this.m_addButton.Caption = "Add client";
            this.m_addButton.Click += this.m_addButton_Click;
            this.m_addButton.LocalizationKey = "Logex.AddOn.RouteTemplateForm.BtnAdd";


            // Delete client

            this.m_deleteButton = this.Controls.Add<SboButton>(Definitions.DELETE_BUTTON_ID);
            // Placed beside the add button; OnResize later anchors both to the right edge.
            this.m_deleteButton.Location = new Point(410, formClientSize.Height - 30);
            this.m_deleteButton.Size = new Size(85, 19);
            this.m_deleteButton.Enabled = false;
            this.m_deleteButton.Caption = "Delete client";
            this.m_deleteButton.Click += this.m_deleteButton_Click;
            this.m_deleteButton.LocalizationKey = "Logex.AddOn.RouteTemplateForm.BtnDelete";
            #endregion

            #region Choose from lists

            // Choose-from-list over business partners, attached to the card code column further
            // below.
            this.m_cardCodeChooseFromList = this.ChooseFromLists.Add(Definitions.CHOOSE_FROM_LIST_ID, SboBusinessObjectType.BusinessPartner, false);
            // Only partners whose CardType is "C" are offered.
            this.m_cardCodeChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");
            #endregion

            #region DataTable

            // DataSource is still null here because CurrentStops is only filled by LoadFormData;
            // UpdateStops sets the real source and loads it later.
            this.m_stopsDataTable = this.DataTables.Add(Definitions.DATA_TABLE_ID);
            this.m_stopsDataTable.DataSource = this.CurrentStops;

            this.m_stopsDataTableSequenceColumn = this.m_stopsDataTable.Columns.Add(Definitions.DATA_TABLE_COLUMN_1_ID, SboDataTableColumnType.Integer);
            // Each data table column binds to a CurrentStops column by name. These names must
            // match the ones used by the handlers and by SaveFormData.
            this.m_stopsDataTableSequenceColumn.Bind("Sequence");

            this.m_stopsDataTableCardCodeColumn = this.m_stopsDataTable.Columns.Add(Definitions.DATA_TABLE_COLUMN_2_ID, SboDataTableColumnType.Text);
            this.m_stopsDataTableCardCodeColumn.Bind("CardCode");

            this.m_stopsDataTableCardNameColumn = this.m_stopsDataTable.Columns.Add(Definitions.DATA_TABLE_COLUMN_3_ID, SboDataTableColumnType.Text);
            this.m_stopsDataTableCardNameColumn.Bind("CardName");

            this.m_stopsDataTableShipToCodeColumn = this.m_stopsDataTable.Columns.Add(Definitions.DATA_TABLE_COLUMN_4_ID, SboDataTableColumnType.Text);
            this.m_stopsDataTableShipToCodeColumn.Bind("ShipToCode");

            this.m_stopsDataTableAddressColumn = this.m_stopsDataTable.Columns.Add(Definitions.DATA_TABLE_COLUMN_5_ID, SboDataTableColumnType.Text);
            this.m_stopsDataTableAddressColumn.Bind("ShipToAddress");
            #endregion

            #region Matrix

            this.m_stopsMatrix = this.Controls.Add<SboMatrix>(Definitions.MATRIX_ID);
            this.m_stopsMatrix.Location = new Point(10, 55);
            // The matrix fills the client area less 40 across and 90 down, which leaves room for
            // the header fields above and the buttons below.
            this.m_stopsMatrix.Size = formClientSize - new Size(40, 90);
            // Single selection means GetFirstSelectedMatrixRow names the one stop that the add,
            // delete, up, down and combo handlers work on.
            this.m_stopsMatrix.SelectionMode = SboMatrixSelectionMode.Single;
            this.m_stopsMatrix.Click += this.m_stopsMatrix_Click;
            this.m_stopsMatrix.ComboBoxSelect += this.m_stopsMatrix_ComboBoxSelect;
            this.m_stopsMatrix.ChooseFromList += this.m_stopsMatrix_ChooseFromList;

            this.m_stopsMatrix.LocalizationKey = "Logex.AddOn.RouteTemplateForm.MatrixStops";

            this.m_stopsMatrixSequenceColumn = this.m_stopsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.MATRIX_COLUMN_1_ID);
            this.m_stopsMatrixSequenceColumn.Title = "#";
            this.m_stopsMatrixSequenceColumn.Width = 30;
            // Sequences are not typed in. Only the add, delete, up and down handlers change them,
            // and they keep them contiguous.
            this.m_stopsMatrixSequenceColumn.Editable = false;
            this.m_stopsMatrixSequenceColumn.BindDataTable(Definitions.DATA_TABLE_ID, Definitions.DATA_TABLE_COLUMN_1_ID);

            this.m_stopsMatrixCardCodeColumn = this.m_stopsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.MATRIX_COLUMN_2_ID);
            this.m_stopsMatrixCardCodeColumn.Title = "Card Code";
            this.m_stopsMatrixCardCodeColumn.Width = 60;
            // Editable so the user can pick a customer; the choice is written back to CurrentStops
            // by the choose-from-list handler.
            this.m_stopsMatrixCardCodeColumn.Editable = true;
            this.m_stopsMatrixCardCodeColumn.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;
            this.m_stopsMatrixCardCodeColumn.BindDataTable(Definitions.DATA_TABLE_ID, Definitions.DATA_TABLE_COLUMN_2_ID);
            // Connects the customer list to this column and fills it from the partner's CardCode;
            // the selection then reaches m_stopsMatrix_ChooseFromList.
            this.m_stopsMatrixCardCodeColumn.InternalSboColumnObject.ChooseFromListUID = Definitions.CHOOSE_FROM_LIST_ID;
            this.m_stopsMatrixCardCodeColumn.InternalSboColumnObject.ChooseFromListAlias = "CardCode";

            this.m_stopsMatrixCardNameColumn = this.m_stopsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.MATRIX_COLUMN_3_ID);
            this.m_stopsMatrixCardNameColumn.Title = "Name";
            this.m_stopsMatrixCardNameColumn.Width = 120;
            // The card name is shown only. It comes from the load view or from the
            // choose-from-list and is not saved by SaveFormData.
            this.m_stopsMatrixCardNameColumn.Editable = false;
            this.m_stopsMatrixCardNameColumn.BindDataTable(Definitions.DATA_TABLE_ID, Definitions.DATA_TABLE_COLUMN_3_ID);

            this.m_stopsMatrixShipToCodeColumn = this.m_stopsMatrix.Columns.Add<SboMatrixComboBoxColumn>(Definitions.MATRIX_COLUMN_4_ID);
            this.m_stopsMatrixShipToCodeColumn.Title = "Ship To Code";
            this.m_stopsMatrixShipToCodeColumn.Width = 85;
            // Editable so a ship-to can be picked from the addresses that m_stopsMatrix_Click
            // loads for the row's customer.
            this.m_stopsMatrixShipToCodeColumn.Editable = true;
            this.m_stopsMatrixShipToCodeColumn.BindDataTable(Definitions.DATA_TABLE_ID, Definitions.DATA_TABLE_COLUMN_4_ID);

            this.m_stopsMatrixAddressColumn = this.m_stopsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.MATRIX_COLUMN_5_ID);
            this.m_stopsMatrixAddressColumn.Title = "Address";
            this.m_stopsMatrixAddressColumn.Width = 200;
            // The address is shown only; it is filled from the selected ship-to's description or
            // from the default address.
            this.m_stopsMatrixAddressColumn.Editable = false;
            this.m_stopsMatrixAddressColumn.BindDataTable(Definitions.DATA_TABLE_ID, Definitions.DATA_TABLE_COLUMN_5_ID);


            #endregion

            // Sets the form mode to manual search
            this.FormMode = SboFormMode.Find;

            // Enables the record navigation menus and disables the delete row menu
            this.EnableMenu("1290");
            this.EnableMenu("1289");
            this.EnableMenu("1288");
            this.EnableMenu("1291");
            this.DisableMenu("1293");
        }

        /// <summary>
        /// Acts only after the selection has been applied, once the combo holds the new value.
        /// </summary>
        private void m_cbCanceled_Select(object sender, SboComboBoxEventArgs e)
        {
            if (e.BeforeAction == false)
            {
                // Copies the selected Y or N into the template; nothing is stored while no
                // template is loaded.
                SetCanceledComboCurrentRouteTemplate();
            }
        }

        /// <summary>
        /// Method to perform set LoadingDock of the current RouteTemplate base on UI.
        /// </summary>
        private void m_loadingDockComboBox_Select(object sender, SboComboBoxEventArgs e)
        {
            // Acts only after the dock has been selected, so Selected already holds the new value.
            if (e.BeforeAction == false)
            {
                SetLoadingDockCurrentRouteTemplate();
            }
        }

        /// <summary>
        /// Copies the selected dock code into the template, and ignores an empty selection. A
        /// template must be loaded, which holds because the combo is enabled only after
        /// LoadFormData and OnAddPressed calls this after loading.
        /// </summary>
        private void SetLoadingDockCurrentRouteTemplate()
        {
            if (this.m_loadingDockComboBox.Selected.Value != string.Empty)
            {
                this.CurrentRouteTemplate.StandardLoadingDock = this.m_loadingDockComboBox.Selected.Value;
            }
        }

        /// <summary>
        /// Y becomes Canceled true and N becomes false. Without a template, or with an empty
        /// selection, nothing changes.
        /// </summary>
        private void SetCanceledComboCurrentRouteTemplate()
        {
            if (this.CurrentRouteTemplate != null && this.m_cmbCanceled.Selected.Value != string.Empty)
            {
                this.CurrentRouteTemplate.Canceled = (m_cmbCanceled.Selected.Value == "Y");
            }



        }
        private void SetCanceledCurrentRouteTemplate()
        {

        }

        /// <summary>
        /// Method to perform the assignment of a card code from the ChooseFromList dialog.
        /// </summary>
        private void m_stopsMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            // Does nothing unless a partner was picked, and then acts only after the choice has
            // been made.
            if (e.SelectedObjects != null)
            {
                if (e.BeforeAction == false)
                {
                    string cardCode = e.SelectedCodeValue;
                    string cardName = e.SelectedNameValue;
                    string shipToCode = null;
                    string shipToAddress = null;

                    // Looks up the partner's default ship-to address to propose for the stop. With
                    // no records, both values stay null.
                    using (SboGetShipToAddressesView addresses = new SboBusinessPartnerProvider(this.Parent.SboConnection).GetDefaultShipToAddress(cardCode))
                    {
                        if (addresses.RecordCount > 0)
                        {
                            shipToCode = addresses.Code;
                            shipToAddress = addresses.Address;
                        }
                    }

                    // With a weekday set, the provider is asked whether this customer and ship-to
                    // already sit on a template with the same weekday, given the current code.
                    // Without a weekday no check is made.
                    int? weekday = this.CurrentRouteTemplate.Weekday != null ? this.CurrentRouteTemplate.Weekday : null;
                    if (weekday != null)
                    {
                        using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                        {
                            TordeniaRouteTemplateProvider provider = new TordeniaRouteTemplateProvider(connection);

                            using (TordeniaGetRouteTemplatesForCardCodeShipToCodeAndWeekdayView templates = provider.CheckIfBusinessPartnerIsAlreadyAddedToTemplateWithTheSameWeekdayNumber(cardCode, shipToCode, weekday, this.m_codeEditText.Value))
                            {
                                if (templates.RecordCount > 0)
                                {
                                    // Shows the card code, ship-to, the other template's code and
                                    // the weekday in a Yes/No message.
                                    DialogResult shouldContinue = this.Parent.ShowMessageBoxLocalized(
                                        "Logex.AddOn.RouteTemplateForm.Messages.BusinessPartnerAlreadyAdded",
                                        MessageBoxButtons.YesNo,
                                        cardCode, shipToCode, templates.Code, weekday);

                                    // Any answer but Yes ends the handler before CurrentStops is
                                    // changed.
                                    if (shouldContinue != DialogResult.Yes)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // Get the selected row.
                    int selectedRow = this.m_stopsMatrix.GetFirstSelectedMatrixRow();
                    // The selected row's Sequence identifies the stop. CurrentStops is searched by
                    // that value, not by position, because rows inserted in the middle are
                    // appended to the DataTable and its physical order no longer follows Sequence.
                    int sequence = (int)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_1_ID, selectedRow);

                    // Get the stop row.
                    DataRow row = this.CurrentStops.Select(
                            string.Format("{0} = {1}", "Sequence", sequence.ToString()),
                            string.Format("{0} ASC", "Sequence")
                        )[0];

                    // Assign the BCO values.
                    row["CardCode"] = cardCode;
                    // The name is stored only for display; SaveFormData persists the card code but
                    // not the name.
                    row["CardName"] = cardName;

                    // The ship-to code and address are overwritten only when a default address was
                    // found.
                    if (shipToCode != null)
                    {
                        row["ShipToCode"] = shipToCode;
                        row["ShipToAddress"] = shipToAddress;
                    }

                    // Reloads the data table and matrix from CurrentStops so that the new
                    // customer, name and address appear.
                    this.UpdateStops();
                }
            }
        }

        /// <summary>
        /// Method to perform event handling for the TextBox used
        /// to manage user input on the master data.
        /// </summary>
        private void m_codeEditText_KeyDown(object sender, KeyDownEventArgs e)
        {
            // Before the key is handled: in Find mode, a Tab from the code field is cancelled and
            // Shift+F2 is sent instead, which opens the formatted search set up by
            // AddFormattedSearchToRouteTemplateCodeTextBox and does not move focus.
            if (e.BeforeAction == true)
            {
                if (e.Key == '\t' && FormMode == SboFormMode.Find && ActiveControl.UniqueID == Definitions.CODE_EDIT_TEXT_ID)
                {
                    this.Parent.Host.SendKeys("+{F2}");
                    e.Cancel = true;
                }
            }
            else
            {
                // Get the text box according to the sender.
                SboEditText textBox = sender as SboEditText;

                // Assign the corresponding TextBox to the logical fields.
                if (this.CurrentRouteTemplate != null)
                {
                    // After the key, the field's current value is copied into the template. In
                    // Find mode no template exists, so nothing is stored.
                    this.CurrentRouteTemplate.Code = textBox.Value;
                }
            }
        }

        /// <summary>
        /// Method to perform event handling for the TextBox used
        /// to manage user input on the master data.
        /// </summary>
        private void m_nameEditText_KeyDown(object sender, KeyDownEventArgs e)
        {
            // Acts after the key has been applied, so the edit text already holds the typed value.
            if (e.BeforeAction == false)
            {
                // Get the text box according to the sender.
                SboEditText textBox = sender as SboEditText;

                // Assign the corresponding TextBox to the logical fields.
                if (this.CurrentRouteTemplate != null)
                {
                    // Keeps the template's Name in step with the field. Nothing is stored while no
                    // template is loaded.
                    this.CurrentRouteTemplate.Name = textBox.Value;
                }
            }
        }

        /// <summary>
        /// Method to perform event handling for the ComboBox used
        /// to select the weekday of the route template.
        /// </summary>
        private void m_weekdayComboBox_Select(object sender, SboComboBoxEventArgs e)
        {
            if (e.BeforeAction == false)
            {
                // Copies the newly selected weekday into the template.
                this.SetWeekdayCurrentRouteTemplate();
            }
        }

        /// <summary>
        /// An empty selection clears the weekday. Any other value is parsed as a number, so "5"
        /// becomes 5, Friday in DayOfWeek numbering. This weekday is what the stop handlers use for
        /// their duplicate check.
        /// </summary>
        private void SetWeekdayCurrentRouteTemplate()
        {
            if (this.m_weekdayComboBox.Selected.Value == string.Empty)
            {
                this.CurrentRouteTemplate.Weekday = null;
            }
            else
            {
                this.CurrentRouteTemplate.Weekday = Convert.ToInt16(this.m_weekdayComboBox.Selected.Value);
            }
        }

        /// <summary>
        /// Method to perform the assignment of BCO fields according to the ShipToCode
        /// ComboBox in the Matrix.
        /// </summary>
        private void m_stopsMatrix_ComboBoxSelect(object sender, SboMatrixEventArgs e)
        {
            if (e.BeforeAction == false)
            {
                // Reads the ship-to cell of the row that raised the event. The description of its
                // selected value holds the address text that m_stopsMatrix_Click loaded with it.
                SboMatrixComboBoxCell shipToCodeColumn = this.m_stopsMatrix.GetCell<SboMatrixComboBoxCell>(Definitions.MATRIX_COLUMN_4_ID, e.Row);
                SboComboBoxValidValue selectedValidValue = null;

                if (shipToCodeColumn != null)
                {
                    selectedValidValue = shipToCodeColumn.Selected;
                }

                if (selectedValidValue != null)
                {
                    // Without a weekday, the duplicate check below is skipped.
                    int? weekday = this.CurrentRouteTemplate.Weekday != null ? this.CurrentRouteTemplate.Weekday : null;

                    // The data row is found through the selected matrix row, which
                    // m_stopsMatrix_Click selected when the cell was clicked. Its Sequence then
                    // locates the CurrentStops row.
                    int selectedRow = this.m_stopsMatrix.GetFirstSelectedMatrixRow();
                    int sequence = (int)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_1_ID, selectedRow);
                    DataRow row = this.CurrentStops.Select(
                            string.Format("{0} = {1}", "Sequence", sequence.ToString()),
                            string.Format("{0} ASC", "Sequence")
                        )[0];

                    if (weekday != null)
                    {
                        // The customer comes from CurrentStops. The check pairs it with the newly
                        // chosen ship-to code, the weekday and the current template code.
                        string cardCode = row["CardCode"].ToString();
                        string shipToCode = selectedValidValue.Value;

                        using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                        {
                            TordeniaRouteTemplateProvider provider = new TordeniaRouteTemplateProvider(connection);

                            using (TordeniaGetRouteTemplatesForCardCodeShipToCodeAndWeekdayView templates = provider.CheckIfBusinessPartnerIsAlreadyAddedToTemplateWithTheSameWeekdayNumber(cardCode, shipToCode, weekday, this.m_codeEditText.Value))
                            {
                                if (templates.RecordCount > 0)
                                {
                                    DialogResult shouldContinue = this.Parent.ShowMessageBoxLocalized(
                                        "Logex.AddOn.RouteTemplateForm.Messages.BusinessPartnerAlreadyAdded",
                                        MessageBoxButtons.YesNo,
                                        cardCode, shipToCode, templates.Code, weekday);

                                    // Any answer but Yes leaves CurrentStops and the address cell
                                    // unchanged.
                                    if (shouldContinue != DialogResult.Yes)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // The code and address are stored in CurrentStops, which SaveFormData reads
                    // later.
                    row["ShipToCode"] = selectedValidValue.Value;
                    row["ShipToAddress"] = selectedValidValue.Description;

                    SboMatrixEditTextCell cell =
                            this.m_stopsMatrix.GetCell<SboMatrixEditTextCell>(
                                Definitions.MATRIX_COLUMN_5_ID, e.Row);

                    // Only the address cell is written, and the matrix is not reloaded as a whole.
                    cell.Value = selectedValidValue.Description;
                }
            }
        }

        /// <summary>
        /// Method to perform the loading of ShipToCode valid values when a Matrix row is clicked.
        /// </summary>
        private void m_stopsMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            // Row 0 is not a stop row, so clicks on it are cancelled; stop rows start at 1.
            if (e.Row == 0)
            {
                e.Cancel = true;
            }
            else
            {
                // Clicking any cell selects its row. The button handlers and ComboBoxSelect read
                // that row back through GetFirstSelectedMatrixRow.
                this.m_stopsMatrix.SelectRow(e.Row);

                // A click on the ship-to column rebuilds the column's valid values from every
                // ship-to address of this row's customer, so the combo lists that customer's
                // addresses when it opens.
                if (e.ColumnID == Definitions.MATRIX_COLUMN_4_ID)
                {
                    int selectedRow = this.m_stopsMatrix.GetFirstSelectedMatrixRow();
                    string cardCode = (string)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_2_ID, selectedRow);

                    // Cleared first so that addresses of the previously clicked customer are not
                    // kept.
                    this.m_stopsMatrixShipToCodeColumn.ValidValues.Clear();

                    using (SboGetShipToAddressesView addresses = new SboBusinessPartnerProvider(this.Parent.SboConnection).GetShipToAddresses(cardCode))
                    {
                        if (addresses.RecordCount > 0)
                        {
                            while (addresses.EoF == false)
                            {
                                this.m_stopsMatrixShipToCodeColumn.ValidValues.Add(
                                        addresses.Code,
                                        addresses.Address
                                    );

                                addresses.MoveNext();
                            }
                        }
                    }
                }
            }
        }

        private void m_deleteButton_Click(object sender, SboButtonEventArgs e)
        {
            // In Add mode the new template is saved first, which switches the form to Update.
            AddRouteTemplateIfNeeded();
            // Get first selected row.
            int selectedRow = this.m_stopsMatrix.GetFirstSelectedMatrixRow();
            // GetFirstSelectedMatrixRow returns -1 when no row is selected; the user is asked to
            // select one.
            if (selectedRow == -1)
            {
                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.RouteTemplateForm.Messages.SelectRow", MessageBoxButtons.OK);
                return;
            }

            int sequence = (int)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_1_ID, selectedRow);

            // The row to remove is found by Sequence, because the physical order of CurrentStops
            // does not follow Sequence.
            DataRow rowToDelete = this.CurrentStops.Select(
                string.Format("{0} = {1}", "Sequence", sequence.ToString()),
                string.Format("{0} ASC", "Sequence"))[0];

            this.CurrentStops.Rows.Remove(rowToDelete);


            // Iterate over the remaining clients and update their sequence
            // with the correct number.
            DataRow[] rowsToUpdate = this.CurrentStops.Select(
                string.Format("{0} > {1}", "Sequence", sequence.ToString()),
                string.Format("{0} ASC", "Sequence"));

            // Closes the gap left by the removed stop: with sequences 1, 2, 3, 4 and 2 removed,
            // the rows holding 3 and 4 get 2 and 3 (sequence + 0, sequence + 1).
            for (int i = 0; i < rowsToUpdate.Length; i++)
            {
                rowsToUpdate[i]["Sequence"] = sequence + i;
            }

            // Freezer holds redrawing until the mode change and reload are done. RefreshFormData
            // also rewrites the header controls from the template.
            using (new SboForm.Freezer(this))
            {
                // Update mode marks unsaved changes, so closing prompts to save and navigating
                // warns before the changes are lost.
                this.FormMode = SboFormMode.Update;
                RefreshFormData();
            }
        }

        private void m_addButton_Click(object sender, SboButtonEventArgs e)
        {
            // In Add mode the template is saved first, so the new stop belongs to a stored
            // template.
            AddRouteTemplateIfNeeded();
            //Get the first selected row.
            int selectedRow = this.m_stopsMatrix.GetFirstSelectedMatrixRow();

            int sequence;
            int rowToSelect = 0;
            // Without a selection the stop is appended after the highest sequence. Otherwise it is
            // inserted directly after the selected stop.
            if (selectedRow == -1)
            {
                // If no row is selected, get the maximum sequence from the table.
                DataRow[] maxSequenceRowArray = this.CurrentStops.Select(
                                string.Empty,
                                string.Format("{0} DESC", "Sequence"));

                // Get the maximum sequence according to the number of rows that were fetched.
                // If the table is empty the first sequence is 1.
                if (maxSequenceRowArray.Length == 0)
                {
                    // An empty table starts at sequence 1.
                    sequence = 1;
                    rowToSelect = 0;
                }
                else
                {
                    // With sequences 1 to 3 the new stop gets 4, and since three rows exist,
                    // matrix row 4 (the new line) is selected. This assumes sequences run
                    // contiguously from 1, as the handlers keep them.
                    sequence = (int)maxSequenceRowArray[0]["Sequence"] + 1;
                    rowToSelect = maxSequenceRowArray.Length + 1;
                }
            }
            else
            {
                // With data row 1 selected (sequence 2), the new stop gets 3. Stops at 3 and above
                // move up by one (3 to 4, 4 to 5), and matrix row 3, the new line, is selected.
                sequence = (int)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_1_ID, selectedRow) + 1;

                // Iterate over the remaining clients and update their sequence
                // with the correct number.
                DataRow[] rowsToUpdate = this.CurrentStops.Select(
                    string.Format("{0} >= {1}", "Sequence", sequence.ToString()),
                    string.Format("{0} ASC", "Sequence"));
                rowToSelect = selectedRow + 2;

                for (int i = 0; i < rowsToUpdate.Length; i++)
                {
                    rowsToUpdate[i]["Sequence"] = sequence + i + 1;
                }
            }

            // Add the record to the datatable.
            // Note that this table does not mirror completely the BO contents.
            DataRow newRow = this.CurrentStops.NewRow();
            // Only Sequence is set. The other columns stay null, which LoadFormData permits, until
            // the customer is picked through the choose-from-list.
            newRow["Sequence"] = sequence;
            this.CurrentStops.Rows.Add(newRow);

            using (new SboForm.Freezer(this))
            {
                // UpdateStops reloads only the stops. The header controls keep what the user
                // typed.
                this.UpdateStops();

                // An Add mode still in force is not overwritten; any other mode becomes Update to
                // mark the pending change.
                if (this.FormMode != SboFormMode.Add)
                {
                    this.FormMode = SboFormMode.Update;
                }

                // Selects the new stop's line so the next add or choose-from-list works on it.
                this.m_stopsMatrix.SelectRow(rowToSelect);
            }
        }

        private void m_downButton_Click(object sender, SboButtonEventArgs e)
        {
            int selectedRow = this.m_stopsMatrix.GetFirstSelectedMatrixRow();

            if (selectedRow == -1)
            {
                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.RouteTemplateForm.Messages.SelectRow", MessageBoxButtons.OK);
                return;
            }

            // Filter to elements with superior sequence and select the first one.
            int clients = this.CurrentStops.Rows.Count;
            // The last stop has no row below it, so moving it down does nothing. Only for other
            // rows is a new template saved first.
            if (selectedRow < clients - 1)
            {
                AddRouteTemplateIfNeeded();
                // Get sequence.
                int sequence1 = (int)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_1_ID, selectedRow);
                // Sequences of the selected row and of the row below it, both read through the
                // sorted data table.
                int sequence2 = (int)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_1_ID, selectedRow + 1);

                // Get the rows to swap the sequence.
                DataRow[] rowsToUpdate = this.CurrentStops.Select(
                    string.Format(
                        "{0} = {1} OR {0} = {2}",
                        "Sequence",
                        sequence2.ToString(),
                        sequence1.ToString()),
                    string.Format("{0} DESC", "Sequence"));

                // Sorted descending, the first match is the lower row holding sequence2 and takes
                // sequence1, and the second takes sequence2; for example, rows at 3 and 4 trade
                // values.
                rowsToUpdate[0]["Sequence"] = sequence1;
                rowsToUpdate[1]["Sequence"] = sequence2;

                // After the swap the moved stop is data row selectedRow + 1, which is matrix row
                // selectedRow + 2, and it is selected again there.
                using (new SboForm.Freezer(this))
                {
                    this.FormMode = SboFormMode.Update;
                    this.RefreshFormData();

                    // Select the correct row.
                    this.m_stopsMatrix.SelectRow(selectedRow + 2);
                }
            }
        }

        private void m_upButton_Click(object sender, SboButtonEventArgs e)
        {
            int selectedRow = this.m_stopsMatrix.GetFirstSelectedMatrixRow();

            if (selectedRow == -1)
            {
                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.RouteTemplateForm.Messages.SelectRow", MessageBoxButtons.OK);
                return;
            }

            // Filter to elements with inferior sequence and select the first one.
            if (selectedRow > 0)
            {
                // Only rows below the first can move up. A new template is saved first.
                AddRouteTemplateIfNeeded();
                // Get sequence.
                int sequence1 = (int)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_1_ID, selectedRow);
                // Sequences of the selected row and of the row above it.
                int sequence2 = (int)this.m_stopsDataTable.GetValue(Definitions.DATA_TABLE_COLUMN_1_ID, selectedRow - 1);

                // Get the rows to swap the sequence.
                DataRow[] rowsToUpdate = this.CurrentStops.Select(
                    string.Format(
                        "{0} = {1} OR {0} = {2}",
                        "Sequence",
                        sequence2.ToString(),
                        sequence1.ToString()),
                    string.Format("{0} ASC", "Sequence"));

                // Sorted ascending, the first match is the upper row holding sequence2 and takes
                // sequence1, and the second takes sequence2. The moved stop ends up at data row
                // selectedRow - 1, which is matrix row selectedRow, and it is selected below.
                rowsToUpdate[0]["Sequence"] = sequence1;
                rowsToUpdate[1]["Sequence"] = sequence2;

                using (new SboForm.Freezer(this))
                {
                    this.FormMode = SboFormMode.Update;
                    this.RefreshFormData();

                    // Select the correct row.
                    this.m_stopsMatrix.SelectRow(selectedRow);
                }
            }
        }

        private void m_cancelButton_Click(object sender, SboButtonEventArgs e)
        {
            // Storing the Cancel UID before closing makes OnFormClose skip the save prompt, so
            // pending changes are dropped.
            this.m_lastButtonClicked = ((SboButton)sender).UniqueID;
            this.Close();
        }

        /// <summary>
        /// Carries out the OK action for the current mode. Find looks up a template, Update saves
        /// and reloads, and Add saves and then switches to Update. OK, View and any other mode
        /// return without doing anything. AddRouteTemplateIfNeeded also calls this.
        /// </summary>
        private void PressOkButton()
        {
            switch (this.FormMode)
            {
                case SboFormMode.Find:
                    // The search runs inside its own transaction scope, which is completed after
                    // the lookup.
                    using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        string code = m_codeEditText.Value;
                        string name = m_nameEditText.Value;

                        // "*" runs no lookup. With the code field active, Shift+F2 is sent to open
                        // its formatted search, and the scope is left without being completed.
                        if (code == "*")
                        {
                            if (ActiveControl.UniqueID == Definitions.CODE_EDIT_TEXT_ID)
                            {
                                this.Parent.Host.SendKeys("+{F2}");
                            }

                            break;
                        }
                        else
                        {
                            TordeniaRouteTemplate templateToOpen = null;

                            // An empty code skips the lookup and leads to the not-found message.
                            // Otherwise the code is searched together with whatever name was
                            // typed.
                            if (!string.IsNullOrEmpty(code))
                            {
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                                {
                                    templateToOpen = new TordeniaRouteTemplateProvider(connection).SearchBO(code, name);
                                }
                            }

                            if (templateToOpen != null)
                            {
                                using (new SboForm.Freezer(this))
                                {
                                    // The flag makes OnFormClose cancel the next close, so the
                                    // found template stays on screen in Update mode.
                                    this.m_suppressNextFormClose = true;
                                    this.FormMode = SboFormMode.Update;
                                    this.LoadFormData(templateToOpen);
                                }
                            }
                            else
                            {
                                // Nothing is loaded, and the form stays in Find mode with the
                                // criteria kept.
                                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.RouteTemplateForm.Messages.NoTemplateFound", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                            }
                        }

                        transaction.Complete();
                    }

                    break;
                case SboFormMode.Update:
                    using (new SboForm.Freezer(this))
                    {
                        // Saving and then reloading re-reads the stops from the database, so rows
                        // added on screen come back with their stored keys and the screen matches
                        // what was stored.
                        this.SaveFormData();
                        this.ReloadFormData();
                    }
                    break;
                case SboFormMode.Add:

                    using (new SboForm.Freezer(this))
                    {
                        this.SaveFormData();
                        // After a new template is saved, the form keeps it open and switches to
                        // Update, so later saves go through UpdateBO and not AddBO.
                        this.m_suppressNextFormClose = true;
                        this.FormMode = SboFormMode.Update;
                        this.ReloadFormData();
                    }
                    break;

                case SboFormMode.OK:
                case SboFormMode.View:
                default:
                    return;
            }
        }

        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            // The UID is stored before any work, so OnFormClose knows OK was last pressed even if
            // the save fails.
            this.m_lastButtonClicked = ((SboButton)sender).UniqueID;
            try
            {
                PressOkButton();
            }
            catch (Exception exception)
            {
                // Any failure is logged, shown in the status bar and marks the event cancelled;
                // the exception does not propagate further.
                s_log.Debug(exception.Message, exception);
                this.Parent.SetStatusBarMessage(exception.Message,
                        SboStatusBarMessageTime.Medium,
                        SboStatusBarMessageType.Error);
                e.Cancel = true;
            }
        }

        protected override void OnAddPressed(bool beforeAction)
        {
            // The base handling runs first; this override then acts only in the before-action
            // phase.
            base.OnAddPressed(beforeAction);

            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add)
                {
                    // In Update or Add mode the user is warned that changes will be lost, and
                    // Cancel keeps the current data.
                    if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        // The provider supplies a new, unsaved template. A null result leaves the
                        // form unchanged.
                        TordeniaRouteTemplate template =
                            new TordeniaRouteTemplateProvider(connection).GetNewBO();

                        if (template != null)
                        {
                            using (new SboForm.Freezer(this))
                            {
                                // Add mode is set before loading, so SaveFormData later chooses
                                // AddBO for this template.
                                this.FormMode = SboFormMode.Add;

                                this.LoadFormData(template);
                                // LoadFormData has put a dock and a weekday on screen through
                                // UpdateCodeNameWeekdayDock; these calls copy those values into
                                // the new template.
                                this.SetLoadingDockCurrentRouteTemplate();
                                this.SetWeekdayCurrentRouteTemplate();

                                // The code can be typed only for a new template;
                                // UpdateCodeNameWeekdayDock disabled it during the load, so it is
                                // re-enabled and focused here.
                                this.m_codeEditText.Enabled = true;
                                this.m_codeEditText.Active = true;
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
        }

        protected override void OnFindPressed(bool beforeAction)
        {
            // The base handling runs first; the rest acts only before the action.
            base.OnFindPressed(beforeAction);

            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add)
                {
                    if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // Clearing nulls the template and the stops, so RefreshFormData and SaveFormData
                // do nothing until a template is loaded again.
                this.ClearFormData();

                // Code and name are opened as search criteria, while stop buttons and header
                // combos are disabled because no template is loaded.
                this.m_codeEditText.Enabled = true;
                this.m_codeEditText.Active = true;

                this.m_nameEditText.Enabled = true;

                this.m_addButton.Enabled = false;
                this.m_deleteButton.Enabled = false;
                this.m_weekdayComboBox.Enabled = false;
                this.m_loadingDockComboBox.Enabled = false;
            }
        }


        protected override void OnFirstRecordPressed(bool beforeAction)
        {
            // Like the other navigation overrides, the base runs first and the rest acts only
            // before the action, after the changes-lost prompt.
            base.OnFirstRecordPressed(beforeAction);

            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add)
                {
                    if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        // Loads the template the provider returns as first; with none, the form
                        // keeps its current state.
                        TordeniaRouteTemplate templateToLoad =
                                new TordeniaRouteTemplateProvider(connection).GetFirstBO();

                        if (templateToLoad != null)
                        {
                            using (new SboForm.Freezer(this))
                            {
                                this.LoadFormData(templateToLoad);
                                // Loaded templates are shown in Update mode, so the OK button
                                // saves them.
                                this.FormMode = SboFormMode.Update;
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
        }

        protected override void OnPreviousRecordPressed(bool beforeAction)
        {
            base.OnPreviousRecordPressed(beforeAction);

            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add)
                {
                    if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        TordeniaRouteTemplateProvider provider = new TordeniaRouteTemplateProvider(connection);

                        TordeniaRouteTemplate templateToLoad = null;

                        // With nothing loaded, Previous starts from the last template. Otherwise
                        // it steps back from the current template's code.
                        if (this.CurrentRouteTemplate == null)
                        {
                            templateToLoad = provider.GetLastBO();
                        }
                        else
                        {
                            templateToLoad = provider.GetPreviousBO(this.CurrentRouteTemplate.Code);
                        }

                        // At the start of the list, or with no templates, the provider returns
                        // null and the form is left as it is.
                        if (templateToLoad != null)
                        {
                            using (new SboForm.Freezer(this))
                            {
                                this.LoadFormData(templateToLoad);
                                this.FormMode = SboFormMode.Update;
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
        }

        protected override void OnNextRecordPressed(bool beforeAction)
        {
            base.OnNextRecordPressed(beforeAction);

            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add)
                {
                    if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        TordeniaRouteTemplateProvider provider = new TordeniaRouteTemplateProvider(connection);

                        TordeniaRouteTemplate templateToLoad = null;

                        // With nothing loaded, Next starts from the first template. Otherwise it
                        // steps forward from the current template's code.
                        if (this.CurrentRouteTemplate == null)
                        {
                            templateToLoad = provider.GetFirstBO();
                        }
                        else
                        {
                            templateToLoad = provider.GetNextBO(this.CurrentRouteTemplate.Code);
                        }

                        // At the end of the list the provider returns null and the current
                        // template stays loaded.
                        if (templateToLoad != null)
                        {
                            using (new SboForm.Freezer(this))
                            {
                                this.LoadFormData(templateToLoad);
                                this.FormMode = SboFormMode.Update;
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
        }

        protected override void OnLastRecordPressed(bool beforeAction)
        {
            base.OnLastRecordPressed(beforeAction);

            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add)
                {
                    if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        // Loads the template the provider returns as last; with none, nothing
                        // changes.
                        TordeniaRouteTemplate templateToLoad =
                                new TordeniaRouteTemplateProvider(connection).GetLastBO();

                        if (templateToLoad != null)
                        {
                            using (new SboForm.Freezer(this))
                            {
                                this.LoadFormData(templateToLoad);
                                this.FormMode = SboFormMode.Update;
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
        }

        protected override void OnResize()
        {
            base.OnResize();
            using (new Freezer(this))
            {
                // Resize can arrive before Initialize has created the items, and then nothing is
                // moved.
                if (this.m_stopsMatrix == null)
                {
                    return;
                }

                Size form = this.ClientSize;

                // Same margins as Initialize: the matrix keeps 40 units less width and 90 less
                // height than the client area.
                this.m_stopsMatrix.Size = new Size(form.Width - 40, form.Height - 90);

                // The weekday and dock rows keep their label at 200 and their combo at 100 units
                // from the right edge.
                this.m_weekdayStaticText.Left = form.Width - 200;
                this.m_weekdayComboBox.Left = form.Width - 100;

                this.m_loadingDockStaticText.Left = form.Width - 200;
                this.m_loadingDockComboBox.Left = form.Width - 100;

                this.m_upButton.Left = form.Width - 30;
                this.m_downButton.Left = this.m_upButton.Left;

                // From here on, the add and delete buttons are anchored to the right edge, 205 and
                // 115 units in, and no longer use the fixed positions set in Initialize.
                this.m_addButton.Left = form.Width - 205;
                this.m_deleteButton.Left = form.Width - 115;

                this.m_okButton.Top = form.Height - 30;
                this.m_cancelButton.Top = form.Height - 30;

                this.m_addButton.Top = form.Height - 30;
                this.m_deleteButton.Top = form.Height - 30;
            }


        }

        /// <summary>
        /// Opens the template with the given code in Update mode. An unknown code leaves the form
        /// unchanged.
        /// </summary>
        public void LoadTemplate(string templateCode)
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    TordeniaRouteTemplate templateToLoad = new TordeniaRouteTemplateProvider(connection).GetBO(templateCode);
                    if (templateToLoad != null)
                    {
                        using (new SboForm.Freezer(this))
                        {
                            // Here the mode is set before loading, so the load happens with the
                            // form already in Update mode.
                            this.FormMode = SboFormMode.Update;
                            this.LoadFormData(templateToLoad);
                        }
                    }
                }

                transaction.Complete();
            }
        }

        protected override void OnFormClose(SboForm sender, CancelEventArgs e)
        {
            // A save prompt appears only in Update mode and only if Cancel was not the last button
            // pressed; closing in Add, Find or OK mode does not prompt.
            if (this.FormMode == SboFormMode.Update && this.m_lastButtonClicked != Definitions.CANCEL_BUTTON_ID)
            {
                // Ask the client whether to save or not the current data.
                DialogResult savePending = this.Parent.ShowMessageBoxLocalized(
                        "Logex.AddOn.Messages.SaveChanges",
                        MessageBoxButtons.YesNoCancel);

                switch (savePending)
                {
                    case DialogResult.Yes:
                        try
                        {
                            // A failed save reports the error and cancels the close, so the user
                            // keeps the unsaved data.
                            this.SaveFormData();
                        }
                        catch (Exception exception)
                        {
                            s_log.Debug(exception.Message, exception);
                            this.Parent.SetStatusBarMessage(exception.Message,
                                    SboStatusBarMessageTime.Medium,
                                    SboStatusBarMessageType.Error);
                            e.Cancel = true;
                        }

                        break;
                    case DialogResult.No:
                        // Choosing No disposes the template object and lets the close go ahead.
                        if (this.CurrentRouteTemplate != null)
                        {
                            this.CurrentRouteTemplate.Dispose();
                        }
                        break;
                    case DialogResult.Cancel:
                        // Choosing Cancel stops the close and keeps the pending changes.
                        e.Cancel = true;
                        break;
                }
            }

            // Takes the flag set by PressOkButton: this one close is cancelled whatever was
            // answered above, and later closes go ahead.
            if (this.m_suppressNextFormClose)
            {
                e.Cancel = true;
                this.m_suppressNextFormClose = false;
            }
        }

        /// <summary>
        /// Method to perform loading of form data according to logical fields and
        /// the Master Data BO.
        /// </summary>
        private void LoadFormData(TordeniaRouteTemplate routeTemplate)
        {
            // A null template is rejected before any state changes.
            Validate.IsNotNull(routeTemplate, "Route Template");

            // The template is stored before the stops are read, so RefreshFormData can fill the
            // header from it.
            this.CurrentRouteTemplate = routeTemplate;
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    // Stops come from a view that adds the card name and address to each stop of
                    // this template's code. The recordset is converted into a DataSet, and its
                    // first table becomes CurrentStops.
                    using (TordeniaGetAllRouteTemplateStopsWithCardNameAndAddressView routeTemplateStops = new TordeniaRouteTemplateProvider(connection).GetAllRouteTemplateStopsWithCardNameAndAddress(routeTemplate.Code))
                    {
                        this.CurrentStops = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, routeTemplateStops).Tables[0];

                        foreach (DataColumn column in this.CurrentStops.Columns)
                        {
                            // Every column accepts null because rows added by the add button carry
                            // only a Sequence until the user fills them in.
                            column.AllowDBNull = true;
                        }
                    }

                    // Refreshes the header and the stops matrix from the data just loaded.
                    this.RefreshFormData();
                }

                transaction.Complete();
            }
        }

        /// <summary>
        /// Method to re load the control data of the route template.
        /// </summary>
        private void ReloadFormData()
        {
            // Reloads the same template object, re-reading its stops from the database. Nothing
            // happens when no template is loaded.
            if (this.CurrentRouteTemplate != null)
            {
                this.LoadFormData(this.CurrentRouteTemplate);
            }
        }

        /// <summary>
        /// Method to clear the route template form.
        /// </summary>
        private void ClearFormData()
        {
            // Make current route template null.
            this.CurrentRouteTemplate = null;
            this.CurrentStops = null;

            // Clear textboxes.
            m_codeEditText.Value = string.Empty;
            m_nameEditText.Value = string.Empty;

            // Clear datatable
            this.m_stopsMatrix.Clear();
            // Both the matrix and its data table are emptied directly, because CurrentStops is now
            // null and UpdateStops would have nothing to load.
            this.m_stopsDataTable.Rows.Clear();
        }

        /// <summary>
        /// Method to refresh logistic controls.
        /// </summary>
        private void RefreshFormData()
        {
            // Needs both a template and its stops; otherwise the controls are left as they are.
            if (this.CurrentStops != null)
            {
                if (this.CurrentRouteTemplate != null)
                {
                    this.UpdateCodeNameWeekdayDock();

                    this.UpdateStops();
                }
            }
        }

        /// <summary>
        /// Method to save the data from the controls to the document.
        /// </summary>
        private void SaveFormData()
        {
            if (this.CurrentStops != null)
            {
                if (this.CurrentRouteTemplate != null)
                {
                    // New stop objects are collected so that they can be taken off the template
                    // again if the save fails.
                    Collection<TordeniaRouteTemplateLine> newLines = new Collection<TordeniaRouteTemplateLine>();

                    try
                    {
                        using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            // Enlists the SBO connection in the ambient transaction, so that the
                            // provider's writes commit or roll back together with this scope.
                            this.Parent.SboConnection.EnlistTransaction(Transaction.Current);

                            // Get the provider for business objects.
                            TordeniaRouteTemplateProvider provider = new TordeniaRouteTemplateProvider(this.Parent.SboConnection);

                            // Add the missing rows.
                            DataRow[] stopsWithoutInternalKey = this.CurrentStops.Select(
                                    string.Format("{0} IS NULL", "InternalKey"),
                                    string.Format("{0} ASC", "Sequence"));

                            // Rows without an InternalKey are new. Each becomes a stop object, in
                            // ascending Sequence order, and is appended to the template.
                            for (int i = 0; i < stopsWithoutInternalKey.Length; i++)
                            {
                                TordeniaRouteTemplateLine stop = provider.GetNewStop(this.CurrentRouteTemplate);
                                stop.Sequence = (int)stopsWithoutInternalKey[i]["Sequence"];
                                // Each new row must have a card code by now. A null value fails
                                // the string cast, and the scope is then left without being
                                // completed.
                                stop.CardCode = (string)stopsWithoutInternalKey[i]["CardCode"];

                                // The ship-to is optional and is copied only when the row has one.
                                if (stopsWithoutInternalKey[i]["ShipToCode"] != DBNull.Value)
                                {
                                    stop.ShipToCode = (string)stopsWithoutInternalKey[i]["ShipToCode"];
                                }

                                this.CurrentRouteTemplate.Stops.Add(stop);

                                newLines.Add(stop);
                            }

                            // Update stops that were changed.
                            Collection<TordeniaRouteTemplateLine> linesToDelete = new Collection<TordeniaRouteTemplateLine>();

                            // Matches each stored stop to its row by InternalKey, so that changed
                            // sequence, customer and ship-to values are copied onto the object.
                            foreach (TordeniaRouteTemplateLine stop in this.CurrentRouteTemplate.Stops)
                            {
                                int? internalKey = stop.InternalKey;

                                if (internalKey == null)
                                {
                                    // The scan ends at the first stop without a key. The stops
                                    // appended above have none and are not looked up in the table.
                                    break;
                                }

                                DataRow[] rowArray =
                                        this.CurrentStops.Select(string.Format("{0} = {1}", "InternalKey", internalKey.ToString()));

                                switch (rowArray.Length)
                                {
                                    // A stored stop with no row left on screen was deleted and is
                                    // queued for removal.
                                    case 0:
                                        linesToDelete.Add(stop);
                                        break;
                                    case 1:
                                        stop.Sequence = (int)rowArray[0]["Sequence"];
                                        stop.CardCode = (string)rowArray[0]["CardCode"];

                                        // A cleared ship-to on screen is saved as null.
                                        if (rowArray[0].IsNull("ShipToCode"))
                                        {
                                            stop.ShipToCode = null;
                                        }
                                        else
                                        {
                                            stop.ShipToCode = (string)rowArray[0]["ShipToCode"];
                                        }

                                        break;
                                    default:
                                        // Two rows with the same key abort the save with an
                                        // exception, before anything is written.
                                        throw new Exception("More then one lines found with the same internal key");
                                }
                            }

                            // Removals are applied after the scan, so that the Stops collection is
                            // not changed while it is being enumerated.
                            foreach (var stop in linesToDelete)
                            {
                                this.CurrentRouteTemplate.Stops.Remove(stop);
                            }

                            // Finalize the transaction.
                            if (this.FormMode == SboFormMode.Add)
                            {
                                // In Add mode the whole template with its stops is added; in any
                                // other mode it is updated.
                                provider.AddBO(this.CurrentRouteTemplate);
                            }
                            else
                            {
                                provider.UpdateBO(this.CurrentRouteTemplate);
                            }

                            // Completing the scope commits the writes made through the enlisted
                            // connection.
                            transaction.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure, the new stop objects are removed from the template again, so
                        // a later save does not append them twice.
                        foreach (var stop in newLines)
                        {
                            if (newLines.Contains(stop))
                            {
                                this.CurrentRouteTemplate.Stops.Remove(stop);
                            }
                        }
                        FensanixException pex = ex as FensanixException;
                        // For error code 41009 that carries inner errors, the first inner error is
                        // shown in the status bar and thrown in place of the original. Every other
                        // error is rethrown unchanged.
                        if (pex != null && pex.Error.ErrorCode == 41009)
                        {
                            if (pex.Error.InnerErrors.Count > 0)
                            {
                                this.Parent.SetStatusBarMessage(pex.Error.InnerErrors[0].ToString(), SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                                throw new FensanixException(pex.Error.InnerErrors[0]);
                            }
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Method to perform the addition of functionalities for the controls of the Master Data form.
        /// </summary>
        private void UpdateCodeNameWeekdayDock()
        {
            // A loaded template has its name editable and focused, while its code is locked.
            this.m_nameEditText.Enabled = true;
            this.m_nameEditText.Active = true;

            this.m_codeEditText.Enabled = false;
            // Values are written through the user data sources bound to the code and name fields.
            this.m_codeUserDataSource.Value = this.CurrentRouteTemplate.Code;

            // The stop buttons become usable now that a template exists.
            this.m_addButton.Enabled = true;
            this.m_deleteButton.Enabled = true;

            this.m_nameUserDataSource.Value = this.CurrentRouteTemplate.Name;

            // A null Weekday converts to an empty string, which selects the no-weekday entry.
            // Otherwise, for example, 2 selects the entry "2".
            this.m_weekdayComboBox.SetSelection(CurrentRouteTemplate.Weekday.ToString());
            this.m_weekdayComboBox.Enabled = true;

            // A stored dock is selected. Without one, the first dock is preselected; with no docks
            // at all, the combo stays disabled.
            if (CurrentRouteTemplate.StandardLoadingDock != null)
            {
                m_loadingDockComboBox.Enabled = false;
                this.m_loadingDockComboBox.SetSelection(CurrentRouteTemplate.StandardLoadingDock);
                m_loadingDockComboBox.Enabled = true;
            }
            else if (this.m_loadingDockComboBox.ValidValues.Count > 0)
            {
                this.m_loadingDockComboBox.SetSelection(0);
                m_loadingDockComboBox.Enabled = true;
            }
            else
            {
                m_loadingDockComboBox.Enabled = false;
            }

            this.m_cmbCanceled.Enabled = false;
            // Anything other than true for Canceled shows "N".
            m_cmbCanceled.SetSelection(CurrentRouteTemplate.Canceled == true ? "Y" : "N");
            this.m_cmbCanceled.Enabled = true;
        }

        /// <summary>
        /// Method to perform the update of Stops Data Table and loading of the Matrix
        /// with data.
        /// </summary>
        private void UpdateStops()
        {
            // Loads the SBO data table from CurrentStops with no filter, sorted by Sequence, then
            // clears the matrix and redraws it. The sort is what lets data table row indexes stand
            // for sequence positions in the other handlers.
            this.m_stopsDataTable.SetDataSourceAndLoad(this.CurrentStops,
                string.Empty, string.Format("{0} ASC", "Sequence"));

            this.m_stopsMatrix.Clear();
            this.m_stopsMatrix.LoadFromDataSource();
        }

        private void AddFormattedSearchToRouteTemplateCodeTextBox()
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                    int userQueryId;
                    // Finds the stored user query by name. Its internal key is what the formatted
                    // search is set to run.
                    using (var userQuery = new SboUserQueryProvider(connection).GetUserQueryByName("TORDENIA_ROUTE_TEMPLATES"))
                    {
                        userQueryId = userQuery.InternalKey;
                    }

                    var sboFormattedSearchProvider = new SboFormattedSearchProvider(connection);
                    // Links the code field to the user query named "TORDENIA_ROUTE_TEMPLATES" as a
                    // formatted search, creating the link on first use and rewriting it later,
                    // each time the form is initialized.
                    using (var sboFormattedSearch = sboFormattedSearchProvider.GetFormattedSearchIndex("TORDENIA_0006", Definitions.CODE_EDIT_TEXT_ID, null))
                    {
                        if (sboFormattedSearch == null)
                        {
                            using (var sboFormattedSearchObject = sboFormattedSearchProvider.GetNewBO())
                            {
                                sboFormattedSearchObject.ActionType = SboFormattedSearchAction.Query;
                                sboFormattedSearchObject.FormType = "TORDENIA_0006";
                                sboFormattedSearchObject.ItemID = Definitions.CODE_EDIT_TEXT_ID;
                                sboFormattedSearchObject.UserQueryID = userQueryId;
                                sboFormattedSearchProvider.AddBO(sboFormattedSearchObject);
                            }
                        }
                        else
                        {
                            // The existing entry is overwritten with the same form type, item and
                            // query, so a changed query key is picked up.
                            sboFormattedSearch.ActionType = SboFormattedSearchAction.Query;
                            sboFormattedSearch.FormType = "TORDENIA_0006";
                            sboFormattedSearch.ItemID = Definitions.CODE_EDIT_TEXT_ID;
                            sboFormattedSearch.UserQueryID = userQueryId;
                            sboFormattedSearchProvider.UpdateBO(sboFormattedSearch);
                        }
                    }
                }

                // Completing the scope commits the insert or update of the formatted search.
                transaction.Complete();
            }
        }
        
        private void AddRouteTemplateIfNeeded()
        {
            //save form just in case when new Route Template was created
            if (this.FormMode == SboFormMode.Add)
            {
                // In Add mode, PressOkButton saves the template, sets the flag that keeps the form
                // open and switches to Update, so the stop edit that called this then works on a
                // stored template.
                this.PressOkButton();
            }
        }
    }
}

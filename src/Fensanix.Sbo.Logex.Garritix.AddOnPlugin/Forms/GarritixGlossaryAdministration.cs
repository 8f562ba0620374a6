/*
 * Runs an SAP Business One form for finding, browsing, creating, editing and deleting glossary
 * records. Each record has a code, a validity range, a text, and two lists of linked items and
 * business partners. Initialize builds every control: it binds the header fields to user data
 * sources and each matrix to a data table. LoadFormData fills those from a glossary object and
 * from the link providers, and keeps the link objects in m_items and m_businessPartners. Matrix
 * edits set m_itemChanged or m_businessPartnerChanged. On OK, AddUpdate calls SaveFormData, which
 * writes the glossary and then reconciles the matrix rows with the link collections, deleting,
 * adding or updating links inside one transaction scope.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using SAPbouiCOM;
using Fensanix.Foundation;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Foundation.Data.SqlClient;
using System.Transactions;
using Fensanix.Sbo.Logex.Garritix.Data;
using System.Globalization;
using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects;
using FensanixErrors = Fensanix.Foundation.Data.Sbo.FensanixErrors;

namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Forms
{
    /// <summary>
    /// Initialize below creates every item, user data source, data table and choose-from-list this
    /// form uses.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "GARRITIX_0001", "GARRITIX_0001")]
    public class GarritixGlossaryAdministration : SboForm
    {
        /// <summary>
        /// Shared logger for this class. The error paths write to it, and it is also passed to the
        /// business object query helper, the recordset helper and the error factory.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// UIDs for form items, user data sources, data tables, matrix columns and
        /// choose-from-lists, plus the layout sizes used by Initialize. Each static text and its
        /// edit control name each other through LinkTo, so the two IDs of a pair must stay matched.
        /// </summary>
        private static class Definitions
        {
            // Item identifiers

            public const string CODE_STATIC_TEXT_ID = "TORDENIA_0026";

            /// <summary>
            /// Also compared with the active control's UniqueID in EnableControls, so that focus
            /// can be moved off the code field before that field is disabled.
            /// </summary>
            public const string CODE_EDIT_TEXT_ID = "TORDENIA_0027";
            
            public const string VALIDFROM_STATIC_TEXT_ID = "TORDENIA_0028";

            public const string VALIDFROM_EDIT_TEXT_ID = "TORDENIA_0029";

            public const string VALIDTO_STATIC_TEXT_ID = "TORDENIA_0032";

            public const string VALIDTO_EDIT_TEXT_ID = "TORDENIA_0033";

            public const string TEXT_ID = "TORDENIA_1106";

            public const string TEXT_STATIC_ID = "TORDENIA_1107";

            /// <summary>
            /// The header values live in these user data sources. Code is created with length 30,
            /// the two dates with the Date type and the text with the Text type, and each is bound
            /// to its edit control in Initialize.
            /// </summary>
            public const string CODE_USER_DATA_SOURCE_ID = "TORDENIA_0034";
            
            public const string VALIDFROM_USER_DATA_SOURCE_ID = "TORDENIA_0035";
            
            public const string VALIDTO_USER_DATA_SOURCE_ID = "TORDENIA_0036";

            public const string TEXT_USER_DATA_SOURCE_ID = "TORDENIA_0037";

            public const string LINKED_ITEMS_STATIC_TEXT_ID = "TORDENIA_0030";

            public const string LINKED_BUSINESS_PARTNERS_STATIC_TEXT_ID = "TORDENIA_0031";

            /// <summary>
            /// OK and Cancel use the item IDs "1" and "2". DefButton points at "1", and OnFormClose
            /// compares the Cancel button's ID with m_lastButtonClicked.
            /// </summary>
            public const string OK_BUTTON_ID = "1";

            public const string CANCEL_BUTTON_ID = "2";

            public const string ITEMS_DATA_TABLE_ID = "TORDENIA_1002";
            
            /// <summary>
            /// Column names in the items data table. RefreshFormData binds the matrix columns to
            /// them, the choose-from-list alias reuses ItemCode, and the duplicate check and
            /// synchronization read rows by these names.
            /// </summary>
            public const string ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID = "ItemCode";
            
            public const string ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID = "ItemName";

            public const string ITEMS_MATRIX_ID = "TORDENIA_1011";
            
            /// <summary>
            /// The first column of each matrix is a read-only linked button column, 20 wide, with
            /// an empty title.
            /// </summary>
            public const string ITEMS_MATRIX_FIRST_COLUMN_ID = "TORDENIA_1015";

            public const string ITEMS_MATRIX_ITEM_CODE_COLUMN_ID = "TORDENIA_1013";
            
            public const string ITEMS_MATRIX_DESCRIPTION_COLUMN_ID = "TORDENIA_1014";

            public const string BUSINESS_PARTNERS_DATA_TABLE_ID = "TORDENIA_1102";

            /// <summary>
            /// The literals "CardCode" and "CardName" also appear directly in the partner
            /// choose-from-list handler, RefreshFormData, the duplicate check and
            /// SynchronizeBusinessPartners, so these two values must stay equal to them.
            /// </summary>
            public const string BUSINESS_PARTNERS_DATA_TABLE_CARD_CODE_COLUMN_ID = "CardCode";

            public const string BUSINESS_PARTNERS_DATA_TABLE_CARD_NAME_COLUMN_ID = "CardName";

            public const string BUSINESS_PARTNERS_MATRIX_ID = "TORDENIA_1111";

            public const string BUSINESS_PARTNERS_MATRIX_FIRST_COLUMN_ID = "TORDENIA_1115";

            public const string BUSINESS_PARTNERS_MATRIX_CARD_CODE_COLUMN_ID = "TORDENIA_1113";

            public const string BUSINESS_PARTNERS_MATRIX_CARD_NAME_COLUMN_ID = "TORDENIA_1114";

            /// <summary>
            /// Initialize creates the two lists; RefreshFormData then attaches them to the code
            /// column of each matrix.
            /// </summary>
            public const string ITEM_CODE_CHOOSE_FROM_LIST_ID = "TORDENIA_1030";

            public const string CARD_CODE_CHOOSE_FROM_LIST_ID = "TORDENIA_1130";

            // Control dimensions

            public const int NEXT_CONTROL_HEIGHT = 15;

            /// <summary>
            /// Left edge of the labels. Initialize also uses it as the top edge of the first row.
            /// </summary>
            public const int LEFT_STATIC = 5;

            /// <summary>
            /// Left edge of the code and text inputs: 5 pixels past the end of a 100-wide label
            /// that starts at 5.
            /// </summary>
            public const int LEFT_EDIT = 110;

            public const int STATIC_WIDTH = 100;

            /// <summary>
            /// Both matrices share this height and WIDTH_MATRIX. The items matrix spans x 5 to 335,
            /// and the partner matrix and its label start at WIDTH_MATRIX + 10 = 340.
            /// </summary>
            public const int HEIGHT_MATRIX = 200;

            public const int WIDTH_MATRIX = 330;

            /// <summary>
            /// Starting at LEFT_EDIT, the text box ends at 110 + 550 = 660, inside the 700-wide
            /// form set in Initialize.
            /// </summary>
            public const int WIDTH_TEXT = 550;
        }

        #region Private variables

        #region Controls

        /// <summary>
        /// OK runs the search in Find mode and the save in Add or Update mode; see
        /// m_okButton_Click.
        /// </summary>
        private SboButton m_okButton;

        private SboButton m_cancelButton;

        private SboStaticText m_codeStaticText;

        /// <summary>
        /// Enabled only while no stored glossary is shown; EnableControls disables it once a record
        /// with a code is loaded, so a saved code is not edited.
        /// </summary>
        private SboEditText m_codeEditText;
        
        private SboStaticText m_validFromStaticText;

        /// <summary>
        /// The date inputs are read through their controls when saving and set through their data
        /// sources when loading.
        /// </summary>
        private SboEditText m_validFromEditText;

        private SboStaticText m_validToStaticText;

        private SboEditText m_validToEditText;

        /// <summary>
        /// Multi-line input for the glossary text. It is disabled at creation and enabled by
        /// EnableControls.
        /// </summary>
        private SboMultiLineEditText m_txtText;

        private SboStaticText m_lblText;

        /// <summary>
        /// Contains the code.
        /// </summary>
        private SboUserDataSource m_codeUserDataSource;

        /// <summary>
        /// Contains the valid from.
        /// </summary>
        private SboUserDataSource m_validFromUserDataSource;

        /// <summary>
        /// Contains the valid to.
        /// </summary>
        private SboUserDataSource m_validToUserDataSource;

        /// <summary>
        /// Contains the text.
        /// </summary>
        private SboUserDataSource m_textUserDataSource;

        private SboStaticText m_linkedItemsStaticText;

        private SboStaticText m_linkedBusinessPartnersStaticText;

        /// <summary>
        /// Each matrix is filled from its data table by LoadFromDataSource and written back by
        /// FlushToDataSource before its rows are read.
        /// </summary>
        private SboMatrix m_businessPartnersMatrix;

        private SboMatrix m_itemsMatrix;

        /// <summary>
        /// Backing rows for the items matrix. Clear and ExecuteQuery in LoadFormData fill it,
        /// EnableControls appends one blank row, and the choose-from-list handler appends another
        /// when the last row is filled.
        /// </summary>
        private SboDataTable m_itemsDataTable;

        /// <summary>
        /// Backing rows for the partner matrix, filled and extended the same way as the items
        /// table.
        /// </summary>
        private SboDataTable m_businessPartnersDataTable;

        private SboMatrixLinkedButtonColumn m_itemsMatrixFirstColumn;

        private SboMatrixLinkedButtonColumn m_itemsMatrixItemCodeColumn;

        private SboMatrixEditTextColumn m_itemsMatrixDescriptionColumn;
        
        /// <summary>
        /// Restricted in Initialize to inventory items and, when the user has visible item groups,
        /// to those groups.
        /// </summary>
        private SboChooseFromList m_itemChooseFromList;

        private SboMatrixLinkedButtonColumn m_businessPartnersMatrixFirstColumn;

        private SboMatrixLinkedButtonColumn m_businessPartnersMatrixCardCodeColumn;

        private SboMatrixEditTextColumn m_businessPartnersMatrixCardNameColumn;

        /// <summary>
        /// The partner list has no conditions, so every business partner can be picked.
        /// </summary>
        private SboChooseFromList m_businessPartnersChooseFromList;
        #endregion

        /// <summary>
        /// UniqueID of the last OK or Cancel button pressed. It is null until a button is pressed,
        /// and OnFormClose skips its save prompt when it holds the Cancel button's ID.
        /// </summary>
        private string m_lastButtonClicked;

        /// <summary>
        /// Backs both CurrentGarritixGlossary and Current; it is null until a record is loaded.
        /// </summary>
        private TordeniaGarritixGlossary m_GarritixGlossary;

        /// <summary>
        /// Set by the items choose-from-list, by the item code Validate event and by the row delete
        /// menu. While it is false, SaveItemData writes no item links.
        /// </summary>
        private bool m_itemChanged;

        /// <summary>
        /// Set by the partner choose-from-list, by the card code Validate event and by the row
        /// delete menu. While it is false, SaveBusinessPartnerData writes nothing.
        /// </summary>
        private bool m_businessPartnerChanged;

        /// <summary>
        /// Partner link objects for the current glossary, loaded in LoadFormData.
        /// SynchronizeBusinessPartners reuses entries by card code, appends new ones, and moves
        /// entries no longer in the matrix to m_deletedBusinessPartners.
        /// </summary>
        private Collection<TordeniaGarritixGlossaryBusinessPartners> m_businessPartners;

        /// <summary>
        /// Links waiting to be deleted, keyed by InternalKey so that each key is queued once.
        /// SaveBusinessPartnerData deletes them and then empties the dictionary.
        /// </summary>
        private Dictionary<int, TordeniaGarritixGlossaryBusinessPartners> m_deletedBusinessPartners;

        /// <summary>
        /// Item link objects, handled by SynchronizeItems in the same way as m_businessPartners.
        /// </summary>
        private Collection<TordeniaGarritixGlossaryItems> m_items;

        /// <summary>
        /// Item links waiting to be deleted, keyed by InternalKey and emptied by SaveItemData after
        /// the deletes.
        /// </summary>
        private Dictionary<int, TordeniaGarritixGlossaryItems> m_deletedItems;
        #endregion

        #region Constructors

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public GarritixGlossaryAdministration(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
            // Only the deletion queues are created here; the link collections are set by
            // LoadFormData.
            m_deletedItems = new Dictionary<int, TordeniaGarritixGlossaryItems>();
            m_deletedBusinessPartners = new Dictionary<int, TordeniaGarritixGlossaryBusinessPartners>();
        }

        /// <summary>
        ///  Initializes a new instance of the GarritixGlossaryAdministration class.
        /// </summary>
        public GarritixGlossaryAdministration(
            SboAddOn parent,
            string formUID,
            SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            // A null current glossary makes the Previous and Next handlers add no Code condition,
            // so they behave like Last and First.
            this.CurrentGarritixGlossary = null;

            m_deletedItems = new Dictionary<int, TordeniaGarritixGlossaryItems>();
            m_deletedBusinessPartners = new Dictionary<int, TordeniaGarritixGlossaryBusinessPartners>();
        }

        #endregion

        /// <summary>
        /// Same field as Current, but with a public setter where Current's setter is internal. The
        /// class reads and writes the two interchangeably.
        /// </summary>
        public TordeniaGarritixGlossary CurrentGarritixGlossary
        {
            get
            {
                return m_GarritixGlossary;
            }
            set
            {
                m_GarritixGlossary = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T:Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.TordeniaGarritixGlossary"/> displayed by this form.
        /// </summary>
        /// <value>
        /// The <see cref="T:Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.TordeniaGarritixGlossary"/> displayed by this form or null if no <see cref="T:Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.TordeniaGarritixGlossary"/> is displayed.
        /// </value>
        public TordeniaGarritixGlossary Current
        {
            get
            {
                return m_GarritixGlossary;
            }

            internal set
            {
                m_GarritixGlossary = value;
            }
        }

        #region Form Load and initialization

        /// <summary>
        /// Initializes form icons, titles and controls.
        /// </summary>
        public override void Initialize()
        {
            // Base initialization runs first. The rest builds the layout from top to bottom,
            // tracking the top edge of the next row in nextControlVerticalPosition.
            base.Initialize();

            this.Title = "Glossary Administration";
            // The client size read just after this is used to place the buttons 30 pixels above
            // its bottom edge.
            this.Size = new System.Drawing.Size(700, 510);
            // Setting location need because SBO ignores it on SBO form load 
            this.Location = new System.Drawing.Point(400, 100);
            this.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm";

            System.Drawing.Size clientSize = this.ClientSize;

            // Each header input is bound to its own user data source, so its value can be set or
            // read either through the control or through the source.
            m_codeUserDataSource = this.UserDataSources.Add(
                Definitions.CODE_USER_DATA_SOURCE_ID,
                30);

            // Date-typed sources hold values in the bound edit format that SboHelper converts to
            // and from DateTime.
            m_validFromUserDataSource = this.UserDataSources.Add(
               Definitions.VALIDFROM_USER_DATA_SOURCE_ID,
                SboUserDataSourceDataType.Date);

            m_validToUserDataSource = this.UserDataSources.Add(
               Definitions.VALIDTO_USER_DATA_SOURCE_ID,
                SboUserDataSourceDataType.Date);

            m_textUserDataSource = this.UserDataSources.Add(
               Definitions.TEXT_USER_DATA_SOURCE_ID,
                SboUserDataSourceDataType.Text);


            // Rows start at y 5. The code and date row sits at 5, the text row at 5 + 15 = 20, the
            // matrix labels at 20 + 15 + 179 = 214, and the matrices at 214 + 20 = 234.
            int nextControlVerticalPosition = Definitions.LEFT_STATIC;

            m_codeEditText = Controls.Add<SboEditText>(Definitions.CODE_EDIT_TEXT_ID);
            m_codeEditText.Location = new System.Drawing.Point(Definitions.LEFT_EDIT, nextControlVerticalPosition);
            m_codeEditText.Size = new System.Drawing.Size(200, 14);
            m_codeEditText.MaxLength = 50;            
            // The edit and its label name each other through LinkTo.
            m_codeEditText.LinkTo = Definitions.CODE_STATIC_TEXT_ID;
            m_codeEditText.BindToUserDataSource(Definitions.CODE_USER_DATA_SOURCE_ID);

            m_codeStaticText = Controls.Add<SboStaticText>(Definitions.CODE_STATIC_TEXT_ID);
            m_codeStaticText.Location = new System.Drawing.Point(Definitions.LEFT_STATIC, nextControlVerticalPosition);
            m_codeStaticText.Size = new System.Drawing.Size(Definitions.STATIC_WIDTH, 14);
            m_codeStaticText.LinkTo = Definitions.CODE_EDIT_TEXT_ID;
            m_codeStaticText.Caption = "Code";
            m_codeStaticText.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.LblCode";


            m_validFromStaticText = Controls.Add<SboStaticText>(Definitions.VALIDFROM_STATIC_TEXT_ID);
            // The date pair sits on the code row at the fixed x positions 405, 470, 555 and 580,
            // which do not come from Definitions.
            m_validFromStaticText.Location = new System.Drawing.Point(405, nextControlVerticalPosition);
            m_validFromStaticText.Size = new System.Drawing.Size(60, 14);
            m_validFromStaticText.LinkTo = Definitions.VALIDFROM_EDIT_TEXT_ID;
            m_validFromStaticText.Caption = "Valid from";
            m_validFromStaticText.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.LblValidFrom";

            m_validFromEditText = Controls.Add<SboEditText>(Definitions.VALIDFROM_EDIT_TEXT_ID);
            m_validFromEditText.Location = new System.Drawing.Point(470, nextControlVerticalPosition);
            m_validFromEditText.Size = new System.Drawing.Size(80, 14);
            m_validFromEditText.LinkTo = Definitions.VALIDFROM_STATIC_TEXT_ID;
            m_validFromEditText.BindToUserDataSource(Definitions.VALIDFROM_USER_DATA_SOURCE_ID);

            m_validToStaticText = Controls.Add<SboStaticText>(Definitions.VALIDTO_STATIC_TEXT_ID);
            m_validToStaticText.Location = new System.Drawing.Point(555, nextControlVerticalPosition);
            m_validToStaticText.Size = new System.Drawing.Size(20, 14);
            m_validToStaticText.LinkTo = Definitions.VALIDTO_EDIT_TEXT_ID;
            m_validToStaticText.Caption = "to";
            m_validToStaticText.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.LblValidTo";
            
            m_validToEditText = Controls.Add<SboEditText>(Definitions.VALIDTO_EDIT_TEXT_ID);
            m_validToEditText.Location = new System.Drawing.Point(580, nextControlVerticalPosition);
            m_validToEditText.Size = new System.Drawing.Size(80, 14);
            m_validToEditText.LinkTo = Definitions.VALIDTO_STATIC_TEXT_ID;
            m_validToEditText.BindToUserDataSource(Definitions.VALIDTO_USER_DATA_SOURCE_ID);

            nextControlVerticalPosition += Definitions.NEXT_CONTROL_HEIGHT;

            // The text row starts one NEXT_CONTROL_HEIGHT below the code row, at y 20.
            m_txtText = Controls.Add<SboMultiLineEditText>(Definitions.TEXT_ID);
            m_txtText.Location = new System.Drawing.Point(Definitions.LEFT_EDIT, nextControlVerticalPosition);
            m_txtText.Size = new System.Drawing.Size(Definitions.WIDTH_TEXT, 179);
            m_txtText.LinkTo = Definitions.TEXT_STATIC_ID;
            // AffectsFormMode lets a text change move the form out of Ok mode. The box stays
            // disabled until EnableControls runs after a record or a new record is loaded.
            m_txtText.AffectsFormMode = true;
            m_txtText.BindToUserDataSource(Definitions.TEXT_USER_DATA_SOURCE_ID);
            m_txtText.Enabled = false;

            m_lblText = Controls.Add<SboStaticText>(Definitions.TEXT_STATIC_ID);
            m_lblText.Location = new System.Drawing.Point(Definitions.LEFT_STATIC, nextControlVerticalPosition);
            m_lblText.Size = new System.Drawing.Size(Definitions.STATIC_WIDTH, 14);
            m_lblText.LinkTo = Definitions.TEXT_ID;
            m_lblText.Caption = "Text";
            m_lblText.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.LblText";

            /////////////////////////////////////////////////////////////////////
            // Add buttons
            /////////////////////////////////////////////////////////////////////
            m_okButton = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            // Buttons sit at y clientSize.Height - 30, with OK at x 10 and Cancel at x 80.
            m_okButton.Location = new System.Drawing.Point(10, clientSize.Height - 30);
            m_okButton.Size = new System.Drawing.Size(65, 20);
            m_okButton.Caption = "OK";
            m_okButton.Click += new EventHandler<SboButtonEventArgs>(m_okButton_Click);
            this.DefButton = Definitions.OK_BUTTON_ID;

            m_cancelButton = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Location = new System.Drawing.Point(80, clientSize.Height - 30);
            m_cancelButton.Size = new System.Drawing.Size(65, 20);
            m_cancelButton.Caption = "Cancel";
            // The Cancel handler only records the click and does not cancel the event.
            m_cancelButton.Click += new EventHandler<SboButtonEventArgs>(m_cancelButton_Click);
            m_cancelButton.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.BtnCancel";
           
            // Both lists are created here but are attached to the matrix columns only in
            // RefreshFormData.
            m_itemChooseFromList = ChooseFromLists.Add(Definitions.ITEM_CODE_CHOOSE_FROM_LIST_ID, SboBusinessObjectType.Items, false);
            m_businessPartnersChooseFromList = ChooseFromLists.Add(Definitions.CARD_CODE_CHOOSE_FROM_LIST_ID, SboBusinessObjectType.BusinessPartner, false);
            // The conditions depend on how many item groups the user may see. None gives InvntItem
            // = Y only, one group adds a single group condition with And, and two or more add an
            // Or chain of group conditions.
            if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
            {
                m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                if (LogexGuiData.GI.VisibleItemGroups.Count > 1)
                {
                    // In the Or chain, the first group condition joins the next one with Or and
                    // passes 1 and 0 as its leading and trailing numbers. The loop adds the middle
                    // groups with Or, and the last condition ends the chain with None, passing 0
                    // and 1. For groups g0, g1 and g2 the loop runs once, for i = 1.
                    m_itemChooseFromList.Conditions.Add(1, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString(), SboConditionReleationship.Or, 0);
                    for (int i = 1; i < LogexGuiData.GI.VisibleItemGroups.Count - 1; i++)
                    {
                        m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[i].ToString(), SboConditionReleationship.Or);
                    }
                    m_itemChooseFromList.Conditions.Add(0, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[LogexGuiData.GI.VisibleItemGroups.Count - 1].ToString(), SboConditionReleationship.None, 1);
                }
                else
                {
                    // A single group needs no Or chain: InvntItem = Y And ItmsGrpCod = that group.
                    m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString());
                }
            }
            else
            {
                m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y");
            }

            // Columns come later, when ExecuteQuery in LoadFormData fills these tables.
            m_itemsDataTable = this.DataTables.Add(Definitions.ITEMS_DATA_TABLE_ID);
            m_businessPartnersDataTable = this.DataTables.Add(Definitions.BUSINESS_PARTNERS_DATA_TABLE_ID);

            // Uses the text box's actual Height, so resizing it moves the labels and matrices
            // below it.
            nextControlVerticalPosition += Definitions.NEXT_CONTROL_HEIGHT + m_txtText.Height;

            m_linkedItemsStaticText = Controls.Add<SboStaticText>(Definitions.LINKED_ITEMS_STATIC_TEXT_ID);
            m_linkedItemsStaticText.Location = new System.Drawing.Point(Definitions.LEFT_STATIC, nextControlVerticalPosition);
            m_linkedItemsStaticText.Size = new System.Drawing.Size(Definitions.WIDTH_MATRIX, 14);
            m_linkedItemsStaticText.Caption = "Linked items:";
            m_linkedItemsStaticText.InternalSboItemObject.TextStyle = 4;
            m_linkedItemsStaticText.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.LblLinkedItems";

            m_linkedBusinessPartnersStaticText = Controls.Add<SboStaticText>(Definitions.LINKED_BUSINESS_PARTNERS_STATIC_TEXT_ID);
            // Aligned with the partner matrix at x 340.
            m_linkedBusinessPartnersStaticText.Location = new System.Drawing.Point(Definitions.WIDTH_MATRIX + 10, nextControlVerticalPosition);
            m_linkedBusinessPartnersStaticText.Size = new System.Drawing.Size(Definitions.WIDTH_MATRIX, 14);
            m_linkedBusinessPartnersStaticText.Caption = "Linked business partners:";
            m_linkedBusinessPartnersStaticText.InternalSboItemObject.TextStyle = 4;
            m_linkedBusinessPartnersStaticText.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.LblLinkedBusinessPartners";

            // Leaves 20 pixels under the labels before the matrices.
            nextControlVerticalPosition += 20;

            m_itemsMatrix = Controls.Add<SboMatrix>(Definitions.ITEMS_MATRIX_ID);
            m_itemsMatrix.Location = new System.Drawing.Point(Definitions.LEFT_STATIC, nextControlVerticalPosition);
            m_itemsMatrix.Size = new System.Drawing.Size(Definitions.WIDTH_MATRIX, Definitions.HEIGHT_MATRIX);
            // Single selection, together with the Click handlers that select the clicked row, lets
            // GetFirstSelectedMatrixRow name the one row that the delete menu removes.
            m_itemsMatrix.SelectionMode = SboMatrixSelectionMode.Single;
            m_itemsMatrix.Click += new EventHandler<SboMatrixEventArgs>(m_itemsMatrix_Click);
            m_itemsMatrix.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.MatrixItems";
            // ChooseFromList fires when a code is picked from the list. Validate marks the list as
            // changed when a code is typed into the code column.
            m_itemsMatrix.ChooseFromList += (s, e) => m_itemsMatrix_ChooseFromList(s, e);
            m_itemsMatrix.Validate += new EventHandler<SboMatrixEventArgs>(m_itemsMatrix_Validate);
            m_itemsMatrix.AffectsFormMode = true;

            m_businessPartnersMatrix = Controls.Add<SboMatrix>(Definitions.BUSINESS_PARTNERS_MATRIX_ID);
            m_businessPartnersMatrix.Location = new System.Drawing.Point(Definitions.WIDTH_MATRIX + 10, nextControlVerticalPosition);
            m_businessPartnersMatrix.Size = new System.Drawing.Size(Definitions.WIDTH_MATRIX, Definitions.HEIGHT_MATRIX);
            m_businessPartnersMatrix.SelectionMode = SboMatrixSelectionMode.Single;
            m_businessPartnersMatrix.Click += new EventHandler<SboMatrixEventArgs>(m_businessPartnersMatrix_Click);
            m_businessPartnersMatrix.LocalizationKey = "Logex.AddOn.GarritixGlossaryAdministrationForm.MatrixBusinessPartners";
            m_businessPartnersMatrix.ChooseFromList += (s, e) => m_businessPartnersMatrix_ChooseFromList(s, e);
            m_businessPartnersMatrix.Validate += new EventHandler<SboMatrixEventArgs>(m_businessPartnersMatrix_Validate);
            m_businessPartnersMatrix.AffectsFormMode = true;

            m_itemsMatrixFirstColumn = m_itemsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.ITEMS_MATRIX_FIRST_COLUMN_ID);
            m_itemsMatrixFirstColumn.Title = "";
            m_itemsMatrixFirstColumn.Width = 20;
            m_itemsMatrixFirstColumn.Editable = false;

            // The code column is the only one that RefreshFormData and EnableMatrixColumns make
            // editable. RefreshFormData also binds it and attaches its choose-from-list.
            m_itemsMatrixItemCodeColumn = m_itemsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.ITEMS_MATRIX_ITEM_CODE_COLUMN_ID);
            m_itemsMatrixItemCodeColumn.Title = "Item Code";
            m_itemsMatrixItemCodeColumn.Width = 100;
            m_itemsMatrixItemCodeColumn.Editable = true;
            m_itemsMatrixItemCodeColumn.LinkedBusinessObject = SboBusinessObjectType.Items;

            // Read-only. It is filled by the query in LoadFormData or by the name from a
            // choose-from-list selection.
            m_itemsMatrixDescriptionColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_DESCRIPTION_COLUMN_ID);
            m_itemsMatrixDescriptionColumn.Title = "Item Description";
            m_itemsMatrixDescriptionColumn.Width = 190;
            m_itemsMatrixDescriptionColumn.Editable = false;

            m_businessPartnersMatrixFirstColumn = m_businessPartnersMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.BUSINESS_PARTNERS_MATRIX_FIRST_COLUMN_ID);
            m_businessPartnersMatrixFirstColumn.Title = "";
            m_businessPartnersMatrixFirstColumn.Width = 20;
            m_businessPartnersMatrixFirstColumn.Editable = false;

            // Mirrors the item code column for business partners.
            m_businessPartnersMatrixCardCodeColumn = m_businessPartnersMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.BUSINESS_PARTNERS_MATRIX_CARD_CODE_COLUMN_ID);
            m_businessPartnersMatrixCardCodeColumn.Title = "Card Code";
            m_businessPartnersMatrixCardCodeColumn.Width = 90;
            m_businessPartnersMatrixCardCodeColumn.Editable = true;
            m_businessPartnersMatrixCardCodeColumn.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;

            m_businessPartnersMatrixCardNameColumn = m_businessPartnersMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.BUSINESS_PARTNERS_MATRIX_CARD_NAME_COLUMN_ID);
            m_businessPartnersMatrixCardNameColumn.Title = "Card name";
            m_businessPartnersMatrixCardNameColumn.Width = 200;
            m_businessPartnersMatrixCardNameColumn.Editable = false;

            // The form opens in Find mode, so the first OK press runs FindGlossary on the code
            // typed in. Six menu entries are then enabled by UID.
            FormMode = SboFormMode.Find;
            this.EnableMenu("1290");
            this.EnableMenu("1289");
            this.EnableMenu("1288");
            this.EnableMenu("1291");
            this.EnableMenu("1282");
            this.EnableMenu("1281");
        }

        /// <summary>
        /// Writes a picked item into the row it was picked on and keeps one blank row at the end.
        /// It then moves an Ok form to Update so that the save and close paths see the change.
        /// </summary>
        void m_itemsMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            // Acts only on the after-action call, and only when objects were selected.
            if (e.SelectedObjects != null && !e.BeforeAction)
            {
                // Pending cell edits are written to the data table first, because RefreshFormData
                // below reloads the matrix from the table.
                m_itemsMatrix.FlushToDataSource();

                string itemCode = e.SelectedCodeValue;
                string itemName = e.SelectedNameValue;

                // e.Row counts matrix rows from 1 while the data table counts from 0, so a pick on
                // row 3 writes index 2.
                m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID, e.Row - 1, itemCode);
                m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID, e.Row - 1, itemName);

                // When the filled row is the last one, a blank row is appended for the next entry.
                // With 3 rows, a pick on row 3 adds a fourth.
                if (m_itemsDataTable.Rows.Count == e.Row)
                {
                    m_itemsDataTable.Rows.Add();
                }

                m_itemChanged = true;
                // Rebinds the columns and copies the data table back into the matrix.
                this.RefreshFormData();

                if (this.FormMode == SboFormMode.Ok)
                {
                    this.FormMode = SboFormMode.Update;
                }
                
            }
        }

        /// <summary>
        /// Same steps as the items handler, for the partner matrix, its data table and
        /// m_businessPartnerChanged.
        /// </summary>
        void m_businessPartnersMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (e.SelectedObjects != null && !e.BeforeAction)
            {
                m_businessPartnersMatrix.FlushToDataSource();

                string businessPartnerCode = e.SelectedCodeValue;
                string businessPartnerName = e.SelectedNameValue;

                m_businessPartnersDataTable.SetValue("CardCode", e.Row - 1, businessPartnerCode);
                m_businessPartnersDataTable.SetValue("CardName", e.Row - 1, businessPartnerName);

                if (m_businessPartnersDataTable.Rows.Count == e.Row)
                {
                    m_businessPartnersDataTable.Rows.Add();
                }

                m_businessPartnerChanged = true;
                this.RefreshFormData();

                if (this.FormMode == SboFormMode.Ok)
                {
                    this.FormMode = SboFormMode.Update;
                }
            }
        }

        /// <summary>
        /// Row 0 is the column title row, so clicks on it are cancelled. Before a cell click takes
        /// effect, the row is selected so that the delete menu can find it.
        /// </summary>
        void m_itemsMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
                return;
            }
            if (e.BeforeAction)
            {
                m_itemsMatrix.SelectRow(e.Row);

            }
        }

        /// <summary>
        /// Same rule as the items matrix click handler.
        /// </summary>
        void m_businessPartnersMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
                return;
            }
            if (e.BeforeAction)
            {
                m_businessPartnersMatrix.SelectRow(e.Row);

            }
        }

        /// <summary>
        /// Returns an empty filter when the user has no visible warehouses, which leaves browsing
        /// unrestricted. Otherwise it limits TORDENIA_MOHE.DocEntry to rows whose From or To
        /// warehouse code matches a TORDENIA_OSEL code whose TORDENIA_OSWH entry has an SboWhsCode
        /// in the visible list. The result is a StringBuilder so callers can append their Code
        /// condition, adding AND only when this text is not empty.
        /// </summary>
        private StringBuilder GetWhereClause(TordeniaDbConnection dbConn)
        {
            StringBuilder builder = new StringBuilder();
            if (LogexGuiData.GI.VisibleSboWarehouses.Count > 0)
            {
                builder.AppendFormat(
                    "{0} IN ( ",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));
                builder.AppendFormat(
                    "\r\n    SELECT {0}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));
                builder.AppendFormat(
                    "\r\n    FROM {0}",
                    SqlCommandHelper.EscapeTableName("TORDENIA_MOHE"));

                builder.AppendFormat(
                    "\r\n    INNER JOIN {0}",
                    SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                // A location row matches when its Code equals either the From or the To warehouse
                // code.
                builder.AppendFormat(
                    " ON ( {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "FromTordeniaWhsCode"));
                builder.AppendFormat(
                    " OR {0} = {1} )",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "ToTordeniaWhsCode"));

                builder.AppendFormat(
                    "\r\n    INNER JOIN {0}",
                    SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                builder.AppendFormat(
                    " ON {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));

                // The visible warehouse keys become one IN list, escaped and formatted with the
                // connection's culture.
                builder.AppendFormat(
                    "\r\n    WHERE {0} IN ( {1} )",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(LogexGuiData.GI.VisibleSboWarehouses.Keys, dbConn.DbCultureInfo));

                builder.Append("\r\n )");
            }
            return builder;
        }

        /// <summary>
        /// The method that is called when first button is pressed.
        /// </summary>
        protected override void OnFirstRecordPressed(bool beforeAction)
        {
            // Acts only on the before-action call. After the lost-changes prompt, it loads the
            // glossary with the lowest Code inside the warehouse filter. Declining the prompt
            // returns before any query runs.
            base.OnFirstRecordPressed(beforeAction);
            if (beforeAction)
            {
                if (CheckIfChangesWillBeLostAndShowMessage() == false)
                {
                    return;
                }
                // The query runs in its own transaction scope, which is completed only if no
                // exception leaves the block.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        StringBuilder whereClause = GetWhereClause(dbConn);

                        StringBuilder orderByClause = new StringBuilder();
                        orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLOS", "Code"));

                        List<TordeniaGarritixGlossary> foundGlossaries = new List<TordeniaGarritixGlossary>();
                        // Passes the glossary type, the filter and the ascending sort. The list
                        // receives the matches, and only its first entry is used.
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(
                            s_log,
                            dbConn,
                            typeof(TordeniaGarritixGlossary),
                            whereClause.ToString(),
                            orderByClause.ToString(),
                            1,
                            false,
                            foundGlossaries);

                        if (foundGlossaries.Count > 0)
                        {
                            LoadFormData(foundGlossaries[0]);
                        }
                    }
                    scope.Complete();
                }
                // Ok is set whether or not a record was found.
                FormMode = SboFormMode.Ok;
            }
        }

        /// <summary>
        /// The method that is called when previous button is pressed.
        /// </summary>
        /// <param name="beforeAction">
        /// If true this method was called before the SBO operation was performed.
        /// </param>
        protected override void OnPreviousRecordPressed(bool beforeAction)
        {
            // Acts only on the before-action call. An empty code field means no record is shown,
            // so Previous jumps to the last record instead. Otherwise the filter adds Code <
            // current code and sorts descending, so the first hit is the nearest lower code: with
            // codes A, B and C and C shown, B loads. When no code is lower, nothing loads and the
            // shown record stays.
            base.OnPreviousRecordPressed(beforeAction);
            if (beforeAction)
            {
                if (string.IsNullOrEmpty(m_codeEditText.Value))
                {
                    // Since this is an OnPreviousRecord event and the user data is empty we should do OnLastRecordEvent.
                    OnLastRecordPressed(beforeAction);
                    return;
                }

                if (CheckIfChangesWillBeLostAndShowMessage() == false)
                {
                    return;
                }
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        StringBuilder whereClause = GetWhereClause(dbConn);
                        // Code is the key and will only be empty if the user does not have a garritixGlossary open.
                        if (CurrentGarritixGlossary != null && !string.IsNullOrEmpty(CurrentGarritixGlossary.Code))
                        {
                            // With no warehouse filter the text starts directly with the Code
                            // condition; otherwise the condition is joined with AND.
                            whereClause.AppendFormat(
                                "\r\n {0} {1} < {2}",
                                whereClause.Length > 0 ? " AND " : "",
                                SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLOS", "Code"),
                                SqlCommandHelper.FormatAndEscapeColumnValue(CurrentGarritixGlossary.Code, dbConn.DbCultureInfo));
                        }

                        StringBuilder orderByClause = new StringBuilder();
                        orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLOS", "Code"));
                        // The descending sort puts the nearest lower code first.
                        orderByClause.Append(" DESC");

                        List<TordeniaGarritixGlossary> foundGlossaries = new List<TordeniaGarritixGlossary>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(
                            s_log,
                            dbConn,
                            typeof(TordeniaGarritixGlossary),
                            whereClause.ToString(),
                            orderByClause.ToString(),
                            1,
                            false,
                            foundGlossaries);

                        if (foundGlossaries.Count > 0)
                        {
                            LoadFormData(foundGlossaries[0]);
                        }
                    }
                    scope.Complete();
                }
                FormMode = SboFormMode.Ok;
            }
        }

        /// <summary>
        /// The method that is called when next button is pressed.
        /// </summary>
        /// <param name="beforeAction">
        /// If true this method was called before the SBO operation was performed.
        /// </param>
        protected override void OnNextRecordPressed(bool beforeAction)
        {
            // Mirrors OnPreviousRecordPressed. An empty code field goes to the first record;
            // otherwise Code > current code, sorted ascending, gives the nearest higher code. On
            // the last record nothing loads and the shown record stays.
            base.OnNextRecordPressed(beforeAction);
            if (beforeAction)
            {
                if (string.IsNullOrEmpty(m_codeEditText.Value))
                {
                    // Since this is an OnNextRecord event and the user data is empty we should do OnFirstRecordEvent.
                    OnFirstRecordPressed(beforeAction);
                    return;
                }

                if (CheckIfChangesWillBeLostAndShowMessage() == false)
                {
                    return;
                }
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        StringBuilder whereClause = GetWhereClause(dbConn);
                        if (Current != null && !string.IsNullOrEmpty(Current.Code))
                        {
                            whereClause.AppendFormat(
                                "\r\n {0} {1} > {2}",
                                whereClause.Length > 0 ? " AND " : "",
                                SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLOS", "Code"),
                                SqlCommandHelper.FormatAndEscapeColumnValue(Current.Code, dbConn.DbCultureInfo));
                        }

                        // The ascending sort puts the nearest higher code first.
                        StringBuilder orderByClause = new StringBuilder();
                        orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLOS", "Code"));

                        List<TordeniaGarritixGlossary> foundGlossaries = new List<TordeniaGarritixGlossary>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(
                            s_log,
                            dbConn,
                            typeof(TordeniaGarritixGlossary),
                            whereClause.ToString(),
                            orderByClause.ToString(),
                            1,
                            false,
                            foundGlossaries);

                        if (foundGlossaries.Count > 0)
                        {
                            LoadFormData(foundGlossaries[0]);
                        }
                    }
                    scope.Complete();
                }
                FormMode = SboFormMode.Ok;
            }
        }

        /// <summary>
        /// The method that is called when last button is pressed.
        /// </summary>
        /// <param name="beforeAction">
        /// If true this method was called before the SBO operation was performed.
        /// </param>
        protected override void OnLastRecordPressed(bool beforeAction)
        {
            // Like OnFirstRecordPressed, but sorted by Code descending, so the highest code inside
            // the filter loads.
            base.OnLastRecordPressed(beforeAction);
            if (beforeAction)
            {
                if (CheckIfChangesWillBeLostAndShowMessage() == false)
                {
                    return;
                }
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        StringBuilder whereClause = GetWhereClause(dbConn);

                        StringBuilder orderByClause = new StringBuilder();
                        orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLOS", "Code"));
                        orderByClause.Append(" DESC");

                        List<TordeniaGarritixGlossary> foundGlossaries = new List<TordeniaGarritixGlossary>();
                        TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(
                            s_log,
                            dbConn,
                            typeof(TordeniaGarritixGlossary),
                            whereClause.ToString(),
                            orderByClause.ToString(),
                            1,
                            false,
                            foundGlossaries);


                        if (foundGlossaries.Count > 0)
                        {
                            LoadFormData(foundGlossaries[0]);
                        }
                    }
                    scope.Complete();
                }
                FormMode = SboFormMode.Ok;
            }
        }

        /// <summary>
        /// The method that is called when find button is pressed.
        /// </summary>
        protected override void OnFindPressed(bool beforeAction)
        {
            // Runs on every call, before and after the action alike, because beforeAction is not
            // checked. It loads an empty new glossary and puts the form in Find mode;
            // EnableControls then leaves the code field enabled and focused for the search term.
            base.OnFindPressed(beforeAction);
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                NewTordeniaGarritixGlossaryMasterData(dbConn, SboFormMode.Find);
            }
        }

        /// <summary>
        /// Prompts only in Add or Update mode and returns false unless the user picks OK. In any
        /// other mode it returns true without asking. The navigation handlers stop when it returns
        /// false.
        /// </summary>
        private bool CheckIfChangesWillBeLostAndShowMessage()
        {
            if ((this.FormMode == SboFormMode.Add || this.FormMode == SboFormMode.Update) &&
                 this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Allows typing codes in both matrices again and enables menu 1293, which OnAllMenuEvents
        /// handles by removing the selected matrix row.
        /// </summary>
        private void EnableMatrixColumns()
        {
            m_itemsMatrixItemCodeColumn.Editable = true;
            m_businessPartnersMatrixCardCodeColumn.Editable = true;
            this.EnableMenu("1293");
        }

        /// <summary>
        /// Copies both data tables into the matrices before locking the code columns and disabling
        /// menu 1293.
        /// </summary>
        private void DisableMatrixColumns()
        {
            m_itemsMatrix.LoadFromDataSource();
            m_businessPartnersMatrix.LoadFromDataSource();
            m_itemsMatrixItemCodeColumn.Editable = false;
            m_businessPartnersMatrixCardCodeColumn.Editable = false;
            this.DisableMenu("1293");
        }

        /// <summary>
        /// The method that is called when add button is pressed.
        /// </summary>
        /// <param name="beforeAction">
        /// If true this method was called before the SBO operation was performed.
        /// </param>
        protected override void OnAddPressed(bool beforeAction)
        {
            // Acts only on the before-action call. In Add or Update mode the user is asked first,
            // and only Cancel stops the handler. Then an empty new glossary is loaded and the form
            // enters Add mode.
            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Add || this.FormMode == SboFormMode.Update)
                {
                    if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    NewTordeniaGarritixGlossaryMasterData(dbConn, SboFormMode.Add);
                }
            }
        }

        /// <summary>
        /// Loads a fresh business object from the provider through LoadFormData, which makes it the
        /// current glossary, clears both data tables and runs the link queries for its empty code.
        /// It then sets the requested mode. In Add mode a matrix row is added before
        /// RefreshFormData rebinds and reloads both matrices from their data tables.
        /// </summary>
        private void NewTordeniaGarritixGlossaryMasterData(TordeniaDbConnection dbConn, SboFormMode newFormMode)
        {
            using (new Freezer(this))
            {
                using (TordeniaGarritixGlossary glossaryMasterData = new TordeniaGarritixGlossaryProvider(dbConn).GetNewBO())
                {
                    LoadFormData(glossaryMasterData);
                    this.FormMode = newFormMode;
                    // Add an empty item row for the user to fill in.
                    if (newFormMode == SboFormMode.Add)
                    {
                        m_itemsMatrix.AddRow();
                    }

                    RefreshFormData();
                }
            }
        }

        /// <summary>
        /// Before the action, menu 1293 removes the selected row from each matrix that has one,
        /// marks that list as changed and reloads the matrices. The stored links are dropped later,
        /// when synchronization no longer finds their codes among the rows.
        /// </summary>
        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            base.OnAllMenuEvents(e);
            if (e.MenuUID == "1293" && e.BeforeAction)
            {
                if (m_itemsMatrix.GetFirstSelectedMatrixRow() != -1)
                {
                    m_itemsDataTable.Rows[m_itemsMatrix.GetFirstSelectedMatrixRow()].Remove();
                    m_itemChanged = true;
                }

                if (m_businessPartnersMatrix.GetFirstSelectedMatrixRow() != -1)
                {
                    m_businessPartnersDataTable.Rows[m_businessPartnersMatrix.GetFirstSelectedMatrixRow()].Remove();
                    m_businessPartnerChanged = true;
                }

                RefreshFormData();
            }

            // The GARRITIX_002 entry added in OnRightClick deletes the shown glossary, but only
            // when a glossary with a non-empty code is loaded. Item links go first, then partner
            // links, then the glossary, all in one transaction scope. The form is then cleared and
            // returns to Find mode.
            if (e.MenuUID == "GARRITIX_002" && e.BeforeAction &&
                m_GarritixGlossary != null && !string.IsNullOrEmpty(m_GarritixGlossary.Code))
            {
                using (new Freezer(this))
                {
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            TordeniaGarritixGlossaryItemLinksProvider itemLinkProvider = new TordeniaGarritixGlossaryItemLinksProvider(dbConn);
                            TordeniaGarritixGlossaryProvider glossaryProvider = new TordeniaGarritixGlossaryProvider(dbConn);
                            TordeniaGarritixGlossaryBusinessPartnerLinksProvider businessPartnerLinkProvider = new TordeniaGarritixGlossaryBusinessPartnerLinksProvider(dbConn);

                            // Deletes the link objects held in m_items and m_businessPartners
                            // before the glossary they belong to.
                            foreach (TordeniaGarritixGlossaryItems item in m_items)
                            {
                                itemLinkProvider.DeleteBO(item);
                            }

                            foreach (TordeniaGarritixGlossaryBusinessPartners businessPartner in m_businessPartners)
                            {
                                businessPartnerLinkProvider.DeleteBO(businessPartner);
                            }

                            glossaryProvider.DeleteBO(m_GarritixGlossary);

                            this.ClearFormContents();
                            this.FormMode = SboFormMode.Find;
                        }
                        scope.Complete();
                    }
                }
            }

        }

        /// <summary>
        /// Empties the header fields, both data tables and both matrices. The code is cleared
        /// through its data source and the dates and text through their controls.
        /// CurrentGarritixGlossary and the link collections are left as they are.
        /// </summary>
        private void ClearFormContents()
        {
            using (new Freezer(this))
            {
                m_codeUserDataSource.Value = "";
                m_validFromEditText.Value = "";
                m_validToEditText.Value = "";
                m_txtText.Value = "";
                m_businessPartnersDataTable.Clear();
                m_itemsDataTable.Clear();
                m_itemsMatrix.Clear();
                m_businessPartnersMatrix.Clear();
            }
        }

        /// <summary>
        /// Public entry point by code: reads the glossary through the provider and shows it. An
        /// unknown code leaves the form unchanged.
        /// </summary>
        public void LoadFormData(string code)
        {
            using (new Freezer(this))
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    using (TordeniaGarritixGlossary GarritixGlossary = new TordeniaGarritixGlossaryProvider(dbConn).GetBO(code))
                    {
                        if (GarritixGlossary != null)
                        {
                            LoadFormData(GarritixGlossary);
                            this.EnableControls(true);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears both data tables and reloads the matrices empty, makes glossary current and fills
        /// the header. It then loads the link objects and the matrix rows for glossary.Code through
        /// the SBO connection. Finally EnableControls(true) appends a blank row to each table and
        /// locks or unlocks the code field. Exceptions are logged and shown in the status bar, not
        /// rethrown, so callers carry on, for example by setting Ok mode.
        /// </summary>
        private void LoadFormData(TordeniaGarritixGlossary glossary)
        {
            try
            {
                using (new Freezer(this))
                {
                    using (SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                    {
                        // Each matrix is reloaded right after its table is cleared, so old rows do
                        // not stay visible if a later step fails.
                        m_itemsDataTable.Clear();
                        m_itemsMatrix.LoadFromDataSource();

                        m_businessPartnersDataTable.Clear();
                        m_businessPartnersMatrix.LoadFromDataSource();

                        CurrentGarritixGlossary = glossary;

                        // With a code, both the edit control and its data source get the value;
                        // without one, only the data source is emptied.
                        if (!string.IsNullOrEmpty(glossary.Code))
                        {
                            m_codeEditText.Value = glossary.Code;
                            m_codeUserDataSource.Value = glossary.Code;
                        }
                        else
                        {
                            m_codeUserDataSource.Value = string.Empty;
                        }

                        // A present date is written to the data source in the bound edit format
                        // from SboHelper. A missing date clears the edit control instead.
                        if (glossary.ValidFrom != null)
                        {
                            m_validFromUserDataSource.Value = SboHelper.ConvertDateToBoundEditTextValue(glossary.ValidFrom.Value);
                        }
                        else
                        {
                            m_validFromEditText.Value = string.Empty;
                        }

                        if (glossary.ValidTo != null)
                        {
                            m_validToUserDataSource.Value = SboHelper.ConvertDateToBoundEditTextValue(glossary.ValidTo.Value);
                        }
                        else
                        {
                            m_validToEditText.Value = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(glossary.Text))
                        {
                            m_txtText.Value = glossary.Text;
                        }
                        else
                        {
                            m_txtText.Value = string.Empty;
                        }

                        // m_items holds link objects for saving, while the data table is filled by
                        // a separate query for display. SynchronizeItems later matches the two by
                        // item code.
                        TordeniaGarritixGlossaryItemLinksProvider itemProvider = new TordeniaGarritixGlossaryItemLinksProvider(sboConn);
                        m_items = itemProvider.GetItems(glossary.Code);
                        string query = null;
                        query = TordeniaGarritixGlossaryProvider.GetQueryGetAllItems(glossary.Code, sboConn.DbCultureInfo);
                        // The query must return the ItemCode and ItemName columns, because
                        // RefreshFormData binds the matrix to those names.
                        m_itemsDataTable.ExecuteQuery(query);

                        TordeniaGarritixGlossaryBusinessPartnerLinksProvider businessPartnerProvider = new TordeniaGarritixGlossaryBusinessPartnerLinksProvider(sboConn);
                        m_businessPartners = businessPartnerProvider.GetBusinessPartners(glossary.Code);
                        query = TordeniaGarritixGlossaryProvider.GetQueryGetAllBusinessPartners(glossary.Code, sboConn.DbCultureInfo);
                        // Likewise, the partner query must return CardCode and CardName.
                        m_businessPartnersDataTable.ExecuteQuery(query);

                        this.EnableControls(true);
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Binds each matrix column to its data table column and attaches the choose-from-lists to
        /// the code columns, using the data table column names as aliases. It then copies the data
        /// tables into the matrices. The bindings are set again on each call, after the tables may
        /// have been cleared or refilled.
        /// </summary>
        private void RefreshFormData()
        {
            m_itemsMatrixItemCodeColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID);
            m_itemsMatrixItemCodeColumn.ChooseFromListUID = Definitions.ITEM_CODE_CHOOSE_FROM_LIST_ID;
            m_itemsMatrixItemCodeColumn.ChooseFromListAlias = Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID;
            m_itemsMatrixDescriptionColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID);

            m_businessPartnersMatrixCardCodeColumn.BindDataTable(Definitions.BUSINESS_PARTNERS_DATA_TABLE_ID, Definitions.BUSINESS_PARTNERS_DATA_TABLE_CARD_CODE_COLUMN_ID);
            m_businessPartnersMatrixCardCodeColumn.ChooseFromListUID = Definitions.CARD_CODE_CHOOSE_FROM_LIST_ID;
            m_businessPartnersMatrixCardCodeColumn.ChooseFromListAlias = "CardCode";
            m_businessPartnersMatrixCardNameColumn.BindDataTable(Definitions.BUSINESS_PARTNERS_DATA_TABLE_ID, Definitions.BUSINESS_PARTNERS_DATA_TABLE_CARD_NAME_COLUMN_ID);

            // An unflushed cell edit is replaced by the table contents here, which is why the
            // choose-from-list handlers flush first.
            m_itemsMatrix.LoadFromDataSource();
            m_businessPartnersMatrix.LoadFromDataSource();

            // Both matrices and their code columns are left enabled and editable, whatever state
            // they were in before.
            m_itemsMatrix.Enabled = true;
            m_itemsMatrixItemCodeColumn.Editable = true;
            m_businessPartnersMatrix.Enabled = true;
            m_businessPartnersMatrixCardCodeColumn.Editable = true;
        }

        /// <summary>
        /// Returns true only when no exception reached this method. On failure the error is logged
        /// and shown in the status bar, and the transaction scope is left uncompleted, so nothing
        /// it wrote is committed.
        /// </summary>
        private bool SaveFormData(TordeniaGarritixGlossary tempGlossary)
        {
            bool success = false;
            string glossaryCode = null;
            TordeniaGarritixGlossary glossary = null;

            try
            {
                using ((new Freezer(this)))
                {
                    // A matrix cell that still has focus is deactivated first, so its edit ends
                    // before the rows are read.
                    if ((m_itemsMatrix.InternalSboMatrixObject).GetCellFocus() != null)
                    {
                        SboMatrixEditTextCell cell = m_itemsMatrix.ActiveCell as SboMatrixEditTextCell;
                        if (cell != null)
                        {
                            cell.Active = false;
                        }
                    }

                    if ((m_businessPartnersMatrix.InternalSboMatrixObject).GetCellFocus() != null)
                    {
                        SboMatrixEditTextCell cell = m_businessPartnersMatrix.ActiveCell as SboMatrixEditTextCell;
                        if (cell != null)
                        {
                            cell.Active = false;
                        }
                    }

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            TordeniaGarritixGlossaryProvider glossaryProvider = new TordeniaGarritixGlossaryProvider(dbConn);

                            // An existing glossary is read again and its Version compared with the
                            // copy loaded on the form. If it was saved elsewhere in between, for
                            // example loaded at 3 and now 4, a FensanixException aborts before
                            // anything is written. A glossary without a code is created fresh.
                            if (tempGlossary != null && !string.IsNullOrEmpty(tempGlossary.Code))
                            {
                                glossary = glossaryProvider.GetBO(tempGlossary.Code);
                                if (glossary.Version != m_GarritixGlossary.Version)
                                {
                                    throw new Foundation.FensanixException(FensanixErrors.BusinessObjectChangedByOtherUser(
                                        s_log,
                                        typeof(TordeniaGarritixGlossary).ToString(),
                                        Convert.ToString(glossary.Code, CultureInfo.InvariantCulture)));
                                }
                            }
                            else
                            {
                                glossary = glossaryProvider.GetNewBO();
                            }

                            // Code and Name both take the code data source's value. For a stored
                            // glossary, EnableControls has disabled the code field, so the code
                            // normally stays the same.
                            glossary.Code = m_codeUserDataSource.Value;
                            glossary.Name = m_codeUserDataSource.Value;

                            // An empty date field stores null; a filled one is parsed back from
                            // the bound edit format.
                            if (!string.IsNullOrEmpty(m_validFromEditText.Value))
                                glossary.ValidFrom = SboHelper.ConvertBoundEditTextValueToDate(m_validFromEditText.Value);
                            else
                                glossary.ValidFrom = null;

                            if (!string.IsNullOrEmpty(m_validToEditText.Value))
                                glossary.ValidTo = SboHelper.ConvertBoundEditTextValueToDate(m_validToEditText.Value);
                            else
                                glossary.ValidTo = null;

                            // Text is stored as shown, including an empty string.
                            glossary.Text = m_txtText.Value;

                            // A positive Version marks a stored glossary and leads to an update.
                            // Otherwise AddBO inserts it and returns the new code, which is then
                            // used for the reload.
                            if (glossary.Version > 0)
                            {
                                // update
                                glossaryCode = glossary.Code;
                                glossaryProvider.UpdateBO(glossary,
                                    false,
                                    false);
                            }
                            else
                            {
                                glossaryCode = glossaryProvider.AddBO(glossary);
                            }

                            // Links are saved after the glossary, on the same connection and
                            // inside the same outer scope. Each saver returns at once when its
                            // list was not changed.
                            SaveBusinessPartnerData(dbConn);
                            SaveItemData(dbConn);
                        }
                        scope.Complete();
                    }

                    // The saved record is read back by code after the scope ends, so the form
                    // shows the stored state, including its current Version.
                    if (!string.IsNullOrEmpty(glossaryCode))
                    {
                        this.LoadFormData(glossaryCode);
                    }
                }
                success = true;
            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message, ex);
                this.Parent.SetStatusBarMessageLocalized(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
            }
            finally
            {
                // The working copy is disposed in every outcome once it has been created; the
                // form's own copy is the one reloaded above.
                if (glossary != null)
                {
                    glossary.Dispose();
                }
            }

            return success;
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// Event called when user clicks the OK button.
        /// </summary>
        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            // Records which button was pressed, then acts only when the mode is not Ok.
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
            if (this.FormMode != SboFormMode.Ok)
            {
                if (this.FormMode == SboFormMode.Find)
                {
                    // After FindGlossary the mode is Ok or View, or still Find when nothing
                    // matched. Find is kept; a found record goes on to AddUpdate below, which
                    // saves nothing and returns true, and then to Ok mode.
                    e.Cancel = true;
                    this.FindGlossary();
                    if (this.FormMode == SboFormMode.Find)
                    {
                        return;
                    }
                }

                // AddUpdate saves in Add or Update mode and returns true without saving in any
                // other. A failed save cancels the click and leaves the mode as it was.
                if (AddUpdate() == false)
                {
                    e.Cancel = true;
                    return;
                }
                // On success the click is cancelled as well, and this handler sets Ok mode itself.
                e.Cancel = true;

                this.FormMode = SboFormMode.Ok;
            }
        }

        /// <summary>
        /// Event called when user clicks the Cancel button.
        /// </summary>
        private void m_cancelButton_Click(object sender, SboButtonEventArgs e)
        {
            // Only records the click. OnFormClose reads it to skip the save prompt.
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
        }

        /// <summary>
        /// Event called when form is closed.
        /// </summary>
        protected override void OnFormClose(SboForm sender, CancelEventArgs e)
        {
            // Asks about unsaved changes only in Add or Update mode, and only when Cancel was not
            // the last button pressed. Because m_lastButtonClicked is null until a button is
            // pressed, closing the window directly also prompts. Yes saves and keeps the form open
            // if AddUpdate fails or throws, No disposes the current glossary and lets the form
            // close, and Cancel keeps it open.
            if (this.FormMode == SboFormMode.Add ||
                this.FormMode == SboFormMode.Update)
            {
                if (m_lastButtonClicked != m_cancelButton.UniqueID)
                {
                    switch (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.SaveChanges", MessageBoxButtons.YesNoCancel))
                    {
                        case DialogResult.Yes:
                            try
                            {
                                e.Cancel = !AddUpdate();
                            }
                            catch (Exception ex)
                            {
                                s_log.Error(ex.Message, ex);
                                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                                e.Cancel = true;
                            }

                            break;
                        case DialogResult.No:
                            if (this.CurrentGarritixGlossary != null)
                            {
                                this.CurrentGarritixGlossary.Dispose();
                            }

                            break;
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
        /// The method that is called when a form is loaded.
        /// </summary>
        /// <param name="sender">
        /// The sender object calling this event.
        /// </param>
        /// <param name="e">
        /// The event arguments of the form load event.
        /// </param>
        protected override void OnFormLoad(SboForm sender, CancelEventArgs e)
        {
            // Nothing form-specific happens on load; all controls come from Initialize.
            base.OnFormLoad(sender, e);
        }

        /// <summary>
        /// The method that is called when the user right clicks.
        /// </summary>
        /// <param name="sender">
        /// The form in which the right click event occurred.
        /// </param>
        /// <param name="e">
        /// The data about the right click event.
        /// </param>
        protected override void OnRightClick(SboForm sender, ItemEventArgs e)
        {
            // Offers the GARRITIX_002 entry only in Ok mode. It is added under menu 1280 on the
            // before-action call and removed on the after-action call; in any other mode a
            // leftover entry is removed. OnAllMenuEvents carries out the delete.
            base.OnRightClick(sender, e);

            if (this.FormMode == SboFormMode.Ok)
            {
                if (e.BeforeAction)
                {
                    SAPbouiCOM.MenuItem menuItemRecord = null;
                    menuItemRecord = this.InternalSboApplicationObject.Menus.Item("1280");

                    // The caption comes from the screen localizer for the text "Delete Glossary".
                    SboApplicationHelper.AddMenuItem(
                        this.InternalSboApplicationObject,
                       menuItemRecord,
                       "GARRITIX_002",
                        this.Parent.ScreenLocalizer.GetMessage("Delete Glossary"),
                       BoMenuType.mt_STRING);
                }
                else if (this.InternalSboApplicationObject.Menus.Exists("GARRITIX_002"))
                {
                    this.InternalSboApplicationObject.Menus.RemoveEx("GARRITIX_002");
                }
            }
            else if (this.InternalSboApplicationObject.Menus.Exists("GARRITIX_002"))
            {
                this.InternalSboApplicationObject.Menus.RemoveEx("GARRITIX_002");
            }
        }

        /// <summary>
        /// With enable true, it unlocks the code columns and the row delete menu, appends one blank
        /// row to each data table for new entries and rebinds the matrices. With false, it only
        /// locks the code columns. In both cases the matrices and the text box end up enabled.
        /// </summary>
        private void EnableControls(bool enable)
        {
            if (enable)
            {
                EnableMatrixColumns();
                m_itemsDataTable.Rows.Add();
                m_businessPartnersDataTable.Rows.Add();
                m_txtText.Enabled = true;
                RefreshFormData();
            }
            else
            {
                this.DisableMatrixColumns();
            }

            m_itemsMatrix.Enabled = true;
            m_businessPartnersMatrix.Enabled = true;
            m_txtText.Enabled = true;

            // A stored glossary keeps its code fixed: focus moves to the text box if it was on the
            // code field, and the code field is then disabled. Without a code, the field is
            // enabled and focused for a new code or a search term.
            if (this.Current != null && !string.IsNullOrEmpty(this.Current.Code))
            {
                if (this.ActiveControl.UniqueID == Definitions.CODE_EDIT_TEXT_ID)
                {
                    this.SetActiveControl(m_txtText);
                }

                m_codeEditText.Enabled = false;
            }
            else
            {
                m_codeEditText.Enabled = true;
                this.SetActiveControl(m_codeEditText);
            }
        }

        /// <summary>
        /// Returns true in every case, so AddUpdate's result depends on SaveFormData alone.
        /// </summary>
        private bool ValidateData()
        {
            return true;
        }

        /// <summary>
        /// Saves form data.
        /// </summary>
        private bool AddUpdate()
        {
            // Saves only in Add or Update mode. In Ok, View or Find mode it returns true without
            // writing, which m_okButton_Click relies on after a successful find.
            if (FormMode == SboFormMode.Add || FormMode == SboFormMode.Update)
            {
                if (ValidateData())
                {
                    if (!SaveFormData(m_GarritixGlossary))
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

        /// <summary>
        /// Stops at the first item code that appears in more than one row, showing a message with
        /// that code and returning false. A list with no duplicates goes on to the provider checks
        /// in CheckItems.
        /// </summary>
        private bool CheckItemsData(TordeniaDbConnection dbConn)
        {
            for (int i = 0; i < m_itemsDataTable.Rows.Count; i++)
            {
                // Each non-empty code is compared with every later row. string.Compare without
                // options uses the current culture and is case-sensitive, so A001 and a001 count
                // as different. Rows A, B, A stop at i = 0, j = 2 with a message naming A.
                string itemCode1 = m_itemsDataTable.Rows[i][Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID].ToString();
                if (!string.IsNullOrEmpty(itemCode1))
                {
                    for (int j = i + 1; j < m_itemsDataTable.Rows.Count; j++)
                    {
                        string itemCode2 = m_itemsDataTable.Rows[j][Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID].ToString();
                        if (string.Compare(itemCode1, itemCode2) == 0)
                        {
                            this.Parent.ShowMessageBoxLocalized(
                                "Logex.AddOn.ItemMasterDataForm.Messages.ItemAlreadyAdded",
                                MessageBoxButtons.OK,
                                itemCode1);

                            return false;
                        }
                    }
                }
            }
            return CheckItems(dbConn);
        }

        /// <summary>
        /// Runs the same duplicate scan over card codes and ends in CheckBusinessPartners.
        /// </summary>
        private bool CheckBusinessPartnersData(TordeniaDbConnection dbConn)
        {
            for (int i = 0; i < m_businessPartnersDataTable.Rows.Count; i++)
            {
                string itemCode1 = m_businessPartnersDataTable.Rows[i]["CardCode"].ToString();
                if (!string.IsNullOrEmpty(itemCode1))
                {
                    for (int j = i + 1; j < m_businessPartnersDataTable.Rows.Count; j++)
                    {
                        string itemCode2 = m_businessPartnersDataTable.Rows[j]["CardCode"].ToString();
                        if (string.Compare(itemCode1, itemCode2) == 0)
                        {
                            this.Parent.ShowMessageBoxLocalized(
                                "Logex.AddOn.ItemMasterDataForm.Messages.BusinessPartnerAlreadyAdded",
                                MessageBoxButtons.OK,
                                itemCode1);

                            return false;
                        }
                    }
                }
            }
            return CheckBusinessPartners(dbConn);
        }

        /// <summary>
        /// Brings m_items in line with the matrix, then lets the provider check each link. The
        /// first exception is logged, its message is shown, and the result is false. Synchronizing
        /// here can already queue removed links in m_deletedItems.
        /// </summary>
        private bool CheckItems(TordeniaDbConnection dbConn)
        {
            try
            {
                this.SynchronizeItems();

                TordeniaGarritixGlossaryItemLinksProvider providerTordeniaGarritixGlossaryItemLinks = new TordeniaGarritixGlossaryItemLinksProvider(dbConn);

                foreach (TordeniaGarritixGlossaryItems item in m_items)
                {
                    providerTordeniaGarritixGlossaryItemLinks.CheckItems(item);
                }
            }
            catch (Exception e)
            {
                s_log.Error("Error when processing a form data event.", e);
                this.Parent.ShowMessageBoxLocalized(
                    "Logex.AddOn.ItemMasterDataForm.Messages.ItemError",
                    MessageBoxButtons.OK,
                    e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same steps as CheckItems for partner links, using the partner error message.
        /// </summary>
        private bool CheckBusinessPartners(TordeniaDbConnection dbConn)
        {
            try
            {
                this.SynchronizeBusinessPartners();

                TordeniaGarritixGlossaryBusinessPartnerLinksProvider providerTordeniaGarritixGlossaryBusinessPartnerLinks = new TordeniaGarritixGlossaryBusinessPartnerLinksProvider(dbConn);

                foreach (TordeniaGarritixGlossaryBusinessPartners item in m_businessPartners)
                {
                    providerTordeniaGarritixGlossaryBusinessPartnerLinks.CheckBusinessPartner(item);
                }
            }
            catch (Exception e)
            {
                s_log.Error("Error when processing a form data event.", e);
                this.Parent.ShowMessageBoxLocalized(
                    "Logex.AddOn.ItemMasterDataForm.Messages.BusinessPartnerError",
                    MessageBoxButtons.OK,
                    e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing unless the item list was changed. Otherwise it synchronizes m_items with
        /// the matrix, runs the queued deletions and empties the queue. Each remaining link is then
        /// added when its InternalKey is 0, meaning it was never stored, and updated otherwise.
        /// </summary>
        private void SaveItemData(TordeniaDbConnection dbConn)
        {
            if (!m_itemChanged)
            {
                return;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaGarritixGlossaryItemLinksProvider providerTordeniaGarritixGlossaryItemLinks = new TordeniaGarritixGlossaryItemLinksProvider(dbConn);

                this.SynchronizeItems();

                // Deletes run before the adds and updates within this scope.
                foreach (TordeniaGarritixGlossaryItems item in m_deletedItems.Values)
                {
                    providerTordeniaGarritixGlossaryItemLinks.DeleteBO(item);
                }
                m_deletedItems.Clear();

                foreach (TordeniaGarritixGlossaryItems item in m_items)
                {
                    if (item.InternalKey == 0)
                    {
                        providerTordeniaGarritixGlossaryItemLinks.AddBO(item);
                    }
                    else
                    {
                        providerTordeniaGarritixGlossaryItemLinks.UpdateBO(item, false, false);
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Partner counterpart of SaveItemData, with the same order: synchronize, delete the queue,
        /// clear it, then add links with InternalKey 0 and update the rest.
        /// </summary>
        private void SaveBusinessPartnerData(TordeniaDbConnection dbConn)
        {
            if (!m_businessPartnerChanged)
            {
                return;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaGarritixGlossaryBusinessPartnerLinksProvider providerTordeniaGarritixGlossaryBusinessPartnerLinks = new TordeniaGarritixGlossaryBusinessPartnerLinksProvider(dbConn);

                this.SynchronizeBusinessPartners();

                foreach (TordeniaGarritixGlossaryBusinessPartners businessPartner in m_deletedBusinessPartners.Values)
                {
                    providerTordeniaGarritixGlossaryBusinessPartnerLinks.DeleteBO(businessPartner);
                }
                m_deletedBusinessPartners.Clear();

                foreach (TordeniaGarritixGlossaryBusinessPartners businessPartner in m_businessPartners)
                {
                    if (businessPartner.InternalKey == 0)
                    {
                        providerTordeniaGarritixGlossaryBusinessPartnerLinks.AddBO(businessPartner);
                    }
                    else
                    {
                        providerTordeniaGarritixGlossaryBusinessPartnerLinks.UpdateBO(businessPartner, false, false);
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Flushes the items matrix to its data table, then walks the rows. A non-empty code reuses
        /// the link with that code or creates a new one appended to m_items. Links whose codes are
        /// no longer present move to m_deletedItems. For example, with m_items [A key 5, B key 6]
        /// and rows [B, C, blank]: B is reused, C is created with key 0, and A leaves m_items and
        /// is queued under 5, so m_items ends as [B, C].
        /// </summary>
        private void SynchronizeItems()
        {
            // This connection is used only to create new link objects.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                m_itemsMatrix.FlushToDataSource();

                TordeniaGarritixGlossaryItemLinksProvider providerTordeniaGarritixGlossaryItemLinks = new TordeniaGarritixGlossaryItemLinksProvider(dbConn);

                Collection<TordeniaGarritixGlossaryItems> linkedItems = new Collection<TordeniaGarritixGlossaryItems>();
                foreach (SboDataTableRow row in m_itemsDataTable.Rows)
                {
                    string itemCode = row[Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID].ToString();

                    if (!string.IsNullOrEmpty(itemCode))
                    {
                        // Two rows with the same code resolve to the same link object, so a
                        // repeated code yields one link.
                        TordeniaGarritixGlossaryItems foundLinkedItem = this.GetItemByItemCode(itemCode);
                        if (foundLinkedItem == null)
                        {
                            foundLinkedItem = providerTordeniaGarritixGlossaryItemLinks.GetNewBO();
                            m_items.Add(foundLinkedItem);
                        }

                        foundLinkedItem.ItemCode = itemCode;

                        // GlossaryCode comes from the code edit control, so the links of a new
                        // glossary take the code typed on the form.
                        foundLinkedItem.GlossaryCode = m_codeEditText.Value;
                        linkedItems.Add(foundLinkedItem);
                    }
                }

                // i advances only when an entry stays, because Remove shifts the next entry into
                // position i.
                for (int i = 0; i < m_items.Count;)
                {
                    TordeniaGarritixGlossaryItems itemLink = m_items[i];
                    if (!linkedItems.Contains(itemLink))
                    {
                        m_items.Remove(itemLink);
                        // Queued by InternalKey, so a link whose key is already queued is not
                        // added again.
                        if (!m_deletedItems.ContainsKey(itemLink.InternalKey))
                        {
                            m_deletedItems.Add(itemLink.InternalKey, itemLink);
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Partner counterpart of SynchronizeItems, matching rows to links by card code and queuing
        /// removed links in m_deletedBusinessPartners.
        /// </summary>
        private void SynchronizeBusinessPartners()
        {
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                m_businessPartnersMatrix.FlushToDataSource();

                TordeniaGarritixGlossaryBusinessPartnerLinksProvider providerTordeniaGarritixGlossaryBusinessPartnerLinks = new TordeniaGarritixGlossaryBusinessPartnerLinksProvider(dbConn);

                Collection<TordeniaGarritixGlossaryBusinessPartners> linkedBusinessPartners = new Collection<TordeniaGarritixGlossaryBusinessPartners>();
                foreach (SboDataTableRow row in m_businessPartnersDataTable.Rows)
                {
                    string cardCode = row["CardCode"].ToString();

                    if (!string.IsNullOrEmpty(cardCode))
                    {
                        TordeniaGarritixGlossaryBusinessPartners foundLinkedItem = this.GetBusinessPartnerByCardCode(cardCode);
                        if (foundLinkedItem == null)
                        {
                            foundLinkedItem = providerTordeniaGarritixGlossaryBusinessPartnerLinks.GetNewBO();
                            m_businessPartners.Add(foundLinkedItem);
                        }

                        foundLinkedItem.CardCode = cardCode;

                        foundLinkedItem.GlossaryCode = m_codeEditText.Value;
                        linkedBusinessPartners.Add(foundLinkedItem);
                    }
                }

                for (int i = 0; i < m_businessPartners.Count;)
                {
                    TordeniaGarritixGlossaryBusinessPartners businessPartnerLink = m_businessPartners[i];
                    if (!linkedBusinessPartners.Contains(businessPartnerLink))
                    {
                        m_businessPartners.Remove(businessPartnerLink);
                        if (!m_deletedBusinessPartners.ContainsKey(businessPartnerLink.InternalKey))
                        {
                            m_deletedBusinessPartners.Add(businessPartnerLink.InternalKey, businessPartnerLink);
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Typing in the item code column marks the items as changed on the before-action validate,
        /// separately from the choose-from-list path.
        /// </summary>
        void m_itemsMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.ColumnID == Definitions.ITEMS_MATRIX_ITEM_CODE_COLUMN_ID && e.BeforeAction)
            {
                m_itemChanged = true;
            }
        }

        /// <summary>
        /// Same rule for the card code column.
        /// </summary>
        void m_businessPartnersMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.ColumnID == Definitions.BUSINESS_PARTNERS_MATRIX_CARD_CODE_COLUMN_ID && e.BeforeAction)
            {
                m_businessPartnerChanged = true;
            }
        }

        /// <summary>
        /// Linear search that returns the first link whose item code matches under a
        /// culture-sensitive, case-sensitive compare, or null if none does.
        /// </summary>
        private TordeniaGarritixGlossaryItems GetItemByItemCode(string itemCode)
        {
            foreach (TordeniaGarritixGlossaryItems item in m_items)
            {
                if (string.Compare(item.ItemCode, itemCode) == 0)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Card code counterpart of GetItemByItemCode, with the same compare.
        /// </summary>
        private TordeniaGarritixGlossaryBusinessPartners GetBusinessPartnerByCardCode(string cardCode)
        {
            foreach (TordeniaGarritixGlossaryBusinessPartners businessPartner in m_businessPartners)
            {
                if (string.Compare(businessPartner.CardCode, cardCode) == 0)
                {
                    return businessPartner;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up a glossary from the code field. On a hit it loads the glossary and sets Ok or
        /// View mode; on a miss it shows a warning and leaves the mode in Find, which tells
        /// m_okButton_Click to stop.
        /// </summary>
        private void FindGlossary()
        {
            bool exists = false;

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // The search uses the code field's value as entered. The query text comes from
                    // SboCommands, and only the first row's Code is used.
                    string query = Fensanix.Sbo.Logex.Garritix.Data.SboCommands.GetQueryFindGlossary(m_codeEditText.Value, dbConn.DbCultureInfo);

                    TordeniaGarritixGlossaryProvider glossaryProvider = new TordeniaGarritixGlossaryProvider(dbConn);
                    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
                    {
                        if (!recordset.EoF)
                        {
                            TordeniaGarritixGlossary glossaryMasterData = glossaryProvider.GetBO(recordset.GetTypedValue<string>("Code"));
                            if (glossaryMasterData != null)
                            {
                                // The found object becomes current inside the scope, but the form
                                // is filled only after the scope completes.
                                CurrentGarritixGlossary = glossaryMasterData;
                                exists = true;
                            }
                        }
                    }
                }
                scope.Complete();
            }
            if (exists)
            {
                this.LoadFormData(CurrentGarritixGlossary);
                // Ok mode is set when SupportedModes equals 15; any other value gives View.
                if (this.SupportedModes == 15)
                {
                    FormMode = SboFormMode.Ok;
                }
                else
                {
                    FormMode = SboFormMode.View;
                }
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.GarritixGlossaryAdministrationForm.NoResultsFound", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);
            }
        }

        #endregion
    }
}

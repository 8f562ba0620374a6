/*
 * Shows one stock move document, built entirely in code: a header with number and date, and a
 * matrix of move lines held in a form data table. Record navigation looks up move headers by
 * DocEntry, limited to moves that touch a visible warehouse. Add mode creates a new move, unlocks
 * the line columns and fills the quality status combos. Lines are entered row by row through the
 * item choose-from-list. Saving turns every data-table row except the trailing blank one into a
 * move line and writes the move in one transaction, then reloads it read-only. The fields m_move,
 * m_loadedFrom, m_lastButtonClicked and m_suppressNextFormClose carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// The form is built by code, not from a layout file. The first id here is reused as the
	/// FormType when the formatted searches are registered, so the two must stay equal.
	/// </summary>
	[SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0012", "TORDENIA_0013")]
	public class TordeniaMoveForm : SboForm
	{
		/// <summary>
		/// Ids used in the Form.
		/// </summary>
		static class Definitions
		{
			public const string OK_BUTTON_ID = "1";
			public const string CANCEL_BUTTON_ID = "2";

			public const string ITEMS_DATA_TABLE_ID = "TORDENIA_0002";

			public const string ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID = "LineNum";
			public const string ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID = "ItemCode";
			public const string ITEMS_DATA_TABLE_ITEM_BARCODE_COLUMN_ID = "CodeBars";
			public const string ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID = "Dscription";
			public const string ITEMS_DATA_TABLE_OPEN_QUANTITY_COLUMN_ID = "OpenQty";
			public const string ITEMS_DATA_TABLE_ITEMTRANSACTIONALINFOKEY_COLUMN_ID = "ItemTransactionalInfoKey";
			public const string ITEMS_DATA_TABLE_SOURCE_STORAGE_LOCATION_COLUMN_ID = "SrcStorLocCode";
			public const string ITEMS_DATA_TABLE_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID = "SrcLogUnitIdentKey";
			public const string ITEMS_DATA_TABLE_SOURCE_QUALITY_STATUS_COLUMN_ID = "SrcQualityStatusCode";
			public const string ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID = "DestStorLocCode";
			public const string ITEMS_DATA_TABLE_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID = "DestLogUnitIdentKey";
			public const string ITEMS_DATA_TABLE_DESTINATION_QUALITY_STATUS_COLUMN_ID = "DestQualityStatusCode";
			public const string ITEMS_DATA_TABLE_QUANTITY_COLUMN_ID = "Quantity";
			public const string ITEMS_DATA_TABLE_MASTER_LUID_COLUMN_ID = "MasterLUID";

			public const string ITEMS_MATRIX_ID = "TORDENIA_0011";
			public const string ITEMS_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_0012";
			public const string ITEMS_MATRIX_ITEM_CODE_COLUMN_ID = "TORDENIA_0013";
			public const string ITEMS_MATRIX_DESCRIPTION_COLUMN_ID = "TORDENIA_0014";
			public const string ITEMS_MATRIX_QUANTITY_COLUMN_ID = "TORDENIA_0015";
			public const string ITEMS_MATRIX_OPEN_QUANTITY_COLUMN_ID = "TORDENIA_0016";
			public const string ITEMS_MATRIX_ITEMTRANSACTIONALINFOKEY_COLUMN_ID = "TORDENIA_0018";
			public const string ITEMS_MATRIX_SOURCE_STORAGE_LOCATION_COLUMN_ID = "TORDENIA_0019";
			public const string ITEMS_MATRIX_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID = "TORDENIA_0020";
			public const string ITEMS_MATRIX_SOURCE_QUALITY_STATUS_COLUMN_ID = "TORDENIA_0021";
			public const string ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID = "TORDENIA_0022";
			public const string ITEMS_MATRIX_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID = "TORDENIA_0023";
			public const string ITEMS_MATRIX_DESTINATION_QUALITY_STATUS_COLUMN_ID = "TORDENIA_0024";

			public const string NUMBER_STATIC_TEXT_ID = "TORDENIA_0025";
			public const string NUMBER_EDIT_TEXT_ID = "TORDENIA_0026";

			public const string DATE_STATIC_TEXT_ID = "TORDENIA_0027";
			public const string DATE_EDIT_TEXT_ID = "TORDENIA_0028";

			public const string ITEM_CODE_CHOOSE_FROM_LIST_ID = "TORDENIA_0029";

			public const string ITEMS_MATRIX_ITEM_BARCODE_COLUMN_ID = "TORDENIA_0030";
			public const string ITEMS_MATRIX_MASTER_LOGISTIC_UNIT_IDENT_COLUMN_ID = "TORDENIA_0031";
		}

		/// <summary>
		/// Both buttons are created in Initialize. OnFormClose compares m_lastButtonClicked with
		/// the cancel button's UniqueID.
		/// </summary>
		private SboButton m_okButton;
		private SboButton m_cancelButton;

		private SboStaticText m_numberStaticText;
		private SboEditText m_numberEditText;

		private SboStaticText m_dateStaticText;
		private SboEditText m_dateEditText;

		/// <summary>
		/// Holds the lines of the current move. ExecuteQuery in LoadFormData refills it, and the
		/// choose-from-list handler and the delete-row handler edit it. The matrix only shows it
		/// after RefreshFormData.
		/// </summary>
		private SboDataTable m_itemsDataTable;
		private SboMatrix m_itemsMatrix;
		private SboMatrixEditTextColumn m_itemsMatrixLineNumberColumn;
        private SboMatrixLinkedButtonColumn m_itemsMatrixItemCodeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixDescriptionColumn;
		private SboMatrixEditTextColumn m_itemsMatrixQuantityColumn;
		private SboMatrixEditTextColumn m_itemsMatrixOpenQuantityColumn;
        private SboMatrixEditTextColumn m_itemsMatrixItemTransactionalInfoKeyColumn;
        private SboMatrixEditTextColumn m_itemsMatrixSourceStorageLocationColumn;
		private SboMatrixEditTextColumn m_itemsMatrixSourceLogisticUnitIdentColumn;
		private SboMatrixComboBoxColumn m_itemsMatrixSourceQualityStatusColumn;
        private SboMatrixEditTextColumn m_itemsMatrixDestinationStorageLocationColumn;
		private SboMatrixEditTextColumn m_itemsMatrixDestinationLogisticUnitIdentColumn;
		private SboMatrixComboBoxColumn m_itemsMatrixDestinationQualityStatusColumn;

        private SboMatrixEditTextColumn m_itemsMatrixItemBarcodeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixMasterLUIDColumn;

        private SboChooseFromList m_itemChooseFromList;

		/// <summary>
		/// The move being shown, and the target of SaveFormData. LoadFormData replaces it, and a
		/// failed save swaps in a fresh new move.
		/// </summary>
		private TordeniaMove m_move;

		/// <summary>
		/// Set only after a successful save from the OK button. OnFormClose then cancels one close
		/// request and clears it, so the form stays open on the saved move.
		/// </summary>
		private bool m_suppressNextFormClose;
		/// <summary>
		/// UniqueID of the last OK or Cancel button clicked. When it equals the cancel button's id,
		/// OnFormClose skips the save prompt.
		/// </summary>
		private string m_lastButtonClicked;

        /// <summary>
        /// The logger is named after the declaring type, found through reflection.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Title of form.
        /// </summary>
        public new string Title
        {
            get
            {
                return base.Title;
            }
            set
            {
                if (m_loadedFrom != ArchiveUse.ArchiveOnly)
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
        /// LoadFormData(int) adds or strips this suffix on base.Title after an EndsWith test, so it
        /// appears at most once.
        /// </summary>
        private string m_archivedTitlePostfix = " (archived)";
        /// <summary>
        /// Records which store the current move was read from. Only LoadFormData(int) sets it.
        /// LoadFormData(TordeniaMove) passes it through ArchivingInfo.GI.Derive to choose the
        /// source for the lines query.
        /// </summary>
        private ArchiveUse m_loadedFrom;

		/// <summary>
		/// Flags saying which stores LoadFormData(int) may search. Each flag is tested with Has,
		/// the standard store first. The constructor seeds it from ArchivingInfo.GI.Use.
		/// </summary>
		public ArchiveUse ArchiveUse { get; set; }

		/// <summary>
		/// Shares its backing field with m_move. Previous and next navigation read its DocEntry as
		/// the starting point.
		/// </summary>
		public TordeniaMove CurrentMove
		{
			get
			{
				return m_move;
			}
			set
			{
				m_move = value;
			}
		}

		public TordeniaMoveForm( SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
		{
			ArchiveUse = ArchivingInfo.GI.Use;
		}

		/// <summary>
		/// Creates every control, the choose-from-list and the data table, and sets menu states.
		/// The OK button is placed before the matrix because the matrix height is taken from the
		/// button's Top. With the matrix at Top 40 and the button at Size.Height - 60, the matrix
		/// height is Size.Height - 110.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			ShouldAskForChangesMayBeLost = true;
			base.Title = "Move";
			Location = new Point(400, 100);
			LocalizationKey = "Logex.AddOn.MoveForm";

			// Number and date are display-only. LoadFormData fills them from the move.
			m_numberEditText = Controls.Add<SboEditText>(Definitions.NUMBER_EDIT_TEXT_ID);
			m_numberEditText.Location = new Point(110, 5);
			m_numberEditText.Size = new Size(100, 14);
			m_numberEditText.LinkTo = Definitions.NUMBER_STATIC_TEXT_ID;
			m_numberEditText.AffectsFormMode = false;
			m_numberEditText.Enabled = false;

			m_numberStaticText = Controls.Add<SboStaticText>(Definitions.NUMBER_STATIC_TEXT_ID);
			m_numberStaticText.Location = new Point(5, 5);
			m_numberStaticText.Size = new Size(55, 14);
			m_numberStaticText.LinkTo = Definitions.NUMBER_EDIT_TEXT_ID;
			m_numberStaticText.Caption = "Number";
			m_numberStaticText.LocalizationKey = "Logex.AddOn.MoveForm.LblNumber";

			m_dateEditText = Controls.Add<SboEditText>(Definitions.DATE_EDIT_TEXT_ID);
			m_dateEditText.Location = new Point(110, 20);
			m_dateEditText.Size = new Size(100, 14);
			m_dateEditText.LinkTo = Definitions.DATE_STATIC_TEXT_ID;
			m_dateEditText.AffectsFormMode = false;
			m_dateEditText.Enabled = false;

			m_dateStaticText = Controls.Add<SboStaticText>(Definitions.DATE_STATIC_TEXT_ID);
			m_dateStaticText.Location = new Point(5, 20);
			m_dateStaticText.Size = new Size(55, 14);
			m_dateStaticText.LinkTo = Definitions.DATE_EDIT_TEXT_ID;
			m_dateStaticText.Caption = "Date";
			m_dateStaticText.LocalizationKey = "Logex.AddOn.MoveForm.LblDate";

			// The buttons sit 60 pixels above the bottom edge of the form, and Cancel takes the
			// same Top as OK.
			m_okButton = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
			m_okButton.Location = new Point(5, Size.Height - 60);
			m_okButton.Size = new Size(65, 19);
			m_okButton.Click += m_okButton_Click;
			DefButton = Definitions.OK_BUTTON_ID;

			m_cancelButton = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
			m_cancelButton.Location = new Point(80, m_okButton.Top);
			m_cancelButton.Size = new Size(65, 19);
			m_cancelButton.Click += m_cancelButton_Click;

			// Limits the item choose-from-list to inventory items, and also to the visible item
			// groups when any exist.
			m_itemChooseFromList = ChooseFromLists.Add(Definitions.ITEM_CODE_CHOOSE_FROM_LIST_ID, SboBusinessObjectType.Items, false);

			if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
			{
				m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
				
                if (LogexGuiData.GI.VisibleItemGroups.Count > 1)
				{
					m_itemChooseFromList.Conditions.Add(1, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString(), SboConditionReleationship.Or, 0);

					for(int counter = 1; counter < LogexGuiData.GI.VisibleItemGroups.Count -1; ++counter)
					{
						m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[counter].ToString(), SboConditionReleationship.Or);
					}

					m_itemChooseFromList.Conditions.Add(0, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[LogexGuiData.GI.VisibleItemGroups.Count-1].ToString(), SboConditionReleationship.None, 1);
				}
				else
				{
					// With a single group, one group condition follows the inventory-item
					// condition, which was added with And.
					m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString());
				}
			}
			else
			{
				// With no visible groups, only the inventory-item condition applies.
				m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y");
			}


			// Columns are not declared here. They come from the query run in LoadFormData.
			m_itemsDataTable = DataTables.Add(Definitions.ITEMS_DATA_TABLE_ID);

			// The matrix spans the form width less 20 and ends 10 pixels above the buttons.
			m_itemsMatrix = Controls.Add<SboMatrix>(Definitions.ITEMS_MATRIX_ID);
			m_itemsMatrix.Location = new Point(5, 40);
			m_itemsMatrix.Size = new Size(Size.Width - 20, m_okButton.Top - m_itemsMatrix.Top - 10);
            m_itemsMatrix.SelectionMode = SboMatrixSelectionMode.Auto;
			m_itemsMatrix.Click += m_itemsMatrix_Click;
            m_itemsMatrix.LocalizationKey = "Logex.AddOn.MoveForm.MatrixItems";
			m_itemsMatrix.ChooseFromList += m_itemsMatrix_ChooseFromList;
			m_itemsMatrix.KeyDown += m_itemsMatrix_KeyDown;
			m_itemsMatrix.AffectsFormMode = false;

			// Every column starts read-only. EnableMatrixColumns unlocks the editable ones in Add
			// mode. Line number, barcode, description and open quantity are never unlocked.
			m_itemsMatrixLineNumberColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_LINE_NUM_COLUMN_ID);
			m_itemsMatrixLineNumberColumn.Title = "#";
			m_itemsMatrixLineNumberColumn.Width = 30;
			m_itemsMatrixLineNumberColumn.Editable = false;

			m_itemsMatrixItemCodeColumn = m_itemsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.ITEMS_MATRIX_ITEM_CODE_COLUMN_ID);
			m_itemsMatrixItemCodeColumn.Title = "Item Code";
			m_itemsMatrixItemCodeColumn.Width = 80;
			m_itemsMatrixItemCodeColumn.Editable = false;
			m_itemsMatrixItemCodeColumn.LinkedBusinessObject = SboBusinessObjectType.Items;

            m_itemsMatrixItemBarcodeColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_ITEM_BARCODE_COLUMN_ID);
            m_itemsMatrixItemBarcodeColumn.Title = "Barcode";
            m_itemsMatrixItemBarcodeColumn.Width = 80;
            m_itemsMatrixItemBarcodeColumn.Editable = false;

			m_itemsMatrixDescriptionColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_DESCRIPTION_COLUMN_ID);
			m_itemsMatrixDescriptionColumn.Title = "Item Description";
			m_itemsMatrixDescriptionColumn.Width = 120;
			m_itemsMatrixDescriptionColumn.Editable = false;

			m_itemsMatrixQuantityColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_QUANTITY_COLUMN_ID);
			m_itemsMatrixQuantityColumn.Title = "Qty";
			m_itemsMatrixQuantityColumn.Width = 80;
			m_itemsMatrixQuantityColumn.Editable = false;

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
            // Registers the formatted search for this column in the database each time the form is
            // initialized. The call opens its own transaction and connection.
            AddFormattedSearchToSourceStorageLocationColumn();

			m_itemsMatrixSourceLogisticUnitIdentColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID);
			m_itemsMatrixSourceLogisticUnitIdentColumn.Title = "Src. Log. Unit";
			m_itemsMatrixSourceLogisticUnitIdentColumn.Width = 80;
			m_itemsMatrixSourceLogisticUnitIdentColumn.Editable = false;
			m_itemsMatrixSourceLogisticUnitIdentColumn.RightJustified = false;

            // The combo valid values are filled only in OnAddPressed.
            m_itemsMatrixSourceQualityStatusColumn = m_itemsMatrix.Columns.Add<SboMatrixComboBoxColumn>(Definitions.ITEMS_MATRIX_SOURCE_QUALITY_STATUS_COLUMN_ID);
			m_itemsMatrixSourceQualityStatusColumn.Title = "Src. Quality Status";
			m_itemsMatrixSourceQualityStatusColumn.Width = 80;
			m_itemsMatrixSourceQualityStatusColumn.Editable = false;
			m_itemsMatrixSourceQualityStatusColumn.RightJustified = false;

			m_itemsMatrixDestinationStorageLocationColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID);
			m_itemsMatrixDestinationStorageLocationColumn.Title = "Dest. Stor. Loc.";
			m_itemsMatrixDestinationStorageLocationColumn.Width = 80;
			m_itemsMatrixDestinationStorageLocationColumn.Editable = false;
			m_itemsMatrixDestinationStorageLocationColumn.RightJustified = false;
            // Registers the destination formatted search in the same way as the source one.
            AddFormattedSearchToDestinationStorageLocationColumn();

			m_itemsMatrixDestinationLogisticUnitIdentColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID);
			m_itemsMatrixDestinationLogisticUnitIdentColumn.Title = "Dest. Log. Unit";
			m_itemsMatrixDestinationLogisticUnitIdentColumn.Width = 80;
			m_itemsMatrixDestinationLogisticUnitIdentColumn.Editable = false;
			m_itemsMatrixDestinationLogisticUnitIdentColumn.RightJustified = false;

            m_itemsMatrixDestinationQualityStatusColumn = m_itemsMatrix.Columns.Add<SboMatrixComboBoxColumn>(Definitions.ITEMS_MATRIX_DESTINATION_QUALITY_STATUS_COLUMN_ID);
			m_itemsMatrixDestinationQualityStatusColumn.Title = "Dest. Quality Status";
			m_itemsMatrixDestinationQualityStatusColumn.Width = 80;
			m_itemsMatrixDestinationQualityStatusColumn.Editable = false;
			m_itemsMatrixDestinationQualityStatusColumn.RightJustified = false;

            m_itemsMatrixMasterLUIDColumn = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_MASTER_LOGISTIC_UNIT_IDENT_COLUMN_ID);
            m_itemsMatrixMasterLUIDColumn.Title = "Master. Log. Unit";
            m_itemsMatrixMasterLUIDColumn.Width = 80;
            m_itemsMatrixMasterLUIDColumn.Editable = false;
            m_itemsMatrixMasterLUIDColumn.RightJustified = false;

			EnableMenu("1290"); // First record
			EnableMenu("1289"); // Previous record
			EnableMenu("1288"); // Next record
			EnableMenu("1291"); // Last record
			EnableMenu("1282"); // Add

			DisableMenu("1281"); // Find
		}

		/// <summary>
		/// Acts only before the action, only on Tab, and only inside the matrix.
		/// </summary>
		void m_itemsMatrix_KeyDown(object sender, KeyDownEventArgs e)
		{
			if(e.BeforeAction && e.Key == '\t' && e.ItemId == Definitions.ITEMS_MATRIX_ID)
			{
				// These are the two columns given a formatted search in Initialize. Instead of
				// moving on, Tab sends Shift+F2 to the host ('+' means Shift in SendKeys
				// notation), and the tab itself is cancelled.
				if(e.ColumnId == Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID || e.ColumnId == Definitions.ITEMS_MATRIX_SOURCE_STORAGE_LOCATION_COLUMN_ID)
				{
					Parent.Host.SendKeys("+{F2}");
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Acts after the user confirms a selection. Matrix rows are 1-based and data-table rows
		/// 0-based, hence e.Row - 1.
		/// </summary>
		void m_itemsMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e)
		{
			if(e.SelectedObjects != null && !e.BeforeAction)
			{
				// Copies typed values from the matrix into the data table first. Otherwise the
				// reload in RefreshFormData would overwrite them.
				m_itemsMatrix.FlushToDataSource();

				string itemCode = e.SelectedCodeValue;
				string itemName = e.SelectedNameValue;

				m_itemsDataTable.SetValue("ItemCode", e.Row - 1, itemCode);
				m_itemsDataTable.SetValue("Dscription", e.Row - 1, itemName);

				// Picking on the last row appends a blank row, so one empty entry row always stays
				// at the end. For example, picking on row 3 of 3 writes index 2, then adds row
				// index 3. SaveFormData skips that trailing row.
				if(m_itemsDataTable.Rows.Count == e.Row)
				{
					m_itemsDataTable.Rows.Add();
				}

				RefreshFormData();
			}
		}

        /// <summary>
        /// Links the destination column to the user query named below. It reads the query's
        /// InternalKey, then updates the formatted search already stored for this form type, matrix
        /// and column, or adds one if none exists. All of this runs in one TransactionScope. If
        /// anything throws before Complete, the scope is disposed uncompleted and the change rolls
        /// back. The user query named here must already exist.
        /// </summary>
        private void AddFormattedSearchToDestinationStorageLocationColumn()
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            using (SboConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                int queryInternalKey;
                using (SboUserQuery userQuery = new SboUserQueryProvider(connection).GetUserQueryByName("TORDENIA: Active locations"))
                {
                    queryInternalKey = userQuery.InternalKey;
                }

                var sboFormattedSearchProvider = new SboFormattedSearchProvider(connection);
                using (SboFormattedSearch formattedSearch = sboFormattedSearchProvider.GetFormattedSearchIndex("TORDENIA_0012", Definitions.ITEMS_MATRIX_ID, Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID))
                {
                    if (formattedSearch == null)
                    {
                        using (SboFormattedSearch newFormattedSearch = sboFormattedSearchProvider.GetNewBO())
                        {
                            newFormattedSearch.ActionType = SboFormattedSearchAction.Query;
                            newFormattedSearch.FormType = "TORDENIA_0012";
                            newFormattedSearch.ItemID = Definitions.ITEMS_MATRIX_ID;
                            newFormattedSearch.ColumnID = Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID;
                            newFormattedSearch.UserQueryID = queryInternalKey;

                            sboFormattedSearchProvider.AddBO(newFormattedSearch);
                        }
                    }
                    else
                    {
                        formattedSearch.ActionType = SboFormattedSearchAction.Query;
                        formattedSearch.FormType = "TORDENIA_0012";
                        formattedSearch.ItemID = Definitions.ITEMS_MATRIX_ID;
                        formattedSearch.ColumnID = Definitions.ITEMS_MATRIX_DESTINATION_STORAGE_LOCATION_COLUMN_ID;
                        formattedSearch.UserQueryID = queryInternalKey;

                        sboFormattedSearchProvider.UpdateBO(formattedSearch);
                    }
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Same steps as the destination version, for the source storage location column.
        /// </summary>
        private void AddFormattedSearchToSourceStorageLocationColumn()
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            using (SboConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                int queryInternalKey;
                using (SboUserQuery userQuery = new SboUserQueryProvider(connection).GetUserQueryByName("TORDENIA: Active locations"))
                {
                    queryInternalKey = userQuery.InternalKey;
                }

                var sboFormattedSearchProvider = new SboFormattedSearchProvider(connection);
                using (SboFormattedSearch formattedSearch = sboFormattedSearchProvider.GetFormattedSearchIndex("TORDENIA_0012", Definitions.ITEMS_MATRIX_ID, Definitions.ITEMS_MATRIX_SOURCE_STORAGE_LOCATION_COLUMN_ID))
                {
	                if (formattedSearch == null)
	                {
	                    using (SboFormattedSearch newFormattedSearch = sboFormattedSearchProvider.GetNewBO())
	                    {
	                        newFormattedSearch.ActionType = SboFormattedSearchAction.Query;
	                        newFormattedSearch.FormType = "TORDENIA_0012";
	                        newFormattedSearch.ItemID = Definitions.ITEMS_MATRIX_ID;
	                        newFormattedSearch.ColumnID = Definitions.ITEMS_MATRIX_SOURCE_STORAGE_LOCATION_COLUMN_ID;
	                        newFormattedSearch.UserQueryID = queryInternalKey;

	                        sboFormattedSearchProvider.AddBO(newFormattedSearch);
	                    }
	                }
                    else
                    {
                        formattedSearch.ActionType = SboFormattedSearchAction.Query;
                        formattedSearch.FormType = "TORDENIA_0012";
                        formattedSearch.ItemID = Definitions.ITEMS_MATRIX_ID;
                        formattedSearch.ColumnID = Definitions.ITEMS_MATRIX_SOURCE_STORAGE_LOCATION_COLUMN_ID;
                        formattedSearch.UserQueryID = queryInternalKey;

                        sboFormattedSearchProvider.UpdateBO(formattedSearch);
                    }
                }
                scope.Complete();
            }
        }

		/// <summary>
		/// Row 0 is not a data row, since data rows start at 1, so a click there is cancelled.
		/// Before the action, a click on a data row selects that whole row.
		/// </summary>
		private void m_itemsMatrix_Click(object sender, SboMatrixEventArgs e)
		{
			if(e.Row == 0)
			{
				e.Cancel = true;
				return;
			}

			if(e.BeforeAction)
			{
				m_itemsMatrix.SelectRow(e.Row);
			}
		}

		/// <summary>
		/// Builds the warehouse filter shared by all four navigation handlers. When no SBO
		/// warehouse is visible, nothing is appended and no filter applies. Otherwise the clause is
		/// DocEntry IN a subquery. The subquery keeps moves that have at least one line whose
		/// source or destination storage location belongs to a warehouse whose SboWhsCode is in the
		/// visible list. A move with several matching lines still matches once, because IN is used.
		/// </summary>
		private string GetWhereClause(TordeniaDbConnection dbConn)
		{
			DbQueryBuilder sb = dbConn.DbTool.GetQueryBuilder(false);

			if(LogexGuiData.GI.VisibleSboWarehouses.Count > 0)
			{
				sb.AppendFormat("{0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"));
				sb.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"));
				sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_MVHE"));
				sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
				// The builder's no-lock hint goes right after the lines table name.
				sb.Append(sb.WITH_NOLOCK);
				sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"));
				sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
				sb.AppendFormat(" ON ( {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "SrcStorLocCode"));
				sb.AppendFormat(" OR {0} = {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "DestStorLocCode"));
				sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
				sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
				sb.AppendFormat("\r\n    WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(LogexGuiData.GI.VisibleSboWarehouses.Keys, dbConn.DbCultureInfo));
				sb.Append("\r\n )");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Before the action, and only if unsaved Add-mode work may be dropped, loads the first
		/// result of ascending DocEntry order within the warehouse filter. If nothing matches, the
		/// form keeps its current move and mode.
		/// </summary>
		protected override void OnFirstRecordPressed(bool beforeAction)
		{
			base.OnFirstRecordPressed(beforeAction);

			if(beforeAction)
			{
				if(!CheckIfChangesWillBeLostAndShowMessage())
				{
					return;
				}

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
					{
						string whereClause = GetWhereClause(dbConn);

						StringBuilder orderByClause = new StringBuilder();
						orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"));

						List<TordeniaMove> fetchedItems = new List<TordeniaMove>();
						TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaMove), whereClause, orderByClause.ToString(), 1, false, fetchedItems);

						if(fetchedItems.Count > 0)
						{
							LoadFormData(fetchedItems[0]);
							FormMode = SboFormMode.OK;
						}
					}
					scope.Complete();
				}
			}
		}

		/// <summary>
		/// Adds DocEntry &lt; current and sorts descending, so the first result is the nearest
		/// lower move. With the current move at 42 and visible moves 10, 41 and 57, it loads 41.
		/// For a new move without DocEntry no bound is added, so it behaves like Last.
		/// </summary>
		protected override void OnPreviousRecordPressed(bool beforeAction)
		{
			base.OnPreviousRecordPressed(beforeAction);

			if(beforeAction)
			{
				if(!CheckIfChangesWillBeLostAndShowMessage())
				{
					return;
				}

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
					{
						StringBuilder whereClause = new StringBuilder(GetWhereClause(dbConn));

						if(CurrentMove != null)
						{
							if(CurrentMove.DocEntry.HasValue)
							{
								// The connecting " AND " is added only when the warehouse filter
								// already wrote something.
								whereClause.AppendFormat("\r\n {0} {1} < {2}", whereClause.Length > 0 ? " AND " : "", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(CurrentMove.DocEntry.Value, dbConn.DbCultureInfo));
							}
						}

						StringBuilder orderByClause = new StringBuilder();
						orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"));
						orderByClause.Append(" DESC");

						List<TordeniaMove> fetchedItems = new List<TordeniaMove>();
						TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaMove), whereClause.ToString(), orderByClause.ToString(), 1, false, fetchedItems);

						if(fetchedItems.Count > 0)
						{
							LoadFormData(fetchedItems[0]);
							FormMode = SboFormMode.OK;
						}
					}
					scope.Complete();
				}
			}
		}

		/// <summary>
		/// The mirror of previous: DocEntry &gt; current in ascending order, so 42 leads to 57 in
		/// the example above. A new move without DocEntry gets the first record.
		/// </summary>
		protected override void OnNextRecordPressed(bool beforeAction)
		{
			base.OnNextRecordPressed(beforeAction);

			if(beforeAction)
			{
				if(!CheckIfChangesWillBeLostAndShowMessage())
				{
					return;
				}

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
					{
						StringBuilder whereClause = new StringBuilder(GetWhereClause(dbConn));

						if(CurrentMove != null)
						{
							if(CurrentMove.DocEntry.HasValue)
							{
								whereClause.AppendFormat("\r\n {0} {1} > {2}", whereClause.Length > 0 ? " AND " : "", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(CurrentMove.DocEntry.Value, dbConn.DbCultureInfo));
							}
						}

						StringBuilder orderByClause = new StringBuilder();
						orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"));

						List<TordeniaMove> fetchedItems = new List<TordeniaMove>();
						TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaMove), whereClause.ToString(), orderByClause.ToString(), 1, false, fetchedItems);

						if(fetchedItems.Count > 0)
						{
							LoadFormData(fetchedItems[0]);
							FormMode = SboFormMode.OK;
						}
					}
					scope.Complete();
				}
			}
		}

		/// <summary>
		/// Same query as First, but sorted descending, so the highest visible DocEntry is loaded.
		/// </summary>
		protected override void OnLastRecordPressed(bool beforeAction)
		{
			base.OnLastRecordPressed(beforeAction);

			if(beforeAction)
			{
				if(!CheckIfChangesWillBeLostAndShowMessage())
				{
					return;
				}

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
					{
						StringBuilder whereClause = new StringBuilder(GetWhereClause(dbConn));

						StringBuilder orderByClause = new StringBuilder();
						orderByClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVHE", "DocEntry"));
						orderByClause.Append(" DESC");

						List<TordeniaMove> fetchedItems = new List<TordeniaMove>();
						TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, dbConn, typeof(TordeniaMove), whereClause.ToString(), orderByClause.ToString(), 1, false, fetchedItems);

						if(fetchedItems.Count > 0)
						{
							LoadFormData(fetchedItems[0]);
							FormMode = SboFormMode.OK;
						}
					}
					scope.Complete();
				}
			}
		}

		/// <summary>
		/// Only Add mode holds unsaved work, so other modes return true without asking. In Add mode
		/// it returns true only when the user answers OK.
		/// </summary>
		private bool CheckIfChangesWillBeLostAndShowMessage()
		{
			return FormMode != SboFormMode.Add || Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.OK;
		}

		/// <summary>
		/// Called from OnAddPressed. It also enables the remove-line menu, so lines can be deleted
		/// only while adding.
		/// </summary>
		private void EnableMatrixColumns()
		{
			m_itemsMatrixItemCodeColumn.Editable = true;
			m_itemsMatrixQuantityColumn.Editable = true;
            m_itemsMatrixItemTransactionalInfoKeyColumn.Editable = true;
			m_itemsMatrixSourceStorageLocationColumn.Editable = true;
			m_itemsMatrixSourceLogisticUnitIdentColumn.Editable = true;
            m_itemsMatrixSourceQualityStatusColumn.Editable = true;
            m_itemsMatrixDestinationStorageLocationColumn.Editable = true;
			m_itemsMatrixDestinationLogisticUnitIdentColumn.Editable = true;
            m_itemsMatrixDestinationQualityStatusColumn.Editable = true;

            m_itemsMatrixMasterLUIDColumn.Editable = true;
			
            EnableMenu("1293"); // Remove line
		}

		/// <summary>
		/// Redraws the matrix from the data table before locking, so the cells show what is stored.
		/// The remove-line menu is disabled with the columns.
		/// </summary>
		private void DisableMatrixColumns()
		{
			m_itemsMatrix.LoadFromDataSource();

			m_itemsMatrixItemCodeColumn.Editable = false;
			m_itemsMatrixQuantityColumn.Editable = false;
            m_itemsMatrixItemTransactionalInfoKeyColumn.Editable = false;
			m_itemsMatrixSourceStorageLocationColumn.Editable = false;
			m_itemsMatrixSourceLogisticUnitIdentColumn.Editable = false;
            m_itemsMatrixSourceQualityStatusColumn.Editable = false;
            m_itemsMatrixDestinationStorageLocationColumn.Editable = false;
			m_itemsMatrixDestinationLogisticUnitIdentColumn.Editable = false;
            m_itemsMatrixDestinationQualityStatusColumn.Editable = false;

            m_itemsMatrixMasterLUIDColumn.Editable = false;

            DisableMenu("1293"); // Remove line
		}

		/// <summary>
		/// Runs after the action. It creates a new move, unlocks the columns, refills both quality
		/// status combos, loads the empty move and switches to Add mode.
		/// </summary>
		protected override void OnAddPressed(bool beforeAction)
		{
			if(!beforeAction)
			{
				using(new Freezer(this))
				using(TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
				{
					TordeniaMove move = new TordeniaMoveProvider(dbConn).GetNewBO();
					EnableMatrixColumns();

					// Clears the combos first, so a second Add does not list each status twice.
					// Both combos receive the same code and name pairs in the order the view
					// returns them.
					m_itemsMatrixSourceQualityStatusColumn.ValidValues.Clear();
					m_itemsMatrixDestinationQualityStatusColumn.ValidValues.Clear();
					using(TordeniaGetAllQualityStatusesView allQualityStatusesView = new TordeniaQualityStatusProvider(dbConn).GetAllQualityStatusesView())
					{
						if(allQualityStatusesView.RecordCount > 0)
						{
							while(!allQualityStatusesView.EoF)
							{
								m_itemsMatrixSourceQualityStatusColumn.ValidValues.Add(allQualityStatusesView.Code, allQualityStatusesView.Name);
								m_itemsMatrixDestinationQualityStatusColumn.ValidValues.Add(allQualityStatusesView.Code, allQualityStatusesView.Name);

								allQualityStatusesView.MoveNext();
							}
						}
					}

					// The new move has no DocEntry, so LoadFormData leaves the number blank and
					// does not lock the columns again.
					LoadFormData(move);

					FormMode = SboFormMode.Add;

					// Adds the blank entry row that the choose-from-list handler fills and
					// SaveFormData later skips.
					m_itemsMatrix.AddRow();
				}
			}
		}

        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            base.OnAllMenuEvents(e);

		    // After the delete-row menu, removes the matching data-table row, converting the
		    // 1-based ActiveRow to a 0-based index (active row 2 removes index 1). It then redraws
		    // the matrix from the table.
		    if (e.MenuUID == SboMenuUID.DELETE_ROW && !e.BeforeAction)
		    {
		        m_itemsDataTable.Rows[m_itemsMatrix.ActiveRow - 1].Remove();
		        RefreshFormData();
		    }
        }

		/// <summary>
		/// Loads a move by DocEntry. It tries the standard store first when ArchiveUse allows it,
		/// and the archive only if nothing was found there and ArchiveUse allows the archive. If
		/// the move is in neither store, m_move stays as it was and only the matrix is redrawn.
		/// </summary>
		public void LoadFormData(int docEntry)
		{
			using (new Freezer(this))
			{
				using(TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
				{
					var provider = new TordeniaMoveProvider(dbConn);

					TordeniaMove move = null;
		            if (ArchiveUse.Has(ArchiveUse.StandardOnly))
		            {
	                    move = provider.GetBO(docEntry);
		                if (move != null)
		                {
	                        // m_loadedFrom must be set before LoadFormData(move), because the
	                        // lines query derives its source from it.
	                        m_loadedFrom = ArchiveUse.StandardOnly;
		                    if (base.Title.EndsWith(m_archivedTitlePostfix))
		                    {
	                            // Strips the suffix by length. "Move (archived)" has 15 characters
	                            // and the suffix 11, so Remove(4) leaves "Move". The Title getter
	                            // returns base.Title, so both lengths refer to the same text.
	                            base.Title = base.Title.Remove(Title.Length - m_archivedTitlePostfix.Length);
		                    }
	                        LoadFormData(move);
		                }
		                
		            }
		            if(move == null && ArchiveUse.Has(ArchiveUse.ArchiveOnly))
		            {
	                    // The archive lookup takes the key as a string.
	                    move = provider.GetArchivedBO(docEntry.ToString());
		                if (move != null)
		                {
	                        m_loadedFrom = ArchiveUse.ArchiveOnly;
		                    if (!base.Title.EndsWith(m_archivedTitlePostfix))
		                    {
	                            base.Title += m_archivedTitlePostfix;
		                    }
	                        LoadFormData(move);
		                }
		            }
				}

				RefreshFormData();
			}
		}

        /// <summary>
        /// Shows a given move. It stores it in m_move, fills number and date, replaces the data
        /// table with the move's lines and redraws the matrix. A move that has a DocEntry is saved,
        /// so its columns are locked. Errors are logged and shown on the status bar but not
        /// rethrown, so callers such as SaveFormData carry on after a failed reload.
        /// </summary>
        private void LoadFormData(TordeniaMove move)
        {
            try
            {
                using (new Freezer(this))
                {
                    m_move = move;

                    if (move.DocEntry.HasValue)
                    {
                        m_numberEditText.Value = move.DocEntry.ToString();
                    }
                    else
                    {
                        m_numberEditText.Value = string.Empty;
                    }

                    m_dateEditText.Value = move.CreateDate.ToShortDateString();

                    // The lines query is chosen by DocEntry and by the store recorded in
                    // m_loadedFrom.
                    string queryGetAllMoveLines = TordeniaMoveProviderBase.GetQueryGetAllMoveLines(move.DocEntry, Parent.SboConnection.DbTool, ArchivingInfo.GI.Derive(m_loadedFrom));

                    m_itemsDataTable.ExecuteQuery(queryGetAllMoveLines);

                    RefreshFormData();

                    if (move.DocEntry.HasValue)
                    {
                        DisableMatrixColumns();
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message, ex);

                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
	    }

		/// <summary>
		/// Binds each matrix column to its data-table column by id and sets the item
		/// choose-from-list again. It then reloads the matrix from the table. Call it after every
		/// change to the data table so the matrix shows that change.
		/// </summary>
		private void RefreshFormData()
		{
			m_itemsMatrixLineNumberColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID);

			m_itemsMatrixItemCodeColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID);
			m_itemsMatrixItemCodeColumn.ChooseFromListUID = Definitions.ITEM_CODE_CHOOSE_FROM_LIST_ID;
			m_itemsMatrixItemCodeColumn.ChooseFromListAlias = "ItemCode";

			m_itemsMatrixDescriptionColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_DESCRIPTION_COLUMN_ID);

			m_itemsMatrixQuantityColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_QUANTITY_COLUMN_ID);

            m_itemsMatrixOpenQuantityColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_OPEN_QUANTITY_COLUMN_ID);

            m_itemsMatrixItemTransactionalInfoKeyColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEMTRANSACTIONALINFOKEY_COLUMN_ID);

            m_itemsMatrixSourceStorageLocationColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SOURCE_STORAGE_LOCATION_COLUMN_ID);

			m_itemsMatrixSourceLogisticUnitIdentColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID);

			m_itemsMatrixSourceQualityStatusColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SOURCE_QUALITY_STATUS_COLUMN_ID);

			m_itemsMatrixDestinationStorageLocationColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID);

			m_itemsMatrixDestinationLogisticUnitIdentColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID);

			m_itemsMatrixDestinationQualityStatusColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_DESTINATION_QUALITY_STATUS_COLUMN_ID);

            m_itemsMatrixItemBarcodeColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEM_BARCODE_COLUMN_ID);

            m_itemsMatrixMasterLUIDColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_MASTER_LUID_COLUMN_ID);

			m_itemsMatrix.LoadFromDataSource();
		}

		/// <summary>
		/// Writes the current move with all entered lines and returns true on success. On any
		/// exception it logs the error, shows it on the status bar, replaces m_move with a fresh
		/// new move so lines already attached to the failed one are not reused, and returns false.
		/// The data-table rows stay, so the user can try again.
		/// </summary>
		private bool SaveFormData()
		{
			bool result = false;

			try
			{
				using(new Freezer(this))
				{
					// Deactivates an active edit-text cell so its typed value is included in the
					// flush that follows.
					SboMatrixEditTextCell editTextCell = m_itemsMatrix.ActiveCell as SboMatrixEditTextCell;
					if(editTextCell != null)
					{
						editTextCell.Active = false;
					}

					m_itemsMatrix.FlushToDataSource();

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
					{
						using(TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
						{
							TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(dbConn);

							foreach(SboDataTableRow row in m_itemsDataTable.Rows)
							{
								// Stops at the last row, which is the blank entry row. With four
								// rows, indices 0 to 3, only rows 0, 1 and 2 become move lines.
								// Because this is a break, rows are expected in RowNumber order.
								if(row.RowNumber == m_itemsDataTable.Rows.Count - 1)
								{
									break;
								}

	                            string itemCode = row[Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID].ToString();
	                            // The logistic-unit and master columns are read with an int cast,
	                            // so they must hold integers. SboHelper.GetValueCanBeNull produces
	                            // the nullable values stored on the line.
	                            int? srcLogUnitIdentKey = SboHelper.GetValueCanBeNull((int)row[Definitions.ITEMS_DATA_TABLE_SOURCE_LOGISTIC_UNIT_IDENT_COLUMN_ID]);
								int? destLogUnitIdentKey = SboHelper.GetValueCanBeNull((int)row[Definitions.ITEMS_DATA_TABLE_DESTINATION_LOGISTIC_UNIT_IDENT_COLUMN_ID]);
								int? masterLUID = SboHelper.GetValueCanBeNull((int)row[Definitions.ITEMS_DATA_TABLE_MASTER_LUID_COLUMN_ID]);

	                            string srcQualityStatusCode = SboHelper.GetValueCanBeNull(row[Definitions.ITEMS_DATA_TABLE_SOURCE_QUALITY_STATUS_COLUMN_ID].ToString());
	                            string destQualityStatusCode = SboHelper.GetValueCanBeNull(row[Definitions.ITEMS_DATA_TABLE_DESTINATION_QUALITY_STATUS_COLUMN_ID].ToString());

								// Each line is created already attached to m_move, so the single
								// AddBO below writes the header and all its lines.
								TordeniaMoveLine moveLine = moveProvider.GetNewAddedLine(m_move);
								moveLine.ItemCode = itemCode;
	                            moveLine.Quantity = Convert.ToDouble(row[Definitions.ITEMS_DATA_TABLE_QUANTITY_COLUMN_ID]);
	                            moveLine.ItemTransactionalInfoKey = SboHelper.GetValueCanBeNull((int)row[Definitions.ITEMS_DATA_TABLE_ITEMTRANSACTIONALINFOKEY_COLUMN_ID]);
								moveLine.SourceLogisticUnitIdentKey = srcLogUnitIdentKey;
	                            moveLine.SourceQualityStatusCode = srcQualityStatusCode;
	                            moveLine.SourceStorageLocationCode = row[Definitions.ITEMS_DATA_TABLE_SOURCE_STORAGE_LOCATION_COLUMN_ID].ToString();
								moveLine.DestinationLogisticUnitIdentKey = destLogUnitIdentKey;
	                            moveLine.DestinationQualityStatusCode = destQualityStatusCode;
	                            moveLine.DestinationStorageLocationCode = row[Definitions.ITEMS_DATA_TABLE_DESTINATION_STORAGE_LOCATION_COLUMN_ID].ToString();
								moveLine.MasterLUID = masterLUID;
							}

							moveProvider.AddBO(m_move);
						}
						// Reached only if AddBO did not throw. Otherwise the scope is disposed
						// uncompleted.
						scope.Complete();
					}
					// Reloads the saved move, which now has a DocEntry, so the number appears and
					// the columns lock.
					LoadFormData(m_move);
				}

                result = true;
			}
			catch(Exception ex)
			{
				using(TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
				{
					TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(dbConn);

					m_move = moveProvider.GetNewBO();
				}

                s_log.Error(ex.Message, ex);

				Parent.SetStatusBarMessageLocalized(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
			}

            return result;
		}

		/// <summary>
		/// Saves only in Add mode. On success it locks the columns, switches to OK mode and sets
		/// the flag that makes OnFormClose keep the form open once. In other modes the click only
		/// records the button.
		/// </summary>
		private void m_okButton_Click(object sender, SboButtonEventArgs e)
		{
			m_lastButtonClicked = ((SboButton)sender).UniqueID;

			if(FormMode == SboFormMode.Add)
			{
                if (SaveFormData())
                {
                    DisableMatrixColumns();

                    m_suppressNextFormClose = true;
                    FormMode = SboFormMode.OK;
                }
			}
		}

        /// <summary>
        /// Recording Cancel lets OnFormClose close without the save prompt.
        /// </summary>
        private void m_cancelButton_Click(object sender, SboButtonEventArgs e)
        {
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
        }   

		/// <summary>
		/// In Add mode, unless Cancel was the last button, asks whether to save. Yes saves, and the
		/// close is cancelled if the save fails. No disposes the unsaved move and lets the close go
		/// ahead. Cancel keeps the form open. The suppress flag is checked separately. After a
		/// successful save from OK, FormMode is already OK, so there is no prompt, and the flag
		/// alone cancels this one close and is then reset.
		/// </summary>
		protected override void OnFormClose(SboForm sender, System.ComponentModel.CancelEventArgs e)
		{
			if(FormMode == SboFormMode.Add && m_lastButtonClicked != m_cancelButton.UniqueID)
			{
				switch(Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.SaveChanges", MessageBoxButtons.YesNoCancel))
				{
					case DialogResult.Yes:

						try
						{
							// SaveFormData catches its own errors and returns false, so a failed
							// save surfaces here as a false result.
							if (!SaveFormData())
							{
								e.Cancel = true;
							}
						}
						catch(Exception ex)
						{
							s_log.Debug(ex.Message, ex);

							Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);

							e.Cancel = true;
						}

						break;
					case DialogResult.No:

                        if (m_move != null)
                        {
                            m_move.Dispose();
                        }

						break;
					case DialogResult.Cancel:

						e.Cancel = true;

						break;
				}
			}

			// Checked after the prompt, so it cancels the close whatever the prompt decided, then
			// clears itself so a later close goes through.
			if(m_suppressNextFormClose)
			{
				e.Cancel = true;
				m_suppressNextFormClose = false;
			}
		}
	}
}

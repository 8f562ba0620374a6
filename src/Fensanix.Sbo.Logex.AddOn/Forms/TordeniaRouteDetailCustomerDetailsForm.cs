/*
 * Shows one pick list proposal's customer, ship-to address and lines in a read-only dialog.
 * Initialize lays out every control and matrix column by code, then calls LoadFormData.
 * LoadFormData reads the proposal whose entry is in ProposalEntry, fills the customer code and
 * address fields, and runs the line query into the form's data table. RefreshFormData binds each
 * matrix column to a column of that data table and copies the rows into the matrix, so
 * ProposalEntry must be set before Initialize runs. Load errors are logged and shown on the status
 * bar rather than thrown, and the form stays open.
 */
using System;
using System.Reflection;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
	/// <summary>
	/// The form is created only when it is opened, and TORDENIA_0005 is its form type.
	/// </summary>
	[ SboForm( SboFormLoadType.GuiByCode, "TORDENIA_0005" ) ]
	public class TordeniaRouteDetailCustomerDetailsForm : SboForm {
		#region Definitions

		/// <summary>
		/// Control and data source IDs for this form. Values in the ITEMS_DATA_TABLE_* group are
		/// column names from the line query. The TORDENIA_* values are item UIDs within the form.
		/// </summary>
		private static class Definitions {
			/// <summary>
			/// UIDs 1 and 2 are the item ids SAP Business One reserves for a form's OK and Cancel
			/// buttons.
			/// </summary>
			public const string OK_BUTTON_ID = "1";
			public const string CANCEL_BUTTON_ID = "2";
			public const string DELETE_ORDER_BUTTON_ID = "TORDENIA_0001";

			/// <summary>
			/// ID of the data table that holds the rows returned by the line query; every matrix
			/// column binds to it through this ID in RefreshFormData.
			/// </summary>
			public const string ITEMS_DATA_TABLE_ID = "TORDENIA_0002";
			/// <summary>
			/// BaseEntry, BaseDocNum and BaseLine also serve as the matrix column UIDs in
			/// Initialize, so each of these strings names both a query column and a matrix column.
			/// </summary>
			public const string ITEMS_DATA_TABLE_BASEENTRY_COLUMN_ID = "BaseEntry";
			public const string ITEMS_DATA_TABLE_BASEDOCNUM_COLUMN_ID = "BaseDocNum";
			public const string ITEMS_DATA_TABLE_BASELINE_COLUMN_ID = "BaseLine";
			public const string ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID = "LineNum";
			public const string ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID = "ItemCode";
			public const string ITEMS_DATA_TABLE_ITEM_NAME_COLUMN_ID = "Dscription";
			/// <summary>
			/// Bound to the matrix column titled Reserved Qty.
			/// </summary>
			public const string ITEMS_DATA_TABLE_QUANTITY_ON_ROUTE_COLUMN_ID = "QuantityOnPickListProposalLine";
			/// <summary>
			/// Bound to the matrix column titled Open Quantity.
			/// </summary>
			public const string ITEMS_DATA_TABLE_FREE_QUANTITY_COLUMN_ID = "FreeQuantityOnSalesOrderLine";
			public const string ITEMS_DATA_TABLE_BATCH_NUMBER_COLUMN_ID = "BatchNumber";
			/// <summary>
			/// Bound to the matrix column titled Expiry date.
			/// </summary>
			public const string ITEMS_DATA_TABLE_BEST_BEFORE_DATE_COLUMN_ID = "BestBeforeDate";
			public const string ITEMS_DATA_TABLE_LOGISTIC_UNIT_COLUMN_ID = "LogUnitIdentKey";
			public const string ITEMS_DATA_TABLE_QUALITY_COLUMN_ID = "QualityStatusCode";
			/// <summary>
			/// This column and the next are shown as Full Stock and Not Expired Stock, and the
			/// N/P/A legend caption placed under the matrix is the key for reading them.
			/// </summary>
			public const string ITEMS_DATA_TABLE_FULL_STOCK_STATUS_COLUMN_ID = "FullStockStatus";
			public const string ITEMS_DATA_TABLE_NOT_EXPIRED_STOCK_STATUS_COLUMN_ID = "NotExpiredStockStatus";
			public const string ITEMS_DATA_TABLE_PICKLIST_QUANTITY_COLUMN_ID = "PickListQuantity";
			public const string ITEMS_DATA_TABLE_INTERNAL_KEY_COLUMN_ID = "InternalKey";
			/// <summary>
			/// Bound to the narrow matrix column titled PG.
			/// </summary>
			public const string ITEMS_DATA_TABLE_IS_PICKLIST_GEN_KEY_COLUMN_ID = "IsPickListGenerated";

			/// <summary>
			/// Matrix and column UIDs; RefreshFormData pairs each column with its data table column
			/// explicitly, so these strings need not match the query's column names.
			/// </summary>
			public const string ITEMS_MATRIX_ID = "TORDENIA_0013";
			public const string ITEMS_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_0014";
			public const string ITEMS_MATRIX_ITEM_CODE_COLUMN_ID = "TORDENIA_0015";
			public const string ITEMS_MATRIX_ITEM_NAME_COLUMN_ID = "TORDENIA_0016";
			public const string ITEMS_MATRIX_QUANTITY_ON_ROUTE_COLUMN_ID = "TORDENIA_0017";
			public const string ITEMS_MATRIX_FREE_QUANTITY_COLUMN_ID = "TORDENIA_0032";
			public const string ITEMS_MATRIX_BATCH_NUMBER_COLUMN_ID = "TORDENIA_0018";
			public const string ITEMS_MATRIX_EXPIRY_DATE_COLUMN_ID = "TORDENIA_0019";
			public const string ITEMS_MATRIX_LOGISTIC_UNIT_COLUMN_ID = "TORDENIA_0020";
			public const string ITEMS_MATRIX_QUALITY_COLUMN_ID = "TORDENIA_0021";
			public const string ITEMS_MATRIX_FULL_STOCK_STATUS_COLUMN_ID = "TORDENIA_0022";
			public const string ITEMS_MATRIX_NOT_EXPIRED_STOCK_STATUS_COLUMN_ID = "TORDENIA_0023";
			public const string ITEMS_MATRIX_IS_PICKLIST_GEN_COLUMN_ID = "TORDENIA_0033";

			/// <summary>
			/// Header items above the matrix: a label, a link arrow and a field for the customer,
			/// then a label and a multi-line field for the address.
			/// </summary>
			public const string CUSTOMER_STATIC_TEXT_ID = "TORDENIA_0026";
			public const string CUSTOMER_LINKED_BUTTON_ID = "TORDENIA_0027";
			public const string CUSTOMER_CARD_CODE_EDIT_TEXT_ID = "TORDENIA_0028";
			public const string CUSTOMER_CARD_NAME_EDIT_TEXT_ID = "TORDENIA_0029";

			public const string ADDRESS_STATIC_TEXT_ID = "TORDENIA_0030";
			public const string ADDRESS_EDIT_TEXT_ID = "TORDENIA_0031";

			public const string STOCK_STATUS_STATIC_TEXT_ID = "TORDENIA_0032";
		} // Definitions

        #endregion Definitions

        #region Fields

        /// <summary>
        /// One logger for the class, named after the declaring type found by reflection;
        /// LoadFormData writes load failures to it at debug level.
        /// </summary>
        private static readonly ILog s_log =
            LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        private SboButton m_okButton;
		private SboButton m_cancelButton;

		/// <summary>
		/// Filled by LoadFormData's query; the matrix shows its rows only after RefreshFormData
		/// calls LoadFromDataSource.
		/// </summary>
		private SboDataTable m_itemsDataTable;

		private SboMatrix m_itemsMatrix;
		private SboMatrixEditTextColumn m_itemsMatrixLineNumberColumn;
		/// <summary>
		/// A linked button column: the cell value is the key its arrow uses to open the order,
		/// which is why it carries BaseEntry while the BaseDocNum column shows the number meant for
		/// reading.
		/// </summary>
		private SboMatrixLinkedButtonColumn m_itemsMatrixBaseEntryColumn;
        private SboMatrixEditTextColumn m_itemsMatrixBaseDocNumColumn;
        private SboMatrixEditTextColumn m_itemsMatrixBaseLineColumn;
        private SboMatrixLinkedButtonColumn m_itemsMatrixItemCodeColumn;
		private SboMatrixEditTextColumn m_itemsMatrixItemNameColumn;
		private SboMatrixEditTextColumn m_itemsMatrixQuantityOnRouteColumn;
		private SboMatrixEditTextColumn m_itemsMatrixFreeQuantityColumn;
		private SboMatrixEditTextColumn m_itemsMatrixBatchNumberColumn;
		private SboMatrixEditTextColumn m_itemsMatrixExpiryDateColumn;
		private SboMatrixEditTextColumn m_itemsMatrixLogisticUnitColumn;
		private SboMatrixEditTextColumn m_itemsMatrixQualityColumn;
		private SboMatrixEditTextColumn m_itemsMatrixFullStockStatusStatusColumn;
		private SboMatrixEditTextColumn m_itemsMatrixNotExpiredStockStatusColumn;
		private SboMatrixEditTextColumn m_itemsMatrixIsPickListGen;

		private SboStaticText m_customerStaticText;
		private SboEditText m_customerCardCodeEditText;
		private SboStaticText m_addressStaticText;
		private SboStaticText m_stockStatusStaticText;
		private SboMultiLineEditText m_addressEditText;

		private SboLinkedButton m_customerLinkedButton;

        /// <summary>
        /// Entry of the proposal to show. LoadFormData reads it during Initialize, so it must be
        /// assigned before then; left unset it stays 0 and the lookup uses 0.
        /// </summary>
        private int m_proposalEntry;
        private bool m_isClosed;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Assign after constructing the form and before Initialize, because Initialize loads the
        /// data at once and nothing here reloads it later.
        /// </summary>
        public int ProposalEntry {
            get { return m_proposalEntry; }
            set { m_proposalEntry = value; }
        }

        public bool IsClosed {
            get { return m_isClosed; }
            set { m_isClosed = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Only hands its arguments to SboForm; all controls are created later, in Initialize.
        /// </summary>
        public TordeniaRouteDetailCustomerDetailsForm( SboAddOn parent, string formUID, SboForm parentForm )
            : base( parent, formUID, parentForm ) {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Builds the form in a fixed order: header fields, legend, buttons, the data table, the
        /// matrix and its columns, then the data load. The data table must exist before
        /// LoadFormData runs its query, and the columns must exist before RefreshFormData binds
        /// them.
        /// </summary>
        public override void Initialize() {
            // Base setup runs first, before any property or control of this form is touched.
            base.Initialize();

            Title = "Route Planning customer details";

            // The form is 520 wide; the matrix added below at x 5 with width 510 leaves a 5 point
            // margin on each side.
            Size = new System.Drawing.Size( 520, 385 );
            Location = new System.Drawing.Point( 400, 100 );
            LocalizationKey = "Logex.AddOn.RoutePlanningDetailsForm";

            // Card code and address are display only: disabled, and with AffectsFormMode off so
            // that setting their values in LoadFormData does not switch the form into update mode.
            m_customerCardCodeEditText = Controls.Add<SboEditText>(
                Definitions.CUSTOMER_CARD_CODE_EDIT_TEXT_ID );
            m_customerCardCodeEditText.Location = new System.Drawing.Point( 80, 5 );
            m_customerCardCodeEditText.Size = new System.Drawing.Size( 70, 14 );
            m_customerCardCodeEditText.AffectsFormMode = false;
            m_customerCardCodeEditText.Enabled = false;

            m_customerStaticText = Controls.Add<SboStaticText>(
                Definitions.CUSTOMER_STATIC_TEXT_ID );
            m_customerStaticText.Location = new System.Drawing.Point( 5, 5 );
            m_customerStaticText.Size = new System.Drawing.Size( 55, 14 );
            // LinkTo ties the label to the card code field.
            m_customerStaticText.LinkTo = Definitions.CUSTOMER_CARD_CODE_EDIT_TEXT_ID;
            m_customerStaticText.Caption = "Customer";
            m_customerStaticText.LocalizationKey
                = "Logex.AddOn.RoutePlanningDetailsForm.LblCustomer";

            // The arrow sits between label and field, from x 65 to 74, and opens the business
            // partner whose code is in the card code field.
            m_customerLinkedButton = Controls.Add<SboLinkedButton>(
                Definitions.CUSTOMER_LINKED_BUTTON_ID );
            m_customerLinkedButton.Location = new System.Drawing.Point( 65, 6 );
            m_customerLinkedButton.LinkedBusinessObject
                = SboBusinessObjectType.BusinessPartner;
            m_customerLinkedButton.LinkTo = Definitions.CUSTOMER_CARD_CODE_EDIT_TEXT_ID;
            m_customerLinkedButton.Size = new System.Drawing.Size( 9, 9 );

            // Multi-line field 56 high, running from y 20 to 76, so the matrix starting at y 85
            // sits below it.
            m_addressEditText = Controls.Add<SboMultiLineEditText>(
                Definitions.ADDRESS_EDIT_TEXT_ID );
            m_addressEditText.Location = new System.Drawing.Point( 80, 20 );
            m_addressEditText.Size = new System.Drawing.Size( 300, 56 );
            m_addressEditText.AffectsFormMode = false;
            m_addressEditText.Enabled = false;

            m_addressStaticText = Controls.Add<SboStaticText>(
                Definitions.ADDRESS_STATIC_TEXT_ID );
            m_addressStaticText.Location = new System.Drawing.Point( 5, 20 );
            m_addressStaticText.Size = new System.Drawing.Size( 70, 14 );
            m_addressStaticText.LinkTo = Definitions.ADDRESS_EDIT_TEXT_ID;
            m_addressStaticText.Caption = "Address";
            m_addressStaticText.LocalizationKey
                = "Logex.AddOn.RoutePlanningDetailsForm.LblAddress";

            // Placed at y 310, right where the matrix ends (85 plus 225), as the key for the two
            // stock status columns.
            m_stockStatusStaticText = Controls.Add<SboStaticText>(
                Definitions.STOCK_STATUS_STATIC_TEXT_ID );
            m_stockStatusStaticText.Location = new System.Drawing.Point( 5, 310 );
            m_stockStatusStaticText.Size = new System.Drawing.Size( 200, 14 );
            m_stockStatusStaticText.Caption = "N: None, P: Partially, A: All";
            m_stockStatusStaticText.LocalizationKey
                = "Logex.AddOn.RoutePlanningDetailsForm.LblStockStatus";

            // OK and Cancel sit at y 330, below the legend line.
            m_okButton = Controls.Add<SboButton>( Definitions.OK_BUTTON_ID );
            m_okButton.Location = new System.Drawing.Point( 5, 330 );
            m_okButton.Size = new System.Drawing.Size( 65, 19 );
            m_okButton.Click += new EventHandler<SboButtonEventArgs>( m_okButton_Click );

            // With DefButton set to this UID, pressing Enter acts as a click on the OK button.
            DefButton = Definitions.OK_BUTTON_ID;

            m_cancelButton = Controls.Add<SboButton>( Definitions.CANCEL_BUTTON_ID );
            m_cancelButton.Location = new System.Drawing.Point( 80, 330 );
            m_cancelButton.Size = new System.Drawing.Size( 65, 19 );
            m_cancelButton.Click += new EventHandler<SboButtonEventArgs>( m_cancelButton_Click );

            // Created empty here; LoadFormData fills it through ExecuteQuery.
            m_itemsDataTable = DataTables.Add( Definitions.ITEMS_DATA_TABLE_ID );

            // Automatic selection mode together with the click handler gives whole-row selection.
            // Columns appear in the order they are added below, and every one of them is set read
            // only.
            m_itemsMatrix = Controls.Add<SboMatrix>( Definitions.ITEMS_MATRIX_ID );
            m_itemsMatrix.Location = new System.Drawing.Point( 5, 85 );
            m_itemsMatrix.Size = new System.Drawing.Size( 510, 225 );
            m_itemsMatrix.SelectionMode = SboMatrixSelectionMode.Auto;
            m_itemsMatrix.Click += m_itemsMatrix_Click;
            m_itemsMatrix.LocalizationKey
                = "Logex.AddOn.RoutePlanningDetailsForm.MatrixItems";

            m_itemsMatrixLineNumberColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_LINE_NUM_COLUMN_ID );
            m_itemsMatrixLineNumberColumn.Title = "#";
            m_itemsMatrixLineNumberColumn.Width = 30;
            m_itemsMatrixLineNumberColumn.Editable = false;

            // Kept 16 wide; the next column, which has the same title Order, shows the order
            // number for reading.
            m_itemsMatrixBaseEntryColumn
                = m_itemsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(
                    Definitions.ITEMS_DATA_TABLE_BASEENTRY_COLUMN_ID );
			m_itemsMatrixBaseEntryColumn.Title = "Order";
			m_itemsMatrixBaseEntryColumn.Width = 16;
			m_itemsMatrixBaseEntryColumn.Editable = false;
			m_itemsMatrixBaseEntryColumn.LinkedBusinessObject
                = SboBusinessObjectType.Order;

            m_itemsMatrixBaseDocNumColumn =
                m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
				Definitions.ITEMS_DATA_TABLE_BASEDOCNUM_COLUMN_ID );
            m_itemsMatrixBaseDocNumColumn.Title = "Order";
            m_itemsMatrixBaseDocNumColumn.Width = 80;
			m_itemsMatrixBaseDocNumColumn.Editable = false;

			m_itemsMatrixBaseLineColumn =
				m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
					Definitions.ITEMS_DATA_TABLE_BASELINE_COLUMN_ID );
			m_itemsMatrixBaseLineColumn.Title = "Line";
			m_itemsMatrixBaseLineColumn.Width = 80;
			m_itemsMatrixBaseLineColumn.Editable = false;

            // Through its link arrow, an item code cell opens the item whose code it holds.
            m_itemsMatrixItemCodeColumn
                = m_itemsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(
                    Definitions.ITEMS_MATRIX_ITEM_CODE_COLUMN_ID );
			m_itemsMatrixItemCodeColumn.Title = "Item Code";
			m_itemsMatrixItemCodeColumn.Width = 80;
			m_itemsMatrixItemCodeColumn.Editable = false;
			m_itemsMatrixItemCodeColumn.LinkedBusinessObject
                = SboBusinessObjectType.Items;

            //Item description

            m_itemsMatrixItemNameColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_ITEM_NAME_COLUMN_ID );
			m_itemsMatrixItemNameColumn.Title = "Item Name";
			m_itemsMatrixItemNameColumn.Width = 150;
			m_itemsMatrixItemNameColumn.Editable = false;

			// Quantity columns are right justified so the numbers line up.
			m_itemsMatrixQuantityOnRouteColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_QUANTITY_ON_ROUTE_COLUMN_ID );
			m_itemsMatrixQuantityOnRouteColumn.Title = "Reserved Qty";
			m_itemsMatrixQuantityOnRouteColumn.Width = 80;
			m_itemsMatrixQuantityOnRouteColumn.Editable = false;
			m_itemsMatrixQuantityOnRouteColumn.RightJustified = true;

			m_itemsMatrixFreeQuantityColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_FREE_QUANTITY_COLUMN_ID );
            m_itemsMatrixFreeQuantityColumn.Title = "Open Quantity";
            m_itemsMatrixFreeQuantityColumn.Width = 80;
            m_itemsMatrixFreeQuantityColumn.Editable = false;
            m_itemsMatrixFreeQuantityColumn.RightJustified = true;

			m_itemsMatrixFullStockStatusStatusColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_FULL_STOCK_STATUS_COLUMN_ID );
			m_itemsMatrixFullStockStatusStatusColumn.Title = "Full Stock";
			m_itemsMatrixFullStockStatusStatusColumn.Width = 80;
			m_itemsMatrixFullStockStatusStatusColumn.Editable = false;

			m_itemsMatrixNotExpiredStockStatusColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_NOT_EXPIRED_STOCK_STATUS_COLUMN_ID );
            m_itemsMatrixNotExpiredStockStatusColumn.Title = "Not Expired Stock";
            m_itemsMatrixNotExpiredStockStatusColumn.Width = 80;
            m_itemsMatrixNotExpiredStockStatusColumn.Editable = false;

			m_itemsMatrixIsPickListGen
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_IS_PICKLIST_GEN_COLUMN_ID );
			m_itemsMatrixIsPickListGen.Title = "PG";
			m_itemsMatrixIsPickListGen.Width = 20;
			m_itemsMatrixIsPickListGen.Editable = false;

			m_itemsMatrixBatchNumberColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_BATCH_NUMBER_COLUMN_ID );
			m_itemsMatrixBatchNumberColumn.Title = "Batch";
			m_itemsMatrixBatchNumberColumn.Width = 80;
			m_itemsMatrixBatchNumberColumn.Editable = false;

			m_itemsMatrixExpiryDateColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_EXPIRY_DATE_COLUMN_ID );
			m_itemsMatrixExpiryDateColumn.Title = "Expiry date";
			m_itemsMatrixExpiryDateColumn.Width = 80;
			m_itemsMatrixExpiryDateColumn.Editable = false;

			m_itemsMatrixLogisticUnitColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_LOGISTIC_UNIT_COLUMN_ID );
			m_itemsMatrixLogisticUnitColumn.Title = "Logistic unit";
			m_itemsMatrixLogisticUnitColumn.Width = 80;
			m_itemsMatrixLogisticUnitColumn.Editable = false;

			m_itemsMatrixQualityColumn
                = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(
                    Definitions.ITEMS_MATRIX_QUALITY_COLUMN_ID );
			m_itemsMatrixQualityColumn.Title = "Quality";
			m_itemsMatrixQualityColumn.Width = 80;
			m_itemsMatrixQualityColumn.Editable = false;

            // LoadFormData already calls RefreshFormData after a successful query; this call also
            // runs when the load failed, so the columns are still bound and the matrix loaded,
            // empty, from the unfilled table.
            LoadFormData();
            RefreshFormData();
        }

        /// <summary>
        /// Handles clicks on the items matrix so that clicking a line selects the whole row.
        /// </summary>
        private void m_itemsMatrix_Click( object sender, SboMatrixEventArgs e ) {
            // Row 0 is the title row; the click is cancelled there so the header cannot be
            // selected.
            if( e.Row == 0 ) { // Prevent title row from being selected
                e.Cancel = true;
                return;
            }

            // Selects during the before-action pass, before the platform handles the click itself.
            if( e.BeforeAction ) {
                m_itemsMatrix.SelectRow( e.Row );
            }
        }

        /// <summary>
        /// Reads the proposal and its lines and writes them into the header fields and the data
        /// table. Any exception from the connection, the lookup or the query is caught here, so
        /// Initialize goes on and the form opens with whatever was set before the failure.
        /// </summary>
        private void LoadFormData() {
            try {
                // The using blocks dispose the proposal object first and then the connection, both
                // on success and when an exception leaves them.
                using( TordeniaDbConnection dbConnection
                    = TordeniaDbConnectionMgr.GI.GetOpenDbConnection() ) {

                    // The provider and the line query share this one open connection.
                    TordeniaPickListProposalProviderBase tordeniaPickListProposalProvider
                        = new TordeniaPickListProposalProviderBase( dbConnection );

                    // Looks up the proposal by ProposalEntry; its header fields and storage
                    // location drive the rest of this method.
                    using( Data.BusinessObjects.TordeniaPickListProposal tordeniaPickListProposal
                            = tordeniaPickListProposalProvider
                                .GetBO( m_proposalEntry ) ) {

						// Header values come straight from the proposal object into the disabled
						// fields.
						m_customerCardCodeEditText.Value
                            = tordeniaPickListProposal.CardCode;
						m_addressEditText.Value
                            = tordeniaPickListProposal.ShipToAddress;
						
						// Builds the SQL text for the proposal's lines from the proposal entry,
						// the proposal's destination storage location, the provider's base
						// document ordering, the connection, and archiving info derived for live
						// use; the provider's ordering sets the row order shown in the matrix.
						string docGetQuery
                            = SboCommands
                                .GetQueryGetAllPickListProposalLinesWithoutIBT1(
                                    m_proposalEntry,
                                    tordeniaPickListProposal
                                        .DestinationStorageLocation,
                                    tordeniaPickListProposalProvider.GetBaseDocumentOrderBy(),
                                    dbConnection, ArchivingInfo.GI.Derive(ArchiveUse.Live) );

                        // Replaces the data table's content with the query result; the result's
                        // column names must match the names RefreshFormData binds.
                        m_itemsDataTable.ExecuteQuery( docGetQuery );

                        // Rebinds and loads the matrix while the new rows are present.
                        RefreshFormData();
                    }
                }
            }
            catch( Exception ex ) {
                // The full exception goes to the debug log; only its message reaches the user, as
                // a long error on the status bar.
                s_log.Debug( ex.Message, ex );
                Parent.SetStatusBarMessage( ex.Message,
                    SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error );
            }
        }

        /// <summary>
        /// Binds each matrix column to its column in the items data table, then copies the table's
        /// rows into the matrix. After a successful load it runs twice, once from LoadFormData and
        /// once from Initialize.
        /// </summary>
        private void RefreshFormData() {
            m_itemsMatrixLineNumberColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID );

            // BaseEntry feeds the order link column; its value is the key the arrow opens.
            m_itemsMatrixBaseEntryColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_BASEENTRY_COLUMN_ID );

            m_itemsMatrixBaseDocNumColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_BASEDOCNUM_COLUMN_ID );

            m_itemsMatrixBaseLineColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_BASELINE_COLUMN_ID );

            m_itemsMatrixItemCodeColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID );

            m_itemsMatrixItemNameColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_ITEM_NAME_COLUMN_ID );

            m_itemsMatrixQuantityOnRouteColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_QUANTITY_ON_ROUTE_COLUMN_ID );

            // FreeQuantityOnSalesOrderLine fills the column titled Open Quantity.
            m_itemsMatrixFreeQuantityColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_FREE_QUANTITY_COLUMN_ID );

            m_itemsMatrixFullStockStatusStatusColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_FULL_STOCK_STATUS_COLUMN_ID );

            m_itemsMatrixNotExpiredStockStatusColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_NOT_EXPIRED_STOCK_STATUS_COLUMN_ID );

            m_itemsMatrixIsPickListGen.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_IS_PICKLIST_GEN_KEY_COLUMN_ID );

            m_itemsMatrixBatchNumberColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_BATCH_NUMBER_COLUMN_ID );

            // BestBeforeDate fills the column titled Expiry date.
            m_itemsMatrixExpiryDateColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_BEST_BEFORE_DATE_COLUMN_ID );

            m_itemsMatrixLogisticUnitColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_LOGISTIC_UNIT_COLUMN_ID );

            m_itemsMatrixQualityColumn.BindDataTable(
                Definitions.ITEMS_DATA_TABLE_ID,
                Definitions.ITEMS_DATA_TABLE_QUALITY_COLUMN_ID );

            // Binding alone shows nothing; this call copies the bound data table's rows into the
            // matrix, and without it the matrix stays empty.
            m_itemsMatrix.LoadFromDataSource();
        }

        private void m_okButton_Click( object sender, SboButtonEventArgs e ) {
		}

		private void m_cancelButton_Click( object sender, SboButtonEventArgs e ) {
		}

		#endregion Methods
	} // TordeniaRouteDetailCustomerDetailsForm
}

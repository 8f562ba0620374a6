/*
 * Adds warehouse-logistics behaviour to the system sales order form, hooking into its events
 * without replacing it. Initialize finds the existing items and adds the new controls: a pick list
 * proposal button, a View menu, a pick list type combo and two buttons under the order lines
 * matrix. From then on, event handlers keep a calculated free stock column per order line, open
 * freight charges before a new order is added, and let the user edit up to three batch attributes
 * per line through a separate dialog. Several flags and captured values link the events to each
 * other. m_checkForFreightCharges is set on load, on Add and after a save, and cleared after a
 * data load or once charges are filled in. The right-click row and item code are kept for the
 * later menu event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui.Controls;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls.ButtonComboBox;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Forms;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// Sales order form.
	/// </summary>
	[SboFormAttribute(SboFormLoadType.LogicOnly, "139")]
	public class TordeniaSalesOrderForm : TordeniaPicklistProposalGeneratorFormBase
	{
		/// <summary>
		/// Passed to every SboRecordsetHelper.RunQuery call here, so query runs and errors are
		/// logged under this form type.
		/// </summary>
		private readonly static ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Item and column UIDs that Initialize and the handlers use. The TORDENIA_ ones are
		/// controls this form adds; the others are looked up on the existing form.
		/// </summary>
		private static class Defs
		{
			public const string BTN_OK_ID = "1";
			public const string ORDER_LINES_MATRIX_ID = "38";
			public const string ORDER_LINES_ITEMCODE_COLUMN_ID = "1";
			public const string ORDER_LINES_QTY_COLUMN_ID = "11";
			public const string ORDER_LINES_OPEN_QTY_COLUMN_ID = "32";
			public const string ORDER_LINES_WHSCODE_COLUMN_ID = "24";
			public const string ORDER_LINES_ROWSTATUS_COLUMN_ID = "40";
			public const string TXT_CARD_CODE = "4";
			public const string LINK_FREIGHT_CHARGES = "91";
			public const string COMBOBOX_COPY_FROM_ID = "10000330";
			public const string BTN_GEN_PICKLIST_PROPOSAL = "TORDENIA_0001";
			public const string BTN_OPEN_PICKLIST_PROPOSALS = "TORDENIA_B_02";
			public const string BTN_OPEN_PICKLISTS = "TORDENIA_B_03";
			public const string BTN_VIEW = "TORDENIA_B_04";
			public const string BTN_SERIAL_NUMBER = "TORDENIA_B_05";
			public const string BTN_GET_FREESTOCK = "TORDENIA_B_06";
			public const string COMBOBOX_CURRENCY_ID = "70";
			public const string TXT_NUMATCARD_ID = "14";
			public const string LBL_PICK_LIST_TYPE = "TORDENIA_L_01";
			public const string CMB_PICK_LIST_TYPE = "TORDENIA_E_02";
			/// <summary>
			/// Vertical offset in pixels that places the pick list type combo one row below the
			/// currency combo.
			/// </summary>
			public const int VERTICAL_SPACING = 16;

			/// <summary>
			/// UIDs inside the separate freight charges form that AddFreightCharges fills in after
			/// it opens that form.
			/// </summary>
			public static class FreightChargesForm
			{
				public const string MATRIX_ID = "3";
				public const string FREIGHT_COLUMN_ID = "1";
				public const string AMOUNT_COLUMN_ID = "3";

				public const string TAX_CODE_COLUMN_ID = "17";
			}
		}

		#region Private members
		// Controls

		// Order lines
		private SboMatrix m_orderLinesMatrix;
		/// <summary>
		/// Warehouse cell of each order line; its distinct values decide which warehouses get pick
		/// list proposals.
		/// </summary>
		private SboMatrixEditTextColumn m_orderLines_WhsCode;
		/// <summary>
		/// Column bound to U_TORDENIA_FREE. It holds on-hand stock minus locked stock per line and
		/// is made read-only, so only RefreshOrderMatrixTordeniaFreeColumn writes it.
		/// </summary>
		private SboMatrixEditTextColumn m_orderLines_FreeStock;
		/// <summary>
		/// Row status combo; only lines whose selected value is "O" add their warehouse to the
		/// proposal run.
		/// </summary>
		private SboMatrixComboBoxColumn m_orderLines_RowStatus;

		// New controls
		private SboButton m_btnCreatePickListProposal;
		/// <summary>
		/// Drop-down button whose valid values are the ViewOptions members; m_btnView_Select acts
		/// on the choice.
		/// </summary>
		private SboButtonCombo m_btnView;
		private SboStaticText m_lblPickListType;
		/// <summary>
		/// Combo bound to ORDR.U_TORDENIA_PLTY. Its entries come from the pick list types query
		/// plus one blank entry.
		/// </summary>
		private SboComboBox m_cmbPickListType;
		private SboEditText m_cardCodeEditText;
		/// <summary>
		/// Typed as SboButtonBase because Initialize gets it as a button combo in Add mode and as a
		/// plain button otherwise.
		/// </summary>
		private SboButtonBase m_btnOK;
		private SboButton m_btnLinkedSerialNumber;
		/// <summary>
		/// Starts disabled. It is enabled once an item code is validated in Add mode, and after
		/// each data load unless the order is closed.
		/// </summary>
		private SboButton m_btnGetFreeStock;
		/// <summary>
		/// Batch attribute selections of the right-clicked line, keyed by attribute code. Rebuilt
		/// before the dialog opens and replaced by the dialog's returned dictionary.
		/// </summary>
		private TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> m_listOfBatchAttributes = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();
		/// <summary>
		/// When true, the next OK press in Add mode first looks for freight charges. Set on load,
		/// on Add and after each add attempt; cleared after a data load and once charges have been
		/// filled in.
		/// </summary>
		private bool m_checkForFreightCharges;

		/// <summary>
		/// Copy of the client language culture with the company's decimal and thousands separators,
		/// used to format freight amounts typed into the freight form.
		/// </summary>
		private CultureInfo m_fmtProvGui;
        /// <summary>
        /// Ensures focus moves to the customer code only on the first activation, not on every
        /// return to the form.
        /// </summary>
        private bool m_hasFocusBeenSet;
        /// <summary>
        /// Item code and matrix row captured on the right click. The menu event that follows later
        /// needs them, but its arguments do not carry them.
        /// </summary>
        private string m_itemCodeRightClick;
        private int m_rowIndexRightClick;

        /// <summary>
        /// Enum class for the options of the View button in the sales order
        /// </summary>
        enum ViewOptions
		{
			/// <summary>
			/// Each member's numeric value, as text, is the valid-value key in m_btnView;
			/// m_btnView_Select compares against the same conversion, so the two stay consistent if
			/// members are reordered.
			/// </summary>
			OpenPickListProposals, OpenPickLists, StockLocking
		}
		#endregion

		#region Public members
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent form (must not be <c>null</c>).</param>
		/// <param name="formUID">Dynamically assigned form UID.</param>
		/// <param name="parentForm">Parent form (can be <c>null</c>).</param>
		public TordeniaSalesOrderForm(SboAddOn parent, string formUID, SboForm parentForm)
			: base(parent, formUID, parentForm)
		{
		}

		/// <summary>
		/// Call to initialize all objects referenced by the user form.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			// Initialize language format info.
			m_fmtProvGui = (CultureInfo)Parent.Language.Clone();
            // Only the separators are replaced. Other culture settings stay as in the client
            // language, so the clone differs from the database culture in these two characters
            // only.
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            // Kept so OnFormActivated can give it focus on first activation.
            m_cardCodeEditText = Controls.Get<SboEditText>(Defs.TXT_CARD_CODE);

			// BtnOk
			if (FormMode == SboFormMode.Add)
				m_btnOK = Controls.Get<SboButtonCombo>(Defs.BTN_OK_ID);
			else
				m_btnOK = Controls.Get<SboButton>(Defs.BTN_OK_ID);
            
            // The handler is attached after the mode-dependent lookup, so it fires for either kind
            // of OK item.
            m_btnOK.Click += m_btnOK_Click;

            // Matrix
            m_orderLinesMatrix = Controls.Get<SboMatrix>(Defs.ORDER_LINES_MATRIX_ID);
			// Used only to enable the free stock button in Add mode once an item code has been
			// entered.
			m_orderLinesMatrix.Validate += m_orderLinesMatrix_Validate;
            m_orderLines_WhsCode = m_orderLinesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.ORDER_LINES_WHSCODE_COLUMN_ID);
			m_orderLines_FreeStock = m_orderLinesMatrix.Columns.Get<SboMatrixEditTextColumn>("U_TORDENIA_FREE");
            // Locking the column stops manual edits that the next refresh would overwrite.
            m_orderLines_FreeStock.Editable = false;
			m_orderLines_RowStatus = m_orderLinesMatrix.Columns.Get<SboMatrixComboBoxColumn>(Defs.ORDER_LINES_ROWSTATUS_COLUMN_ID);
			
			// Copy From Combobox
			var comboBoxCopyFrom = Controls.Get<SboComboBox>(Defs.COMBOBOX_COPY_FROM_ID);

            //create the Create Pick list proposal button
			m_btnCreatePickListProposal = Controls.Add<SboButton>(Defs.BTN_GEN_PICKLIST_PROPOSAL);
			// Width 120 and a 125 pixel offset from the copy-from combo leave a 5 pixel gap; the
			// offset is multiplied by TextDirectionMultiplier().
			m_btnCreatePickListProposal.Size = new Size(120, comboBoxCopyFrom.Height);
			m_btnCreatePickListProposal.Location = (comboBoxCopyFrom.Location + new Size((TextDirectionMultiplier() * -125), 0));
			// Linking to the copy-from combo ties this button's position to that item.
			m_btnCreatePickListProposal.LinkTo = Defs.COMBOBOX_COPY_FROM_ID;
			m_btnCreatePickListProposal.Caption = "Create PickList Proposal";
			m_btnCreatePickListProposal.LocalizationKey = "Logex.AddOn.SalesOrderForm.BtnCreatePickListProposal";
			// Editable is first cleared and then set for OK mode only, so the button works only
			// while a saved, unchanged document is shown; the click handler checks this again.
			m_btnCreatePickListProposal.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, -1, SAPbouiCOM.BoModeVisualBehavior.mvb_False);
            m_btnCreatePickListProposal.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_Ok, SAPbouiCOM.BoModeVisualBehavior.mvb_True);
            m_btnCreatePickListProposal.Click += m_btnCreatePickListProposal_Click;

			//create the View Pick list proposals buttonCombo
			m_btnView = Controls.Add<SboButtonCombo>(Defs.BTN_VIEW);
			// Same size and another 125 pixels along from the create button, giving a row of three
			// items 5 pixels apart.
			m_btnView.Size = new Size(120, m_btnCreatePickListProposal.Height);
			m_btnView.Location = (m_btnCreatePickListProposal.Location + new Size((TextDirectionMultiplier() * -125), 0));
			m_btnView.LinkTo = Defs.COMBOBOX_COPY_FROM_ID;
			m_btnView.Caption = "View";
			m_btnView.LocalizationKey = "Logex.AddOn.SalesForm.BtnView";
			// Opening a related list is not a change to the order, so the form stays in OK mode.
			m_btnView.AffectsFormMode = false;
			m_btnView.Select += m_btnView_Select;
			m_btnView.DisplayValidValueDescription = true;
			// Keys are the ViewOptions values as text; descriptions come from the screen
			// localizer.
			m_btnView.ValidValues.AddLocalizedDescription(((int)ViewOptions.OpenPickListProposals).ToString(), "Logex.AddOn.SalesForm.BtnOpenPickListProposals", Parent.ScreenLocalizer);
			m_btnView.ValidValues.AddLocalizedDescription(((int)ViewOptions.OpenPickLists).ToString(), "Logex.AddOn.SalesForm.BtnOpenPickLists", Parent.ScreenLocalizer);
			m_btnView.ValidValues.AddLocalizedDescription(((int)ViewOptions.StockLocking).ToString(), "Logex.AddOn.SalesForm.BtnTordeniaStockLocking", Parent.ScreenLocalizer);
			// Same rule as the create button: only usable in OK mode.
			m_btnView.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, -1, SAPbouiCOM.BoModeVisualBehavior.mvb_False);
            m_btnView.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_Ok, SAPbouiCOM.BoModeVisualBehavior.mvb_True);

            // Currency ComboBox
            var comboBoxCurrency = Controls.Get<SboComboBox>(Defs.COMBOBOX_CURRENCY_ID);

			// TxtNumAtCard
			SboEditText txtNumAtCard = Controls.Get<SboEditText>(Defs.TXT_NUMATCARD_ID);

			// Pick List Type Combobox
			m_cmbPickListType = Controls.Add<SboComboBox>(Defs.CMB_PICK_LIST_TYPE);
			// Aligned with the customer reference field horizontally and placed VERTICAL_SPACING
			// below the currency combo.
			m_cmbPickListType.Location = new Point(txtNumAtCard.Location.X, comboBoxCurrency.Location.Y + Defs.VERTICAL_SPACING);
			m_cmbPickListType.Size = new Size(txtNumAtCard.Size.Width, txtNumAtCard.Size.Height);
			// Picking a type is a document change, so the form moves to Update and the value is
			// saved with the order.
			m_cmbPickListType.AffectsFormMode = true;
			m_cmbPickListType.DisplayValidValueDescription = true;

			// The query runs in its own transaction scope, which is completed once the reader is
			// done.
			using (var scope = TordeniaDbConnection.GetNewTransactionScope())
			using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
			{
				string query = SboCommands.GetPickListTypes(connection.DbCultureInfo);

				using (var rs = SboRecordsetHelper.RunQuery(s_log, query, connection))
				{
					// A blank first entry lets an order have no pick list type.
					m_cmbPickListType.ValidValues.Add("", "");
					while (!rs.EoF)
					{
						// Each row adds one entry, with Code as the stored value and Name as the
						// shown description.
						m_cmbPickListType.ValidValues.Add(rs.GetTypedValue<string>("Code"),
							rs.GetTypedValue<string>("Name"));
						rs.MoveNext();
					}
				}

				scope.Complete();
			}

			// Binding after the valid values are loaded lets a stored U_TORDENIA_PLTY show as its
			// description.
			m_cmbPickListType.BindToDataSource("ORDR", "U_TORDENIA_PLTY");

			// Pick List Type Label
			m_lblPickListType = Controls.Add<SboStaticText>(Defs.LBL_PICK_LIST_TYPE);
			// Placed in the currency label's column on the same row as the combo, and sized like
			// the currency combo.
			m_lblPickListType.Location = new Point(comboBoxCurrency.Location.X, m_cmbPickListType.Location.Y);
			m_lblPickListType.Size = new Size(comboBoxCurrency.Size.Width, comboBoxCurrency.Size.Height);
			m_lblPickListType.LinkTo = Defs.CMB_PICK_LIST_TYPE;
			m_lblPickListType.Caption = "Pick list type";
			m_lblPickListType.LocalizationKey = "Logex.AddOn.SalesOrderForm.LblPickListType";

			//btn linked serial numbers
            m_btnLinkedSerialNumber = Controls.Add<SboButton>(Defs.BTN_SERIAL_NUMBER);
            // Placed directly under the order lines matrix; OnResize moves it again when the
            // matrix height changes.
            m_btnLinkedSerialNumber.Width = 130;
            m_btnLinkedSerialNumber.Left = m_orderLinesMatrix.Left;
            m_btnLinkedSerialNumber.Top = m_orderLinesMatrix.Top + m_orderLinesMatrix.Height;
            m_btnLinkedSerialNumber.Caption = "Linked Serial numbers";
			// Same pane as the matrix, so it is visible only when the lines tab is shown.
			m_btnLinkedSerialNumber.PaneLevel = m_orderLinesMatrix.PaneLevel;
            m_btnLinkedSerialNumber.LocalizationKey = "Logex.AddOn.SalesForm.BtnLinkedSerialNumbers";
			// Usable only in OK mode, like the other new buttons.
			m_btnLinkedSerialNumber.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, -1, SAPbouiCOM.BoModeVisualBehavior.mvb_False);
            m_btnLinkedSerialNumber.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_Ok, SAPbouiCOM.BoModeVisualBehavior.mvb_True);
            m_btnLinkedSerialNumber.Click += m_btnLinkedSerialNumber_Click;


			//btn Get Free Stock
            m_btnGetFreeStock = Controls.Add<SboButton>(Defs.BTN_GET_FREESTOCK);
            m_btnGetFreeStock.Width = 130;
            // 135 pixels from the serial number button, which is 130 wide, leaving a 5 pixel gap.
            m_btnGetFreeStock.Location = (m_btnLinkedSerialNumber.Location + new Size((TextDirectionMultiplier() * 135), 0));
            m_btnGetFreeStock.Caption = "Get Free Stock";
			m_btnGetFreeStock.PaneLevel = m_orderLinesMatrix.PaneLevel;
            m_btnGetFreeStock.LocalizationKey = "Logex.AddOn.SalesForm.BtnGetFreeStock";
            // Disabled at first; OnDataLoad and m_orderLinesMatrix_Validate decide when it becomes
            // usable.
            m_btnGetFreeStock.Enabled = false;
            m_btnGetFreeStock.Click += m_btnGetFreeStock_Click;

        }

        /// <summary>
        /// Opens the serial number link form, read-only, for the first selected order line. Nothing
        /// happens if no line is selected, the entry numbers do not parse, or the item has no
        /// serial numbers.
        /// </summary>
        private void m_btnLinkedSerialNumber_Click(object sender, SboButtonEventArgs e)
		{
			using (new SboForm.Freezer(this))
			{
				// Linking needs a saved, open order with no pending edits; otherwise an error goes
				// to the status bar and nothing opens.
				if (DBDataSources.Get("ORDR").GetValue("DocStatus", 0) != "O" || FormMode != SboFormMode.OK)
				{
					Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.SerialNumbersCanOnlyBeLinkedToOpenUnchangedDocument(s_log));
					return;
				}

                int orderId;
                // DocEntry is needed as the form's key. If it does not parse, the click does
                // nothing more.
                if (Int32.TryParse(DBDataSources.Get("ORDR").GetValue("DocEntry", 0), out orderId))
                {
                    // A negative value means no row is selected and the click ends without a
                    // message.
                    int selectedRow = m_orderLinesMatrix.GetFirstSelectedMatrixRow();

                    int rowNum = -1;
                    // The selected row is read from RDR1 to get the stored LineNum, which is what
                    // the link form needs.
                    if (selectedRow >= 0 && Int32.TryParse(DBDataSources.Get("RDR1").GetValue("LineNum", selectedRow), out rowNum))
                    {
						string itemCode = DBDataSources.Get("RDR1").GetValue("ItemCode", selectedRow);
						string sboWhsCode = DBDataSources.Get("RDR1").GetValue("WhsCode", selectedRow);
						bool hasSboSerialNumber = false;

						using (var scope = TordeniaDbConnection.GetNewTransactionScope())
						{
							using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
							{
								var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(connection);
								// Either serial number flag qualifies. The cached item info is
								// read in its own short transaction scope.
								hasSboSerialNumber = (itemAllConnectionsProvider.GetCachedItemInfo(itemCode).HasSAPSerialNumber || itemAllConnectionsProvider.GetCachedItemInfo(itemCode).HasSerialNumber);
							}

							scope.Complete();
						}

						// Items without serial numbers end the click silently.
						if (hasSboSerialNumber)
						{
							TordeniaSerialNumberLinkToDocumentForm serialForm = new TordeniaSerialNumberLinkToDocumentForm(Parent, SboApplicationHelper.GetUniqueID(), this);
							serialForm.DocEntry = orderId;
							serialForm.LineNum = rowNum;
							serialForm.ItemCode = itemCode;
							serialForm.SboWhsCode = sboWhsCode;
							serialForm.BaseType = Definitions.TordeniaSerialNumberFormBaseTypes.SalesOrder;
                            // Opened for viewing only; the order itself is never changed here.
                            serialForm.AllowChanges = false;
							Parent.AddUserForm(serialForm);
						}
					}
                }
            }
		}


		/// <summary>
		/// Computes free stock for every line, with redraws held back by the Freezer, then reports
		/// success. Errors in the calculation are logged inside the refresh and do not block the
		/// message.
		/// </summary>
		private void m_btnGetFreeStock_Click(object sender, SboButtonEventArgs e)
		{
			using (new SboForm.Freezer(this))
				RefreshOrderMatrixTordeniaFreeColumn(null, false);

			Parent.SetStatusBarMessageLocalized("Logex.Addon.SalesOrderForm.Messages.FreeStockFieldUpdated", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success);
        }


        /// <summary>
        /// Connects to form creation events.
        /// </summary>
        protected override void OnFormLoaded(SboForm sender)
		{
			base.OnFormLoaded(sender);
			// A freshly opened form starts with the freight check on. A later data load clears it
			// again.
			m_checkForFreightCharges = true;
		}

        /// <summary>
        /// Sets the focus on the customer code the first time the form is activated.
        /// </summary>
        protected override void OnFormActivated(SboForm sender)
        {
            base.OnFormActivated(sender);
            // The flag is set before the attempt, so a failed focus change is not retried on later
            // activations.
            if (!m_hasFocusBeenSet)
            {
                m_hasFocusBeenSet = true;
                try
                {
                    // A failure here is only logged, so activation continues even if the edit text
                    // cannot take focus.
                    ActiveControl = m_cardCodeEditText;
                }
                catch (Exception ex)
                {
                    s_log.Error("Error while setting active control", ex);
                }
            }
        }

        /// <summary>
        /// OnContextMenuRightClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnRightClick(SboForm sender, ItemEventArgs e)
        {
            base.OnRightClick(sender, e);
            // Only a real line (row above 0) of an order that is not closed gets the batch
            // attribute entry.
            if (e.ItemUID == Defs.ORDER_LINES_MATRIX_ID
                && DBDataSources.Get("ORDR").GetValue("DocStatus", 0) != "C"
                && e.Row > 0)
            {
                // Captured on both the before and after phase; the menu event reads these values
                // later.
                m_rowIndexRightClick = e.Row;
                
                m_itemCodeRightClick = m_orderLinesMatrix.GetCell<SboMatrixEditTextCell>(Defs.ORDER_LINES_ITEMCODE_COLUMN_ID, e.Row).Value;
                // The entry is added before the menu opens and removed afterwards, so it appears
                // only in this matrix's context menu.
                if (e.BeforeAction)
                {
                    Parent.AddRightClickMenuItem("TORDENIA_0051", "Logex.AddOn.Menu.RightClick.BatchAttributes");

                }
                else
                {
                    Parent.RemoveRightClickMenuItem("TORDENIA_0051");
                }
            }
        }

        /// <summary>
        /// Handles the batch attribute menu entry. It gathers the line's three attribute slots,
        /// opens the selection dialog on its own thread and leaves the result to
        /// RefreshDataOnCloseChildForm.
        /// </summary>
        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            base.OnAllMenuEvents(e);
            if (e.BeforeAction == true && e.MenuUID == "TORDENIA_0051")
            {
                // A new dictionary each time, so selections from another line do not carry over.
                m_listOfBatchAttributes = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();
                // Slots 1 to 3 map to the U_TORDENIA_BAC1..3 code combos and U_TORDENIA_BAV1..3
                // value fields. A slot with no code selected leaves both its code and its value as
                // null.
                for (int i = 1; i <= 3; i++)
                {
                    string batchAttrCode = null;
                    string batchAttrValue = null;
                    switch (i)
                    {
                        case 1:
                            if (m_orderLinesMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC1", m_rowIndexRightClick).Selected != null)
                            {
                                batchAttrCode = m_orderLinesMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC1", m_rowIndexRightClick).Selected.Value;
                                batchAttrValue = m_orderLinesMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_BAV1", m_rowIndexRightClick).Value;
                            }
                            break;
                        case 2:
                            if (m_orderLinesMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC2", m_rowIndexRightClick).Selected != null)
                            {
                                batchAttrCode = m_orderLinesMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC2", m_rowIndexRightClick).Selected.Value;
                                batchAttrValue = m_orderLinesMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_BAV2", m_rowIndexRightClick).Value;
                            }
                            break;
                        case 3:
                            if (m_orderLinesMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC3", m_rowIndexRightClick).Selected != null)
                            {
                                batchAttrCode = m_orderLinesMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC3", m_rowIndexRightClick).Selected.Value;
                                batchAttrValue = m_orderLinesMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_BAV3", m_rowIndexRightClick).Value;
                            }
                            break;
                    }

                    // Slots with the same code end up in one collection. For example, BAC1 and
                    // BAC3 both set to X give key X with two entries.
                    if (!m_listOfBatchAttributes.ContainsKey(batchAttrCode))
                    {
                        m_listOfBatchAttributes.Add(batchAttrCode, new Collection<BatchAttributeSelectionInfo>());
                    }

                    BatchAttributeSelectionInfo infoObj = new BatchAttributeSelectionInfo();
                    infoObj.Code = batchAttrCode;
                    infoObj.StringValueFrom = batchAttrValue;
                    m_listOfBatchAttributes[batchAttrCode].Add(infoObj);
                }

                // The last object array repeats the dialog's constructor arguments: the add-on,
                // this form, the dictionary, item code, row, a flag, the slot count 3 and a null.
                Parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(BatchAttributeSelectionControl), null,
                new SboAddOn.FormCreationMethod(() =>
                {
                    // The .NET dialog runs modally on its own thread, so the SBO client thread is
                    // not blocked while it is open.
                    Thread thread = new Thread(new ParameterizedThreadStart((object formHelper) =>
                    {
                        BatchAttributeSelectionControl dotNetControl = new BatchAttributeSelectionControl(Parent, this, m_listOfBatchAttributes,
                            m_itemCodeRightClick,
                            m_rowIndexRightClick, true, 3, null);
                        var hostForm = Parent.FormHelper.CreateForm(dotNetControl);
                        hostForm.ShowDialog();
                    }));
                    // Windows Forms dialogs need a single-threaded apartment, so it is set before
                    // Start.
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    
                }), this, null,
                new object[] { Parent, this, m_listOfBatchAttributes, m_itemCodeRightClick, m_rowIndexRightClick, true, 3, null });

            }
        }

        /// <summary>
        /// Called when a child form is closed, so the data from the child form can be loaded
        /// </summary>
        /// <param name="sender">Child form</param>
        /// <param name="returnValues">Data from the child form</param>
        public override void RefreshDataOnCloseChildForm(object sender, object[] returnValues)
        {
            // Two values are expected: the attribute dictionary first and the matrix row as an int
            // second. Any other shape is ignored.
            if (returnValues != null && returnValues.Length > 1)
            {
                if (returnValues[0] is TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>)
                {
                    m_listOfBatchAttributes = (TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>)returnValues[0];
                    // The row comes from the dialog rather than m_rowIndexRightClick, so the write
                    // goes to the line the dialog was opened for.
                    int rowIndex = (int)returnValues[1];
                    // SetCellWithoutValidation instead of SetCellValue is used so that it is not registered that the line has been changed
                    int i = 1;
                    // Entries fill slots 1 to 3 in dictionary order, across keys. For example, key
                    // A with two entries and key B with one fill slots 1 and 2 from A and slot 3
                    // from B; a single entry fills slot 1 and leaves i at 2, so slots 2 and 3 are
                    // cleared below.
                    foreach (string key in m_listOfBatchAttributes.Keys)
                    {
                        foreach (var batchAttrInfo in m_listOfBatchAttributes[key])
                        {
                            switch (i)
                            {
                                case 1:
                                    m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC1", batchAttrInfo.Code);
                                    m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV1", batchAttrInfo.StringValueFrom);
                                    break;
                                case 2:
                                    m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC2", batchAttrInfo.Code);
                                    m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV2", batchAttrInfo.StringValueFrom);
                                    break;
                                case 3:
                                    m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC3", batchAttrInfo.Code);
                                    m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV3", batchAttrInfo.StringValueFrom);
                                    break;
                            }
                            i++;
                            // Entries beyond the third are dropped, because the line has only
                            // three slots.
                            if (i > 3)
                            {
                                break;
                            }
                        }
                        if (i > 3)
                        {
                            break;
                        }
                    }

                    // Clean the other batch attributes and values if this is needed
                    for (int j = i; j <= 3; j++)
                    {
                        // Runs only for slots not filled above. When all three were filled, i is 4
                        // and this loop does nothing.
                        switch (j)
                        {
                            case 1:
                                m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC1", "");
                                m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV1", "");
                                break;
                            case 2:
                                m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC2", "");
                                m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV2", "");
                                break;
                            case 3:
                                m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC3", "");
                                m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV3", "");
                                break;
                        }
                    }

                    // Switch to update mode so the changed values can be saved
                    if (FormMode == SboFormMode.OK)
                        FormMode = SboFormMode.Update;
                }
            }
        }

        /// <summary>
        /// Processes the generate pick list proposal button click
        /// </summary>
        /// <param name="sender">Button sending the event</param>
        /// <param name="e">Event parameters</param>
        void m_btnCreatePickListProposal_Click(object sender, SboButtonEventArgs e)
		{
			// Creates pick list proposals for every warehouse used on an open line of this order,
			// then shows the result.
			SboDBDataSource dsOrdr = DBDataSources.Get("ORDR");

			// Only a saved, open order without pending edits may generate proposals; otherwise an
			// error goes to the status bar.
			if (dsOrdr.GetValue("DocStatus", 0) != "O"
				|| FormMode != SboFormMode.OK)
			{
				Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.PickListProposalCanOnlyBeCreatedFromOpenUnchangedDocument(s_log));
				return;
			}

			// An unconfirmed order needs an explicit Yes from the user; answering No stops the
			// run.
			if (dsOrdr.GetValue("Confirmed", 0) != "Y"
				&& Parent.ShowMessageBoxLocalized("Logex.AddOn.Questions.PickListProposal.OrderNotConfirmed", MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}

			int docEntry = Convert.ToInt32(dsOrdr.GetValue("DocEntry", 0));

			// Get a list of warehouses that are in use on open order rows
			List<string> sboWarehouses = new List<string>();
			// Matrix rows are 1-based. For example, lines in warehouses 01, 01 and 02 where the 02
			// line is closed give the list [01].
			for (int i = 1; i <= m_orderLinesMatrix.RowCount; i++)
			{
				string whsCode = m_orderLines_WhsCode.GetCell(i).Value;
				string rowStatus = m_orderLines_RowStatus.GetCell(i).Selected?.Value;

				// Empty warehouses, repeats and lines whose status is not "O" are skipped. A line
				// with no status selected yields null and is skipped too.
				if (string.IsNullOrEmpty(whsCode) || sboWarehouses.Contains(whsCode) || rowStatus != "O")
					continue;

				sboWarehouses.Add(whsCode);
			}

			// Generate pick list proposals for each warehouse and group them into a list to be returned to the creator of this form
			var sourceDocuments = new Collection<DocumentRef> { new DocumentRef(SboObjectType.SalesOrder, docEntry) };

			// Entry numbers of all created proposals, collected across warehouses so they can be
			// shown together.
			var pickListProposals = new List<int>();
			using (var scope = TordeniaDbConnection.GetNewTransactionScope())
			using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
			{
				// One connection and one transaction scope cover all warehouses. The scope
				// completes only if every generation call returns.
				var provider = new TordeniaPickListProposalProviderBase(connection);
				var whsProvider = new TordeniaOseWarehouseProvider(connection);
				foreach (string sboWarehouse in sboWarehouses)
				{
					string tordeniaWarehouse = whsProvider.GetTordeniaWarehouseCodeForSboWarehouse(sboWarehouse);
					// SBO warehouses that have no matching Tordenia warehouse are skipped without
					// notice.
					if (!String.IsNullOrEmpty(tordeniaWarehouse))
					{
						// The order is passed as the single source document, once per mapped
						// warehouse.
						pickListProposals.AddRange(provider.GeneratePickListProposalsForSalesOrders(	sourceDocuments,
																										tordeniaWarehouse,
																										null,
																										null,
																										null));
					}
				}

				scope.Complete();
			}

			// Show the created pick list proposals
			ShowCreatedProposalsAndInfo(sourceDocuments, null, pickListProposals);
		}

		/// <summary>
		/// Clears the free stock column before the data is loaded and updates the state of the free stock button afterwards
		/// </summary>
		/// <param name="sboForm">The form whose data is loaded</param>
		/// <param name="e">Data load event parameters</param>
		protected override void OnDataLoad(SboForm sboForm, Fensanix.Foundation.SboGui.FormDataEventArgs e)
		{
			// Runs on both phases of a load: the free column is reset before, and the freight flag
			// and button state are set after.
			base.OnDataLoad(sboForm, e);

			if (e.BeforeAction)
			{
				// Resets the free column before the next record's data arrives, so figures from
				// the previous order are not shown.
				RefreshOrderMatrixTordeniaFreeColumn(null, true);
			}

			if (e.BeforeAction == false)
			{
				// An order loaded from the database is not checked for freight on OK.
				m_checkForFreightCharges = false;

				string docStatus = DBDataSources.Get("ORDR").GetValue("DocStatus", 0);
                // Closed orders ("C") cannot have free stock fetched; any other status enables the
                // button.
                m_btnGetFreeStock.Enabled = docStatus != "C";
            }
		}

		/// <summary>
		/// The Freezer holds back redraws while the base layout runs and the serial number button
		/// is moved under the matrix again.
		/// </summary>
		protected override void OnResize()
		{
			using (new SboForm.Freezer(this))
			{
			base.OnResize();

			//update bottons positions
			if (m_btnLinkedSerialNumber == null) 
				return;

			// Only the vertical position is updated here.
			m_btnLinkedSerialNumber.Top = m_orderLinesMatrix.Top + m_orderLinesMatrix.Height;
			}
		}

        /// <summary>
        /// The first validated item code in Add mode enables the free stock button. Once enabled,
        /// the check is skipped.
        /// </summary>
        void m_orderLinesMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (!m_btnGetFreeStock.Enabled
				&& e.BeforeAction == false
				&& FormMode == SboFormMode.Add
                && e.ColumnID == Defs.ORDER_LINES_ITEMCODE_COLUMN_ID)
            {
                m_btnGetFreeStock.Enabled = true;
            }
		}
        #endregion

        #region "private methods"

        /// <summary>
        /// Pressing Add starts a new order, so the freight check is turned back on.
        /// </summary>
        protected override void OnAddPressed(bool beforeAction)
		{
			base.OnAddPressed(beforeAction);
			m_checkForFreightCharges = true;
		}
        #endregion

        /// <summary>
        /// Checks the freight charges that apply to the sales order and, when there are any, opens the freight charges
        /// form and fills in the amounts.
        /// </summary>
        /// <returns>True if freight charges were filled in, otherwise false.</returns>
        public bool AddFreightCharges()
        {
            // True means charges were found and written into the freight form, which makes the OK
            // handler cancel this add attempt.
            bool stop = false;
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var provider = new TordeniaFreightChargesProvider(connection);
                    // Decides whether the price used to look up freight charges is the document
                    // total or a net amount.
                    string docPriceReference = provider.GetDocumentPriceReference();

                    SboDBDataSource dsOrdr = DBDataSources.Get("ORDR");

                    // Trimmed before lookup. A TrnspCode that does not parse leaves trnspCode at
                    // 0.
                    string cardCode = dsOrdr.GetValue("CardCode", 0).Trim();
                    // An order with no shipping type leaves trnspCode at 0.
                    int trnspCode;
                    Int32.TryParse(dsOrdr.GetValue("TrnspCode", 0), out trnspCode);

                    double docPrice = 0;
                    // Example: DocTotal 121, VatSum 21, DiscSum 10 gives 121 with DocumentTotal,
                    // otherwise 121 - 21 + 10 = 110. Values are parsed in the database culture.
                    if (docPriceReference == "DocumentTotal")
                        docPrice = Convert.ToDouble(dsOrdr.GetValue("DocTotal", 0), connection.DbCultureInfo);
                    else
                        docPrice = Convert.ToDouble(dsOrdr.GetValue("DocTotal", 0), connection.DbCultureInfo) - Convert.ToDouble(dsOrdr.GetValue("VatSum", 0), connection.DbCultureInfo) + Convert.ToDouble(dsOrdr.GetValue("DiscSum", 0), connection.DbCultureInfo);

                    SboDBDataSource dsRdr12 = DBDataSources.Get("RDR12");
                    // The ship-to country is used if set; otherwise the bill-to country is used.
                    string countryCode = dsRdr12.GetValue("CountryS", 0).Trim();
                    if (string.IsNullOrEmpty(countryCode))
                        countryCode = dsRdr12.GetValue("CountryB", 0).Trim();

                    // A null or empty result means no charges apply, and the method returns false
                    // without opening anything.
                    var freightCharges = provider.GetFreightCharges(cardCode, trnspCode, countryCode, docPrice);
                    if (freightCharges != null && freightCharges.Count > 0)
                    {
                        // The flag is cleared, so the next OK press adds the order without
                        // searching again.
                        stop = true;
                        m_checkForFreightCharges = false;

                        // Click on add charges link
                        InternalSboFormObject.Items.Item(Defs.LINK_FREIGHT_CHARGES).Click(SAPbouiCOM.BoCellClickType.ct_Double);

                        // Get some important objects
                        SboForm freightChargesForm = Parent.GetSboFormByUID(Parent.GetUniqueIDActiveForm());

                        // The freight form is read from the active form UID, so this relies on the
                        // double click having just opened that form and brought it to the front.
                        using (new SboForm.Freezer(freightChargesForm))
                        {
                            SboMatrix freightChargesMatrix = freightChargesForm.Controls.Get<SboMatrix>(Defs.FreightChargesForm.MATRIX_ID);

                            // Fill in the cells as needed
                            foreach (var freightCharge in freightCharges)
                            {
                                // For each charge, the first matrix row with the same freight code
                                // gets the amount. Codes with no matching row are skipped.
                                for (int i = 1; i <= freightChargesMatrix.RowCount; i++)
                                {
                                    if (freightChargesMatrix.GetCell<SboMatrixEditTextCell>(Defs.FreightChargesForm.FREIGHT_COLUMN_ID, i).Value == freightCharge.FreightCode.ToString())
                                    {
                                        // Formatted with the client separators from m_fmtProvGui,
                                        // so the form reads the amount as the user would type it.
                                        freightChargesMatrix.GetCell<SboMatrixEditTextCell>(Defs.FreightChargesForm.AMOUNT_COLUMN_ID, i).Value = freightCharge.FreightCost.ToString(m_fmtProvGui);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                scope.Complete();
            }
            // The transaction scope has already been completed by this point, whatever the result.
            return stop;
        }

        /// <summary>
        /// Before an add, the freight check may cancel the press so the user can review the
        /// charges. Adds and updates both reset the free column before saving.
        /// </summary>
        private void m_btnOK_Click(object sender, SboButtonEventArgs e)
        {
            if (FormMode == SboFormMode.Add)
            {
                if (m_checkForFreightCharges)
                {
                    // A true result stops this add. Because AddFreightCharges cleared the flag,
                    // the next press skips the check, resets the column and sets the flag again.
                    e.Cancel = AddFreightCharges();
                    if (e.Cancel)
                        return;
                }

                // Resets the free column to zero before the order is written.
                RefreshOrderMatrixTordeniaFreeColumn(null, true);
                // Turned back on so the next new order in this form is checked again.
                m_checkForFreightCharges = true;
            }
			else if(FormMode == SboFormMode.Update)
			{
                // An update resets the free column the same way; OK mode does nothing.
                RefreshOrderMatrixTordeniaFreeColumn(null, true);
            }
        }

        #region View Button
        /// <summary>
        /// Opens the corresponding form depending on the option selected.
        /// </summary>
        /// <param name="sender">View Option Button</param>
        /// <param name="eventArg">event arguments object</param>
        private void m_btnView_Select(object sender, SboButtonComboBoxEventArgs eventArg)
        {
            // Acts only after the selection has been made; an empty selection does nothing.
            if (eventArg.BeforeAction == false)
            {
                if (m_btnView.Selected != null)
                {
                    string selected = m_btnView.Selected.Value;

                    //pick list proposals
                    if (selected == ((int)ViewOptions.OpenPickListProposals).ToString())
                    {
						// The current order's DocEntry keys the lookup; it is converted without a
						// parse check.
						int docEntry = Convert.ToInt32(DBDataSources.Get("ORDR").GetValue("DocEntry", 0));

						//List of all the picklist proposal entries connected to this sales order
						List<int> entriesIds = new List<int>();
						using (var scope = TordeniaDbConnection.GetNewTransactionScope())
						using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
						{
							// One order can appear on several proposal lines, so the same DocEntry
							// can come back more than once.
							string query = SboCommands.GetQueryGetAllPickListProposalEntriesFromDocument(new DocumentRef(SboObjectType.SalesOrder, docEntry), 
								connection.DbCultureInfo);
							using (var rs = SboRecordsetHelper.RunQuery(s_log, query, connection))
							{
								while (!rs.EoF)
								{
									int entryId = rs.GetTypedValue<int>("DocEntry");
									// Duplicates are removed, so the count below counts distinct
									// proposals.
									if (!entriesIds.Contains(entryId))
									{
										entriesIds.Add(entryId);
									}
									rs.MoveNext();
								}
							}

							scope.Complete();
						}

						//exactly one open picklist proposal
						if (entriesIds.Count == 1)
						{
							// A single proposal opens directly; none gives a warning; several open
							// in the generated list form.
							TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, entriesIds[0]);
						}
						else if (entriesIds.Count == 0)
						{
							Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenPickListProposalsFound", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
						}
						else //more than one open picklist proposal
						{
							TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, true, null, entriesIds, null);
						}
                    }
                    //pick lists
                    else if (selected == ((int)ViewOptions.OpenPickLists).ToString())
                    {
						int docEntry = Convert.ToInt32(DBDataSources.Get("ORDR").GetValue("DocEntry", 0));

						//List of all the picklist entries connected to this sales order
						List<int> entriesIds = new List<int>();
						using (var scope = TordeniaDbConnection.GetNewTransactionScope())
						using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
						{
							string query = SboCommands.GetQueryGetAllPickListEntriesFromDocument(new DocumentRef(SboObjectType.SalesOrder, docEntry), 
								connection.DbCultureInfo);
							using (var rs = SboRecordsetHelper.RunQuery(s_log, query, connection))
							{
								while (!rs.EoF)
								{
									int entryId = rs.GetTypedValue<int>("DocEntry");
									if (!entriesIds.Contains(entryId))
									{
										entriesIds.Add(entryId);
									}
									rs.MoveNext();
								}
							}

							scope.Complete();
						}
                        
						//exactly one open picklist
						if (entriesIds.Count == 1)
						{
							TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, null, entriesIds[0]);
						}
						else if (entriesIds.Count == 0)
						{
							Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenPickListsFound", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
						}
						else //more than one open picklist
						{
							// The same list form as for proposals is used. Pick list entries are
							// passed in the last argument and the proposal argument is null.
							TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, true, null, null, entriesIds);
						}
                    }
                    else if (selected == ((int)ViewOptions.StockLocking).ToString())
                    {
						var dsOrdr = DBDataSources.Get("ORDR");

						// Entry and object type of the order, so the locked quantity form shows
						// locks for this document.
						int docEntry = Convert.ToInt32(dsOrdr.GetValue("DocEntry", 0));
                        string objType = dsOrdr.GetValue("ObjType", 0);

                        TordeniaFormFactory.Me.CreateTordeniaLockedQuantityForm(null, docEntry, objType);
                    }
                }
            }
        }
        #endregion

        #region "Update tordenia free column"

        /// <summary>
        /// Queries the "Stock" for all the warehouses that are connected to QCCs fit for sales, afterwards all the locked quantities as well
        /// and then subtracts "Locked" from "Stock".
        /// </summary>
        /// <param name="row">Row to update, or <c>null</c> to update all rows</param>
        /// <param name="resetToZero">If true, the free stock is reset instead of calculated</param>
        private void RefreshOrderMatrixTordeniaFreeColumn(int? row, bool resetToZero)
        {
            // Reads item, warehouse and open quantity from the matrix, gets on-hand and locked
            // quantities for quality statuses fit for sales, and writes stock minus locked into
            // U_TORDENIA_FREE. Example: stock 10 and locked 3 give 7.
            try
            {
                string query = null;
                // Used to format the free value, so the text matches the database culture.
                System.IFormatProvider cultureInfo = Parent.SboConnection.DbCultureInfo;

                double stock = 0;
                double locked = 0;

                // Item data
                string itemCode = null;
                string whsCode = null;

                // Null row means every matrix row, 1 to RowCount. A given row means one pass that
                // uses row.Value throughout.
                int iterator = row == null ? m_orderLinesMatrix.RowCount : 1;

                //Dictionary for faster generation
                TordeniaDictionary<string, List<string>> cachedStatuses = new TordeniaDictionary<string, List<string>>();

                //For the cached products
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // Supplies the quality statuses that count as shippable. The connection stays
                    // open for the whole loop.
                    var tordeniaHelper = new PickListProposalHelper(connection);

                    //First calculate Stock and then calculate Locked. Then subtract Locked from Stock
                    for (int i = 0; i < iterator; i++)
                    {
                        // In reset mode the cell is first blanked. stock and locked stay 0, so the
                        // later comparison writes 0 in the database culture.
                        if (resetToZero)
                        {
                            m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(row == null ? i + 1 : row.Value, "U_TORDENIA_FREE", "");
                        }
                        else
                        {
                            // Both are cleared for each row, so a query with no result row counts
                            // as 0 and no value leaks from the previous line.
                            stock = 0;
                            locked = 0;

                            //Initialize data
                            itemCode = m_orderLinesMatrix.GetCell<SboMatrixEditTextCell>(Defs.ORDER_LINES_ITEMCODE_COLUMN_ID, row == null ? i + 1 : row.Value).Value;

                            whsCode = m_orderLinesMatrix.GetCell<SboMatrixEditTextCell>(Defs.ORDER_LINES_WHSCODE_COLUMN_ID, row == null ? i + 1 : row.Value).Value;


                            //No need to calculate if quantity is 0
                            double orderQuantity = 0;
                            // The open quantity is parsed as the client shows it, with the
                            // company's decimal and thousands separators. A value that fails to
                            // parse, a row with no item and a zero open quantity all skip the row.
                            if (!double.TryParse(m_orderLinesMatrix.GetCell<SboMatrixEditTextCell>(Defs.ORDER_LINES_OPEN_QTY_COLUMN_ID, row == null ? i + 1 : row.Value).Value, NumberStyles.Float | NumberStyles.AllowThousands, SboFormattingHelper.GetNFI(SboFieldSubType.Quantity), out orderQuantity)
                                || string.IsNullOrEmpty(itemCode)
                                || orderQuantity == 0)
                            {
                                // Skipped rows keep their current free value; they are not reset.
                                continue;
                            }



                            //Get valid quality statuses("OK") for sales
                            string qualityStatus = this.m_orderLinesMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_SQOP", row == null ? i + 1 : row.Value).Selected.Value;

                            List<string> okForSalesQualityStatuses = null;
                            // Statuses are fetched once per distinct quality status in this call.
                            // For example, ten lines with the same status make one helper call.
                            if (!cachedStatuses.ContainsKey(qualityStatus))
                            {
                                cachedStatuses.Add(qualityStatus, tordeniaHelper.GetQualityStatusesThatCanBeShipped(false, qualityStatus, true, false));
                            }

                            okForSalesQualityStatuses = cachedStatuses[qualityStatus];

                            // Stock is the total quantity of the item in the line's warehouse,
                            // limited to the shippable statuses.
                            query = SboCommands.GetQueryGetTotalQuantityByWarehouse(itemCode, whsCode, connection.DbCultureInfo, okForSalesQualityStatuses, true, connection.DbTool);
                            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, connection))
                            {
                                if (!rs.EoF)
                                {
                                    stock = rs.GetTypedValue<double>("Quantity");
                                }

                            }

                            // Get the Locked quantity
                            query = SboCommands.GetQueryGetTotalLockedQuantityByWarehouse(itemCode, whsCode, connection.DbCultureInfo, okForSalesQualityStatuses, true, connection.DbTool);
                            // Locked quantity uses the same item, warehouse and statuses, so the
                            // subtraction compares like with like.
                            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, connection))
                            {
                                if (!rs.EoF)
                                {
                                    locked = rs.GetTypedValue<double>("Quantity");
                                }

                            }
                        }


                        //Only update the matrix if the value is different from the current
                        if (this.m_orderLinesMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_FREE", row == null ? i + 1 : row.Value).Value != (stock - locked).ToString(cultureInfo))
                            m_orderLinesMatrix.InternalSboMatrixObject.SetCellWithoutValidation(row == null ? i + 1 : row.Value, "U_TORDENIA_FREE", (stock - locked).ToString(cultureInfo));
                    }
                }

            }
            catch (Exception e)
            {
                // Any error is only logged. Rows written before the failure keep their new values,
                // and the calling action goes on.
                s_log.Error("", e);
            }
        }

        #endregion
    }
}

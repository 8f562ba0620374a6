/*
 * Adds pick list support to the stock transfer request form. It places a Create PickList Proposal
 * button and a View button combo to the left of the copy-to combo. It also adds a pick list type
 * combo, bound to OWTQ.U_TORDENIA_PLTY and filled from a database query. Initialize looks up the
 * form's existing items and adds the new ones, so it must run before either handler can use those
 * fields. Both handlers read DocEntry from row 0 of the OWTQ data source. They query through a
 * direct connection inside a transaction scope and pass the results to TordeniaFormFactory forms
 * or to ShowCreatedProposalsAndInfo.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Transactions;
using SAPbouiCOM;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ButtonComboBox;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using DataObjects = Fensanix.Foundation.Data.Sbo.DataObjects;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
#endregion

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// Logex Warehouse transfer request form
	/// </summary>
	[SboForm(SboFormLoadType.LogicOnly, "1250000940")]
	public class TordeniaWhsTransferRequestForm : TordeniaPicklistProposalGeneratorFormBase
	{
		/// <summary>
		/// Passed to every query helper and to the error factory so their log entries carry this
		/// form's type.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Item and column UIDs used to find controls on the form and to name the added ones; an
		/// added UID must not match an existing item on the same form.
		/// </summary>
		private static class Defs
		{
			public const String ORDER_LINES_MATRIX_ID = "23";
			public const String ORDER_LINES_ITEMCODE_COLUMN_ID = "1";
			public const String ORDER_LINES_QTY_COLUMN_ID = "10";
			public const String ORDER_LINES_WHSCODE_COLUMN_ID = "5";
			/// <summary>
			/// Read once per matrix row to collect the distinct source warehouses for proposal
			/// generation.
			/// </summary>
			public const String ORDER_LINES_FROM_WHSCODE_COLUMN_ID = "1470001039";
			//Card Code
			public const String TXT_CARD_CODE = "3";
			public const String COMBOBOX_COPY_TO_ID = "1250000073";
			public const String TXT_SHIP_TO_ID = "9";
			public const String LBL_SHIP_TO_ID = "10";
			/// <summary>
			/// UIDs given to controls this class adds through Controls.Add.
			/// </summary>
			public const String BTN_GEN_PICKLIST_PROPOSAL = "TORDENIA_0001";
			public const String BTN_OPEN_PICKLIST_PROPOSALS = "TORDENIA_B_02";
			public const String BTN_OPEN_PICKLISTS = "TORDENIA_B_03";
			public const String BTN_VIEW = "TORDENIA_B_04";
			public const String LBL_PICK_LIST_TYPE = "TORDENIA_L_01";
			public const String CMB_PICK_LIST_TYPE = "TORDENIA_E_02";
			public const string BTN_OK_ID = "1";			
			public const int VERTICAL_SPACING = 16;
			public const int VERTICAL_SPACING_WITHOUT_CONTROL = 2;
		}

		/// <summary>
		/// The numbers are stored as strings ("0", "1", "2") as the View combo's valid values and
		/// compared again in m_btnView_Select, so a renumbering changes both places together.
		/// </summary>
		private enum ViewOptions
		{
			OpenPickListProposals = 0,
			OpenPickLists = 1,
			StockLocking = 2
		}

		// Form's controls
		private SboMatrix m_orderLinesMatrix;
		private SboMatrixEditTextColumn m_orderLines_ItemCode;
		private SboMatrixEditTextColumn m_orderLines_FromWhsCode;

		private SboButton m_btnCreatePickListProposal;
		private SboButtonCombo m_btnView;
		private SboStaticText m_lblPickListType;
		private SboComboBox m_cmbPickListType;
		private SboEditText m_cardCodeEditText;
		/// <summary>
		/// Copy of the parent language culture with the client's decimal and thousands separators,
		/// set in Initialize.
		/// </summary>
		CultureInfo m_fmtProvGui;

		/// <summary>
		/// Initializes a new instance of the TordeniaWhsTransferRequestForm class.
		/// </summary>
		/// <param name="parent">Parent addon object.</param>
		/// <param name="formUID">Specified UID.</param>
		public TordeniaWhsTransferRequestForm(SboAddOn parent, String formUID, SboForm parentForm)
			: base(parent, formUID, parentForm)
		{ }

		/// <summary>
		/// Additional operations for form initialization: 
		/// custom controls addition, matrix columns addition, local variables initialization 
		/// and other operations.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			// Cloning gives a writable culture, so overwriting the separators below does not
			// change the culture held by Parent.
			m_fmtProvGui = (CultureInfo)Parent.Language.Clone();
			m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
			m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

			m_cardCodeEditText = Controls.Get<SboEditText>(Defs.TXT_CARD_CODE); //DataSource: Form; Table: OWTQ; Field: CardCode
			m_orderLinesMatrix = Controls.Get<SboMatrix>(Defs.ORDER_LINES_MATRIX_ID);
			m_orderLines_ItemCode = m_orderLinesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.ORDER_LINES_ITEMCODE_COLUMN_ID);    //DataSource: OWTQ.WTQ1.ItmeCode 
			m_orderLines_FromWhsCode = m_orderLinesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.ORDER_LINES_FROM_WHSCODE_COLUMN_ID); //DataSource: OWTQ.WTQ1.FromWhsCo

			SboComboBox copyTo = Controls.Get<SboComboBox>(Defs.COMBOBOX_COPY_TO_ID);

			#region Producing pick list proposals
			// The button takes the copy-to combo's height and sits 125 units beside it (120 width
			// plus a 5 gap); if TextDirectionMultiplier returns 1, its left edge is copyTo.X -
			// 125.
			m_btnCreatePickListProposal = Controls.Add<SboButton>(Defs.BTN_GEN_PICKLIST_PROPOSAL);
			m_btnCreatePickListProposal.Size = new System.Drawing.Size(120, copyTo.Height);
			m_btnCreatePickListProposal.Location = copyTo.Location + new System.Drawing.Size(TextDirectionMultiplier() * -125, 0);
			m_btnCreatePickListProposal.LinkTo = Defs.COMBOBOX_COPY_TO_ID;
			m_btnCreatePickListProposal.Caption = "Create PickList Proposal";
			m_btnCreatePickListProposal.LocalizationKey = "Logex.AddOn.WhsTransferRequestForm.BtnCreatePickListProposal";
			// The first call turns the attribute off for every mode (-1) and the second turns it
			// on for mode 1; the order matters because the later call overrides the setting for
			// that mode.
			m_btnCreatePickListProposal.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Size, -1, BoModeVisualBehavior.mvb_False);
			m_btnCreatePickListProposal.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Size, 1, BoModeVisualBehavior.mvb_True);
			m_btnCreatePickListProposal.Click += m_btnCreatePickListProposal_Click;

			// Placed another 125 units beyond the create button, so the two added buttons line up
			// next to the copy-to combo.
			m_btnView = Controls.Add<SboButtonCombo>(Defs.BTN_VIEW);
			m_btnView.Size = new System.Drawing.Size(120, m_btnCreatePickListProposal.Height);
			m_btnView.Location = m_btnCreatePickListProposal.Location + new System.Drawing.Size(TextDirectionMultiplier() * -125, 0);
			m_btnView.LinkTo = Defs.COMBOBOX_COPY_TO_ID;
			m_btnView.Caption = "View";
			m_btnView.LocalizationKey = "Logex.AddOn.WhsTransferRequestForm.BtnView";
			// Choosing a view option leaves the form mode unchanged, so it does not make the
			// OK-mode check in m_btnCreatePickListProposal_Click fail.
			m_btnView.AffectsFormMode = false;
			m_btnView.Select += m_btnView_Select;
			m_btnView.DisplayValidValueDescription = true;
			// Each option's key is the enum value as text, and its caption comes from the screen
			// localizer.
			m_btnView.ValidValues.AddLocalizedDescription(((int)ViewOptions.OpenPickListProposals).ToString(),
														  "Logex.AddOn.WhsTransferRequestForm.BtnOpenPickListProposals",
														  Parent.ScreenLocalizer);
			m_btnView.ValidValues.AddLocalizedDescription(((int)ViewOptions.OpenPickLists).ToString(),
														  "Logex.AddOn.WhsTransferRequestForm.BtnOpenPickLists",
														  Parent.ScreenLocalizer);
			m_btnView.ValidValues.AddLocalizedDescription(((int)ViewOptions.StockLocking).ToString(),
														  "Logex.AddOn.WhsTransferRequestForm.BtnTordeniaStockLocking",
														  Parent.ScreenLocalizer);
			m_btnView.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Size, -1, BoModeVisualBehavior.mvb_False);
			m_btnView.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Size, 1, BoModeVisualBehavior.mvb_True);
			#endregion

			#region Pick list type chooser
			SboMultiLineEditText txtShipTo = Controls.Get<SboMultiLineEditText>(Defs.TXT_SHIP_TO_ID);
			m_cmbPickListType = Controls.Add<SboComboBox>(Defs.CMB_PICK_LIST_TYPE);
			// Positioned directly under the ship-to text with a 2 unit gap and sized like the card
			// code field, so it lines up with the header fields.
			m_cmbPickListType.Location = new System.Drawing.Point(txtShipTo.Location.X, txtShipTo.Location.Y + txtShipTo.Size.Height + Defs.VERTICAL_SPACING_WITHOUT_CONTROL);
			m_cmbPickListType.Size = new System.Drawing.Size(m_cardCodeEditText.Size.Width, m_cardCodeEditText.Size.Height);
			// Changing the type marks the form as modified, so the document must be saved again
			// before a proposal can be created.
			m_cmbPickListType.AffectsFormMode = true;
			m_cmbPickListType.DisplayValidValueDescription = true;
			// Complete is reached only after every row has been read; an exception while querying
			// leaves the scope uncompleted.
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
			{
				string selectStr = SboCommands.GetPickListTypes(connection.DbCultureInfo);
				using (ISboRecordset records = SboRecordsetHelper.RunQuery(s_log, selectStr, connection))
				{
					// The leading blank entry lets the user leave the pick list type unset.
					m_cmbPickListType.ValidValues.Add("", "");
					while (!records.EoF)
					{
						// Code becomes the stored value and Name the text shown, because
						// DisplayValidValueDescription is set.
						m_cmbPickListType.ValidValues.Add(records.GetTypedValue<String>("Code"), records.GetTypedValue<String>("Name"));
						records.MoveNext();
					}
				}
				scope.Complete();
			}
			// Binding is done after the valid values are filled, so the stored field value always
			// has a matching entry in the list.
			m_cmbPickListType.BindToDataSource("OWTQ", "U_TORDENIA_PLTY");
			SboStaticText lblShipTo = Controls.Get<SboStaticText>(Defs.LBL_SHIP_TO_ID);
			m_lblPickListType = Controls.Add<SboStaticText>(Defs.LBL_PICK_LIST_TYPE);
			// The label takes the ship-to label's column and width and the combo's row and height.
			m_lblPickListType.Location = new System.Drawing.Point(lblShipTo.Location.X, m_cmbPickListType.Location.Y);
			m_lblPickListType.Size = new System.Drawing.Size(lblShipTo.Size.Width, m_cmbPickListType.Size.Height);
			m_lblPickListType.LinkTo = Defs.CMB_PICK_LIST_TYPE;
			m_lblPickListType.Caption = "Pick list type";
			m_lblPickListType.LocalizationKey = "Logex.AddOn.WhsTransferRequestForm.LblPickListType";
			#endregion

		}		

		/// <summary>
		/// Handles a choice in the View combo and opens the matching form for the current document.
		/// </summary>
		private void m_btnView_Select(object sender, SboButtonComboBoxEventArgs e)
        {
			// Runs only after SBO has processed the selection, and only when an option is actually
			// selected.
			if (!e.BeforeAction && m_btnView.Selected != null)
            {
				String selectedValue = m_btnView.Selected.Value;
				if (selectedValue == ((int)ViewOptions.OpenPickListProposals).ToString())
                {
					// DocEntry of the document currently shown; the query is limited to proposals
					// that reference this stock transfer request.
					Int32 docEntryParam = Convert.ToInt32(DBDataSources.Get("OWTQ").GetValue("DocEntry", 0));
					List<Int32> docEntries = new List<int>();
					using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
					using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
					{
						string stmt = SboCommands.GetQueryGetAllPickListProposalEntriesFromDocument(new DocumentRef(SboObjectType.StockTransferRequest, docEntryParam), connection.DbCultureInfo);
						using (ISboRecordset records = SboRecordsetHelper.RunQuery(s_log, stmt, connection))
						{
							while (!records.EoF)
							{
								int ppDocEntry = records.GetTypedValue<Int32>("DocEntry");
								// The query can return the same DocEntry on more than one row, so
								// the list keeps each entry once, in first-seen order.
								if (!docEntries.Contains(ppDocEntry))
                                {
									docEntries.Add(ppDocEntry);
								}
								records.MoveNext();
							}
						}
						scope.Complete();
					}
					// One proposal opens directly, none shows a status bar error, and several open
					// the generated list form with the entries as its proposal list argument.
					if (docEntries.Count == 1)
					{
						TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, docEntries[0]);
					}
					else if (docEntries.Count == 0)
					{
						Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenPickListProposalsFound", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
					}
					else
					{
						TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, true, null, docEntries, null);
					}
				}
				else if (selectedValue == ((int)ViewOptions.OpenPickLists).ToString())
				{
					Int32 docEntryParam = Convert.ToInt32(DBDataSources.Get("OWTQ").GetValue("DocEntry", 0));
					List<Int32> docEntries = new List<int>();
					using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
					using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
					{
						// Same pattern as the proposals branch above, but the query collects pick
						// list entries that reference the document.
						string stmt = SboCommands.GetQueryGetAllPickListEntriesFromDocument(new DocumentRef(SboObjectType.StockTransferRequest, docEntryParam), connection.DbCultureInfo);
						using (ISboRecordset records = SboRecordsetHelper.RunQuery(s_log, stmt, connection))
						{
							while (!records.EoF)
							{
								int ppDocEntry = records.GetTypedValue<Int32>("DocEntry");
								if (!docEntries.Contains(ppDocEntry))
								{
									docEntries.Add(ppDocEntry);
								}
								records.MoveNext();
							}
						}
						scope.Complete();
					}
					if (docEntries.Count == 1)
					{
						TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, null, docEntries[0]);
					}
					else if (docEntries.Count == 0)
					{
						Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenPickListsFound", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
					}
					else
					{
						// Several pick lists reuse the generated list form, this time passing the
						// entries in the pick list position and null for proposals.
						TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, true, null, null, docEntries);
					}
				}
				else if (selectedValue == ((int)ViewOptions.StockLocking).ToString())
                {
					// The locked quantity form receives both DocEntry and ObjType so it can find
					// the document.
					SboDBDataSource ds = DBDataSources.Get("OWTQ");
					Int32 docEntry = Convert.ToInt32(ds.GetValue("DocEntry", 0));
					String objType = ds.GetValue("ObjType", 0);
					TordeniaFormFactory.Me.CreateTordeniaLockedQuantityForm(null, docEntry, objType);
				}
			}
        }

        /// <summary>
        /// Builds pick list proposals for the open document, one generation call per distinct
        /// source warehouse found in its lines.
        /// </summary>
        private void m_btnCreatePickListProposal_Click(object sender, SboButtonEventArgs e)
        {
			SboDBDataSource ds = DBDataSources.Get("OWTQ");
			// Proposals are generated only from a saved, open document: "O" status and OK mode
			// (no unsaved edits) are both required, otherwise the request is rejected with a
			// status bar error.
			if (ds.GetValue("DocStatus", 0) != "O" || FormMode != SboFormMode.OK)
			{
				Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.PickListProposalCanOnlyBeCreatedFromOpenUnchangedDocument(s_log));
				return;
			}
			Int32 docEntry = Convert.ToInt32(ds.GetValue("DocEntry", 0));
			List<String> fromWhs = new List<string>();
			//collect from which warehouses we want to get the stock. if there is no from whse then skip the line
			for (int i = 1; i <= m_orderLinesMatrix.RowCount; ++i)
			{
				// Only a last row with an empty item code ends the loop, so this skips the blank
				// row at the end of the matrix. For example, with RowCount 5 and row 5 empty, rows
				// 1 to 4 are read. Empty rows earlier in the matrix are not skipped by this check.
				if (i == m_orderLinesMatrix.RowCount && String.IsNullOrEmpty(m_orderLines_ItemCode.GetCell(i).Value))
				{
					//stop at empty last lines
					break;
				}
				string fromWhsCode = m_orderLines_FromWhsCode.GetCell(i).Value;
				// Rows without a source warehouse add nothing, and repeats are dropped: rows with
				// W1, W2, W1 give [W1, W2].
				if (!String.IsNullOrEmpty(fromWhsCode))
				{
					if (!fromWhs.Contains(fromWhsCode))
                    {
						fromWhs.Add(fromWhsCode);
					}
				}
			}
			Collection<DocumentRef> documentRefCollection = new Collection<DocumentRef>();
			// The same single-document collection is passed to every warehouse call and later to
			// ShowCreatedProposalsAndInfo.
			documentRefCollection.Add(new DocumentRef(SboObjectType.StockTransferRequest, docEntry));

			var ppCreationParamsCollection = new List<Int32>();
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
			{
				TordeniaPickListProposalProviderBase provider = new TordeniaPickListProposalProviderBase(connection);
				TordeniaOseWarehouseProvider whsProvider = new TordeniaOseWarehouseProvider(connection);
				foreach (String sWhs in fromWhs)
				{
					// The matrix holds the SBO warehouse code; the provider expects the Tordenia
					// warehouse code, so each one is mapped before generating.
					string whsCode = whsProvider.GetTordeniaWarehouseCodeForSboWarehouse(sWhs);
					// Each call's returned numbers are appended. When no row had a source
					// warehouse, no call is made and an empty list is shown.
					ppCreationParamsCollection.AddRange(provider.GeneratePickListProposalsForWarehouseTransferRequests(documentRefCollection, whsCode, null, null, null));
				}
				// All warehouses are generated under one scope, which is completed only if every
				// call returns without throwing.
				scope.Complete();
			}
			// Hands the document and the collected numbers to the base class to display the
			// result.
			ShowCreatedProposalsAndInfo(documentRefCollection, null, ppCreationParamsCollection);
		}
	}
}

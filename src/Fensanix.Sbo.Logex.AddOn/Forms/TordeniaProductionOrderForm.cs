/*
 * Extends the standard production order form with extra controls and behaviour: step-list and
 * extension-status combos, a production line combo, an extra tab with parent order, SSCC label and
 * batch fields, serial number pool settings, and buttons for pick list proposals, weigh orders,
 * item label preprinting and starting a production line. Initialize creates and wires the
 * controls, and then OnDataLoad, OnAddPressed and the field and combo handlers keep the lists
 * filled and the enabling in line with form mode and statuses. Values are read from the OWOR data
 * source. Most database work opens a short-lived connection, often inside its own
 * TransactionScope, while some lookups use the parent's shared SboConnection. Several boolean
 * fields act as re-entrancy guards or carry state from the before-action to the after-action phase
 * of one UI event.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ButtonComboBox;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Gui.Controls;
using Fensanix.Sbo.Logex.Gui.Controls.ProductionClient;
using Fensanix.Sbo.Logex.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using BoAutoManagedAttr = SAPbouiCOM.BoAutoManagedAttr;
using BoModeVisualBehavior = SAPbouiCOM.BoModeVisualBehavior;
using BoMenuType = SAPbouiCOM.BoMenuType;
using BoMatrixXmlSelect = SAPbouiCOM.BoMatrixXmlSelect;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// Bound to an existing form type as logic only, so standard items are fetched by their IDs and
	/// new items are added next to them instead of a form being designed here. The pick list
	/// proposal generator base supplies ShowCreatedProposalsAndInfo, which reports the result of
	/// the proposal button.
	/// </summary>
	[SboFormAttribute(SboFormLoadType.LogicOnly, "65211")]
	public class TordeniaProductionOrderForm : TordeniaPicklistProposalGeneratorFormBase
	{
		/// <summary>
		/// Read once in Initialize from the production order provider. It decides whether the pick
		/// list type combo is filled and bound, and whether the proposal and View buttons are
		/// created at all.
		/// </summary>
		private bool m_useProposalForPicking;

		private SboComboBox m_cmbType;

		private SboComboBox m_cmbStatus;

		private SboComboBox m_cmbStepList;

		private SboComboBox m_cmbTordeniaStatus;

		private SboComboBox m_cmbProductionLine;

		private SboEditText m_itemCodeEditText;

		private SboEditText m_plannedQuantityEditText;

		private SboEditText m_warehouseEditText;

		private SboTabControl m_remarksTabControl;

		private SboTabControl m_fensanixTabControl;

		private SboStaticText m_parentProdOrderStaticText;

		private SboEditText m_parentProdOrderDocNumEditText;

		private SboEditText m_parentProdOrderDocEntryEditText;

		private SboLinkedButton m_parentProdOrderLinkedButton;

		private SboButton m_parentProdOrderButton;

		private SboButton m_printSSCCLabelsButton;

		private SboStaticText m_nrOfProdBatchesLabel;

		private SboEditText m_nrOfProdBatchesText;

		private SboStaticText m_prodBatchSizeLabel;

		private SboEditText m_prodBatchSizeText;

		private SboStaticText m_serialNumberManagementMethodStaticText;

		private SboComboBox m_serialNumberManagementMethodComboBox;

		private SboStaticText m_serialNumberPoolStaticText;

		private SboComboBox m_serialNumberPoolComboBox;

		private SboMatrix m_componentsMatrix;

		private SboMatrixEditTextColumn m_componentsMatrixQuantityPickedColumn;

		private SboButton m_okButton;

		/// <summary>
		/// False while data loads or the form is reset for Add, so the step-list handlers and
		/// FillMatrixLinesWithStepList do not rewrite component rows during those loads; set true
		/// again when loading ends.
		/// </summary>
		private bool m_isLoaded;

		/// <summary>
		/// Set by FillMatrixLinesWithStepList while it writes rows. It makes EnableColumns a no-op,
		/// so the matrix stays enabled until every row is written.
		/// </summary>
		private bool m_lockEnabling;

		/// <summary>
		/// Set when an item is chosen from the list and consumed by the next after-action Validate
		/// of the item code, which then copies BOM user fields into the component rows once.
		/// </summary>
		private bool m_componentsMatrixNeedsUpdating;

		/// <summary>
		/// Last parent DocNum resolved to a DocEntry, so the parent DocNum Validate can skip the
		/// lookup when the text has not changed; reset to null on every data load.
		/// </summary>
		private string m_prvParentProdOrderDocNum;

		private SboStaticText m_lblPickListType;

		private SboComboBox m_cmbPickListType;

		private SboButton m_btnCreatePickListProposal;

		private SboButton m_btnCreateWeighOrder;

		private SboButton m_btnPrePrintItemLabels;

		private SboButtonCombo m_btnView;

		private SboButton m_btnStartProdOrderForm;

		/// <summary>
		/// True when inventory locking details exist with this order as base. Computed in LoadData
		/// and cleared after the lockings are removed, it gates the remove-lockings right-click
		/// entry.
		/// </summary>
		private bool m_hasLockings;

		/// <summary>
		/// Raised while SetSerialNumberManagementMethodComboBox changes the method combo, so an
		/// item-code Validate raised meanwhile returns at once.
		/// </summary>
		private bool m_disableProductEvent;

		/// <summary>
		/// Captured in the before-action right-click on the components matrix and read later by the
		/// batch attributes menu handler, which runs after the right-click event has finished.
		/// </summary>
		private string m_itemCodeRightClick;

		private int m_rowIndexRightClick;

		/// <summary>
		/// Set when a production line start window closes while this form is unchanged; the next
		/// activation of this form clears it and presses Refresh once.
		/// </summary>
		private bool m_performRefresh;

		/// <summary>
		/// Culture of the UI language, used for quantities written into matrix cells.
		/// </summary>
		private readonly CultureInfo m_fmtProvGui;

		/// <summary>
		/// Invariant culture used to parse and format values stored in the data source, such as
		/// planned quantity and the batch fields.
		/// </summary>
		private readonly CultureInfo m_fmtProvDb;

		/// <summary>
		/// Re-entrancy guard shared by the planned quantity, batch count and batch size Validate
		/// handlers. Each of them writes into one of the other fields, and without the guard those
		/// writes could start the other handlers and recompute in a loop.
		/// </summary>
		private bool m_locked;

		/// <summary>
		/// Tracks whether the release-reserved-serial-numbers entry is on the right-click menu, so
		/// removal is only attempted after a successful add.
		/// </summary>
		private bool m_rightClickMenuAdded_ReleaseReserverdSerialNumbers;

		/// <summary>
		/// Guards m_serialNumberManagementMethodComboBox_Select against running again while it is
		/// already handling a selection.
		/// </summary>
		private bool IsSerialNumberManagementMethodComboBox_Select { get; set; }

		/// <summary>
		/// Batch attribute selections keyed by attribute code for one matrix row. Rebuilt from the
		/// row before the selection control opens and replaced by the returned dictionary in
		/// RefreshDataOnCloseChildForm.
		/// </summary>
		private TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> m_listOfBatchAttributes = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();

		#region Constructor/Destructor
		/// <summary>
		/// Only the two cultures are set here; all controls are created later in Initialize.
		/// </summary>
		public TordeniaProductionOrderForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
		{
			m_fmtProvDb = CultureInfo.InvariantCulture;
			m_fmtProvGui = parent.Language;
		}
		#endregion

		/// <summary>
		/// Looks up the standard items by ID, adds the extra combos, tab, fields and buttons, and
		/// subscribes the handlers. Each new item is positioned from items fetched or added above
		/// it, so the order of these steps matters. Ends by setting the Start button's state,
		/// applying the Add layout when the form opens in Add mode, and marking the form as loaded.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			m_cmbType = Controls.Get<SboComboBox>("20");
			m_cmbType.Select += m_typeComboBox_Select;
			m_cmbStatus = Controls.Get<SboComboBox>("10");
			m_cmbStatus.Select += m_cmbStatus_Select;
			m_itemCodeEditText = Controls.Get<SboEditText>("6");
			m_itemCodeEditText.ChooseFromList += m_itemCodeEditText_ChooseFromList;
			m_itemCodeEditText.Validate += m_itemCodeEditText_Validate;
			m_plannedQuantityEditText = Controls.Get<SboEditText>("12");
			m_plannedQuantityEditText.Validate += m_plannedQuantityEditText_Validate;
			m_warehouseEditText = Controls.Get<SboEditText>("78");
			m_warehouseEditText.ChooseFromList += m_warehouseEditText_ChooseFromList;
			m_warehouseEditText.Validate += m_warehouseEditText_Validate;
			m_componentsMatrix = Controls.Get<SboMatrix>("37");
			m_componentsMatrix.Click += m_componentsMatrix_Click;
			m_componentsMatrix.KeyDown += m_componentsMatrix_KeyDown;
			m_componentsMatrixQuantityPickedColumn = m_componentsMatrix.Columns.Get<SboMatrixEditTextColumn>("U_TORDENIA_QTYP");
			m_componentsMatrixQuantityPickedColumn.Editable = false;
			m_cmbStepList = Controls.Add<SboComboBox>("TORDENIA_00001");
			// Placed 5 pixels right of the item code field on the same row, at half that field's
			// width less 10. Example: an item code field at X 100 with width 160 gives X 265 and
			// width 70.
			m_cmbStepList.Location = new Point(m_itemCodeEditText.Location.X + m_itemCodeEditText.Size.Width + 5, m_itemCodeEditText.Location.Y);
			m_cmbStepList.Size = new Size(m_itemCodeEditText.Size.Width / 2 - 10, m_itemCodeEditText.Size.Height);
			m_cmbStepList.AffectsFormMode = false;
			m_cmbStepList.Enabled = false;
			m_cmbStepList.DisplayValidValueDescription = true;
			m_cmbStepList.Select += m_stepListComboBox_Select;
			m_cmbStepList.BindToDataSource("OWOR", "U_TORDENIA_PSLK");
			// Editing is also switched off through the auto-managed attribute with mode mask -1,
			// next to Enabled; EnableControl later switches this attribute together with Enabled.
			m_cmbStepList.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
			m_cmbStepList.LinkTo = m_itemCodeEditText.UniqueID;
			m_cmbTordeniaStatus = Controls.Add<SboComboBox>("TORDENIA_00002");
			m_cmbTordeniaStatus.Location = new Point(m_cmbStatus.Location.X + m_cmbStatus.Size.Width + 5, m_cmbStatus.Location.Y);
			// The width runs from this combo's left edge to the right edge of the item code field,
			// so it fills the space after the standard status combo up to that edge.
			m_cmbTordeniaStatus.Size = new Size(m_itemCodeEditText.Location.X + m_itemCodeEditText.Width - m_cmbTordeniaStatus.Location.X, m_itemCodeEditText.Size.Height);
			m_cmbTordeniaStatus.AffectsFormMode = false;
			m_cmbTordeniaStatus.Enabled = false;
			EnableControl(m_cmbTordeniaStatus, enabled: false);
			m_cmbTordeniaStatus.DisplayValidValueDescription = true;
			m_cmbTordeniaStatus.BindToDataSource("OWOR", "U_TORDENIA_PRST");
			m_cmbTordeniaStatus.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
			m_cmbProductionLine = Controls.Add<SboComboBox>("TORDENIA_00003");
			m_cmbProductionLine.Location = new Point(m_warehouseEditText.Location.X + m_warehouseEditText.Size.Width + 5, m_warehouseEditText.Location.Y);
			// Takes the extension status combo's size, so that combo must be sized first. Unlike
			// the two combos above, it affects form mode, so choosing a line marks the order as
			// changed.
			m_cmbProductionLine.Size = m_cmbTordeniaStatus.Size;
			m_cmbProductionLine.AffectsFormMode = true;
			m_cmbProductionLine.Enabled = false;
			m_cmbProductionLine.DisplayValidValueDescription = true;
			m_cmbProductionLine.BindToDataSource("OWOR", "U_TORDENIA_PLCD");
			m_cmbProductionLine.Select += m_cmbProductionLine_Select;
			m_cmbProductionLine.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
			m_remarksTabControl = Controls.Get<SboTabControl>("36");
			// New tab placed directly right of the remarks tab and grouped with it; its controls
			// use pane level 10, which its click handler switches to.
			m_fensanixTabControl = Controls.Add<SboTabControl>("TORDENIA_00004");
			m_fensanixTabControl.Caption = "Fensanix";
			m_fensanixTabControl.Size = m_remarksTabControl.Size;
			m_fensanixTabControl.Left = m_remarksTabControl.Location.X + m_remarksTabControl.Size.Width;
			m_fensanixTabControl.Top = m_remarksTabControl.Location.Y;
			m_fensanixTabControl.AffectsFormMode = false;
			m_fensanixTabControl.GroupWith(m_remarksTabControl);
			m_fensanixTabControl.LocalizationKey = "Logex.AddOn.ProductionOrderForm.TabFensanix";
			m_fensanixTabControl.Click += m_fensanixTabControl_Click;
			// Running vertical position for the tab's rows, moved down by 30 or 15 pixels after
			// each row.
			int top = m_fensanixTabControl.Top;
			top += 30;
			// Invisible field bound to the parent DocEntry. The visible field shows the DocNum,
			// while the linked button links to this hidden field so it opens the parent by
			// DocEntry.
			m_parentProdOrderDocEntryEditText = Controls.Add<SboEditText>("TORDENIA_0009");
			m_parentProdOrderDocEntryEditText.AffectsFormMode = false;
			m_parentProdOrderDocEntryEditText.BindToDataSource("OWOR", "U_TORDENIA_PPRD");
			m_parentProdOrderDocEntryEditText.Visible = false;
			AddStaticTextAndEditField(out m_parentProdOrderStaticText, out m_parentProdOrderDocNumEditText, "TORDENIA_0005", "TORDENIA_0006", "OWOR", "U_TORDENIA_PPRN", top, "Parent Production Order", "Logex.AddOn.ProductionOrderForm.LblParentProdOrder", 10);
			m_parentProdOrderDocNumEditText.Validate += m_parentProdOrderDocNumEditText_Validate;
			m_parentProdOrderButton = Controls.Add<SboButton>("TORDENIA_0008");
			m_parentProdOrderButton.Left = m_parentProdOrderDocNumEditText.Left + m_parentProdOrderDocNumEditText.Width;
			m_parentProdOrderButton.Top = m_parentProdOrderDocNumEditText.Top;
			m_parentProdOrderButton.Size = new Size(14, 14);
			m_parentProdOrderButton.ImagePath = "CHOOSE_ICON";
			m_parentProdOrderButton.Click += m_parentProdOrderButton_Click;
			m_parentProdOrderButton.PaneLevel = 10;
			// Removes any formatted search stored for the parent DocNum field on this form type;
			// the choose button next to the field opens a selection dialog instead.
			AddFormattedSearch();
			m_parentProdOrderLinkedButton = Controls.Add<SboLinkedButton>("TORDENIA_0007");
			m_parentProdOrderLinkedButton.Left = m_parentProdOrderDocNumEditText.Left - 12;
			// Vertically centred on the DocNum field: a 14-pixel-high field gives Top + (14 - 9) /
			// 2 = Top + 2 with integer division.
			m_parentProdOrderLinkedButton.Top = m_parentProdOrderDocNumEditText.Top + (m_parentProdOrderDocNumEditText.Height - 9) / 2;
			m_parentProdOrderLinkedButton.LinkedBusinessObject = SboBusinessObjectType.ProductionOrder;
			m_parentProdOrderLinkedButton.LinkTo = "TORDENIA_0009";
			m_parentProdOrderLinkedButton.Size = new Size(12, 9);
			m_parentProdOrderLinkedButton.PaneLevel = 10;
			top += 30;
			m_printSSCCLabelsButton = Controls.Add<SboButton>("TORDENIA_0010");
			m_printSSCCLabelsButton.Left = 10;
			m_printSSCCLabelsButton.Top = top;
			m_printSSCCLabelsButton.Width = 150;
			m_printSSCCLabelsButton.PaneLevel = 10;
			m_printSSCCLabelsButton.LocalizationKey = "Logex.AddOn.ProductionOrderForm.BtnPrintSSCCLabels";
			m_printSSCCLabelsButton.Click += m_printSSCCLabelsButton_Click;
			top += 30;
			// Batch count and batch size are linked. Editing either one recomputes the other or
			// the planned quantity through the two Validate handlers.
			AddStaticTextAndEditField(out m_nrOfProdBatchesLabel, out m_nrOfProdBatchesText, "TORDENIA_LBL001", "TORDENIA_TXT001", "OWOR", "U_TORDENIA_NRPB", top, "Prod. batches", "Logex.AddOn.ProductionOrderForm.LblNrOfProdBatches", 10);
			m_nrOfProdBatchesText.InternalSboItemObject.Description = "The number of production batches";
			m_nrOfProdBatchesText.Validate += m_nrOfProdBatchesText_Validate;
			top += 15;
			AddStaticTextAndEditField(out m_prodBatchSizeLabel, out m_prodBatchSizeText, "TORDENIA_LBL002", "TORDENIA_TXT002", "OWOR", "U_TORDENIA_PBSZ", top, "Prod. batch size", "Logex.AddOn.ProductionOrderForm.LblProdBatchSize", 10);
			m_prodBatchSizeText.InternalSboItemObject.Description = "The size of a production batch";
			m_prodBatchSizeText.Validate += m_ProdBatchSizeText_Validate;
			top += 15;
			AddStaticTextAndEditField(out m_serialNumberManagementMethodStaticText, out m_serialNumberManagementMethodComboBox, "ST_SNMM", "CMB_SNMM", "OWOR", "U_TORDENIA_SNMM", top, "Serial number management method", "Logex.AddOn.ProductionOrderForm.LblSerialNumberManagementMethod", 10);
			m_serialNumberManagementMethodComboBox.DisplayValidValueDescription = true;
			// The combo moves 30 pixels right and the label grows by the same amount, so the label
			// still ends where the combo starts.
			m_serialNumberManagementMethodComboBox.Left += 30;
			m_serialNumberManagementMethodStaticText.Width += 30;
			m_serialNumberManagementMethodComboBox.Select += m_serialNumberManagementMethodComboBox_Select;
			top += 15;
			AddStaticTextAndEditField(out m_serialNumberPoolStaticText, out m_serialNumberPoolComboBox, "ST_SNPL", "CMB_SNPL", "OWOR", "U_TORDENIA_SNPC", top, "Serial number pool code", "Logex.AddOn.ProductionOrderForm.LblSerialNumberPool", 10);
			m_serialNumberPoolComboBox.DisplayValidValueDescription = true;
			m_serialNumberPoolComboBox.Left += 30;
			m_serialNumberPoolStaticText.Width += 30;
			m_okButton = Controls.Get<SboButton>("1");
			m_okButton.Click += m_okButton_Click;
			SboStaticText routingDateLabel = Controls.Get<SboStaticText>("255000116");
			SboControl routingDateField = Controls.Get<SboControl>("255000117");
			// Placed one 15-pixel row below the routing date field and given its size; the label
			// for it is only added when proposals are used.
			m_cmbPickListType = Controls.Add<SboComboBox>("TORDENIA_E_02");
			m_cmbPickListType.Location = new Point(routingDateField.Location.X, routingDateField.Location.Y + 15);
			m_cmbPickListType.Size = new Size(routingDateField.Size.Width, routingDateField.Size.Height);
			m_cmbPickListType.AffectsFormMode = true;
			m_cmbPickListType.DisplayValidValueDescription = true;
			m_cmbPickListType.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
			// Pick list types are read inside their own transaction scope, and the list starts
			// with a blank entry so no type has to be chosen.
			using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (TordeniaDbConnection tordenia_bo_conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
				{
					TordeniaProductionOrderProvider tordeniaProductionOrderProvider = new TordeniaProductionOrderProvider(tordenia_bo_conn);
					// Read once here; nothing else in this class reads it again.
					m_useProposalForPicking = tordeniaProductionOrderProvider.UseProposalForPicking();
					if (m_useProposalForPicking)
					{
						string pickListTypesForProduction = SboCommands.GetPickListTypesForProduction(tordenia_bo_conn.DbCultureInfo);
						using (ISboRecordset sboRecordset = SboRecordsetHelper.RunQuery(s_log, pickListTypesForProduction, tordenia_bo_conn))
						{
							m_cmbPickListType.ValidValues.Add("", "");
							while (!sboRecordset.EoF)
							{
								m_cmbPickListType.ValidValues.Add(sboRecordset.GetTypedValue<string>("Code"), sboRecordset.GetTypedValue<string>("Name"));
								sboRecordset.MoveNext();
							}
						}
					}
				}
				ts.Complete();
			}
			List<KeyValuePair<int, string[]>> modules;
			// The Mod_TNT license decides whether the preprint item labels button is created at
			// all.
			bool isTntLicensed = base.Parent.LicenseClient.ClientIsLicensed("Mod_TNT", out modules);
			SboControl rightButton;
			if (isTntLicensed)
			{
				m_btnPrePrintItemLabels = Controls.Add<SboButton>("TORDENIA_B_06");
				m_btnPrePrintItemLabels.Size = new Size(120, m_okButton.Height);
				m_btnPrePrintItemLabels.Location = new Point(base.Width - 125, m_okButton.Location.Y);
				m_btnPrePrintItemLabels.LinkTo = "1";
				m_btnPrePrintItemLabels.Caption = "Preprint item labels";
				m_btnPrePrintItemLabels.LocalizationKey = "Logex.AddOn.ProductionOrderForm.BtnPreprintItemLabels";
				m_btnPrePrintItemLabels.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
				// Editing is first switched off for mode mask -1 and then on again for mode mask 1
				// only; the other added buttons use the same pair of calls.
				m_btnPrePrintItemLabels.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, 1, BoModeVisualBehavior.mvb_True);
				m_btnPrePrintItemLabels.Click += m_btnPreprintItemLabels_Click;
			}
			// rightButton tracks the leftmost button placed so far, and each next button goes 5
			// pixels to its left. Without the license it is null here, so the weigh order button
			// uses a fixed position instead.
			rightButton = m_btnPrePrintItemLabels;
			m_btnCreateWeighOrder = Controls.Add<SboButton>("TORDENIA_B_02");
			m_btnCreateWeighOrder.Size = new Size(120, m_okButton.Height);
			// Example: with the preprint button at X 400 and width 120, the weigh order button
			// goes to X 400 - 125 = 275.
			m_btnCreateWeighOrder.Location = (isTntLicensed ? (rightButton.Location + new Size(-(rightButton.Width + 5), 0)) : new Point(base.Width - 125, m_okButton.Location.Y));
			m_btnCreateWeighOrder.LinkTo = "1";
			m_btnCreateWeighOrder.Caption = "Create weigh order";
			m_btnCreateWeighOrder.LocalizationKey = "Logex.AddOn.ProductionOrderForm.BtnCreateWeighOrder";
			m_btnCreateWeighOrder.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
			m_btnCreateWeighOrder.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, 1, BoModeVisualBehavior.mvb_True);
			m_btnCreateWeighOrder.Click += m_btnCreateWeighOrder_Click;
			rightButton = m_btnCreateWeighOrder;
			// With proposals in use, the pick list type combo is bound and labelled, and the
			// proposal and View buttons continue the row to the left; otherwise the combo is only
			// hidden.
			if (m_useProposalForPicking)
			{
				m_cmbPickListType.BindToDataSource("OWOR", "U_TORDENIA_PLTY");
				m_lblPickListType = Controls.Add<SboStaticText>("TORDENIA_L_01");
				m_lblPickListType.Location = new Point(routingDateLabel.Location.X, m_cmbPickListType.Location.Y);
				m_lblPickListType.Size = new Size(routingDateLabel.Size.Width, routingDateLabel.Size.Height);
				m_lblPickListType.LinkTo = "TORDENIA_E_02";
				m_lblPickListType.Caption = "Pick list type";
				m_lblPickListType.LocalizationKey = "Logex.AddOn.ProductionOrderForm.LblPickListType";
				m_btnCreatePickListProposal = Controls.Add<SboButton>("TORDENIA_B_01");
				m_btnCreatePickListProposal.Size = new Size(120, m_okButton.Height);
				m_btnCreatePickListProposal.Location = rightButton.Location + new Size(-(rightButton.Width + 5), 0);
				m_btnCreatePickListProposal.LinkTo = "1";
				m_btnCreatePickListProposal.Caption = "Create PickList Proposal";
				m_btnCreatePickListProposal.LocalizationKey = "Logex.AddOn.ProductionOrderForm.BtnCreatePickListProposal";
				m_btnCreatePickListProposal.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
				m_btnCreatePickListProposal.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, 1, BoModeVisualBehavior.mvb_True);
				m_btnCreatePickListProposal.Click += m_btnCreatePickListProposal_Click;
				m_btnView = Controls.Add<SboButtonCombo>("TORDENIA_B_04");
				m_btnView.Size = new Size(120, m_btnCreatePickListProposal.Height);
				m_btnView.Location = m_btnCreatePickListProposal.Location + new Size(-125, 0);
				m_btnView.LinkTo = "1";
				m_btnView.Caption = "View";
				m_btnView.LocalizationKey = "Logex.AddOn.ProductionOrderForm.BtnView";
				m_btnView.AffectsFormMode = false;
				m_btnView.Select += m_btnView_Select;
				m_btnView.DisplayValidValueDescription = true;
				// The values 0 to 3 are the strings m_btnView_Select compares against, in the
				// order of ViewOptions.
				m_btnView.ValidValues.AddLocalizedDescription(0.ToString(), "Logex.AddOn.ProductionOrderForm.BtnOpenPickListProposals", Parent.ScreenLocalizer);
				m_btnView.ValidValues.AddLocalizedDescription(1.ToString(), "Logex.AddOn.ProductionOrderForm.BtnOpenPickLists", Parent.ScreenLocalizer);
				m_btnView.ValidValues.AddLocalizedDescription(2.ToString(), "Logex.AddOn.ProductionOrderForm.BtnTordeniaStockLocking", Parent.ScreenLocalizer);
				m_btnView.ValidValues.AddLocalizedDescription(3.ToString(), "Logex.AddOn.ProductionOrderForm.BtnOpenWeighOrder", Parent.ScreenLocalizer);
				m_btnView.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
				m_btnView.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, 1, BoModeVisualBehavior.mvb_True);
				rightButton = m_btnView;
			}
			else
			{
				m_cmbPickListType.Visible = false;
			}
			// The Start button always ends the button row, left of whichever button was placed
			// last.
			m_btnStartProdOrderForm = Controls.Add<SboButton>("TORDENIA_B_05");
			m_btnStartProdOrderForm.Size = new Size(100, m_okButton.Height);
			m_btnStartProdOrderForm.Left = rightButton.Left - m_btnStartProdOrderForm.Width - 5;
			m_btnStartProdOrderForm.Top = rightButton.Top;
			m_btnStartProdOrderForm.Caption = "Start";
			m_btnStartProdOrderForm.LinkTo = "1";
			m_btnStartProdOrderForm.AffectsFormMode = false;
			m_btnStartProdOrderForm.LocalizationKey = "Logex.AddOn.ProductionOrderForm.BtnStartProdForm";
			m_btnStartProdOrderForm.Click += m_btnStartProdOrderForm_Click;
			// Start follows the rule in CanEnableStartButton and is recomputed on load, on changed
			// items, on status selection and after OK.
			EnableControl(m_btnStartProdOrderForm, CanEnableStartButton());
			// When the form starts in Add mode, the Add enabling is applied here as well as in
			// OnAddPressed.
			if (base.FormMode == SboFormMode.Add)
			{
				EnableFormForAdd();
			}
			// Only from now on may step-list selections rebuild the component rows.
			m_isLoaded = true;
		}

		/// <summary>
		/// Keeps the added buttons and combos aligned after the base class resizes, inside a
		/// Freezer so the form redraws once. Only right-to-left layouts are repositioned here.
		/// </summary>
		protected override void OnResize()
		{
			using (new Freezer(this))
			{
				base.OnResize();
				// The null check covers a resize that arrives before Initialize has created the
				// Start button.
				if (m_btnStartProdOrderForm == null)
				{
					return;
				}
				if (base.RightToLeft())
				{
					// The chain is rebuilt leftwards from the OK button, starting 150 pixels to
					// its left, with each button 5 pixels left of the previous one.
					m_btnStartProdOrderForm.Left = m_okButton.Left - m_btnStartProdOrderForm.Width - 150;
					m_btnView.Left = m_btnStartProdOrderForm.Left - m_btnView.Width - 5;
					m_btnCreatePickListProposal.Left = m_btnView.Left - m_btnCreatePickListProposal.Width - 5;
					m_btnCreateWeighOrder.Left = m_btnCreatePickListProposal.Left - m_btnCreateWeighOrder.Width - 5;
					m_btnPrePrintItemLabels.Left = m_btnCreateWeighOrder.Left - m_btnPrePrintItemLabels.Width - 5;
					m_cmbStepList.Left = m_itemCodeEditText.Left - m_cmbStepList.Width - 5;
					m_cmbTordeniaStatus.Left = m_warehouseEditText.Left - m_cmbProductionLine.Width - 5;
					m_cmbTordeniaStatus.Size = new Size(m_cmbStatus.Left - m_itemCodeEditText.Left - 5, m_itemCodeEditText.Height);
					m_cmbProductionLine.Size = m_cmbTordeniaStatus.Size;
					m_cmbProductionLine.Left = m_warehouseEditText.Left - m_cmbProductionLine.Width - 5;
				}
			}
		}

		/// <summary>
		/// Only the after-action phase refills the pool combo, using the item now in the item code
		/// field.
		/// </summary>
		private void m_serialNumberManagementMethodComboBox_Select(object sender, SboComboBoxEventArgs e)
		{
			if (IsSerialNumberManagementMethodComboBox_Select)
			{
				return;
			}
			try
			{
				// Set before the work and cleared in finally, so an exception while filling the
				// pool list cannot leave the guard set.
				IsSerialNumberManagementMethodComboBox_Select = true;
				if (!e.BeforeAction)
				{
					FillSerialNumberPoolComboBox(m_itemCodeEditText.Value);
				}
			}
			finally
			{
				IsSerialNumberManagementMethodComboBox_Select = false;
			}
		}

		/// <summary>
		/// Rebuilds the pool combo from the item's serial number pools. Pools only apply to method
		/// P: the combo is then enabled and gets a blank entry followed by each pool code as both
		/// value and description. For any other method it is disabled, and its selection is set to
		/// the empty value.
		/// </summary>
		private void FillSerialNumberPoolComboBox(string itemCode)
		{
			m_serialNumberPoolComboBox.ValidValues.Clear();
			m_serialNumberPoolComboBox.Enabled = m_serialNumberManagementMethodComboBox.SelectedValue == "P";
			if (m_serialNumberManagementMethodComboBox.SelectedValue == "P")
			{
				List<string> poolCodes = new List<string>();
				// Pool codes are collected first, and the combo is filled only after the
				// transaction scope and the connection have closed.
				using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
					{
						string serialNumberPoolsByItemCode = SboCommands.GetSerialNumberPoolsByItemCode(tordeniaDbConnection.DbTool, itemCode);
						using (ISboRecordset sboRecordset = SboRecordsetHelper.RunQuery(s_log, serialNumberPoolsByItemCode, tordeniaDbConnection))
						{
							while (!sboRecordset.EoF)
							{
								poolCodes.Add(sboRecordset.GetTypedValue<string>("Code"));
								sboRecordset.MoveNext();
							}
						}
					}
					ts.Complete();
				}
				m_serialNumberPoolComboBox.ValidValues.Add(string.Empty, string.Empty);
				foreach (string poolCode in poolCodes)
				{
					m_serialNumberPoolComboBox.ValidValues.Add(poolCode, poolCode);
				}
			}
			else
			{
				m_serialNumberPoolComboBox.SetSelection(string.Empty);
			}
		}

		/// <summary>
		/// Acts only in the after-action phase with an entry selected. Value 0 opens pick list
		/// proposals, 1 pick lists, 2 the locked quantity form and 3 the first open weigh order,
		/// all for this order's DocEntry.
		/// </summary>
		private void m_btnView_Select(object sender, SboButtonComboBoxEventArgs e)
		{
			if (e.BeforeAction || m_btnView.Selected == null)
			{
				return;
			}
			string value = m_btnView.Selected.Value;
			if (value == 0.ToString())
			{
				int docEntry = Convert.ToInt32(base.DBDataSources.Get("OWOR").GetValue("DocEntry", 0));
				List<int> proposalEntries = new List<int>();
				using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
					{
						string queryGetAllPickListProposalEntriesFromDocument = SboCommands.GetQueryGetAllPickListProposalEntriesFromDocument(new DocumentRef(SboObjectType.ProductionOrders, docEntry), tordeniaDbConnection.DbCultureInfo);
						using (ISboRecordset sboRecordset = SboRecordsetHelper.RunQuery(s_log, queryGetAllPickListProposalEntriesFromDocument, tordeniaDbConnection))
						{
							while (!sboRecordset.EoF)
							{
								int proposalEntry = sboRecordset.GetTypedValue<int>("DocEntry");
								// Repeated DocEntry rows are collapsed, so each proposal is
								// counted once.
								if (!proposalEntries.Contains(proposalEntry))
								{
									proposalEntries.Add(proposalEntry);
								}
								sboRecordset.MoveNext();
							}
						}
					}
					ts.Complete();
				}
				// A single proposal opens directly, none gives a status bar warning, and several
				// open the overview form listing them.
				if (proposalEntries.Count == 1)
				{
					TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, proposalEntries[0]);
				}
				else if (proposalEntries.Count == 0)
				{
					base.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenPickListProposalsFound", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
				}
				else
				{
					TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, isForOverview: true, null, proposalEntries, null);
				}
			}
			else if (value == 1.ToString())
			{
				int docEntry = Convert.ToInt32(base.DBDataSources.Get("OWOR").GetValue("DocEntry", 0));
				List<int> pickListEntries = new List<int>();
				using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
					{
						string queryGetAllPickListEntriesFromDocument = SboCommands.GetQueryGetAllPickListEntriesFromDocument(new DocumentRef(SboObjectType.ProductionOrders, docEntry), tordeniaDbConnection.DbCultureInfo);
						using (ISboRecordset sboRecordset = SboRecordsetHelper.RunQuery(s_log, queryGetAllPickListEntriesFromDocument, tordeniaDbConnection))
						{
							while (!sboRecordset.EoF)
							{
								int pickListEntry = sboRecordset.GetTypedValue<int>("DocEntry");
								if (!pickListEntries.Contains(pickListEntry))
								{
									pickListEntries.Add(pickListEntry);
								}
								sboRecordset.MoveNext();
							}
						}
					}
					ts.Complete();
				}
				// Same one, none or several rule as for proposals, with the pick list entries
				// passed in the overview's last argument.
				if (pickListEntries.Count == 1)
				{
					TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, null, pickListEntries[0]);
				}
				else if (pickListEntries.Count == 0)
				{
					base.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenPickListsFound", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
				}
				else
				{
					TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, isForOverview: true, null, null, pickListEntries);
				}
			}
			else if (value == 2.ToString())
			{
				int docEntry = Convert.ToInt32(base.DBDataSources.Get("OWOR").GetValue("DocEntry", 0));
				// The locked quantity form gets object code 202, the same base type string used
				// for lockings and reservations elsewhere in this class.
				string objectCode = 202.ToString();
				TordeniaFormFactory.Me.CreateTordeniaLockedQuantityForm(null, docEntry, objectCode);
			}
			else if (value == 3.ToString())
			{
				// Only the first open weigh order found is opened.
				List<TordeniaWeighOrder> weighOrders = GetOpenWeightOrder(Convert.ToInt32(base.DBDataSources.Get("OWOR").GetValue("DocEntry", 0)));
				if (weighOrders.Count > 0)
				{
					TordeniaFormFactory.Me.CreateTordeniaWeighOrderForm(this, weighOrders[0].DocEntry);
				}
				else
				{
					base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.NoOpenWeighOrderFound", MessageBoxButtons.OK);
				}
			}
		}

		/// <summary>
		/// Returns the weigh orders for the production order that are still open, read inside its
		/// own transaction scope; the list may be empty.
		/// </summary>
		private static List<TordeniaWeighOrder> GetOpenWeightOrder(int productionOrderDocEntry)
		{
			List<TordeniaWeighOrder> list = new List<TordeniaWeighOrder>();
			using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (TordeniaDbConnection db_conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
				{
					list = new TordeniaWeighOrderProviderCommon(db_conn).GetBOByProductionOrderDocEntry(productionOrderDocEntry, onlyOpenWeighOrders: true);
				}
				ts.Complete();
			}
			return list;
		}

		/// <summary>
		/// Adds context menu entries in the before-action phase and removes them in the
		/// after-action phase. The remove-lockings entry needs an unchanged form with lockings,
		/// batch attributes appear only for the components matrix, and the release entry appears
		/// only when a reservation exists.
		/// </summary>
		protected override void OnRightClick(SboForm sender, ItemEventArgs e)
		{
			base.OnRightClick(sender, e);
			if (base.FormMode == SboFormMode.OK && m_hasLockings)
			{
				if (e.BeforeAction)
				{
					SAPbouiCOM.MenuItem menuItem = base.InternalSboApplicationObject.Menus.Item(SboMenuUID.DATA);
					SboApplicationHelper.AddMenuItem(base.InternalSboApplicationObject, menuItem, "TORDENIA_0055", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.ProductionOrderForm.Menu.RemoveLockings"), BoMenuType.mt_STRING);
				}
				else
				{
					base.InternalSboApplicationObject.Menus.RemoveEx("TORDENIA_0055");
				}
			}
			// The clicked row and its item code are stored for the batch attributes menu handler,
			// which runs later.
			if (e.ItemUID == "37")
			{
				if (e.BeforeAction)
				{
					m_rowIndexRightClick = e.Row;
					m_itemCodeRightClick = m_componentsMatrix.GetCell<SboMatrixEditTextCell>("4", e.Row).Value;
					Parent.AddRightClickMenuItem("TORDENIA_0051", "Logex.AddOn.Menu.RightClick.BatchAttributes");
				}
				else
				{
					Parent.RemoveRightClickMenuItem("TORDENIA_0051");
				}
			}
			// HasReservations queries the database in both phases of every right-click, limited to
			// one row.
			if (HasReservations())
			{
				if (e.BeforeAction)
				{
					AddRightClick_ReleaseReserverdSerialNumbers();
				}
				else
				{
					RemoveRightClick_ReleaseReserverdSerialNumbers();
				}
			}
		}

		/// <summary>
		/// A failure to add the entry is only logged; the flag then stays false, so no removal is
		/// attempted.
		/// </summary>
		private void AddRightClick_ReleaseReserverdSerialNumbers()
		{
			try
			{
				base.Parent.AddRightClickMenuItem("TORDENIA_0064", "Logex.AddOn.ProductionOrderForm.LblReleaseReservedSerialNumbers");
				m_rightClickMenuAdded_ReleaseReserverdSerialNumbers = true;
			}
			catch (Exception ex)
			{
				s_log.DebugFormat("Exception: {0}", ex.ToString());
			}
		}

		/// <summary>
		/// Handles the entries added by OnRightClick plus two other menu events. Each check is
		/// independent, so more than one block can run for the same event.
		/// </summary>
		protected override void OnAllMenuEvents(MenuEventArgs e)
		{
			base.OnAllMenuEvents(e);
			// The question is asked in the before-action phase, and only Yes removes the lockings.
			// A failure is shown on the status bar and leaves m_hasLockings true.
			if (e.MenuUID == "TORDENIA_0055" && e.BeforeAction && base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Questions.RemoveLocking", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
			{
				try
				{
					using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
					{
						using (TordeniaDbConnection db_conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
						{
							int docEntry = Convert.ToInt32(base.DBDataSources.Get("OWOR").GetValue("DocEntry", 0));
							new TordeniaInventoryLockingDetailProvider(db_conn).RemoveInventoryLockingByBase(202.ToString(), new int[1] { docEntry });
						}
						ts.Complete();
					}
					m_hasLockings = false;
					base.Parent.SetStatusBarMessageLocalized("Logex.AddOn.SuccessfullyRemovedLockings", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Success);
				}
				catch (Exception ex)
				{
					base.Parent.SetStatusBarMessageLocalized(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
				}
			}
			if (e.MenuUID == "TORDENIA_0051" && e.BeforeAction)
			{
				// Rebuilds the selections from the three attribute code and value pairs of the
				// clicked row, grouping the values under their code.
				m_listOfBatchAttributes = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();
				for (int i = 1; i <= 3; i++)
				{
					string code = null;
					string valueFrom = null;
					switch (i)
					{
					case 1:
						if (m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC1", m_rowIndexRightClick).Selected != null)
						{
							code = m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC1", m_rowIndexRightClick).Selected.Value;
							valueFrom = m_componentsMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_BAV1", m_rowIndexRightClick).Value;
						}
						break;
					case 2:
						if (m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC2", m_rowIndexRightClick).Selected != null)
						{
							code = m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC2", m_rowIndexRightClick).Selected.Value;
							valueFrom = m_componentsMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_BAV2", m_rowIndexRightClick).Value;
						}
						break;
					case 3:
						if (m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC3", m_rowIndexRightClick).Selected != null)
						{
							code = m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_BAC3", m_rowIndexRightClick).Selected.Value;
							valueFrom = m_componentsMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_BAV3", m_rowIndexRightClick).Value;
						}
						break;
					}
					if (!m_listOfBatchAttributes.ContainsKey(code))
					{
						m_listOfBatchAttributes.Add(code, new Collection<BatchAttributeSelectionInfo>());
					}
					BatchAttributeSelectionInfo batchAttributeSelectionInfo = new BatchAttributeSelectionInfo();
					batchAttributeSelectionInfo.Code = code;
					batchAttributeSelectionInfo.StringValueFrom = valueFrom;
					m_listOfBatchAttributes[code].Add(batchAttributeSelectionInfo);
				}
				// The delegate builds the selection control on a new STA thread and shows it as a
				// modal dialog. RefreshDataOnCloseChildForm accepts a returned dictionary and row
				// index in this shape.
				base.Parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(BatchAttributeSelectionControl), null, delegate
				{
					Thread thread = new Thread((object formHelper) => {
						BatchAttributeSelectionControl ctl = new BatchAttributeSelectionControl(Parent, this, m_listOfBatchAttributes, m_itemCodeRightClick, m_rowIndexRightClick, true, 3, null);
						Parent.FormHelper.CreateForm(ctl).ShowDialog();
					});
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start();
				}, this, null, Parent, this, m_listOfBatchAttributes, m_itemCodeRightClick, m_rowIndexRightClick, true, 3, null);
			}
			// Releases this order's reservations and then reports success on the status bar.
			if (e.MenuUID == "TORDENIA_0064" && e.BeforeAction)
			{
				ReleaseReservedSerialNumbers();
				base.Parent.SetStatusBarMessageLocalized("Logex.AddOn.ProductionOrderForm.ReservedSerialNumberHaveBeenReleased", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Success);
			}
			// After menu 1284 has run, the release entry is taken off the right-click menu.
			if (e.MenuUID == "1284" && !e.BeforeAction)
			{
				RemoveRightClick_ReleaseReserverdSerialNumbers();
			}
			// After any menu action that leaves the form in Add mode, the pool combo is disabled.
			if (!e.BeforeAction && base.FormMode == SboFormMode.Add)
			{
				m_serialNumberPoolComboBox.Enabled = false;
			}
		}

		/// <summary>
		/// Removes the entry only if this instance added it, and logs instead of throwing on
		/// failure.
		/// </summary>
		private void RemoveRightClick_ReleaseReserverdSerialNumbers()
		{
			if (m_rightClickMenuAdded_ReleaseReserverdSerialNumbers)
			{
				try
				{
					base.Parent.RemoveRightClickMenuItem("TORDENIA_0064");
					m_rightClickMenuAdded_ReleaseReserverdSerialNumbers = false;
				}
				catch (Exception ex)
				{
					s_log.DebugFormat("Exception: {0}", ex.ToString());
				}
			}
		}

		/// <summary>
		/// Frees this order's reserved serial numbers in one transaction and then drops the menu
		/// entry. It is skipped for an order without a positive DocEntry, such as one not yet
		/// added.
		/// </summary>
		private void ReleaseReservedSerialNumbers()
		{
			int productionOrderDocEntry = GetProductionOrderDocEntry();
			if (productionOrderDocEntry <= 0)
			{
				return;
			}
			using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (TordeniaDbConnection tordenia_conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
				{
					new TordeniaSerialNumberProvider(tordenia_conn).ReleaseReservedSerialNumbers(202.ToString(), productionOrderDocEntry);
				}
				ts.Complete();
			}
			RemoveRightClick_ReleaseReserverdSerialNumbers();
		}

		/// <summary>
		/// Returns 0 when the DocEntry text is empty or not a number, because TryParse leaves 0 on
		/// failure; callers treat 0 or less as no order.
		/// </summary>
		private int GetProductionOrderDocEntry()
		{
			int.TryParse(base.DBDataSources.Get("OWOR").GetValue("DocEntry", 0), out var docEntry);
			return docEntry;
		}

		/// <summary>
		/// Accepts only an array of at least two values whose first is the batch attribute
		/// dictionary and whose second is the row index. It writes up to three code and value pairs
		/// into that row in dictionary order, then clears the unused slots. Example: one code
		/// holding two selections fills slots 1 and 2 and clears slot 3.
		/// </summary>
		public override void RefreshDataOnCloseChildForm(object sender, object[] returnValues)
		{
			if (returnValues == null || returnValues.Length <= 1 || !(returnValues[0] is TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>))
			{
				return;
			}

			m_listOfBatchAttributes = (TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>)returnValues[0];
			int rowIndex = ((int?)returnValues[1]).Value;
			int attributeIndex = 1;

			// attributeIndex counts written slots across all keys, and both loops stop after the
			// third one.
			foreach (string key in m_listOfBatchAttributes.Keys)
			{
				Collection<BatchAttributeSelectionInfo> collection = m_listOfBatchAttributes[key];
				foreach (BatchAttributeSelectionInfo batchAttributeSelectionInfo in collection)
				{
					switch (attributeIndex)
					{
					case 1:
						((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC1", batchAttributeSelectionInfo.Code);
						((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV1", batchAttributeSelectionInfo.StringValueFrom);
						break;
					case 2:
						((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC2", batchAttributeSelectionInfo.Code);
						((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV2", batchAttributeSelectionInfo.StringValueFrom);
						break;
					case 3:
						((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC3", batchAttributeSelectionInfo.Code);
						((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV3", batchAttributeSelectionInfo.StringValueFrom);
						break;
					}
					attributeIndex++;
					if (attributeIndex > 3)
					{
						break;
					}
				}
				if (attributeIndex > 3)
				{
					break;
				}
			}
			// Starts at the first slot not written; when all three were written, attributeIndex is
			// 4 and nothing is cleared.
			for (int i = attributeIndex; i <= 3; i++)
			{
				switch (i)
				{
				case 1:
					((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC1", "");
					((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV1", "");
					break;
				case 2:
					((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC2", "");
					((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV2", "");
					break;
				case 3:
					((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAC3", "");
					((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SetCellWithoutValidation(rowIndex, "U_TORDENIA_BAV3", "");
					break;
				}
			}
			// An unchanged form is switched to Update so the written attribute values can be
			// saved.
			if (base.FormMode == SboFormMode.OK)
			{
				base.FormMode = SboFormMode.Update;
			}
		}

		/// <summary>
		/// Works in the before-action phase only. It requires pool-managed serial numbers, reserves
		/// one serial number per unit still to produce, and opens the item label report for those
		/// numbers with the order's batch numbers and best before date.
		/// </summary>
		private void m_btnPreprintItemLabels_Click(object sender, SboButtonEventArgs e)
		{
			if (!e.BeforeAction)
			{
				return;
			}
			SboDBDataSource dBDataSource = base.DBDataSources.Get("OWOR");
			int docEntry = Convert.ToInt32(dBDataSource.GetValue("DocEntry", 0));
			if (dBDataSource.GetValue("U_TORDENIA_SNMM", 0) != "P")
			{
				base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.ProductionOrderIsNotManagedByPool", MessageBoxButtons.OK);
				return;
			}
			// Quantities are cut to whole units. Example: planned 10 and completed 3.5 give 10 - 3
			// = 7 to reserve, and completed above planned gives 0.
			int completedQuantity = (int)Convert.ToDecimal(dBDataSource.GetValue("CmpltQty", 0), CultureInfo.InvariantCulture);
			int plannedQuantity = (int)Convert.ToDecimal(dBDataSource.GetValue("PlannedQty", 0), CultureInfo.InvariantCulture);
			int quantityToReserve = Math.Max(0, plannedQuantity - completedQuantity);
			if (quantityToReserve == 0)
			{
				base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.ThereIsNothingToReserve", MessageBoxButtons.OK);
				return;
			}
			string poolCode = dBDataSource.GetValue("U_TORDENIA_SNPC", 0);
			string itemCode = dBDataSource.GetValue("ItemCode", 0);
			Dictionary<string, SerialNumberDetails> reservedSerialNumbers;
			using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (TordeniaDbConnection db_conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
				{
					TordeniaSerialNumberProvider tordeniaSerialNumberProvider = new TordeniaSerialNumberProvider(db_conn);
					// An empty pool is reported before any reservation is tried.
					if (tordeniaSerialNumberProvider.GetSerialNumberCountInPool(poolCode) == 0)
					{
						base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.ProductionOrderThereAreNoSerialNumbersInThePool", MessageBoxButtons.OK, poolCode);
						return;
					}
					// If fewer serial numbers come back than were asked for, the method returns
					// before Complete, so the scope is disposed without completing and its
					// transaction is rolled back.
					reservedSerialNumbers = tordeniaSerialNumberProvider.ReserveSerialNumbersForDocument(quantityToReserve, poolCode, itemCode, 202.ToString(), docEntry);
					if (quantityToReserve != reservedSerialNumbers.Count)
					{
						base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.ProductionOrderNotEnoughSerialNumbersInThePool", MessageBoxButtons.OK, poolCode);
						return;
					}
				}
				ts.Complete();
			}
			// Batch fields are read from the order business object in a second, separate scope,
			// after the reservation scope has completed.
			string batchNumber;
			string batchNumber2;
			DateTime? bestBeforeDate;
			using (TransactionScope ts2 = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (TordeniaDbConnection db_conn2 = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
				{
					SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine> sboProductionOrderProvider = new TordeniaProductionOrderProvider(db_conn2);
					TordeniaProductionOrder tordeniaProductionOrder = sboProductionOrderProvider.GetBO(docEntry);
					batchNumber = tordeniaProductionOrder.BatchNumber;
					batchNumber2 = tordeniaProductionOrder.BatchNumber2;
					bestBeforeDate = tordeniaProductionOrder.BestBeforeDate;
				}
				ts2.Complete();
			}
			TordeniaSelectReportForm tordeniaSelectReportForm = new TordeniaSelectReportForm(base.Parent);
			tordeniaSelectReportForm.ReportType = SelectReportType.ItemLabel;
			tordeniaSelectReportForm.SetItemInfo(itemCode, batchNumber, batchNumber2, null, bestBeforeDate, null, null, null);
			tordeniaSelectReportForm.SerialNumbers = reservedSerialNumbers.Keys.ToList();
			base.Parent.AddUserForm(tordeniaSelectReportForm);
		}

		/// <summary>
		/// Opens the first open weigh order if there is one. Otherwise it generates one, which
		/// needs a released order, a weigh strategy on the item and an active weighing room for
		/// that strategy in the warehouse mapped to the order's warehouse.
		/// </summary>
		protected virtual void m_btnCreateWeighOrder_Click(object sender, SboButtonEventArgs e)
		{
			SboDBDataSource dBDataSource = base.DBDataSources.Get("OWOR");
			int docEntry = Convert.ToInt32(dBDataSource.GetValue("DocEntry", 0));
			List<TordeniaWeighOrder> openWeightOrder = GetOpenWeightOrder(docEntry);
			if (openWeightOrder.Count > 0)
			{
				TordeniaFormFactory.Me.CreateTordeniaWeighOrderForm(this, openWeightOrder[0].DocEntry);
			}
			else
			{
				if (dBDataSource.GetValue("Status", 0) != "R")
				{
					base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.ProductionOrderNotInReleasedState", MessageBoxButtons.OK);
					return;
				}
				string itemCode = dBDataSource.GetValue("ItemCode", 0);
				int? weighOrderDocEntry;
				using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection db_conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
					{
						SboBOProvider<TordeniaItem> sboBOProvider = new TordeniaItemProvider(db_conn);
						TordeniaItem tordeniaItem = sboBOProvider.GetBO(itemCode);
						// The weigh strategy is read as the raw U_TORDENIA_WOST field, and null or
						// whitespace counts as no strategy.
						if (((SboItem)tordeniaItem)["U_TORDENIA_WOST"] == null || string.IsNullOrWhiteSpace((((SboItem)tordeniaItem)["U_TORDENIA_WOST"]).ToString()))
						{
							base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.ProductionOrderItemHasNoWeighStrategy", MessageBoxButtons.OK);
							return;
						}
						TordeniaOseWeighingRoomProvider tordeniaOseWeighingRoomProvider = new TordeniaOseWeighingRoomProvider(db_conn);
						TordeniaOseWarehouseProvider tordeniaOseWarehouseProvider = new TordeniaOseWarehouseProvider(db_conn);
						string sboWarehouseCode = m_warehouseEditText.Value;
						string tordeniaWarehouseCodeForSboWarehouse = tordeniaOseWarehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(sboWarehouseCode);
						TordeniaWeighStrategyConvertor tordeniaWeighStrategyConvertor = new TordeniaWeighStrategyConvertor();
						// The item's strategy is converted to its column value before the weighing
						// room lookup.
						if (tordeniaOseWeighingRoomProvider.GetFirstActiveWeighingRoomByName(tordeniaWarehouseCodeForSboWarehouse, (string)tordeniaWeighStrategyConvertor.ConvertBOPropertyToColumn(tordeniaItem.WeighOrderStrategy)) == null)
						{
							base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.ProductionOrderItemHasNoActiveWeighRooms", MessageBoxButtons.OK);
							return;
						}
						weighOrderDocEntry = new TordeniaWeighOrderProvider(db_conn).GenerateWeighOrderForProductionOrder(docEntry, tordeniaWarehouseCodeForSboWarehouse);
					}
					ts.Complete();
				}
				// A null DocEntry from the generator means the order has no weighable lines.
				if (weighOrderDocEntry.HasValue)
				{
					TordeniaFormFactory.Me.CreateTordeniaWeighOrderForm(this, weighOrderDocEntry.Value);
				}
				else
				{
					base.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.ThereAreNoWeighableLinesInTheProdOrder", MessageBoxButtons.OK);
				}
			}
		}

		/// <summary>
		/// Requires an unchanged form whose status is neither L nor C, a warehouse and a production
		/// line. It then creates proposals for this one order and shows the result through the base
		/// class.
		/// </summary>
		private void m_btnCreatePickListProposal_Click(object sender, SboButtonEventArgs e)
		{
			SboDBDataSource dBDataSource = base.DBDataSources.Get("OWOR");
			string status = dBDataSource.GetValue("Status", 0);
			if (status == "L" || status == "C" || base.FormMode != SboFormMode.OK)
			{
				base.Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.PickListProposalCanOnlyBeCreatedFromOpenUnchangedDocument(s_log));
				return;
			}
			int docEntry = Convert.ToInt32(dBDataSource.GetValue("DocEntry", 0));
			string warehouseCode = m_warehouseEditText.Value;
			if (string.IsNullOrEmpty(warehouseCode))
			{
				base.Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.PickListProposalCanOnlyBeCreatedIfWarehouseIsSet(s_log));
				return;
			}
			string productionLineCode = m_cmbProductionLine.SelectedValue;
			if (string.IsNullOrEmpty(productionLineCode))
			{
				base.Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.PickListProposalCanOnlyBeCreatedIfProductionLineIsSet(s_log));
				return;
			}
			Collection<DocumentRef> refCollection = new Collection<DocumentRef> { new DocumentRef(SboObjectType.ProductionOrders, docEntry) };
			TordeniaPickListProposalProvider tordeniaPickListProposalProvider = new TordeniaPickListProposalProvider();
			List<int> listOfCreatedPicklistProposalDocEntries = tordeniaPickListProposalProvider.CreatePicklistProposalForProductionOrders(warehouseCode, productionLineCode, refCollection);
			ShowCreatedProposalsAndInfo(refCollection, null, listOfCreatedPicklistProposalDocEntries);
		}

		/// <summary>
		/// Opens the production line start window for this order and line, and does nothing when
		/// the DocEntry is not a number.
		/// </summary>
		private void m_btnStartProdOrderForm_Click(object sender, SboButtonEventArgs e)
		{
			string productionLineCode = Controls.Get<SboComboBox>("TORDENIA_00003").SelectedValue;
			if (int.TryParse(base.DBDataSources.Get("OWOR").GetValue("DocEntry", 0), out var prodOrderDocEntry))
			{
				try
				{
					if (!string.IsNullOrEmpty(productionLineCode))
					{
						// The delegate creates the control on a new STA thread that runs its own
						// message loop. Closing either the .NET form or the returned SBO form asks
						// for a refresh at the next activation.
						SboForm sboForm = Parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(ProductionLineStart), "TORDENIA_0025", delegate
						{
							Thread thread = new Thread((object formHelper) => {
								ProductionLineStart control = new ProductionLineStart(Parent, productionLineCode, prodOrderDocEntry, null);
								System.Windows.Forms.Form form = ((FormHelper)formHelper).CreateForm(control);
								form.FormClosed += FormProductionLineStart_FormClosed;
								System.Windows.Forms.Application.Run(form);
							});
							thread.SetApartmentState(ApartmentState.STA);
							thread.Start(base.Parent.FormHelper);
						}, null, null, Parent, productionLineCode, prodOrderDocEntry, null);
						if (sboForm != null)
						{
							sboForm.FormClosed += SboFormProductionLineStart_FormClosed;
						}
					}
					else
					{
						// A missing line is reported on the status bar and in a message box. It is
						// then thrown and caught below, which logs it and shows its message on the
						// status bar as well.
						base.Parent.SetStatusBarMessageLocalized("Logex.AddOn.ProductionOrderForm.StartProdOrdWarningSb", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
						base.Parent.ShowMessageBoxLocalized("Logex.AddOn.ProductionOrderForm.StartProdOrdWarningFrm", MessageBoxButtons.OK);
						throw new ArgumentNullException("Production line is null or empty! (TORDENIA_00003)");
					}
				}
				catch (Exception ex)
				{
					s_log.Error("", ex);
					base.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
				}
			}
		}

		/// <summary>
		/// Runs the refresh asked for by a closed start window, clearing the flag first so it runs
		/// only once.
		/// </summary>
		protected override void OnFormActivated(SboForm sender)
		{
			base.OnFormActivated(sender);
			if (m_performRefresh)
			{
				m_performRefresh = false;
				base.Parent.PressRefreshButton();
			}
		}

		/// <summary>
		/// A refresh is only asked for while the form has no pending changes.
		/// </summary>
		private void SboFormProductionLineStart_FormClosed(object sender, CancelEventArgs e)
		{
			if (base.FormMode == SboFormMode.OK)
			{
				m_performRefresh = true;
			}
		}

		/// <summary>
		/// Same rule as the SBO form close handler, for the window shown as a .NET form.
		/// </summary>
		private void FormProductionLineStart_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (base.FormMode == SboFormMode.OK)
			{
				m_performRefresh = true;
			}
		}

		/// <summary>
		/// After a real change, recomputes the batch size from planned quantity and batch count
		/// while m_locked is held.
		/// </summary>
		private void m_nrOfProdBatchesText_Validate(object sender, ItemEventArgs e)
		{
			if (!e.BeforeAction && e.ItemChanged && !m_locked)
			{
				m_locked = true;
				try
				{
					CalculateBatchSize();
				}
				finally
				{
					m_locked = false;
				}
			}
		}

		/// <summary>
		/// Sets the batch size to planned quantity divided by the batch count, passed through
		/// CeilingForDecimals with the item's UoM decimals and written in the invariant culture.
		/// Example: 100 planned over 3 batches gives 33.333…, which then goes to
		/// CeilingForDecimals. A non-numeric quantity, a non-integer count or a count of 0 or less
		/// blanks the field.
		/// </summary>
		private void CalculateBatchSize()
		{
			string itemCode = m_itemCodeEditText.Value;
			TordeniaItemInfo cachedItemInfo;
			using (TordeniaDbConnection tordenia_conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
			{
				cachedItemInfo = new TordeniaItemAllConnectionsProvider(tordenia_conn).GetCachedItemInfo(itemCode);
			}
			if (double.TryParse(m_plannedQuantityEditText.Value, NumberStyles.Float, m_fmtProvDb, out var plannedQuantity) && int.TryParse(m_nrOfProdBatchesText.Value, NumberStyles.Integer, m_fmtProvDb, out var nrOfBatches) && nrOfBatches > 0)
			{
				m_prodBatchSizeText.Value = FormattingHelper.CeilingForDecimals(plannedQuantity / nrOfBatches, cachedItemInfo.UomDecimals).ToString(m_fmtProvDb);
			}
			else
			{
				m_prodBatchSizeText.DisplayText = null;
			}
		}

		/// <summary>
		/// Works in the reverse direction: a changed batch size times the batch count becomes the
		/// new planned quantity, for example size 25 and 4 batches give 100. Nothing changes if
		/// either field does not parse.
		/// </summary>
		private void m_ProdBatchSizeText_Validate(object sender, ItemEventArgs e)
		{
			if (!e.BeforeAction && e.ItemChanged && !m_locked)
			{
				m_locked = true;
				try
				{
					if (double.TryParse(m_prodBatchSizeText.Value, NumberStyles.Float, m_fmtProvDb, out var batchSize) && int.TryParse(m_nrOfProdBatchesText.Value, NumberStyles.Integer, m_fmtProvDb, out var nrOfBatches))
					{
						string itemCode = m_itemCodeEditText.Value;
						TordeniaItemInfo cachedItemInfo;
						using (TordeniaDbConnection tordenia_conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
						{
							cachedItemInfo = new TordeniaItemAllConnectionsProvider(tordenia_conn).GetCachedItemInfo(itemCode);
						}
						// m_locked is still set here, so if the planned quantity Validate runs it
						// does not recompute the batch size in turn.
						m_plannedQuantityEditText.Value = FormattingHelper.CeilingForDecimals(batchSize * nrOfBatches, cachedItemInfo.UomDecimals).ToString(m_fmtProvDb);
					}
				}
				finally
				{
					m_locked = false;
				}
			}
		}

		/// <summary>
		/// Prepares SSCC labels for a released order. On the first click it creates one advance
		/// shipping notice with a new logistic unit per label; on later clicks it reuses the
		/// notices already stored. Either way it then opens the production label report for the
		/// logistic unit IDs.
		/// </summary>
		private void m_printSSCCLabelsButton_Click(object sender, SboButtonEventArgs e)
		{
			SboDBDataSource dbDataSource = base.DBDataSources.Get("OWOR");
			if (dbDataSource.GetValue("Status", 0) != "R")
			{
				base.Parent.ShowMessageBoxLocalized("Logex.AddOn.ProductionOrderForm.Messages.ProdOrderMustBeReleased", MessageBoxButtons.OK);
				return;
			}
			string itemCode = m_itemCodeEditText.Value;
			TordeniaItemInfo itemInfo;
			using (TordeniaDbConnection tordenia_conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
			{
				TordeniaItemAllConnectionsProvider tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(tordenia_conn);
				itemInfo = tordeniaItemAllConnectionsProvider.GetCachedItemInfo(itemCode);
			}
			// Quantity per label is the item's default logistic unit quantity, or its default
			// production quantity when that is zero or less; if both are zero or less, no labels
			// are made.
			double qtyOnLogUnit = itemInfo.DefaultQuantityOnLogisticUnit;
			if (SboQuantity.IsZeroOrLess(qtyOnLogUnit, itemInfo.UomDecimals))
			{
				qtyOnLogUnit = itemInfo.DefaultProductionQuantity;
			}
			if (SboQuantity.IsZeroOrLess(qtyOnLogUnit, itemInfo.UomDecimals))
			{
				base.Parent.ShowMessageBoxLocalized("Logex.AddOn.ProductionOrderForm.Messages.ItemHasNoDefaultProductionQuantity", MessageBoxButtons.OK);
				return;
			}
			string batchNum = dbDataSource.GetValue("U_TORDENIA_BTCH", 0);
			string batchNum2 = dbDataSource.GetValue("U_TORDENIA_BTC2", 0);
			string bestBefore = dbDataSource.GetValue("U_TORDENIA_BBDT", 0);
			// Each batch or date attribute the item is managed by must already be filled on the
			// order.
			if (itemInfo.HasBatchnumber && string.IsNullOrEmpty(batchNum))
			{
				base.Parent.ShowMessageBoxLocalized("Logex.AddOn.ProductionOrderForm.Messages.ProdOrderRequiresBatchNumber", MessageBoxButtons.OK);
				return;
			}
			if (itemInfo.HasSecondBatchNumber && string.IsNullOrEmpty(batchNum2))
			{
				base.Parent.ShowMessageBoxLocalized("Logex.AddOn.ProductionOrderForm.Messages.ProdOrderRequiresSecondBatchNumber", MessageBoxButtons.OK);
				return;
			}
			if (itemInfo.HasBestBeforeDate && string.IsNullOrEmpty(bestBefore))
			{
				base.Parent.ShowMessageBoxLocalized("Logex.AddOn.ProductionOrderForm.Messages.ProdOrderRequiresBestBeforeDate", MessageBoxButtons.OK);
				return;
			}
			int docEntry = Convert.ToInt32(dbDataSource.GetValue("DocEntry", 0));
			List<int> luids = new List<int>();
			using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
			{
				// The lookup and any creation run in one transaction through
				// InvokeMethodInTransactionWithRetries on the direct connection.
				dbConn.InvokeMethodInTransactionWithRetries<object>(delegate(TordeniaDbConnection conn, object[] parameters)
				{
					DbCommand command = dbConn.CreateCommand(BuildQuery.GetAdvanceShippingNotices(docEntry, conn.DbCultureInfo));
					DataTable dataTable = new DataTable();
					using (DbDataReader reader = command.ExecuteReader())
					{
						dataTable.Load(reader);
					}
					if (dataTable.Rows.Count < 1)
					{
						double plannedQuantity = Convert.ToDouble(dbDataSource.GetValue("PlannedQty", 0), m_fmtProvDb);
						// Full labels are counted with a 5E-07 nudge, so a quotient just under a
						// whole number because of floating-point error still counts as whole.
						// Example: planned 10 at 3 per unit gives 3 full labels and remainder 1,
						// so one extra label and 4 in total; planned 9 gives 3 labels and no
						// remainder.
						int labelCount = (int)Math.Floor(plannedQuantity / qtyOnLogUnit + 5E-07);
						double remainder = FormattingHelper.RoundSAPDecimal(plannedQuantity - labelCount * qtyOnLogUnit, itemInfo.UomDecimals);
						int remainderLabelCount = SboQuantity.IsGreaterThanZero(remainder, itemInfo.UomDecimals) ? 1 : 0;
						labelCount += remainderLabelCount;
						TordeniaItemTransactionalInfoProviderBase tordeniaItemTransactionalInfoProviderBase = new TordeniaItemTransactionalInfoProviderBase(dbConn);
						int? itemTransactionalInfoKey = null;
						// One shared item transactional info key is found or created when the item
						// has a batch number or best before date; the stored best before text is
						// in yyyyMMdd form.
						if (itemInfo.HasBatchnumber || itemInfo.HasBestBeforeDate)
						{
							string lotNumber = itemInfo.HasBatchnumber ? batchNum : null;
							string serialBatchNumber = itemInfo.HasSecondBatchNumber ? batchNum2 : null;
							DateTime? bestBeforeDate = itemInfo.HasBestBeforeDate ? DateTime.ParseExact(bestBefore, "yyyyMMdd", m_fmtProvDb) : null;
							itemTransactionalInfoKey = tordeniaItemTransactionalInfoProviderBase.GetCreateItemTransactionalInfoKey(itemCode, lotNumber, serialBatchNumber, bestBeforeDate);
						}
						TordeniaAdvanceShippingNoticeProvider tordeniaAdvanceShippingNoticeProvider = new TordeniaAdvanceShippingNoticeProvider(dbConn);
						TordeniaLogisticUnitIDProvider tordeniaLogisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(dbConn);
						for (int i = 0; i < labelCount; i++)
						{
							using (TordeniaAdvanceShippingNotice tordeniaAdvanceShippingNotice = tordeniaAdvanceShippingNoticeProvider.GetNewBO())
							{
								tordeniaAdvanceShippingNotice.BaseType = 202.ToString();
								tordeniaAdvanceShippingNotice.BaseEntry = docEntry;
								tordeniaAdvanceShippingNotice.ItemCode = itemInfo.ItemCode;
								// Every label but the last carries the full unit quantity, and the
								// last one carries the remainder when there is one.
								tordeniaAdvanceShippingNotice.InventoryQuantity = (i < labelCount - remainderLabelCount) ? qtyOnLogUnit : remainder;
								tordeniaAdvanceShippingNotice.ItemTransactionalInfoKey = itemTransactionalInfoKey;
								tordeniaAdvanceShippingNotice.LUID = tordeniaLogisticUnitIDProvider.GenerateNewLogisticUnit();
								luids.Add(tordeniaAdvanceShippingNotice.LUID.Value);
								tordeniaAdvanceShippingNoticeProvider.AddBO(tordeniaAdvanceShippingNotice);
							}
						}
					}
					else
					{
						// Notices already exist: their logistic unit IDs are reused in ascending
						// order, and no new notices are created.
						foreach (DataRow row in dataTable.Rows)
						{
							luids.Add(Convert.ToInt32(row["LogUnitIdentKey"]));
						}
					}
					return null;
				});
			}
			TordeniaSelectReportForm tordeniaSelectReportForm = new TordeniaSelectReportForm(base.Parent);
			tordeniaSelectReportForm.ReportType = SelectReportType.ProductionLabel;
			tordeniaSelectReportForm.Keys = luids;
			base.Parent.AddUserForm(tordeniaSelectReportForm);
		}

		/// <summary>
		/// Resolves the typed parent DocNum to its DocEntry in the hidden field, only after
		/// Validate in Add or Update mode.
		/// </summary>
		private void m_parentProdOrderDocNumEditText_Validate(object sender, ItemEventArgs e)
		{
			if (!e.BeforeAction && (base.FormMode == SboFormMode.Add || base.FormMode == SboFormMode.Update))
			{
				// An emptied DocNum field clears the hidden DocEntry at once, before the change
				// check.
				if (string.IsNullOrEmpty(m_parentProdOrderDocNumEditText.Value))
				{
					m_parentProdOrderDocEntryEditText.Value = "";
				}
				string docNumText = m_parentProdOrderDocNumEditText.Value;
				// Same text as the last resolved DocNum, so no lookup is needed.
				if (m_prvParentProdOrderDocNum == docNumText)
				{
					return;
				}
				if (string.IsNullOrEmpty(docNumText))
				{
					if (!string.IsNullOrEmpty(m_parentProdOrderDocEntryEditText.Value))
					{
						m_prvParentProdOrderDocNum = docNumText;
						m_parentProdOrderDocEntryEditText.Value = "";
					}
				}
				else
				{
					// Convert.ToInt32 throws when the text is not an integer; the DocEntry for the
					// DocNum comes from the parent's shared connection.
					int docNum = Convert.ToInt32(docNumText);
					string docEntryText = new TordeniaProductionOrderProvider(base.Parent.SboConnection).GetDocEntryForDocNum(docNum).ToString();
					m_prvParentProdOrderDocNum = docNumText;
					m_parentProdOrderDocEntryEditText.Value = docEntryText;
				}
			}
		}

		/// <summary>
		/// After a real change that parses, rebuilds the components from the selected step list for
		/// the new quantity and recomputes the batch size; a quantity that does not parse blanks
		/// the batch size.
		/// </summary>
		private void m_plannedQuantityEditText_Validate(object sender, ItemEventArgs e)
		{
			if (!e.BeforeAction && e.ItemChanged && !m_locked)
			{
				m_locked = true;
				try
				{
					if (double.TryParse(m_plannedQuantityEditText.Value, NumberStyles.Float, m_fmtProvDb, out var plannedQuantity))
					{
						FillMatrixLinesWithStepList(plannedQuantity);
						CalculateBatchSize();
					}
					else
					{
						m_prodBatchSizeText.DisplayText = null;
					}
				}
				finally
				{
					m_locked = false;
				}
			}
		}

		/// <summary>
		/// Deletes an existing formatted search on the parent DocNum field for this form type, if
		/// there is one, inside its own transaction scope on each Initialize.
		/// </summary>
		private static void AddFormattedSearch()
		{
			using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (SboConnection db_conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
				{
					SboFormattedSearchProvider sboFormattedSearchProvider = new SboFormattedSearchProvider(db_conn);
					using (SboFormattedSearch boformattedSearch = sboFormattedSearchProvider.GetFormattedSearchIndex("65211", "TORDENIA_0006", null))
					{
						if (boformattedSearch != null)
						{
							sboFormattedSearchProvider.DeleteBO(boformattedSearch);
						}
					}
				}
				ts.Complete();
			}
		}

		/// <summary>
		/// Overload with no extra left offset.
		/// </summary>
		private void AddStaticTextAndEditField<T>(out SboStaticText staticText, out T editField, string uniqueIDStaticText, string uniqueIDEditField, string tableName, string columnName, int top, string defaultCaption, string localizationKey, int paneLevel) where T : SboControl, new()
		{
			AddStaticTextAndEditField(out staticText, out editField, uniqueIDStaticText, uniqueIDEditField, tableName, columnName, top, defaultCaption, localizationKey, paneLevel, 0);
		}

		/// <summary>
		/// Adds an input control and its label on one row of the given pane. The control goes at
		/// 165 plus extraLeft, 100 wide, and is bound to the table column if it is an edit text,
		/// check box or combo. The label goes at 10 plus extraLeft, stretches up to the control and
		/// is linked to it.
		/// </summary>
		private void AddStaticTextAndEditField<T>(out SboStaticText staticText, out T editField, string uniqueIDStaticText, string uniqueIDEditField, string tableName, string columnName, int top, string defaultCaption, string localizationKey, int paneLevel, int extraLeft) where T : SboControl, new()
		{
			editField = Controls.Add<T>(uniqueIDEditField);
			editField.Left = 165 + extraLeft;
			editField.Top = top;
			editField.Width = 100;
			editField.AffectsFormMode = true;
			editField.PaneLevel = paneLevel;
			(editField as SboEditText)?.BindToDataSource(tableName, columnName);
			(editField as SboCheckBox)?.BindToDataSource(tableName, columnName);
			(editField as SboComboBox)?.BindToDataSource(tableName, columnName);
			staticText = Controls.Add<SboStaticText>(uniqueIDStaticText);
			staticText.Left = 10 + extraLeft;
			staticText.Top = editField.Top;
			staticText.Width = editField.Left - staticText.Left;
			staticText.LinkTo = uniqueIDEditField;
			staticText.Caption = defaultCaption;
			staticText.LocalizationKey = localizationKey;
			staticText.PaneLevel = paneLevel;
		}

		/// <summary>
		/// Before the status changes, reads the PC-CPOFS control parameter. The started check is
		/// skipped only when that parameter has a value other than True; otherwise a status of R
		/// with extension status S cancels the selection. After the change, enabling follows the
		/// new status, and Start is recomputed in both phases.
		/// </summary>
		private void m_cmbStatus_Select(object sender, SboComboBoxEventArgs e)
		{
			bool skipStartedCheck = false;
			if (e.BeforeAction)
			{
				using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
				{
					try
					{
						using (TordeniaDbConnection db_conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
						{
							Collection<TordeniaExtensionParameter> parametersAsObjects = new TordeniaExtensionParameterProvider(db_conn).GetParametersAsObjects("PRDCONTR");
							TordeniaDictionary<string, TordeniaParameterValue> parameterValuesAsDictionary = new TordeniaParameterValueProvider(db_conn).GetParameterValuesAsDictionary("PRDCTRL", false);
							foreach (TordeniaExtensionParameter item in parametersAsObjects)
							{
								if (item.Code == "PRDCONTR.PC-CPOFS" && parameterValuesAsDictionary.TryGetValue(item.Code, out var parameterValue))
								{
									skipStartedCheck = parameterValue != null && !(parameterValue.ParameterValue == "True");
								}
							}
						}
					}
					catch (Exception ex)
					{
						// A failure reading the parameters is reported and logged, and the check
						// then runs as if not skipped; the scope is still completed in finally.
						base.Parent.SetStatusBarMessageLocalized("Logex.AddOn.ProductionOrderForm.CloseProdOrderParamErrorSb", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
						s_log.Error("", ex);
					}
					finally
					{
						ts.Complete();
					}
				}
				if (!skipStartedCheck && m_cmbStatus.Selected != null && string.CompareOrdinal(m_cmbStatus.Selected.Value, "R") == 0 && string.CompareOrdinal(m_cmbTordeniaStatus.Selected?.Value, "S") == 0)
				{
					e.Cancel = true;
				}
			}
			if (!e.BeforeAction)
			{
				DisableNeededControls();
			}
			EnableControl(m_btnStartProdOrderForm, CanEnableStartButton());
		}

		/// <summary>
		/// Keys and clicks on the components matrix are cancelled while a step list is selected, so
		/// rows built from a step list cannot be edited by hand.
		/// </summary>
		private void m_componentsMatrix_KeyDown(object sender, KeyDownEventArgs e)
		{
			if (e.BeforeAction)
			{
				e.Cancel = !AreColumnAllowedToChange();
			}
		}

		private void m_componentsMatrix_Click(object sender, SboMatrixEventArgs e)
		{
			if (e.BeforeAction)
			{
				e.Cancel = !AreColumnAllowedToChange();
			}
		}

		/// <summary>
		/// Choosing the NO LINE entry reloads the active lines for the current warehouse.
		/// </summary>
		private void m_cmbProductionLine_Select(object sender, SboComboBoxEventArgs e)
		{
			if (m_cmbProductionLine.Selected != null && string.CompareOrdinal(m_cmbProductionLine.Selected.Value, "NO LINE") == 0)
			{
				FillProductionLineComboBox(m_warehouseEditText.Value);
			}
		}

		/// <summary>
		/// Choose-from-list and Validate on the warehouse both refill the production lines for the
		/// new warehouse.
		/// </summary>
		private void m_warehouseEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
		{
			if (!e.BeforeAction)
			{
				FillProductionLineComboBox(m_warehouseEditText.Value);
			}
		}

		private void m_warehouseEditText_Validate(object sender, ItemEventArgs e)
		{
			if (!e.BeforeAction)
			{
				FillProductionLineComboBox(m_warehouseEditText.Value);
			}
		}

		/// <summary>
		/// Shows the controls added with pane level 10.
		/// </summary>
		private void m_fensanixTabControl_Click(object sender, ItemEventArgs e)
		{
			if (!e.BeforeAction)
			{
				using (new Freezer(this))
				{
					base.PaneLevel = 10;
				}
			}
		}

		/// <summary>
		/// Opens a single-selection list of production orders; the chosen row sets the parent
		/// DocNum and DocEntry through tordeniaSelectionListDialog_ItemsSelected.
		/// </summary>
		private void m_parentProdOrderButton_Click(object sender, SboButtonEventArgs e)
		{
			TordeniaSelectionListDialog tordeniaSelectionListDialog = new TordeniaSelectionListDialog(base.Parent, SboApplicationHelper.GetUniqueID(), this);
			string querySelectProductionOrder = SboCommands.GetQuerySelectProductionOrder();
			tordeniaSelectionListDialog.Prepare(querySelectProductionOrder, SboMatrixSelectionMode.Single, new string[2] { "DocEntry", "DocNum" }, "Logex.AddOn.SelectionListDialog[ObjectType.202]");
			tordeniaSelectionListDialog.ItemsSelected += tordeniaSelectionListDialog_ItemsSelected;
			base.Parent.AddUserForm(tordeniaSelectionListDialog);
		}

		/// <summary>
		/// Also records the DocNum as the last resolved one, so the next Validate does not look it
		/// up again.
		/// </summary>
		private void tordeniaSelectionListDialog_ItemsSelected(object sender, TordeniaSelectionListDialog.ItemsSelectedEventArgs e)
		{
			if (e.Table.Rows.Count > 0)
			{
				m_parentProdOrderDocNumEditText.Value = Convert.ToString(e.Table.Rows[0]["DocNum"]);
				m_parentProdOrderDocEntryEditText.Value = Convert.ToString(e.Table.Rows[0]["DocEntry"]);
				m_prvParentProdOrderDocNum = Convert.ToString(e.Table.Rows[0]["DocNum"]);
			}
		}

		/// <summary>
		/// Before saving in Update mode with the status combo enabled, a status of L sets the
		/// extension status to C.
		/// </summary>
		private void m_okButton_Click(object sender, SboButtonEventArgs e)
		{
			if (e.BeforeAction)
			{
				if (base.FormMode != SboFormMode.Update || !m_cmbStatus.Enabled)
				{
					return;
				}
				if (m_cmbStatus.Selected.Value == "L")
				{
					m_cmbTordeniaStatus.SetSelection("C");
				}
			}
			else
			{
				// After the save the form is treated as OK, because FormMode may not have
				// switched yet when this event fires.
				EnableControl(m_btnStartProdOrderForm, CanEnableStartButton(SboFormMode.OK));
			}
		}

		/// <summary>
		/// After an item is chosen, marks the components for a BOM user-field copy on the next
		/// Validate, loads step lists for type P or clears them otherwise, and refreshes the
		/// production lines and the serial number method for the chosen code.
		/// </summary>
		private void m_itemCodeEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
		{
			if (!e.BeforeAction)
			{
				m_componentsMatrixNeedsUpdating = true;
				if (m_cmbType.Selected != null && m_cmbType.Selected.Value == "P")
				{
					SetStepListComboBoxValues(e.SelectedCodeValue);
				}
				else
				{
					m_cmbStepList.ValidValues.Clear();
					m_cmbStepList.Enabled = false;
				}
				FillProductionLineComboBox(m_warehouseEditText.Value);
				SetSerialNumberManagementMethodComboBox(e.SelectedCodeValue);
			}
		}

		/// <summary>
		/// Skipped entirely while the serial number method is being set by code.
		/// </summary>
		private void m_itemCodeEditText_Validate(object sender, ItemEventArgs e)
		{
			if (m_disableProductEvent)
			{
				return;
			}
			// The BOM copy runs once per choose-from-list, and its exceptions are logged and
			// rethrown.
			if (!e.BeforeAction && m_componentsMatrixNeedsUpdating)
			{
				m_componentsMatrixNeedsUpdating = false;
				if (!string.IsNullOrEmpty(m_itemCodeEditText.Value))
				{
					FillProductionLineComboBox(m_warehouseEditText.Value);
					try
					{
						UpdateMatrixLinesWithUserFieldsFromProductTree();
					}
					catch (Exception ex)
					{
						s_log.Error("", ex);
						throw;
					}
				}
			}
			// Every after-action Validate reads the serial number method again from the item's
			// product tree.
			if (!e.BeforeAction)
			{
				SetSerialNumberManagementMethodComboBox(m_itemCodeEditText.Value);
			}
		}

		/// <summary>
		/// Selects the product tree's serial number method and refills the pool list. Nothing
		/// happens for an empty code or an item without a product tree, and any exception is only
		/// logged at debug level.
		/// </summary>
		private void SetSerialNumberManagementMethodComboBox(string value)
		{
			try
			{
				if (!string.IsNullOrEmpty(value))
				{
					TordeniaProductTree bo = new TordeniaProductTreeProvider(base.Parent.SboConnection).GetBO(value);
					if (bo != null)
					{
						string methodValue = new TordeniaSerialNumberManagementMethodConvertor().ConvertBOPropertyToColumn(bo.SerialNumberManagementMethod).ToString();
						// The combo is only set when its value differs.
						if (m_serialNumberManagementMethodComboBox.SelectedValue != methodValue)
						{
							m_disableProductEvent = true;
							try
							{
								m_serialNumberManagementMethodComboBox.SetSelection(methodValue);
							}
							finally
							{
								m_disableProductEvent = false;
							}
						}
						FillSerialNumberPoolComboBox(value);
					}
				}
			}
			catch (Exception ex)
			{
				s_log.DebugFormat("Exception: {0}", ex.ToString());
			}
		}

		/// <summary>
		/// After a type change, type P with an item fills the step lists; anything else clears and
		/// disables them, and a non-P type with an item also copies the BOM user fields into the
		/// rows.
		/// </summary>
		private void m_typeComboBox_Select(object sender, SboComboBoxEventArgs e)
		{
			if (!e.BeforeAction)
			{
				SboComboBoxValidValue selected = m_cmbType.Selected;
				if (selected.Value == "P" && !string.IsNullOrEmpty(m_itemCodeEditText.Value))
				{
					SetStepListComboBoxValues(m_itemCodeEditText.Value);
				}
				else
				{
					m_cmbStepList.Clear();
					m_cmbStepList.Enabled = false;
				}
				if (selected.Value != "P" && !string.IsNullOrEmpty(m_itemCodeEditText.Value))
				{
					UpdateMatrixLinesWithUserFieldsFromProductTree();
				}
			}
		}

		/// <summary>
		/// Before a step list is chosen, asks whether to replace the components if row 1 has an
		/// item and an optional flag; No cancels and reapplies column enabling. After the choice,
		/// rebuilds the rows for the planned quantity. Both phases need a loaded form and a planned
		/// quantity that parses in the connection's culture.
		/// </summary>
		private void m_stepListComboBox_Select(object sender, SboComboBoxEventArgs e)
		{
			if (e.BeforeAction)
			{
				if (m_cmbStepList.Selected != null && !string.IsNullOrEmpty(m_cmbStepList.Selected.Value) && m_isLoaded && double.TryParse(m_plannedQuantityEditText.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out var val))
				{
					DialogResult dialogResult = DialogResult.Yes;
					if (m_componentsMatrix.RowCount > 0 && !string.IsNullOrEmpty(m_componentsMatrix.GetCell<SboMatrixEditTextCell>("4", 1).Value) && !string.IsNullOrEmpty(m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_OPTI", 1).Selected?.Value))
					{
						dialogResult = base.Parent.ShowMessageBoxLocalized("Logex.AddOn.ProductionOrderForm.Messages.DeleteComponents", MessageBoxButtons.YesNo);
					}
					if (dialogResult != DialogResult.Yes)
					{
						EnableColumns();
						e.Cancel = true;
					}
				}
			}
			else if (m_cmbStepList.Selected != null && !string.IsNullOrEmpty(m_cmbStepList.Selected.Value) && m_isLoaded && double.TryParse(m_plannedQuantityEditText.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out var quantity))
			{
				FillMatrixLinesWithStepList(quantity);
			}
		}

		/// <summary>
		/// Any changed item refreshes the Start button after its event.
		/// </summary>
		protected override void OnAllItemEvents(ItemEventArgs e)
		{
			base.OnAllItemEvents(e);
			if (!e.BeforeAction && e.ItemChanged)
			{
				EnableControl(m_btnStartProdOrderForm, CanEnableStartButton());
			}
		}

		/// <summary>
		/// m_isLoaded is false while the base class loads, so handlers fired by the load do not
		/// rebuild rows. After loading, combos, enabling and locking state are refreshed.
		/// </summary>
		protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
		{
			m_isLoaded = false;
			base.OnDataLoad(sboForm, e);
			if (!e.BeforeAction)
			{
				LoadData();
				m_isLoaded = true;
				EnableControl(m_btnStartProdOrderForm, CanEnableStartButton());
			}
		}

		private bool CanEnableStartButton(SboFormMode formMode)
		{
			// Start is enabled only for an unchanged (OK) order with status R and extension
			// status "P". A null extension status compares as not equal, which gives false.
			if (formMode == SboFormMode.OK && string.CompareOrdinal(m_cmbStatus.Selected.Value, "R") == 0)
			{
				return string.CompareOrdinal(m_cmbTordeniaStatus.Selected?.Value, "P") == 0;
			}
			return false;
		}

		private bool CanEnableStartButton()
		{
			return CanEnableStartButton(base.FormMode);
		}

		/// <summary>
		/// Same loaded-flag bracket as OnDataLoad, around the Add reset.
		/// </summary>
		protected override void OnAddPressed(bool beforeAction)
		{
			m_isLoaded = false;
			base.OnAddPressed(beforeAction);
			EnableFormForAdd();
			m_isLoaded = true;
		}

		/// <summary>
		/// True only when no step list is selected, and a null combo also counts as no selection.
		/// </summary>
		private bool AreColumnAllowedToChange()
		{
			return m_cmbStepList?.Selected == null;
		}

		/// <summary>
		/// Add layout: batch count editable, batch size read-only because it is derived, production
		/// line and pick list type editable, and matrix columns enabled by the step list rule.
		/// </summary>
		private void EnableFormForAdd()
		{
			EnableControl(m_nrOfProdBatchesText, enabled: true);
			EnableControl(m_prodBatchSizeText, enabled: false);
			EnableColumns();
			EnableControl(m_cmbProductionLine, enabled: true);
			EnableControl(m_cmbPickListType, enabled: true);
		}

		/// <summary>
		/// Copies U_TORDENIA_ user field values from the item's BOM lines into matching component
		/// rows, writing only cells that differ from a snapshot taken before the loop. It runs
		/// frozen, switches to the matrix pane before writing, and restores the previous pane in
		/// finally.
		/// </summary>
		private void UpdateMatrixLinesWithUserFieldsFromProductTree()
		{
			using (new Freezer(this))
			{
				int paneLevel = base.PaneLevel;
				try
				{
					DataTable dataTable = new DataTable();
					using (TordeniaDbConnection tordenia_bo_conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
					{
						DbCommand queryCommand = tordenia_bo_conn.CreateCommand(SboCommands.GetProductTreeLines(m_itemCodeEditText.Value, tordenia_bo_conn.DbCultureInfo));
						tordenia_bo_conn.DbTool.FillDataTableByDbCommand(queryCommand, dataTable, s_log);
					}

					// The XML snapshot is taken once, and cells written in the loop are not read
					// again.
					string xml = ((SAPbouiCOM.IMatrix)m_componentsMatrix.InternalSboMatrixObject).SerializeAsXML(BoMatrixXmlSelect.mxs_All);
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.LoadXml(xml);
					XmlNodeList xmlNodeList = xmlDocument.SelectNodes("Matrix/Rows/Row");
					List<string> columnIds = new List<string>();
					for (int i = 0; i < m_componentsMatrix.Columns.Count; i++)
					{
						SboMatrixColumn sboMatrixColumn = m_componentsMatrix.Columns[i];
						if (sboMatrixColumn != null)
						{
							string dataBindColumnName = sboMatrixColumn.GetDataBindColumnName();
							// Only columns bound to a U_TORDENIA_ field that also exists in the BOM
							// query result are copied. With none of these, nothing is done.
							if (!string.IsNullOrEmpty(dataBindColumnName) && dataBindColumnName.StartsWith("U_TORDENIA_") && dataTable.Columns.IndexOf(dataBindColumnName) >= 0)
							{
								columnIds.Add(sboMatrixColumn.UniqueID);
							}
						}
						else
						{
							s_log.ErrorFormat("Copy UDF from BOM: Matrix column index {0} returned NULL! Item code = {1}", i, m_itemCodeEditText.Value);
						}
					}
					if (columnIds.Count <= 0)
					{
						return;
					}
					TordeniaDictionary<string, int> occurrencesByItemCode = new TordeniaDictionary<string, int>();
					int rowCount = m_componentsMatrix.RowCount;
					for (int j = 1; j <= rowCount; j++)
					{
						string itemCode = m_componentsMatrix.GetCell<SboMatrixEditTextCell>("4", j).Value;
						// BOM lines for this row's component are ordered by ChildNum. Rows whose
						// item is not in the BOM are left alone and do not count as occurrences.
						DataRow[] bomLines = dataTable.Select("Code = " + DataSetCommandHelper.FormatAndEscapeColumnValue(itemCode, CultureInfo.InvariantCulture), "ChildNum");
						if (bomLines.Length == 0)
						{
							continue;
						}
						occurrencesByItemCode.TryGetValue(itemCode, out var occurrence);
						occurrencesByItemCode[itemCode] = ++occurrence;
						foreach (string columnId in columnIds)
						{
							object bomValue = bomLines[Math.Min(occurrence, bomLines.Length) - 1][columnId];
							string bomValueText = Convert.ToString(bomValue, Parent.SboConnection.DbCultureInfo);
							// xmlNodeList is zero-based while matrix rows start at 1, so matrix row
							// j is XML row j - 1. This mapping must be kept in step with the row
							// loop.
							XmlNode node = xmlNodeList[j - 1].SelectSingleNode("Columns/Column[ID='" + columnId + "']/Value");
							bool hasDifferences = true;
							if (node != null)
							{
								try
								{
									string innerXml = node.InnerXml;
									// Doubles are compared numerically and other values as text
									// with ordinal comparison. A value that cannot be converted
									// keeps hasDifferences true, so the cell is written.
									hasDifferences = ((!(bomValue is double)) ? (string.CompareOrdinal(bomValueText, innerXml) != 0) : (Math.Abs(Convert.ToDouble(bomValue) - Convert.ToDouble(innerXml)) >= double.Epsilon));
								}
								catch
								{
								}
							}
							if (!hasDifferences)
							{
								continue;
							}
							// The pane is only switched once a cell actually has to be written.
							if (base.PaneLevel != m_componentsMatrix.PaneLevel)
							{
								base.PaneLevel = m_componentsMatrix.PaneLevel;
							}
							SboMatrixCell cell = m_componentsMatrix.GetCell(columnId, j);
							// Edit text cells take the text. Combo cells select the value only
							// when it is not empty, and a failed selection is logged and rethrown.
							// Other cell types are skipped.
							if (!(cell is SboMatrixComboBoxCell sboMatrixComboBoxCell))
							{
								if (cell is SboMatrixEditTextCell sboMatrixEditTextCell)
								{
									sboMatrixEditTextCell.Value = bomValueText;
								}
							}
							else if (!string.IsNullOrEmpty(bomValueText))
							{
								try
								{
									sboMatrixComboBoxCell.SelectByValue(bomValueText);
								}
								catch (Exception ex2)
								{
									s_log.Error("( (SboMatrixComboBoxCell)cell ).SelectByValue( '" + bomValueText + "' )", ex2);
									throw;
								}
							}
						}
					}
				}
				finally
				{
					if (base.PaneLevel != paneLevel)
					{
						base.PaneLevel = paneLevel;
					}
				}
			}
		}

		/// <summary>
		/// Replaces the component rows with the item inputs of the selected step list for the given
		/// quantity, and does nothing without a step list or before the form has loaded.
		/// </summary>
		private void FillMatrixLinesWithStepList(double quantity)
		{
			if (m_cmbStepList.Selected == null || string.IsNullOrEmpty(m_cmbStepList.Selected.Value) || !m_isLoaded)
			{
				return;
			}
			// Rows are written from row 1 upwards, one per item input.
			int row = 1;
			using (new Freezer(this))
			{
				// The matrix is enabled for writing while m_lockEnabling blocks EnableColumns, and
				// focus is moved to the type combo if it was on the matrix.
				m_lockEnabling = true;
				m_componentsMatrix.Enabled = true;
				if (base.ActiveControl == m_componentsMatrix)
				{
					base.ActiveControl = m_cmbType;
				}
				// The quantity goes to the provider through Convert.ToInt32, which rounds to the
				// nearest integer with ties to even: 12.5 becomes 12 and 12.6 becomes 13.
				ProductionOrderStepListInputAndOutput inputAndOutput = new TordeniaProductionOrderStepListProvider(base.Parent.SboConnection).GetProductionInputAndOutputForStepList(Convert.ToInt32(m_cmbStepList.Selected.Value), Convert.ToInt32(quantity));
				int resourceCount = 0;
				// Inputs are read in reverse order.
				foreach (ProductionOrderStepListInput item in Enumerable.Reverse(inputAndOutput.InputList))
				{
					// 4 = item, 290 = resource
					if (item.ItemType != 4)
					{
						if (item.ItemType == 290)
						{
							resourceCount++;
						}
						continue;
					}
					m_componentsMatrix.GetCell<SboMatrixEditTextCell>("4", row).Value = item.ItemCode;
					m_componentsMatrix.GetCell<SboMatrixEditTextCell>("14", row).Value = item.Quantity.ToString(m_fmtProvGui);
					m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_HBLU", row).SelectByValue(item.HasToBeLinedUp ? "Y" : "N");
					m_componentsMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_QTYTOLPCT", row).Value = item.QuantityTolerancePercentage.ToString();
					m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_OWORSTARTCOND", row).SelectByValue(item.OrderStartCondition);
					// For inventory items the issue type combo is set to M when it has values and
					// a current selection that is not M.
					if (item.ItemInfo.IsInventoryItem)
					{
						SboMatrixComboBoxCell sboMatrixComboBoxCell = m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("9", row);
						if (sboMatrixComboBoxCell.ValidValuesCount > 0 && sboMatrixComboBoxCell.Selected != null && sboMatrixComboBoxCell.Selected.Value != "M")
						{
							sboMatrixComboBoxCell.SelectByValue("M");
						}
					}
					m_componentsMatrix.GetCell<SboMatrixComboBoxCell>("U_TORDENIA_OPTI", row).SelectByValue(item.Optional ? "Y" : "N");
					row++;
				}
				// Resource inputs are not written, and a warning is shown when any were found.
				if (resourceCount > 0)
				{
					Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.ProdOrderResourcesAreNotSupported", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);
				}
				// Once enabling is unlocked, EnableColumns disables the matrix, because a step
				// list is selected.
				m_lockEnabling = false;
				EnableColumns();
			}
		}

		/// <summary>
		/// Rebuilds the production line list: the NO LINE entry comes first with an empty
		/// description, then the active lines of the given warehouse as code and name.
		/// </summary>
		private void FillProductionLineComboBox(string warehouseCode)
		{
			m_cmbProductionLine.ValidValues.Clear();
			m_cmbProductionLine.ValidValues.Add("NO LINE", "");
			using (TordeniaProductionLineView tordeniaProductionLineView = new TordeniaOseProductionLineProvider(base.Parent.SboConnection).GetActiveProductionLines(new string[1]
			{
				warehouseCode
			}))
			{
				while (!tordeniaProductionLineView.EoF)
				{
					m_cmbProductionLine.ValidValues.Add(tordeniaProductionLineView.Code, tordeniaProductionLineView.Name);
					tordeniaProductionLineView.MoveNext();
				}
			}
		}

		/// <summary>
		/// Loads the item's step lists as key and description, and enables the combo only when at
		/// least one exists.
		/// </summary>
		private void SetStepListComboBoxValues(string itemCode)
		{
			using (TordeniaGetAllProductionOrderStepListsOfItemView tordeniaGetAllProductionOrderStepListsOfItemView = new TordeniaProductionOrderStepListProvider(base.Parent.SboConnection).GetAllProductionOrderStepListsOfItem(itemCode))
			{
				m_cmbStepList.ValidValues.Clear();
				if (tordeniaGetAllProductionOrderStepListsOfItemView.RecordCount > 0)
				{
					while (!tordeniaGetAllProductionOrderStepListsOfItemView.EoF)
					{
						m_cmbStepList.ValidValues.Add(tordeniaGetAllProductionOrderStepListsOfItemView.InternalKey, tordeniaGetAllProductionOrderStepListsOfItemView.Description);
						tordeniaGetAllProductionOrderStepListsOfItemView.MoveNext();
					}
					m_cmbStepList.Enabled = true;
				}
				else
				{
					m_cmbStepList.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Outside Find mode and when not locked, keeps the matrix enabled only if no step list is
		/// selected, moving focus off it before disabling. It never turns on a disabled matrix.
		/// </summary>
		private void EnableColumns()
		{
			if (base.FormMode != SboFormMode.Find && !m_lockEnabling)
			{
				bool allowed = AreColumnAllowedToChange();
				if (!allowed && base.ActiveControl == m_componentsMatrix)
				{
					base.ActiveControl = m_cmbType;
				}
				if (m_componentsMatrix.Enabled)
				{
					m_componentsMatrix.Enabled = allowed;
				}
			}
		}

		/// <summary>
		/// Called after each data load: clears the per-document state, reloads step lists and
		/// production lines for the loaded item and warehouse, applies status-based enabling, and
		/// checks whether inventory lockings exist for this order.
		/// </summary>
		private void LoadData()
		{
			m_componentsMatrixNeedsUpdating = false;
			m_prvParentProdOrderDocNum = null;
			SetStepListComboBoxValues(m_itemCodeEditText.Value);
			FillProductionLineComboBox(m_warehouseEditText.Value);
			DisableNeededControls();
			EnableColumns();
			using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
			{
				if (int.TryParse(base.DBDataSources.Get("OWOR").GetValue("DocEntry", 0), out var docEntry))
				{
					using (CollectionWithDispose<TordeniaInventoryLockingDetail> collectionWithDispose = new TordeniaInventoryLockingDetailProvider(tordeniaDbConnection).GetInventoryLockingDetailsByBase(202.ToString(), docEntry, null, false))
					{
						m_hasLockings = collectionWithDispose.Count > 0;
					}
				}
			}
		}

		/// <summary>
		/// Asks for at most one reserved serial number, which is enough to know whether any exists.
		/// </summary>
		private bool HasReservations()
		{
			return GetReservedSerialNumbers(1, base.Parent.SboConnection).Count > 0;
		}

		/// <summary>
		/// Returns up to resultsLimit serial numbers with status R that are reserved for this order
		/// under base type string 202; an order without a positive DocEntry gives an empty list.
		/// </summary>
		private List<TordeniaSerialNumber> GetReservedSerialNumbers(int resultsLimit, TordeniaDbConnection connection)
		{
			List<TordeniaSerialNumber> list = new List<TordeniaSerialNumber>();
			int productionOrderDocEntry = GetProductionOrderDocEntry();
			if (productionOrderDocEntry > 0)
			{
				TordeniaSerialNumberProvider tordeniaSerialNumberProvider = new TordeniaSerialNumberProvider(connection);
				DbQueryBuilder dbQueryBuilder = connection.DbTool.GetQueryBuilder(false);
				// The filter is built with escaped column names and typed values through the
				// connection's query builder.
				dbQueryBuilder.EscColumnName("Status").Eq.String_("R").And.EscColumnName("ReservationBaseType")
					.Eq.String_(202.ToString())
					.And.EscColumnName("ReservationBaseEntry")
					.Eq.Append(productionOrderDocEntry);
				tordeniaSerialNumberProvider.GetBOsByWhereClause(s_log, dbQueryBuilder.ToString(), null, resultsLimit, false, list, false);
			}
			return list;
		}

		/// <summary>
		/// DisableControlsByStatus runs second, so the production line state it sets is the one
		/// that remains.
		/// </summary>
		private void DisableNeededControls()
		{
			DisableProductionLine();
			DisableControlsByStatus();
		}

		/// <summary>
		/// Outside Find mode the production line is editable unless the extension status is S.
		/// </summary>
		private void DisableProductionLine()
		{
			if (base.FormMode != SboFormMode.Find)
			{
				if (m_cmbTordeniaStatus.Selected != null && string.CompareOrdinal(m_cmbTordeniaStatus.Selected.Value, "S") == 0)
				{
					EnableControl(m_cmbProductionLine, enabled: false);
				}
				else
				{
					EnableControl(m_cmbProductionLine, enabled: true);
				}
			}
		}

		/// <summary>
		/// Find mode disables the added combos. Any status other than P locks the header fields,
		/// the parent order and the batch fields; status P or no status unlocks them, with batch
		/// size kept read-only.
		/// </summary>
		private void DisableControlsByStatus()
		{
			if (base.FormMode == SboFormMode.Find)
			{
				EnableControl(m_cmbProductionLine, enabled: false);
				EnableControl(m_cmbStepList, enabled: false);
				EnableControl(m_cmbPickListType, enabled: false);
			}
			else if (m_cmbStatus.Selected != null && "P" != m_cmbStatus.Selected.Value)
			{
				EnableControl(m_cmbProductionLine, enabled: false);
				EnableControl(m_cmbStepList, enabled: false);
				m_plannedQuantityEditText.Enabled = false;
				m_warehouseEditText.Enabled = false;
				m_itemCodeEditText.Enabled = false;
				m_parentProdOrderDocNumEditText.Enabled = false;
				m_parentProdOrderButton.Enabled = false;
				EnableControl(m_nrOfProdBatchesText, enabled: false);
				EnableControl(m_prodBatchSizeText, enabled: false);
				EnableControl(m_cmbPickListType, enabled: false);
			}
			else
			{
				EnableControl(m_cmbProductionLine, enabled: true);
				EnableControl(m_cmbStepList, enabled: true);
				m_plannedQuantityEditText.Enabled = true;
				m_warehouseEditText.Enabled = true;
				m_itemCodeEditText.Enabled = true;
				m_parentProdOrderDocNumEditText.Enabled = true;
				m_parentProdOrderButton.Enabled = true;
				EnableControl(m_nrOfProdBatchesText, enabled: true);
				EnableControl(m_prodBatchSizeText, enabled: false);
				EnableControl(m_cmbPickListType, enabled: true);
			}
		}

		/// <summary>
		/// Changes Enabled and the editable auto-managed attribute together, and does nothing for
		/// null or a control already in the wanted state. A focused combo or edit text is
		/// deactivated before it is disabled.
		/// </summary>
		private void EnableControl(SboControl ctrl, bool enabled)
		{
			if (ctrl == null || ctrl.Enabled == enabled)
			{
				return;
			}
			if (ctrl.Enabled && !enabled && base.ActiveControl == ctrl)
			{
				if (ctrl is SboComboBox sboComboBox)
				{
					sboComboBox.Active = false;
				}
				else if (ctrl is SboEditText sboEditText)
				{
					sboEditText.Active = false;
				}
			}
			ctrl.Enabled = enabled;
			if (enabled)
			{
				ctrl.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_True);
			}
			else
			{
				ctrl.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, -1, BoModeVisualBehavior.mvb_False);
			}
		}

		/// <summary>
		/// Logger for this class, shared by all instances.
		/// </summary>
		private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Builds the SQL for the logistic unit IDs of advance shipping notices based on a
		/// production order, with escaped names and formatted values, ordered by ID.
		/// </summary>
		private static class BuildQuery
		{
			internal static string GetAdvanceShippingNotices(int docEntry, CultureInfo cultureInfo)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "LogUnitIdentKey"));
				stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ASND"));
				stringBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(202.ToString(), cultureInfo));
				stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
				stringBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "LogUnitIdentKey"));
				return stringBuilder.ToString();
			}
		}

		/// <summary>
		/// IDs and layout values that match the literals used in Initialize and the field helpers.
		/// </summary>
		internal static class Definitions
		{
			public const int LEFT_STATIC_TEXT = 10;

			public const int LEFT_EDIT_FIELD = 165;

			public const int WIDTH_EDIT_FIELD = 100;

			public const int VERTICAL_SPACE_BETWEEN_ITEMS = 15;

			public const string OK_BUTTON_ID = "1";

			public const string BUTTON_CANCEL_ID = "2";

			public const string TYPE_COMBOBOX_ID = "20";

			public const string STATUS_COMBOBOX_ID = "10";

			public const string ITEM_CODE_EDIT_TEXT_ID = "6";

			public const string PLANNED_QUANTITY_EDIT_TEXT_ID = "12";

			public const string DOCNUM_TEXT_ID = "18";

			public const string WAREHOUSE_EDIT_TEXT_ID = "78";

			public const string WAREHOUSE_STATIC_TEXT_ID = "77";

			public const string LBL_ROUTING_DATE_CALCULATION_ID = "255000116";

			public const string TXT_ROUTING_DATE_CALCULATION_ID = "255000117";

			public const string COMPONENTS_MATRIX_ID = "37";

			public const string STEP_LIST_COMBO_ID = "TORDENIA_00001";

			public const string TORDENIA_STATUS_COMBO_ID = "TORDENIA_00002";

			public const string PRODUCTION_LINE_COMBO_ID = "TORDENIA_00003";

			public const string REMARKS_TAB_CONTROL_ID = "36";

			public const string FENSANIX_TAB_CONTROL_ID = "TORDENIA_00004";

			public const int FENSANIX_PANE_LEVEL_VALUE = 10;

			public const string PARENT_PRODORDER_STATIC_TEXT_ID = "TORDENIA_0005";

			public const string PARENT_PRODORDER_DOCNUM_TEXT_ID = "TORDENIA_0006";

			public const string PARENT_PRODORDER_LINKED_BUTTON_ID = "TORDENIA_0007";

			public const string PARENT_PRODORDER_BUTTON_ID = "TORDENIA_0008";

			public const string PARENT_PRODORDER_DOCENTRY_TEXT_ID = "TORDENIA_0009";

			public const string PRINT_SSCC_LABELS_BUTTON_ID = "TORDENIA_0010";

			public const string NR_OF_PROD_BATCHES_LABEL_ID = "TORDENIA_LBL001";

			public const string NR_OF_PROD_BATCHES_TEXT_ID = "TORDENIA_TXT001";

			public const string PROD_BATCH_SIZE_LABEL_ID = "TORDENIA_LBL002";

			public const string PROD_BATCH_SIZE_TEXT_ID = "TORDENIA_TXT002";

			public const string BTN_GEN_PICKLIST_PROPOSAL = "TORDENIA_B_01";

			public const string BTN_GEN_WEIGH_ORDER = "TORDENIA_B_02";

			public const string BTN_VIEW = "TORDENIA_B_04";

			public const string BTN_PROD_ORDER_FORM = "TORDENIA_B_05";

			public const string LBL_PICK_LIST_TYPE = "TORDENIA_L_01";

			public const string CMB_PICK_LIST_TYPE = "TORDENIA_E_02";

			public const string BTN_PRE_PRINT_ITREM_LABELS = "TORDENIA_B_06";

			public const string COLUMN_ITEM_CODE_ID = "4";

			public const string COLUMN_BASE_QUANTITY_ID = "2";

			public const string COLUMN_LINE_NUM_ID = "0";

			public const string COLUMN_ISSUE_TYPE_ID = "9";

			public const string COLUMN_PLANNED_QUANTITY_ID = "14";

			public const string COLUMN_WAREHOUSE_ID = "10";

			public const string COLUMN_HAS_TO_BE_LINED_UP_ID = "U_TORDENIA_HBLU";

			public const string COLUMN_QUANTITY_PICKED_ID = "U_TORDENIA_QTYP";

			public const string COLUMN_OPTIONAL_ID = "U_TORDENIA_OPTI";

			public const string COLUMN_QUANTITY_TOLERANCE_PERCENTAGE_ID = "U_TORDENIA_QTYTOLPCT";

			public const string COLUMN_ORDER_START_CONDITION_ID = "U_TORDENIA_OWORSTARTCOND";

			public const string SERIAL_NUMBER_MANAGEMENT_METHOD_STATIC_TEXT_ID = "ST_SNMM";

			public const string SERIAL_NUMBER_MANAGEMENT_METHOD_COMBO_BOX_ID = "CMB_SNMM";

			public const string SERIAL_NUMBER_POOL_STATIC_TEXT_ID = "ST_SNPL";

			public const string SERIAL_NUMBER_POOL_COMBO_BOX_ID = "CMB_SNPL";
		}

		/// <summary>
		/// One name per View entry; their ordinal values 0 to 3 are the strings compared in
		/// m_btnView_Select.
		/// </summary>
		private enum ViewOptions
		{
			OpenPickListProposals,
			OpenPickLists,
			StockLocking,
			OpenWeighOrder
		}
	}
}

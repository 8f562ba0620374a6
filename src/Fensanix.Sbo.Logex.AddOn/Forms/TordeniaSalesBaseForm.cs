/*
 * Adds Tordenia pick list features to a sales document form whose header comes from the OINV data
 * source: a pick list type combo, a button that generates pick list proposals, and a View
 * button-combo. Initialize builds the combo from a pick list types query and binds it to the
 * document field U_TORDENIA_PLTY. InitializeCreatePickListProposalButton adds both buttons once
 * and resolves the warehouse column of the lines matrix, which the button's click handler reads.
 * Each handler reads DocEntry from OINV row 0 and runs its queries inside a transaction scope with
 * an open connection, completing the scope only after all reads or generation succeed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.ButtonComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data;
using SAPbouiCOM;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Sales form that hides the base class's line column settings and adds pick list creation and
    /// viewing on top of the select-stock button form.
    /// </summary>
    public class TordeniaSalesBaseForm: TordeniaSelectStockButtonFormBase
    {
        /// <summary>
        /// Logger passed to every SboRecordsetHelper.RunQuery call and to the error factory used by
        /// the click handler.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #region Private Constants

        /// <summary>
        /// SBO item IDs and layout values for this form; the TORDENIA_ IDs name items this class
        /// adds, the numeric ones name existing form items it reads or positions against.
        /// </summary>
        private static class Defs
        {
            public const string ORDER_LINES_MATRIX_ID = "38"; //Rows

            public const string ORDER_LINES_WHSCODE_COLUMN_ID = "24";

            public const string TXT_CARD_CODE = "4";

            public const string COMBOBOX_COPY_FROM_ID = "10000330";

            public const string BTN_GEN_PICKLIST_PROPOSAL = "TORDENIA_B001";
            public const string BTN_OPEN_PICKLIST_PROPOSALS = "TORDENIA_B_02";
            public const string BTN_OPEN_PICKLISTS = "TORDENIA_B_03";
            public const string BTN_VIEW = "TORDENIA_B_04";

            public const string COMBOBOX_CURRENCY_ID = "70";

            public const string TXT_NUMATCARD_ID = "14";

            public const string LBL_PICK_LIST_TYPE = "TORDENIA_L_01";
            public const string CMB_PICK_LIST_TYPE = "TORDENIA_E_02";

            /// <summary>
            /// Pixels added to the currency combo's Y to place the pick list type row below it.
            /// </summary>
            public const int VERTICAL_SPACING = 16;
        }

        /// <summary>
        /// The numeric values, as strings, are the keys of the View combo entries and are compared
        /// against the selected value in m_btnView_Select.
        /// </summary>
        private enum ViewOptions { OpenPickListProposals = 0, OpenPickLists = 1, StockLocking = 2 }

        #endregion

        #region Private Members

        /// <summary>
        /// Warehouse column of the lines matrix; stays null until
        /// InitializeCreatePickListProposalButton runs, and the create-proposal click handler reads
        /// it for every row.
        /// </summary>
        private SboMatrixEditTextColumn m_orderLines_WhsCode;

        /// <summary>
        /// Besides holding the button, a non-null value tells
        /// InitializeCreatePickListProposalButton that the buttons already exist.
        /// </summary>
        private SboButton m_btnCreatePickListProposal;
        private SboButtonCombo m_btnView;

        private SboStaticText m_lblPickListType;
        private SboComboBox m_cmbPickListType;

        #endregion

        #region Protected Members

        #region Other overrided

        /// <summary>
        /// The four overrides in this region return null, so this form gives the base class no item
        /// code, warehouse, quantity or select-stock localization key.
        /// </summary>
        protected override string m_linesMatrixItemCodeColumnID
        {
            get { return null; }
        }

        protected override string m_linesMatrixWarehouseColumnID
        {
            get { return null; }
        }

        protected override string m_linesMatrixQuantityColumnID
        {
            get { return null; }
        }

        protected override string m_btnSelectStockLocalizationKey
        {
            get { return null; }
        }

        #endregion

        #region New

        /// <summary>
        /// Only the matrix ID is supplied to the base class; the unit-of-measure and line quantity
        /// column IDs below are null.
        /// </summary>
        protected override string m_linesMatrixID
        {
            get { return Defs.ORDER_LINES_MATRIX_ID; }
        }

        protected override string m_linesMatrixUomCodeColumnID
        {
            get { return null; }
        }

        protected override string m_linesMatrixLineQuantityColumnID
        {
            get { return null; }
        }

        #endregion

        #endregion

        #region C'tor

        /// <summary>
        /// Starting with a null button lets the first call to
        /// InitializeCreatePickListProposalButton create the controls.
        /// </summary>
        public TordeniaSalesBaseForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) 
        {
            m_btnCreatePickListProposal = null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Calls base.Initialize first, then adds the pick list type combo and its label next to
        /// existing header items.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            SboComboBox cmbCurrency = Controls.Get<SboComboBox>(Defs.COMBOBOX_CURRENCY_ID);
            SboEditText editTextNumAtCard = Controls.Get<SboEditText>(Defs.TXT_NUMATCARD_ID);
            m_cmbPickListType = Controls.Add<SboComboBox>(Defs.CMB_PICK_LIST_TYPE);
            // X follows the NumAtCard edit text and Y is one spacing below the currency combo; a
            // currency combo at Y=100 puts the new combo at Y=116.
            m_cmbPickListType.Location = new Point(editTextNumAtCard.Location.X, cmbCurrency.Location.Y + Defs.VERTICAL_SPACING);
            m_cmbPickListType.Size = new Size(editTextNumAtCard.Size.Width, editTextNumAtCard.Size.Height);
            // Changing the pick list type counts as a document change for the form mode.
            m_cmbPickListType.AffectsFormMode = true;
            m_cmbPickListType.DisplayValidValueDescription = true;
            //bind picklist types to combobox options
            using (var trans = TordeniaDbConnection.GetNewTransactionScope())
            using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            {
                string pickListTypesQuery = SboCommands.GetPickListTypes(dbConnection.DbCultureInfo);
                using (var pickListTypes = SboRecordsetHelper.RunQuery(s_log, pickListTypesQuery, dbConnection))
                {
                    // A blank first entry lets the document have no pick list type.
                    m_cmbPickListType.ValidValues.Add("", "");
                    while (!pickListTypes.EoF)
                    {
                        // Each row adds Code as the stored value and Name as the description,
                        // which is what the combo shows because DisplayValidValueDescription is
                        // set.
                        m_cmbPickListType.ValidValues.Add(
                            pickListTypes.GetTypedValue<string>("Code"),
                            pickListTypes.GetTypedValue<string>("Name"));
                        pickListTypes.MoveNext();
                    }
                }
                // Reached only when the query loop finishes; an exception skips Complete and
                // leaves the scope uncompleted.
                trans.Complete();
            }
            // Binds only after the valid values are filled, so the combo's value is read from and
            // written to OINV.U_TORDENIA_PLTY.
            m_cmbPickListType.BindToDataSource("OINV", "U_TORDENIA_PLTY");

            m_lblPickListType = Controls.Add<SboStaticText>(Defs.LBL_PICK_LIST_TYPE);
            // The label takes the currency combo's X and size and the pick list combo's Y, putting
            // it on the same row as the new combo.
            m_lblPickListType.Location = new Point(cmbCurrency.Location.X, m_cmbPickListType.Location.Y);
            m_lblPickListType.Size = new Size(cmbCurrency.Size.Width, cmbCurrency.Size.Height);
            m_lblPickListType.LinkTo = Defs.CMB_PICK_LIST_TYPE;
            m_lblPickListType.Caption = "Pick list type";
            m_lblPickListType.LocalizationKey = "Logex.AddOn.SalesInvoiceForm.LblPickListType";
        }

        public void InitializeCreatePickListProposalButton()
        {
            // Makes the method safe to call repeatedly: after the first call it returns without
            // adding the items again.
            if (m_btnCreatePickListProposal != null)
                return;

            m_orderLines_WhsCode = m_linesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.ORDER_LINES_WHSCODE_COLUMN_ID);//24

            SboComboBox cmbCopyFrom = Controls.Get<SboComboBox>(Defs.COMBOBOX_COPY_FROM_ID);//10000330

            //Create PickList button
            m_btnCreatePickListProposal = Controls.Add<SboButton>(Defs.BTN_GEN_PICKLIST_PROPOSAL);
            m_btnCreatePickListProposal.Size = new Size(120, cmbCopyFrom.Height);
            // Placed 125 pixels from the copy-from combo while 120 wide, leaving a 5 pixel gap;
            // with a multiplier of 1 and the combo at X=500 the button lands at X=375, and the
            // multiplier sets the direction of the offset.
            m_btnCreatePickListProposal.Location = cmbCopyFrom.Location + new Size(TextDirectionMultiplier() * -125, 0);
            m_btnCreatePickListProposal.LinkTo = Defs.COMBOBOX_COPY_FROM_ID;
            m_btnCreatePickListProposal.Caption = "Create PickList Proposal";
            m_btnCreatePickListProposal.LocalizationKey = "Logex.AddOn.SalesBaseForm.BtnCreatePickListProposal";
            // The first call makes the button non-editable in every form mode, and the second
            // re-enables it in OK mode only; the order matters because the later call overrides OK
            // mode.
            m_btnCreatePickListProposal.InternalSboItemObject.SetAutoManagedAttribute(
                BoAutoManagedAttr.ama_Editable,
                (int)BoAutoFormMode.afm_All,
                BoModeVisualBehavior.mvb_False);
            m_btnCreatePickListProposal.InternalSboItemObject.SetAutoManagedAttribute(
                BoAutoManagedAttr.ama_Editable,
                (int)BoAutoFormMode.afm_Ok,
                BoModeVisualBehavior.mvb_True);
            m_btnCreatePickListProposal.Click += m_btnCreatePickListProposal_Click;

            //View combo
            m_btnView = Controls.Add<SboButtonCombo>(Defs.BTN_VIEW);
            m_btnView.Size = new Size(120, m_btnCreatePickListProposal.Height);
            // Stepped another 125 pixels in the same direction from the create button, so the
            // three items sit in a row.
            m_btnView.Location = m_btnCreatePickListProposal.Location + new Size(TextDirectionMultiplier() * -125, 0);
            m_btnView.LinkTo = Defs.COMBOBOX_COPY_FROM_ID;
            m_btnView.Caption = "View";
            m_btnView.LocalizationKey = "Logex.AddOn.SalesForm.BtnView";
            // Choosing a view option opens other forms and does not mark the document as changed.
            m_btnView.AffectsFormMode = false;
            m_btnView.Select += m_btnView_Select;
            m_btnView.DisplayValidValueDescription = true;
            // Entries get keys "0", "1" and "2" from ViewOptions, with localized descriptions
            // shown to the user.
            m_btnView.ValidValues.AddLocalizedDescription(
                ((int)ViewOptions.OpenPickListProposals).ToString(),
                "Logex.AddOn.SalesForm.BtnOpenPickListProposals",
                Parent.ScreenLocalizer);
            m_btnView.ValidValues.AddLocalizedDescription(
                ((int)ViewOptions.OpenPickLists).ToString(),
                "Logex.AddOn.SalesForm.BtnOpenPickLists",
                Parent.ScreenLocalizer);
            m_btnView.ValidValues.AddLocalizedDescription(
                ((int)ViewOptions.StockLocking).ToString(),
                "Logex.AddOn.SalesForm.BtnTordeniaStockLocking",
                Parent.ScreenLocalizer);
            // Same mode rule as the create button: usable only when the form is in OK mode.
            m_btnView.InternalSboItemObject.SetAutoManagedAttribute(
                BoAutoManagedAttr.ama_Editable,
                (int)BoAutoFormMode.afm_All,
                BoModeVisualBehavior.mvb_False);
            m_btnView.InternalSboItemObject.SetAutoManagedAttribute(
                BoAutoManagedAttr.ama_Editable,
                (int)BoAutoFormMode.afm_Ok,
                BoModeVisualBehavior.mvb_True);
        }

        #endregion

        #region Private Methods

        private void m_btnView_Select(object sender, SboButtonComboBoxEventArgs e)
        {
            // Runs only on the after-action event and only if an option is selected; the
            // before-action pass is ignored.
            if (!e.BeforeAction && m_btnView.Selected != null)
            {
                string viewTypeValue = m_btnView.Selected.Value;

                if (viewTypeValue == ((int)ViewOptions.OpenPickListProposals).ToString())
                {
                    // DocEntry of the current document, read from row 0 of the OINV header data
                    // source.
                    int docEntry = Convert.ToInt32(DBDataSources.Get("OINV").GetValue("DocEntry", 0));
                    List<int> existingPickListProposalDocEntries = new List<int>();

                    using (var trans = TordeniaDbConnection.GetNewTransactionScope())
                    using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                    {
                        // The document is passed as a sales invoice reference regardless of the
                        // form's actual object type.
                        string query = SboCommands.GetQueryGetAllPickListProposalEntriesFromDocument(
                            new DocumentRef(SboObjectType.SalesInvoice, docEntry), dbConnection.DbCultureInfo);

                        using (var rs = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                        {
                            while (!rs.EoF)
                            {
                                int pickListProposalEntry = rs.GetTypedValue<int>("DocEntry");
                                // Keeps each proposal entry once even when the query returns it on
                                // several rows; the order of first appearance is kept.
                                if (!existingPickListProposalDocEntries.Contains(pickListProposalEntry))
                                    existingPickListProposalDocEntries.Add(pickListProposalEntry);

                                rs.MoveNext();
                            }
                        }

                        trans.Complete();
                    }

                    // One proposal opens directly in its own form, none gives a status bar
                    // message, and several open the generated list form with the entries as the
                    // proposal list.
                    if (existingPickListProposalDocEntries.Count == 1)
                        TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, existingPickListProposalDocEntries[0]);
                    else if (existingPickListProposalDocEntries.Count == 0)
                        Parent.SetStatusBarMessageLocalized(
                            "Logex.AddOn.Errors.NoOpenPickListProposalsFound",
                            SboStatusBarMessageTime.Medium,
                            SboStatusBarMessageType.None);
                    else
                        TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, true, null, existingPickListProposalDocEntries, null);
                }
                else if (viewTypeValue == ((int)ViewOptions.OpenPickLists).ToString())
                {
                    int docEntry = Convert.ToInt32(DBDataSources.Get("OINV").GetValue("DocEntry", 0));
                    List<int> existingPickListDocEntries = new List<int>();

                    using (var trans = TordeniaDbConnection.GetNewTransactionScope())
                    using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                    {
                        string query = SboCommands.GetQueryGetAllPickListEntriesFromDocument(
                            new DocumentRef(SboObjectType.SalesInvoice, docEntry), dbConnection.DbCultureInfo);

                        using (var rs = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                        {
                            while (!rs.EoF)
                            {
                                int pickListEntry = rs.GetTypedValue<int>("DocEntry");
                                if (!existingPickListDocEntries.Contains(pickListEntry))
                                    existingPickListDocEntries.Add(pickListEntry);

                                rs.MoveNext();
                            }
                        }

                        trans.Complete();
                    }

                    // Same branching as for proposals, except several pick lists are passed in the
                    // last argument, the pick list slot, with the proposal slot null.
                    if (existingPickListDocEntries.Count == 1)
                        TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, null, existingPickListDocEntries[0]);
                    else if (existingPickListDocEntries.Count == 0)
                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenPickListsFound",
                            SboStatusBarMessageTime.Medium, SboStatusBarMessageType.None);
                    else
                        TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(
                            this, true, null, null, existingPickListDocEntries);
                }
                else if (viewTypeValue == ((int)ViewOptions.StockLocking).ToString())
                {
                    // No query here: the locked quantity form receives the document's DocEntry and
                    // ObjType straight from OINV.
                    SboDBDataSource sboDbDataSource = DBDataSources.Get("OINV");
                    int docEntry = Convert.ToInt32(sboDbDataSource.GetValue("DocEntry", 0));
                    string objType = sboDbDataSource.GetValue("ObjType", 0);
                    TordeniaFormFactory.Me.CreateTordeniaLockedQuantityForm(null, docEntry, objType);
                }
            }
        }

        private void m_btnCreatePickListProposal_Click(object sender, SboButtonEventArgs e)
        {
            SboDBDataSource sboDbDataSource = DBDataSources.Get("OINV");

            // Proposals require inventory status "O" and a form in OK mode, meaning no unsaved
            // edits; otherwise a localized error is shown and nothing is generated.
            if (sboDbDataSource.GetValue("InvntSttus", 0) != "O" || FormMode != SboFormMode.OK)
            {
                Parent.SetStatusBarErrorMessageLocalized(
                    FensanixErrors.PickListProposalCanOnlyBeCreatedFromOpenUnchangedDocument(s_log));
                return;
            }

            int docEntry = Convert.ToInt32(sboDbDataSource.GetValue("DocEntry", 0));
            List<string> whsCodesFromMatrix = new List<string>();
            // Matrix rows are 1-based; rows with warehouses 01, 02, 01 and an empty cell give the
            // list [01, 02].
            for (int row = 1; row <= m_linesMatrix.RowCount; row++)
            {
                string whsCode = m_orderLines_WhsCode.GetCell(row).Value;
                if (!string.IsNullOrEmpty(whsCode) && !whsCodesFromMatrix.Contains(whsCode))
                    whsCodesFromMatrix.Add(whsCode);
            }

            // The same single-document collection is reused for every warehouse.
            var salesInvoices = new Collection<DocumentRef>();
            salesInvoices.Add(new DocumentRef(SboObjectType.SalesInvoice, docEntry));
            List<int> documentEntries = new List<int>();

            using (var trans = TordeniaDbConnection.GetNewTransactionScope())
            using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            {
                var pickListPropProv = new Data.Providers.TordeniaPickListProposalProviderBase(dbConnection);
                var warehouseProvider = new Data.Providers.TordeniaOseWarehouseProvider(dbConnection);

                foreach (string whsCode in whsCodesFromMatrix)
                {
                    // Each SBO warehouse code is mapped to its Tordenia warehouse code before
                    // generation, and every resulting proposal entry is appended to
                    // documentEntries.
                    string tordeniaWarehousecode = warehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(whsCode);
                    documentEntries.AddRange(
                        pickListPropProv.GeneratePickListProposalsForSalesOrders(salesInvoices, tordeniaWarehousecode));
                }

                // Completed only after all warehouses are processed; a failure for any warehouse
                // leaves the whole scope uncompleted.
                trans.Complete();
            }

            // Exactly one generated proposal opens in its own form; any other count, zero
            // included, goes to the generated proposal list form.
            if (documentEntries.Count == 1)
                TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, documentEntries[0]);
            else
                TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, false, null, documentEntries, null);
        }

        #endregion

    }

}

/*
 * Adds an alternative pick list proposal button to a warehouse transfer request form, depending on
 * a configuration flag. Initialize reads the flag once. When the flag is set, it hides the
 * standard button and puts an identical replacement in its place. The replacement's click handler
 * accepts only an open document in OK mode and may ask the user to confirm. It collects the
 * distinct source warehouses from the lines matrix. It then either generates proposals directly,
 * or first turns them into readied pick lists, updates the transfer request for full pallets and
 * generates the proposals again. The number of proposal entries returned decides whether one
 * proposal, a list of proposals or a status message is shown.
 */
using System.Globalization;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Garritix.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.ComponentModel;
using System.Reflection;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Forms
{
    /// <summary>
    /// Binds this class to forms of type 1250000940 and adds logic to the existing form.
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "1250000940")]
    public class TordeniaWhsTransferRequestFormGarritix : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private static class Defs
        {
            public const string BTN_OK_ID = "1";

            public const string ORDER_LINES_MATRIX_ID = "23";
            public const string ORDER_LINES_ITEMCODE_COLUMN_ID = "1";
            public const string ORDER_LINES_QTY_COLUMN_ID = "10";
            public const string ORDER_LINES_WHSCODE_COLUMN_ID = "5";
            public const string ORDER_LINES_FROM_WHSCODE_COLUMN_ID = "1470001039";

            public const string TXT_CARD_CODE = "3";
            public const string TXT_DOCNUM = "11";

            public const string COMBOBOX_COPY_TO_ID = "1250000073";

            public const string BTN_GEN_PICKLIST_PROPOSAL = "TORDENIA_0001";
            public const string BTN_GEN_PICKLIST_PROPOSAL_NEW = "GARRITIX_0001";
        }

        #region controls 

        private SboMatrix m_orderLinesMatrix;
        private SboMatrixEditTextColumn m_orderLines_ItemCode;
        private SboMatrixEditTextColumn m_orderLines_FromWhsCode;

        private SboButton m_btnCreatePickListProposalStandard;
        private SboButton m_btnCreatePickListProposalNew;

        private SboEditText m_cardCodeEditText;
        private SboEditText m_docNumEditText;

        private SboButton m_btnOK;

        #endregion

        CultureInfo m_fmtProvGui;
        /// <summary>
        /// Read once in Initialize. While it is false, no replacement button is created and no
        /// click handler is attached.
        /// </summary>
        bool m_updateInventoryTransferRequestsForFullPalletRefill;

        public TordeniaWhsTransferRequestFormGarritix(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
            
        }

        public override void Initialize()
        {
            base.Initialize();

            // Cloning keeps the separator changes below from altering the shared Parent.Language
            // instance.
            m_fmtProvGui = (CultureInfo)Parent.Language.Clone();
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            m_cardCodeEditText = Controls.Get<SboEditText>(Defs.TXT_CARD_CODE);
            m_docNumEditText = Controls.Get<SboEditText>(Defs.TXT_DOCNUM);
            m_btnOK = Controls.Get<SboButton>(Defs.BTN_OK_ID);
            m_orderLinesMatrix = Controls.Get<SboMatrix>(Defs.ORDER_LINES_MATRIX_ID);
            m_orderLines_ItemCode = m_orderLinesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.ORDER_LINES_ITEMCODE_COLUMN_ID);
            m_orderLines_FromWhsCode = m_orderLinesMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.ORDER_LINES_FROM_WHSCODE_COLUMN_ID);

            // The configuration flag is read over an SBO connection in its own completed
            // transaction scope.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var dbc = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    var whsProvider = new TordeniaGarritixGeneralProvider(dbc);

                    m_updateInventoryTransferRequestsForFullPalletRefill = whsProvider.Config_UpdateInventoryTransferRequestsForFullPalletRefill();
                }

                scope.Complete();
            }

            if (m_updateInventoryTransferRequestsForFullPalletRefill)
            {
                // init
                SboComboBox copyToCombo = Controls.Get<SboComboBox>(Defs.COMBOBOX_COPY_TO_ID);
                // The standard button is hidden, not removed, so its size, location, link, caption
                // and localization key can be copied to the replacement.
                m_btnCreatePickListProposalStandard = Controls.Get<SboButton>(Defs.BTN_GEN_PICKLIST_PROPOSAL);
                m_btnCreatePickListProposalStandard.Visible = false;

                m_btnCreatePickListProposalNew = Controls.Add<SboButton>(Defs.BTN_GEN_PICKLIST_PROPOSAL_NEW);
                m_btnCreatePickListProposalNew.Size = m_btnCreatePickListProposalStandard.Size;
                m_btnCreatePickListProposalNew.Location = m_btnCreatePickListProposalStandard.Location;
                m_btnCreatePickListProposalNew.LinkTo = m_btnCreatePickListProposalStandard.LinkTo;
                m_btnCreatePickListProposalNew.Caption = m_btnCreatePickListProposalStandard.Caption;
                m_btnCreatePickListProposalNew.LocalizationKey = m_btnCreatePickListProposalStandard.LocalizationKey;

                // Same order as in the other forms: disable in all modes, then re-enable in OK
                // mode only, so the button works only on an unchanged document.
                m_btnCreatePickListProposalNew.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_All, SAPbouiCOM.BoModeVisualBehavior.mvb_False);
                m_btnCreatePickListProposalNew.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_Ok, SAPbouiCOM.BoModeVisualBehavior.mvb_True);

                m_btnCreatePickListProposalNew.Click += m_btnCreatePickListProposalNew_Click;
            }
        }

        protected override void OnFormLoad(SboForm sender, CancelEventArgs e)
        {
            base.OnFormLoad(sender, e);
        }
        

        private void m_btnCreatePickListProposalNew_Click(object sender, SboButtonEventArgs e)
        {
            // OWTQ holds the document header (row 0) and WTQ1 the document lines.
            SboDBDataSource ds = DBDataSources.Get("OWTQ");
            SboDBDataSource dsLines = DBDataSources.Get("WTQ1");

            // Proposals are created only when the document status is "O" and there are no pending
            // edits (OK mode). Anything else shows an error and stops.
            if (ds.GetValue("DocStatus", 0) != "O"
                || FormMode != SboFormMode.OK)
            {
                Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.PickListProposalCanOnlyBeCreatedFromOpenUnchangedDocument(s_log));
                return;
            }

            // Any line with a value in U_TORDENIA_SLUI makes the user confirm before proposals are
            // generated.
            bool containsLoadingUnit = false;
            // Rows of the line data source are 0-based. The scan stops at the first row with a
            // non-empty value.
            for (int r = 0; r < dsLines.Size; r++)
            {
                if (!string.IsNullOrEmpty(dsLines.GetValue("U_TORDENIA_SLUI", r)))
                {
                    containsLoadingUnit = true;
                    break;
                }
            }

            if(containsLoadingUnit)
            {
                // Answering No ends the whole operation. Yes continues to the next question.
                DialogResult resultChooseLoadType = Parent.ShowMessageBoxLocalized("Logex.AddOn.TordeniaWhsTransferRequestFormGarritix.ContainsAdditionalLines", MessageBoxButtons.YesNo);
                if(resultChooseLoadType == DialogResult.No)
                {
                    return;
                }
            }

            // user chooses whether full pallets are consolidated
            DialogResult result = Parent.ShowMessageBoxLocalized("Logex.AddOn.TordeniaWhsTransferRequestFormGarritix.ConsolidateFullPallets", MessageBoxButtons.YesNoCancel);

            // Cancel stops. Yes selects the full-pallet branch, and No generates proposals
            // directly.
            if (result == DialogResult.Cancel)
                return;

            bool fullPallets = (result == DialogResult.Yes);
            int docEntry = Convert.ToInt32(ds.GetValue("DocEntry", 0));

            // get list of source warehouses
            List<string> sourceWhsList = new List<string>();
            // Matrix rows are 1-based. Only the last row is skipped, and only when its item code
            // is empty. An empty item code on any other row is still read.
            for (int i = 1; i <= m_orderLinesMatrix.RowCount; i++)
            {
                if (i == m_orderLinesMatrix.RowCount && string.IsNullOrEmpty(m_orderLines_ItemCode.GetCell(i).Value))
                {
                    continue;
                }

                string whsLine = m_orderLines_FromWhsCode.GetCell(i).Value;

                // This keeps distinct, non-empty warehouse codes in first-seen order. Rows A, B, A
                // and an empty last row give [A, B].
                if (!string.IsNullOrEmpty(whsLine) && !sourceWhsList.Contains(whsLine))
                {
                    sourceWhsList.Add(whsLine);
                }

            }

            // The same single reference to this request is passed for every warehouse.
            var documentReferences = new Collection<DocumentRef>()
                {
                    new DocumentRef(SboObjectType.StockTransferRequest, docEntry)
                };

            // Collects the proposal entries from whichever branch runs. Its count chooses the
            // follow-up at the end of the method.
            List<int> resultForFullPallets = new List<int>();
            var pickListList = new List<TordeniaPickList>();
            if (fullPallets)
            {
                // First pass: for each source warehouse, generate proposals, convert each proposal
                // to a pick list and ready it.
                using (TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var dbc = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        var generationProvider = new TordeniaPickListProposalProvider(dbc);
                        var pickListProvider = new TordeniaPickListProvider(dbc);

                        var picklistProposalToPicklist = new PickListProposalToPickListGenerator(dbc);
                        var whProvider = new TordeniaOseWarehouseProvider(dbc);

                        foreach (var whs in sourceWhsList)
                        {
                            // Each SBO warehouse code is mapped to its Tordenia warehouse code
                            // before generation.
                            string tordeniaWhs = whProvider.GetTordeniaWarehouseCodeForSboWarehouse(whs);
                            var pickListProposalTransients = new List<int>();
                            var pickListTransients = new List<int>();
                            pickListProposalTransients.AddRange(generationProvider.GeneratePickListProposalsForWarehouseTransferRequests(documentReferences, tordeniaWhs));

                            foreach (var pickListProposalTransient in pickListProposalTransients)
                            {
                                // A null result is ignored. The duplicate check uses a list
                                // created per warehouse, so it only drops entries repeated within
                                // one warehouse.
                                var pickListEntry = picklistProposalToPicklist.GeneratePickList(pickListProposalTransient);
                                if (pickListEntry != null && !pickListTransients.Contains(pickListEntry.Value))
                                {
                                    pickListTransients.Add(pickListEntry.Value);

                                    var pickList = pickListProvider.GetBO(pickListEntry.Value);
                                    // The pick list is reloaded after a successful
                                    // MakePicklistReady, so the collected object reflects its
                                    // readied state. Pick lists that fail to get ready are not
                                    // collected.
                                    if (pickListProvider.MakePicklistReady(pickList))
                                    {
                                        pickList = pickListProvider.GetBO(pickListEntry.Value);
                                        pickListList.Add(pickList);
                                    }
                                }
                            }
                        }
                    }
                }



                // When no pick list became ready, this branch does nothing more and the result
                // count stays 0, which leads to the status message below.
                if (pickListList.Count > 0)
                {
                    // save pl and update inv transf req docs in one transaction
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // An SBO connection is used here, unlike the direct connections around it,
                        // because this step updates the transfer request document.
                        using (var dbc = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                        {
                            var invTransfReqProv = new TordeniaGarritixInventoryTransferRequestProvider(dbc);
                            // Receives the request's entry and every readied pick list from all
                            // warehouses in a single call.
                            invTransfReqProv.AddInventoryTransferRequestLinesAndLockingForFullPalletsIfNecessary(docEntry, pickListList);
                        }

                        scope.Complete();
                    }

                    // generate pl proposals
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope()) // next scope
                    {
                        using (var dbc = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            var generationProvider = new TordeniaPickListProposalProvider(dbc);
                            var whProvider = new TordeniaOseWarehouseProvider(dbc);

                            // Second pass: proposals are generated again for each warehouse after
                            // the request was updated. These entries are the ones shown to the
                            // user.
                            foreach (var whs in sourceWhsList)
                            {
                                string tordeniaWhs = whProvider.GetTordeniaWarehouseCodeForSboWarehouse(whs);

                                resultForFullPallets.AddRange(generationProvider.GeneratePickListProposalsForWarehouseTransferRequests(documentReferences, tordeniaWhs));
                            }
                        }

                        scope.Complete();
                    }

                    // completes the transaction to release db lock, otherwise document could not be opened (PL Proposal form)
                    int _docNum = Convert.ToInt32(ds.GetValue("DocNum", 0));
                    FormMode = SboFormMode.Update; // trick to let SAP commit the data - updates document
                    m_docNumEditText.Value = _docNum.ToString();
                    // With the document number written back into its field, clicking the OK item
                    // runs the form's own update of the document before any proposal form opens.
                    m_btnOK.InternalSboItemObject.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
                }
            }
            else
            {
                // In this branch proposals are generated once per warehouse, and all of them are
                // collected in one completed scope.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var dbc = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        var generationProvider = new TordeniaPickListProposalProvider(dbc);
                        var whProvider = new TordeniaOseWarehouseProvider(dbc);

                        foreach (var whs in sourceWhsList)
                        {
                            string tordeniaWhs = whProvider.GetTordeniaWarehouseCodeForSboWarehouse(whs);

                            resultForFullPallets.AddRange(generationProvider.GeneratePickListProposalsForWarehouseTransferRequests(documentReferences, tordeniaWhs));

                        }
                    }

                    scope.Complete();
                }
            }

            if (resultForFullPallets.Count == 1) // for 1 item is shown PickList Proposal
            {
                TordeniaPickListProposalForm garritixForm = new TordeniaPickListProposalForm(Parent, Fensanix.Foundation.SboGui.Utilities.SboApplicationHelper.GetUniqueID(), this);
                garritixForm.ProposalEntry = resultForFullPallets[0];
                Parent.AddUserForm(garritixForm);
            }
            else if (resultForFullPallets.Count == 0)
            {
                // With no entries only a status bar message appears. No form is opened.
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoPickListProposalsCreated");
            }
            else // for > 1 items is shown PickList Proposals List
            {
                // Two or more entries open the list form, which receives the whole list of
                // proposal entries.
                TordeniaGeneratedPickListProposalForm garritixForm = new TordeniaGeneratedPickListProposalForm(Parent, Fensanix.Foundation.SboGui.Utilities.SboApplicationHelper.GetUniqueID(), this);
                garritixForm.ProposalEntries = resultForFullPallets;
                Parent.AddUserForm(garritixForm);
            }
        }
    }
}

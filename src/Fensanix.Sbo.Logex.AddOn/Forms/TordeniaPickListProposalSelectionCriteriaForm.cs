/*
 * Collects a customer, one of that customer's ship-to addresses and a warehouse that has an active
 * loading dock, then opens pick list proposals for that choice, either existing ones or freshly
 * generated. Initialize builds the controls and fills the warehouse list once, and the customer
 * choose-from-list handler refills the ship-to address combo and its lookup dictionary each time a
 * customer is picked. The OK handler reads all three values, looks for existing proposals inside a
 * transaction scope, asks the user when some are incomplete, and may delete and regenerate them
 * through GenerateNewPickListProposal. It then opens one proposal form or a list form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Represents the pick list proposal selection criteria form.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.GuiByCode, "TORDENIA_0008", "TORDENIA_0008")]
    public class TordeniaPickListProposalSelectionCriteriaForm : SboForm
    {
        #region Nested Types

        /// <summary>
        /// Item and data source ids used to create the form's controls and to link labels, linked
        /// buttons and the choose-from-list to their target items.
        /// </summary>
        private static class Definitions
        {
            #region Public Members

            public const string CANCEL_BUTTON_ID = "2";
            public const string CUSTOMER_USER_DATA_SOURCE_ID = "TORDENIA_0001";
            public const string CUSTOMER_STATIC_TEXT_ID = "TORDENIA_0002";
            public const string CUSTOMER_EDIT_TEXT_ID = "TORDENIA_0003";
            public const string CUSTOMER_CHOOSE_FROM_LIST_ID = "TORDENIA_0004";
            public const string CUSTOMER_LINKED_BUTTON_ID = "TORDENIA_0005";
            public const string SHIP_TO_ADDRESS_STATIC_TEXT_ID = "TORDENIA_0006";
            public const string SHIP_TO_ADDRESS_COMBOBOX_ID = "TORDENIA_0007";
            public const string SHIP_TO_ADDRESS_EDIT_TEXT_ID = "TORDENIA_0008";
            public const string WAREHOUSE_STATIC_TEXT_ID = "TORDENIA_0009";
            public const string WAREHOUSE_COMBOBOX_ID = "TORDENIA_0010";
            public const string OK_BUTTON_ID = "1";
            #endregion
        }

        #endregion

        #region Fields

        /// <summary>
        /// Class-wide logger, used for the warehouse query trace and for generation failures in the
        /// OK handler.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Control references are assigned only in Initialize, so the event handlers rely on
        /// Initialize having run.
        /// </summary>
        private SboButton m_okButton;
        private SboButton m_cancelButton;
        private SboLinkedButton m_customerLinkedButton;
        private SboUserDataSource m_customerUserDataSource;
        private SboStaticText m_customerStaticText;
        private SboEditText m_customerEditText;
        private SboStaticText m_shipToAddressStaticText;
        private SboComboBox m_shipToAddressComboBox;
        private SboMultiLineEditText m_shipToAddressEditText;
        private SboStaticText m_warehouseStaticText;
        private SboComboBox m_warehouseComboBox;
        private SboChooseFromList m_customerChooseFromList;
        /// <summary>
        /// Maps each ship-to combo value ("0", "1", ...) to the full, untruncated address. It is
        /// cleared and refilled on each customer choice, and the OK handler reads the address from
        /// here rather than from the combo text.
        /// </summary>
        private readonly TordeniaDictionary<string, string> m_shipToAddressList;
        /// <summary>
        /// Non-null only while GenerateNewPickListProposal runs. It is set back to null afterwards,
        /// so the progress callback has nothing to update outside that window.
        /// </summary>
        private SboProgressBar m_progressBar;
        #endregion

        #region Initialization

        /// <summary>
        /// Progress callback passed to the proposal generator. It copies the reported percentage (0
        /// to 100, the bar's maximum) onto the bar, and the null check drops reports that arrive
        /// when no bar exists.
        /// </summary>
        private void pickListProposalGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_progressBar != null)
            {
                m_progressBar.Value = e.ProgressPercentage;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaPickListProposalSelectionCriteriaForm"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="formUID">The form UID.</param>
        /// <param name="parentForm">The parent form.</param>
        public TordeniaPickListProposalSelectionCriteriaForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            // Created here rather than in Initialize because the field is readonly. The customer
            // handler only clears and refills it.
            m_shipToAddressList = new TordeniaDictionary<string, string>();
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // The base setup has to run before controls, data sources and choose-from-lists are
            // added to the form.
            base.Initialize();
            
            Title = "Pick List Proposal - Selection Criteria";

            Size = new System.Drawing.Size(563, 396);
            Location = new System.Drawing.Point(400, 100);

            LocalizationKey = "Logex.AddOn.PickListProposalSelectionCriteriaForm";

            // Holds the chosen customer code. The customer edit text is bound to it, and the OK
            // handler reads the customer from it.
            m_customerUserDataSource = UserDataSources.Add(TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.ShortText);

            m_okButton = Controls.Add<SboButton>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.OK_BUTTON_ID);
            m_okButton.Location = new System.Drawing.Point(10, 330);
            m_okButton.Size = new System.Drawing.Size(65, 19);
            m_okButton.Caption = "OK";
            m_okButton.Click += m_okButton_Click;
            m_okButton.LocalizationKey = "Logex.AddOn.PickListProposalSelectionCriteriaForm.BtnOK";

            // Makes the OK button the form's default button.
            DefButton = TordeniaPickListProposalSelectionCriteriaForm.Definitions.OK_BUTTON_ID;
            
            // Unlike OK, this button gets no caption, handler or localization key here.
            m_cancelButton = Controls.Add<SboButton>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Location = new System.Drawing.Point(80, 330);
            m_cancelButton.Size = new System.Drawing.Size(65, 19);

            m_customerChooseFromList = ChooseFromLists.Add(TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_CHOOSE_FROM_LIST_ID, SboBusinessObjectType.BusinessPartner, false);
            // Restricts the list to business partners whose CardType equals "C", matching the
            // customer field it serves.
            m_customerChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");

            m_customerEditText = Controls.Add<SboEditText>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_EDIT_TEXT_ID);
            m_customerEditText.Location = new System.Drawing.Point(100, 10);
            m_customerEditText.Size = new System.Drawing.Size(100, 14);
            // AffectsFormMode is false on every input so that editing the criteria does not move
            // the form out of the OK mode set at the end of Initialize.
            m_customerEditText.AffectsFormMode = false;
            m_customerEditText.BindToUserDataSource(TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_USER_DATA_SOURCE_ID);
            // The list returns the chosen partner's CardCode. The ChooseFromList handler writes
            // that code into the bound user data source.
            m_customerEditText.SetChooseFromList(TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_CHOOSE_FROM_LIST_ID, "CardCode");
            m_customerEditText.ChooseFromList += m_customerEditText_ChooseFromList;

            m_customerStaticText = Controls.Add<SboStaticText>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_STATIC_TEXT_ID);
            m_customerStaticText.Location = new System.Drawing.Point(10, 10);
            m_customerStaticText.Size = new System.Drawing.Size(75, 14);
            m_customerStaticText.LinkTo = TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_EDIT_TEXT_ID;
            m_customerStaticText.Caption = "Customer";
            m_customerStaticText.LocalizationKey = "Logex.AddOn.PickListProposalSelectionCriteriaForm.LblCustomer";

            m_customerLinkedButton = Controls.Add<SboLinkedButton>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_LINKED_BUTTON_ID);
            m_customerLinkedButton.Location = new System.Drawing.Point(85, 10);
            m_customerLinkedButton.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;
            m_customerLinkedButton.LinkTo = TordeniaPickListProposalSelectionCriteriaForm.Definitions.CUSTOMER_EDIT_TEXT_ID;
            m_customerLinkedButton.Size = new System.Drawing.Size(9, 9);

            m_shipToAddressComboBox = Controls.Add<SboComboBox>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.SHIP_TO_ADDRESS_COMBOBOX_ID);
            m_shipToAddressComboBox.Location = new System.Drawing.Point(100, 25);
            m_shipToAddressComboBox.Size = new System.Drawing.Size(100, 14);
            m_shipToAddressComboBox.AffectsFormMode = false;
            m_shipToAddressComboBox.DisplayValidValueDescription = false;
            // The combo stays disabled until a customer is chosen and has at least one address,
            // because its entries are filled only by the customer handler.
            m_shipToAddressComboBox.Enabled = false;
            m_shipToAddressComboBox.Select += m_shipToAddressComboBox_Select;

            m_shipToAddressStaticText = Controls.Add<SboStaticText>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.SHIP_TO_ADDRESS_STATIC_TEXT_ID);
            m_shipToAddressStaticText.Location = new System.Drawing.Point(10, 25);
            m_shipToAddressStaticText.Size = new System.Drawing.Size(90, 14);
            m_shipToAddressStaticText.LinkTo = TordeniaPickListProposalSelectionCriteriaForm.Definitions.SHIP_TO_ADDRESS_COMBOBOX_ID;
            m_shipToAddressStaticText.Caption = "Ship To Address";
            m_shipToAddressStaticText.LocalizationKey = "Logex.AddOn.PickListProposalSelectionCriteriaForm.LblShipToAddress";

            m_shipToAddressEditText = Controls.Add<SboMultiLineEditText>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.SHIP_TO_ADDRESS_EDIT_TEXT_ID);
            m_shipToAddressEditText.Location = new System.Drawing.Point(100, 40);
            m_shipToAddressEditText.Size = new System.Drawing.Size(300, 56);
            m_shipToAddressEditText.AffectsFormMode = false;
            // The multi-line box is display only. It shows the full address for the current combo
            // entry, because combo texts are cut to 50 characters.
            m_shipToAddressEditText.Enabled = false;

            m_warehouseComboBox = Controls.Add<SboComboBox>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.WAREHOUSE_COMBOBOX_ID);
            m_warehouseComboBox.Location = new System.Drawing.Point(100, 97);
            m_warehouseComboBox.Size = new System.Drawing.Size(100, 14);
            m_warehouseComboBox.AffectsFormMode = false;
            m_warehouseComboBox.Select += m_warehouseComboBox_Select;

            m_warehouseStaticText = Controls.Add<SboStaticText>(TordeniaPickListProposalSelectionCriteriaForm.Definitions.WAREHOUSE_STATIC_TEXT_ID);
            m_warehouseStaticText.Location = new System.Drawing.Point(10, 97);
            m_warehouseStaticText.Size = new System.Drawing.Size(90, 14);
            m_warehouseStaticText.LinkTo = TordeniaPickListProposalSelectionCriteriaForm.Definitions.WAREHOUSE_COMBOBOX_ID;
            m_warehouseStaticText.Caption = "Warehouse";
            m_warehouseStaticText.LocalizationKey = "Logex.AddOn.PickListProposalSelectionCriteriaForm.LblWarehouse";

            // This connection is used only to fill the warehouse combo, and it is disposed once
            // the list is built.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
            {
                m_warehouseComboBox.ValidValues.Clear();
                // A blank entry comes first, so the list always has an entry with an empty value.
                // The OK handler treats that empty value as "no warehouse chosen".
                m_warehouseComboBox.ValidValues.Add("", "");
                using (TordeniaGetAllOseWarehousesView warehouses = GetAllOseWarehousesWithDock(dbConn))
                {
                    // Each returned row becomes one entry, with the warehouse code as value and
                    // its name as text. With three warehouses the combo holds four entries: the
                    // blank one plus three.
                    while (!warehouses.EoF)
                    {
                        m_warehouseComboBox.ValidValues.Add(warehouses.Code, warehouses.Name);
                        warehouses.MoveNext();
                    }

                    if (warehouses.RecordCount > 0)
                    {
                        // Selects position 0, the blank entry added before the loop, so the user
                        // still has to pick a real warehouse before OK passes validation.
                        m_warehouseComboBox.SetSelection(0);
                    }
                    else
                    {
                        // With no warehouse found only the blank entry exists, so the combo is
                        // disabled and OK keeps reporting missing input.
                        m_warehouseComboBox.Enabled = false;
                    }
                }
            }

            // Set after all controls exist, so the form opens in OK mode.
            FormMode = SboFormMode.OK;
            DisableMenu("1282");
        }

        /// <summary>
        /// After a warehouse is selected, it must have at least one active loading dock.
        /// If it has none, the selection is cleared, so OK can never receive a
        /// dock-less warehouse. The empty entry skips this check.
        /// </summary>
        private void m_warehouseComboBox_Select(object sender, SboComboBoxEventArgs e)
        {
            // Runs only after the selection has been applied (BeforeAction false), so Selected
            // already holds the new warehouse code.
            if (!e.BeforeAction && !string.IsNullOrEmpty(m_warehouseComboBox.Selected.Value))
            {
                // A fresh connection is opened for each warehouse choice and disposed right after
                // the dock count is checked.
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
                {
                    TordeniaOseDockProvider dockProvider = new TordeniaOseDockProvider(dbConn);
                    using (TordeniaOseDockWithWarehouseView ls = dockProvider.GetAllActiveLoadingDocksOfWarehouse(m_warehouseComboBox.Selected.Value))
                    {
                        if (ls.RecordCount == 0 )
                        {
                            m_warehouseComboBox.ClearSelection();
                            Parent.SetStatusBarMessageLocalized("Sbo.AddOn.TordeniaPickListProposalSelectionCriteriaForm.NoLoadingDockFound", "No loading dock found.", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                        }
                    }
                }
            }
        }

        private void m_shipToAddressComboBox_Select(object sender, SboComboBoxEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Combo values are the row indexes as strings, the same keys the customer handler
                // stored in m_shipToAddressList.
                string selectedValue = m_shipToAddressComboBox.Selected.Value;

                m_shipToAddressEditText.Value = m_shipToAddressList[selectedValue];
            }
        }

        private void m_customerEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            // Acts only after the choice is made, and only when a code came back.
            if (!e.BeforeAction && !string.IsNullOrEmpty(e.SelectedCodeValue))
            {
                // Writes the code into the bound data source, which both shows it in the edit text
                // and is what the OK handler later reads.
                m_customerUserDataSource.Value = e.SelectedCodeValue;

                // Addresses are read through the add-on's SBO connection, not through a pooled
                // database connection as the warehouse code does.
                SboSalesOrderProvider soProvider = new SboSalesOrderProvider(Parent.SboConnection);
                // Both the combo entries and the dictionary are emptied before refilling, so the
                // two stay in step with the same "0", "1", ... keys.
                m_shipToAddressComboBox.ValidValues.Clear();
                m_shipToAddressList.Clear();
                using (SboGetDistinctShipToAddressesForCustomerView view = soProvider.GetDistinctShipToAddressesForCustomer(m_customerUserDataSource.Value))
                {
                    int i = 0;
                    while (!view.EoF)
                    {
                        // The running index, not the address itself, becomes the combo value.
                        string value = i.ToString();
                        string text = view.Address;

                        // Only the combo text is shortened. A 70-character address shows its first
                        // 50 characters in the combo, while the dictionary keeps all 70.
                        if (text.Length > 50)
                        {
                            text = text.Substring(0, 50);
                        }

                        m_shipToAddressComboBox.ValidValues.Add(value, text);

                        // Stores the full address under the same key as the combo entry, so the
                        // select handler and the OK handler can recover the untruncated text.
                        m_shipToAddressList.Add(i.ToString(), view.Address);

                        view.MoveNext();
                        i++;
                    }

                    // The first address is preselected and shown. Key "0" always exists here
                    // because the loop added at least one entry starting from i = 0.
                    if (m_shipToAddressComboBox.ValidValues.Count > 0)
                    {
                        m_shipToAddressComboBox.SetSelection(0);
                        m_shipToAddressEditText.Value = m_shipToAddressList["0"];
                        m_shipToAddressComboBox.Enabled = true;
                    }
                    else
                    {
                        // A customer without addresses leaves the combo empty and disabled, so the
                        // OK check on the ship-to selection fails.
                        m_shipToAddressComboBox.Enabled = false;
                    }
                }
            }
        }

        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            // All three inputs must be set. A null or empty customer, ship-to value or warehouse
            // value (including the blank warehouse entry) stops processing with a warning.
            if (string.IsNullOrEmpty(m_customerUserDataSource.Value) || m_shipToAddressComboBox.Selected == null || string.IsNullOrEmpty(m_shipToAddressComboBox.Selected.Value) || m_warehouseComboBox.Selected == null ||
                string.IsNullOrEmpty(m_warehouseComboBox.Selected.Value))
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.PickListProposalSelectionCriteriaForm.Messages.SetInputParameters", "Set input parameters first",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                // Marks the click as cancelled, so the form stays open with its current input.
                e.Cancel = true;
                return;
            }

            string customer = m_customerUserDataSource.Value;
            // The full address from the dictionary is what providers receive, never the truncated
            // combo text.
            string shipToAddress = m_shipToAddressList[m_shipToAddressComboBox.Selected.Value];
            string fromWarehouse = m_warehouseComboBox.Selected.Value;
            Collection<int> proposalDocEntries;

            // The whole lookup is done inside one transaction scope: checking existing proposals,
            // any deletion and any generation. It is completed only on the paths that reach
            // ts.Complete().
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
                {
                    TordeniaPickListProposalProviderBase proposalProvider = new TordeniaPickListProposalProviderBase(dbConn);
                    // Existing proposals are looked up by customer and ship-to address only. The
                    // selected warehouse is used only when new proposals are generated.
                    proposalDocEntries = proposalProvider.GetPickListProposalForCustomerAndShipToAddress(customer, shipToAddress);

                    if (proposalDocEntries != null && proposalDocEntries.Count > 0)
                    {
                        bool allHaveLines = true;
                        Collection<int> docEntriesWithoutLines = new Collection<int>();
                        TordeniaPickListProposalProviderBase pickListProposalProvider = new TordeniaPickListProposalProviderBase(dbConn);
                        // Loads each proposal and scans its lines. The first line with a pick list
                        // quantity of zero records that proposal and stops its scan. A proposal
                        // with no lines at all is not recorded.
                        foreach (int docEntry in proposalDocEntries)
                        {
                            using (TordeniaPickListProposal proposal = pickListProposalProvider.GetBO(docEntry))
                            {
                                foreach (TordeniaPickListProposalLine line in proposal.Lines)
                                {
                                    if (line.PickListQuantity == 0)
                                    {
                                        allHaveLines = false;
                                        docEntriesWithoutLines.Add(docEntry);
                                        break;
                                    }
                                }
                            }
                        }
                        // If every existing proposal passed the scan, new ones are generated, and
                        // only those are opened afterwards.
                        if (allHaveLines)
                        {
                            proposalDocEntries = GenerateNewPickListProposal(customer, shipToAddress, fromWarehouse);
                        }
                        else
                        {
                            // Otherwise the user chooses among three answers. No deletes the
                            // proposals recorded with zero-quantity lines and generates new ones.
                            // Yes keeps the found list, all of it, and opens it. Any other answer
                            // cancels.
                            DialogResult dialogResult = Parent.ShowMessageBoxLocalized("Logex.AddOn.PickListProposalSelectionCriteriaForm.Messages.ProposalExists", MessageBoxButtons.YesNoCancel);
                            if (dialogResult == DialogResult.No)
                            {
                                foreach (int docEntry in docEntriesWithoutLines)
                                {
                                    using (TordeniaPickListProposal plp = proposalProvider.GetBO(docEntry))
                                    {
                                        proposalProvider.DeleteBO(plp);
                                    }
                                }

                                // Only the recorded proposals were deleted, but the new list
                                // returned by generation replaces the found list.
                                proposalDocEntries = GenerateNewPickListProposal(customer, shipToAddress, fromWarehouse);
                            }
                            else if (dialogResult != DialogResult.Yes)
                            {
                                // Cancel completes the scope before leaving. Nothing has been
                                // deleted or generated on this path.
                                e.Cancel = true;
                                ts.Complete();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Generation errors are caught only on the path where no proposal existed
                        // yet. Generation failures on the other two paths are not caught here.
                        try
                        {
                            proposalDocEntries = GenerateNewPickListProposal(customer, shipToAddress, fromWarehouse);
                            if (proposalDocEntries == null || proposalDocEntries.Count == 0)
                            {
                                Parent.SetStatusBarMessageLocalized("Logex.AddOn.PickListProposalSelectionCriteriaForm.Messages.NoProposalCreated", 
                                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                            }
                        }
                        catch (Exception ex)
                        {
                            s_log.Error("Error when generating pick list proposal", ex);
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.PickListProposalSelectionCriteriaForm.Messages.ErrorGeneratingPickListProposal",
                                "Error when generating pick list proposal", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            // Returning before ts.Complete() disposes the outer scope uncompleted,
                            // so its work is rolled back, and no form is opened.
                            return;
                        }
                    }
                }

                // Reached after generation or after choosing Yes, so the scope is completed in
                // both cases.
                ts.Complete();
            }
            // Runs after the scope has been disposed. Exactly one entry opens the single-proposal
            // form, and two or more open the list form. An empty or null result opens nothing.
            if (proposalDocEntries != null && proposalDocEntries.Count > 0)
            {
                if (proposalDocEntries.Count == 1)
                {
                    // Passes a null ArchiveUse and the single document entry.
                    TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, default(ArchiveUse?), proposalDocEntries[0]);
                }
                else
                {
                    TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, false, default(ArchiveUse?), proposalDocEntries, null);
                }
            }
        }

        /// <summary>
        /// Wraps the provider's generation in its own transaction scope and connection, showing a 0
        /// to 100 progress bar fed by pickListProposalGenerator_ProgressChanged. It returns the
        /// generated document entries, which start as an empty collection before the provider's
        /// result replaces them.
        /// </summary>
        private Collection<int> GenerateNewPickListProposal(string customer, string shipToAddress, string fromWarehouse)
        {
            Collection<int> proposalDocEntries = new Collection<int>();
            try
            {
                // The bar is stored in the field so the progress callback, which receives only
                // event arguments, can reach it.
                m_progressBar = Parent.Host.CreateProgressBarLocalized("Logex.AddOn.PickListProposalSelectionCriteriaForm.Messages.GeneratingNewPickListProposal", 100, false);
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
                    {
                        TordeniaPickListProposalProvider proposalsGenerator = new TordeniaPickListProposalProvider(dbConn);
                        proposalDocEntries = proposalsGenerator.GeneratePickListProposalsForCustomerAddress(customer, shipToAddress, fromWarehouse, pickListProposalGenerator_ProgressChanged, null);
                    }

                    // Completes the inner scope only when the provider returned without throwing.
                    // An exception skips this line and propagates to the caller after the finally
                    // block.
                    ts.Complete();
                }
            }
            finally
            {
                // Runs whether generation succeeded or threw. Stopping, disposing and clearing the
                // field means later progress reports are ignored by the callback's null check.
                m_progressBar.Stop();
                m_progressBar.Dispose();
                m_progressBar = null;
            }
            return proposalDocEntries;
        }

        /// <summary>
        /// Builds the warehouse query from the SBO warehouses the current SBO user may see, then
        /// runs it and returns the open view. The caller owns and disposes the view.
        /// </summary>
        private static TordeniaGetAllOseWarehousesView GetAllOseWarehousesWithDock(TordeniaDbConnection dbConn)
        {
            s_log.DebugFormat("Getting all ose warehouses with valid Dock");
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(dbConn);
            // Only the keys of the visible-warehouse map are used, as SBO warehouse codes for the
            // IN filter.
            string commandText = TordeniaPickListProposalSelectionCriteriaForm.GetQueryGetAllOseWarehousesWithDock(
                TordeniaUserProviderCommon.GetVisibleSboWarehouses(SboHelper.SboUsername, dbConn: dbConn).Keys, dbConn.DbCultureInfo);
            
            return commandProvider.RunQuery<TordeniaGetAllOseWarehousesView>(commandText);
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Builds a SELECT over TORDENIA_OSWH joined to TORDENIA_OSEL, OWHS, TORDENIA_OSDO and
        /// TORDENIA_OSSL. A warehouse is returned only if a matching row in every joined table
        /// meets all the conditions. DISTINCT collapses the repeated warehouse rows the joins
        /// produce, so a warehouse with three qualifying docks appears once.
        /// </summary>
        private static string GetQueryGetAllOseWarehousesWithDock(IList<string> visibleSboWarehouses, CultureInfo cultureDatabase)
        {

            StringBuilder query = new StringBuilder();
            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSWH", "Code", "Code");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSWH", "Name", "Name");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSWH", "SboWhsCode",
                "SboWarehouseCode");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));

            // TORDENIA_OSEL is joined on its TordeniaWhsCode, linking the warehouse to OSEL rows
            // whose Code the next joins continue from.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));

            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "TordeniaWhsCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWH", "Code");
            
            // The embedded line breaks only make the generated text easier to read. They do not
            // change the query.
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OWHS", "WhsCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWH", "SboWhsCode");

            // The U_TORDENIA_IMBP = 'Y' condition sits in the OWHS join, so warehouses whose SBO
            // warehouse lacks this flag drop out.
            query.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(query, "OWHS", "U_TORDENIA_IMBP");
            query.Append(" = ");
            // This literal is formatted with the invariant culture, while the WHERE literals below
            // use the database culture passed in.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
            query.Append(" ON ");
            
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");

            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            query.Append(" ON ");
            
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "Code");

            // Only rows whose TORDENIA_OSDO entry is flagged as a loading dock and whose
            // TORDENIA_OSSL entry is active qualify.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "IsLoadingDock");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsActive");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            // A null or empty visible list adds no filter at all, so every qualifying warehouse is
            // returned. Otherwise SboWhsCode must be one of the escaped codes, for example IN (
            // '01', '02' ).
            if (visibleSboWarehouses != null && visibleSboWarehouses.Count > 0)
            {
                query.AppendFormat(" AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(visibleSboWarehouses, cultureDatabase));
            }

            return query.ToString();
        }
        #endregion
    }
}

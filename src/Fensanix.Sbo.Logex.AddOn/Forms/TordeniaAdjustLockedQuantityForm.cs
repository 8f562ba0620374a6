/*
 * Runs a dialog that adds or edits one inventory lock. The user picks a customer, may pick an open
 * sales order or invoice, and sets a lock level and a quantity; all of these go to
 * TordeniaInventoryLockingDetailProvider.UpdateInventoryLocking. The caller must set the public
 * properties before Initialize runs, because Initialize reads them to choose edit mode
 * (LockInternalKey set) or add mode and to prefill the fields. SetMaxQuantity asks the same
 * provider for the free quantity and writes the resolved item, LUID, location, quality status,
 * warehouse, transactional key and base type back into those properties, and the Update click
 * passes them by ref again. Each lookup and the update run in their own TransactionScope on a
 * newly opened default connection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;

using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// Bound to form type TORDENIA_0029, whose layout is loaded from the named embedded srf
	/// resource; the item IDs in Definitions refer to items of that layout.
	/// </summary>
	[SboFormAttribute(
			SboFormLoadType.XmlFile,
			"TORDENIA_0029",
			SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaAdjustLockedQuantityForm.srf"
		)]
	public class TordeniaAdjustLockedQuantityForm : SboForm
	{
        #region Variables
	    /// <summary>
	    /// Logger handed to every SboRecordsetHelper.RunQuery call in this form, so query activity
	    /// is logged under this form's type.
	    /// </summary>
	    private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
        private SboButton m_btnUpdate;
		private SboEditText m_txtQuantity;
		private SboEditText m_txtCard;
		private SboEditText m_txtCardName;
		private SboStaticText m_lblMaxQuantity;
        private SboEditText m_txtSalesOrder;
        private SboEditText m_txtSalesInvoice;

        private SboUserDataSource m_customerUserDataSource;
        private SboChooseFromList m_customerChooseFromList;

        private SboUserDataSource m_salesOrderUserDataSource;
        private SboChooseFromList m_salesOrderChooseFromList;

        private SboUserDataSource m_salesInvoiceUserDataSource;
        private SboChooseFromList m_salesInvoiceChooseFromList;

        private SboComboBox m_cmbLockLevel;

        private SboLinkedButton m_linkSalesOrder;
        private SboLinkedButton m_linkSalesInvoice;

        /// <summary>
        /// Upper bound computed by SetMaxQuantity: the provider's free quantity plus, in edit mode,
        /// the quantity the lock already holds. Initialize uses it to cap the prefilled quantity.
        /// </summary>
        private double m_maxQuantity;
        private int? m_lockInternalKey;
        private int? m_itriKey;
        private int? m_luid;
        private string m_itemCode;
        private string m_qualityStatusCode;
        private string m_locationCode;
        private string m_whsCode;
        private string m_cardCode;
        private string m_uom;
        private double m_currentQuantity;
        private string m_baseType;
        
        /// <summary>
        /// True only while ValidateSalesOrder or ValidateSalesInvoice is running. While it is set,
        /// those two methods return true without checking anything, and m_txtCard_Validate skips
        /// its customer lookup, so the card code they write into m_txtCard is not checked a second
        /// time partway through.
        /// </summary>
        private bool isValidating;

	    #endregion

        #region Constants & Statics
        /// <summary>
        /// IDs of the form's items, user data sources and choose-from lists. The sales order and
        /// invoice list IDs are not constants: they are built from the counters below.
        /// </summary>
        private static class Definitions
        {
            public const string BTN_CANCEL_ID = "2";
            public const string LBL_CARD_ID = "TORDENIA_0001";
            public const string TXT_CARD_ID = "TORDENIA_0002";
            public const string LBL_QUANTITY_ID = "TORDENIA_0003";
            public const string TXT_QUANTITY_ID = "TORDENIA_0004";
            public const string BTN_UPDATE_ID = "TORDENIA_0005";
            public const string TXT_CARD_NAME_ID = "TORDENIA_0006";
            public const string LBL_MAX_QUANTITY_ID = "TORDENIA_0007";
            public const string TXT_SALES_ORDER_ID = "TORDENIA_0009";
            public const string LINK_SALES_ORDER_ID = "TORDENIA_0010";
            public const string LBL_SALES_ORDER_ID = "TORDENIA_0008";
            public const string TXT_SALES_INVOICE_ID = "TORDENIA_0015";
            public const string LINK_SALES_INVOICE_ID = "TORDENIA_0014";
            public const string LBL_SALES_INVOICE_ID = "TORDENIA_0013";
            public const string CMB_LOCK_LEVEL_ID = "TORDENIA_0012";


            public const string CUSTOMER_USER_DATA_SOURCE_ID = "TORDENIA_1001";
            public const string CUSTOMER_CHOOSE_FROM_LIST_ID = "TORDENIA_1002";

            public const string SALES_ORDER_USER_DATA_SOURCE_ID = "TORDENIA_1003";
            public const string SALES_INVOICE_USER_DATA_SOURCE_ID = "TORDENIA_1004";

            /// <summary>
            /// Builds the current order list ID from the shared counter. A counter of 1 gives
            /// PMXC_001 and 12 gives PMXC_012; PadLeft only pads and never cuts, so 1000 gives
            /// PMXC_1000.
            /// </summary>
            public static string GetCurrentSalesOrderChooseFromListId()
            {
                return string.Format("PMXC_{0}", SALES_ORDER_CHOOSE_FROM_LIST_ID.ToString().PadLeft(3, '0'));
            }

            /// <summary>
            /// Same scheme for invoices with the PMXI_ prefix, e.g. a counter of 3 gives PMXI_003.
            /// </summary>
            public static string GetCurrentSalesInvoiceChooseFromListId()
            {
                return string.Format("PMXI_{0}", SALES_INVOICE_CHOOSE_FROM_LIST_ID.ToString().PadLeft(3, '0'));
            }

            /// <summary>
            /// Mutable statics shared by every instance of this form. Each time a sales order or
            /// invoice list is opened, its counter goes up by one, so a later instance starts from
            /// where the previous one stopped, not from 1.
            /// </summary>
            public static int SALES_ORDER_CHOOSE_FROM_LIST_ID = 1;
            public static int SALES_INVOICE_CHOOSE_FROM_LIST_ID = 1;
        }

        /// <summary>
        /// Stored in the lock level combo as integer strings ("0" and "1") and read back with
        /// Convert.ToInt32 before being passed to the provider as lockingLevel.
        /// </summary>
        private enum LockLevel
        {
            LUID = 0,
            Batch = 1,
        }
        #endregion

        #region Properties

        /// <summary>
        /// Key of the lock being edited; null means a new lock is added. Read by Initialize to pick
        /// the mode, by SetMaxQuantity to load the existing lock and by the Update click.
        /// </summary>
        public int? LockInternalKey
        {
            get { return m_lockInternalKey; }
            set { m_lockInternalKey = value; }
        }

        public int? ItriKey
        {
            get { return m_itriKey; }
            set { m_itriKey = value; }
        }

        /// <summary>
        /// Identifier properties like this one are inputs from the caller, but SetMaxQuantity and
        /// the Update click overwrite them with values resolved by the provider.
        /// </summary>
        public int? LUID
        {
            get { return m_luid; }
            set { m_luid = value; }
        }

        /// <summary>
        /// Entry of the sales document linked to the edited lock. BaseType decides whether
        /// Initialize puts it into the invoice field or the order field; it is not sent to the
        /// provider directly.
        /// </summary>
        public int? SalesDocEntry { get; set; }

        /// <summary>
        /// Initialize maps only ItemBatchNumberBestBeforeDate and ItemLUID; any other value leaves
        /// the combo on LockLevel.LUID (0).
        /// </summary>
        public TordeniaInventoryLockingLevel LockingLevel { get; set; }
        
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        public string QualityStatusCode
        {
            get { return m_qualityStatusCode; }
            set { m_qualityStatusCode = value; }
        }

        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        public string TordeniaWhsCode
        {
            get { return m_whsCode; }
            set { m_whsCode = value; }
        }

        public string CardCode
        {
            get { return m_cardCode; }
            set { m_cardCode = value; }
        }

        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; }
        }

        /// <summary>
        /// Quantity to prefill. Initialize shows the smaller of this value and the computed
        /// maximum.
        /// </summary>
        public double CurrentQuantity
        {
            get { return m_currentQuantity; }
            set { m_currentQuantity = value; }
        }

        /// <summary>
        /// Initialize compares it with the integer object types of oInvoices and oOrders written as
        /// strings. It is also passed by ref to the provider, which can replace it.
        /// </summary>
        public string BaseType
        {
            get { return m_baseType; }
            set { m_baseType = value; }
        }
        #endregion
        
        #region C'tor

        /// <summary>
        /// The constructors only pass their arguments to SboForm; controls are fetched and wired in
        /// Initialize.
        /// </summary>
        public TordeniaAdjustLockedQuantityForm(SboAddOn parent, string formUID, SboForm parentForm) : 
			base(parent, formUID, parentForm) { }

		public TordeniaAdjustLockedQuantityForm(SboAddOn parent, SboForm parentForm) : 
			base(parent, parentForm) { }

		#endregion

		/// <summary>
		/// Fetches and wires the controls and registers the three choose-from lists with their
		/// first conditions. It then sets up edit or add mode from the properties, computes the
		/// maximum, and prefills the quantity. The mode branch must select a lock level before
		/// SetMaxQuantity runs, because SetMaxQuantity reads the combo's selection.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

		    m_btnUpdate = Controls.Get<SboButton>(Definitions.BTN_UPDATE_ID);
            m_btnUpdate.Click += m_btnUpdate_Click;

            this.m_txtCard = this.Controls.Get<SboEditText>(Definitions.TXT_CARD_ID);
            this.m_txtCard.Validate += this.m_txtCard_Validate;

            this.m_txtCardName = this.Controls.Get<SboEditText>(Definitions.TXT_CARD_NAME_ID);
            this.m_txtCardName.Enabled = false;

            this.m_txtQuantity = this.Controls.Get<SboEditText>(Definitions.TXT_QUANTITY_ID);
            m_txtQuantity.Validate += m_txtQuantity_Validate;

            // The customer list shows only business partners with CardType C, the same rule
            // SetCardName applies to codes typed by hand.
            this.m_customerUserDataSource = this.UserDataSources.Add(Definitions.CUSTOMER_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.ShortText);
            this.m_customerChooseFromList = this.ChooseFromLists.Add(Definitions.CUSTOMER_CHOOSE_FROM_LIST_ID, SboBusinessObjectType.BusinessPartner);
            this.m_customerChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");

            this.m_txtCard.BindToUserDataSource(Definitions.CUSTOMER_USER_DATA_SOURCE_ID);
            this.m_txtCard.SetChooseFromList(Definitions.CUSTOMER_CHOOSE_FROM_LIST_ID, TordeniaOcrdProvider.Field.CardCode);
            this.m_txtCard.ChooseFromList += m_txtCard_ChooseFromList;

            this.m_lblMaxQuantity = this.Controls.Get<SboStaticText>(Definitions.LBL_MAX_QUANTITY_ID);

            this.m_txtSalesOrder = this.Controls.Get<SboEditText>(Definitions.TXT_SALES_ORDER_ID);
            this.m_txtSalesOrder.Validate += m_txtSalesOrder_Validate;

            this.m_txtSalesInvoice = this.Controls.Get<SboEditText>(Definitions.TXT_SALES_INVOICE_ID);
            this.m_txtSalesInvoice.Validate += m_txtSalesInvoice_Validate;

            this.m_salesOrderUserDataSource = this.UserDataSources.Add(Definitions.SALES_ORDER_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.LongNumber);
            // Registered under the counter's current value with a filter on open orders only;
            // m_txtSalesOrder_ChooseFromList replaces it with a new list under a higher ID each
            // time the user opens it.
            this.m_salesOrderChooseFromList = this.ChooseFromLists.Add(Definitions.GetCurrentSalesOrderChooseFromListId(), SboBusinessObjectType.Order);
            this.m_salesOrderChooseFromList.Conditions.Add(TordeniaOrdrProvider.Field.DocStatus, SboConditionOperation.Equal, "O");

            this.m_txtSalesOrder.BindToUserDataSource(Definitions.SALES_ORDER_USER_DATA_SOURCE_ID);
            this.m_txtSalesOrder.SetChooseFromList(Definitions.GetCurrentSalesOrderChooseFromListId(), TordeniaOrdrProvider.Field.DocEntry);
            this.m_txtSalesOrder.ChooseFromList += m_txtSalesOrder_ChooseFromList;
            
            this.m_salesInvoiceUserDataSource = this.UserDataSources.Add(Definitions.SALES_INVOICE_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.LongNumber);
            this.m_salesInvoiceChooseFromList = this.ChooseFromLists.Add(Definitions.GetCurrentSalesInvoiceChooseFromListId(), SboBusinessObjectType.Invoice);
            this.m_salesInvoiceChooseFromList.Conditions.Add(TordeniaOinvProvider.Field.DocStatus, SboConditionOperation.Equal, "O");

            this.m_txtSalesInvoice.BindToUserDataSource(Definitions.SALES_INVOICE_USER_DATA_SOURCE_ID);
            this.m_txtSalesInvoice.SetChooseFromList(Definitions.GetCurrentSalesInvoiceChooseFromListId(), TordeniaOinvProvider.Field.DocEntry);
            this.m_txtSalesInvoice.ChooseFromList += m_txtSalesInvoice_ChooseFromList;

            this.m_cmbLockLevel = this.Controls.Get<SboComboBox>(Definitions.CMB_LOCK_LEVEL_ID);
            this.m_cmbLockLevel.Enabled = true;
            this.m_cmbLockLevel.DisplayValidValueDescription = true;
            // The value is the enum's integer as a string. The description is a localized resource
            // key resolved through the parent's screen localizer.
            this.m_cmbLockLevel.ValidValues.AddLocalizedDescription(((int) LockLevel.LUID).ToString(), "Logex.AddOn.AdjustLockedQuantityForm.LockLevelLuid", this.Parent.ScreenLocalizer);
            this.m_cmbLockLevel.ValidValues.AddLocalizedDescription(((int)LockLevel.Batch).ToString(), "Logex.AddOn.AdjustLockedQuantityForm.LockLevelBatch", this.Parent.ScreenLocalizer);
            

            this.m_linkSalesInvoice = Controls.Get<SboLinkedButton>(Definitions.LINK_SALES_INVOICE_ID);
            this.m_linkSalesOrder = Controls.Get<SboLinkedButton>(Definitions.LINK_SALES_ORDER_ID);

            // Edit mode: the customer field, both sales document fields and the lock level combo
            // are disabled, so only the quantity can be changed.
            if (m_lockInternalKey != null)
            {
                this.ActiveControl = m_txtQuantity;

                this.m_txtCard.Enabled = false;

                // Fills the document field that matches BaseType and enables its link button. For
                // any other BaseType, or with no SalesDocEntry, both fields stay empty.
                if (SalesDocEntry != null)
                {
                    if (BaseType == ((int)TordeniaOinvProvider.ObjectType.oInvoices).ToString()) /*Sales invoice*/
                    {
                        this.m_salesInvoiceUserDataSource.Value = SalesDocEntry.Value.ToString();
                        this.m_linkSalesInvoice.Enabled = true;
                    }
                    else if (BaseType == ((int)TordeniaOrdrProvider.ObjectType.oOrders).ToString()) /*Sales order*/
                    {
                        this.m_salesOrderUserDataSource.Value = SalesDocEntry.Value.ToString();
                        this.m_linkSalesOrder.Enabled = true;
                    }
                }

                this.m_txtSalesOrder.Enabled = false;
                this.m_txtSalesInvoice.Enabled = false;

                // SetCardName's return value is ignored here. An unknown or non-customer code
                // leaves the name empty and only shows a status bar error.
                this.m_txtCard.Value = CardCode;
                SetCardName(CardCode);

                this.Title = LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.AdjustLockedQuantityForm.Title.Edit");

                // Maps the stored locking level to a combo value: ItemBatchNumberBestBeforeDate
                // selects Batch (1), ItemLUID selects LUID (0), and any other level keeps the
                // default of 0.
                int plannedLockingLevel = 0;
                switch (LockingLevel)
                {
                    case TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate:
                        plannedLockingLevel = (int)LockLevel.Batch;
                        break;
                    case TordeniaInventoryLockingLevel.ItemLUID:
                        plannedLockingLevel = (int)LockLevel.LUID;
                        break;
                }
                
                m_cmbLockLevel.SetSelection(plannedLockingLevel);

                this.ActiveControl = m_txtQuantity;
                this.m_cmbLockLevel.Enabled = false;
            }
            else
            {
                this.Title = LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.AdjustLockedQuantityForm.Title.Add");

                this.m_txtSalesOrder.Enabled = true;
                this.m_txtSalesInvoice.Enabled = true;

                // Add mode starts on LUID. The Select handler is attached only here, so the
                // maximum is recomputed on a level change only for new locks; in edit mode the
                // combo is disabled anyway.
                this.m_cmbLockLevel.Enabled = true;
                this.m_cmbLockLevel.SetSelection((int)LockLevel.LUID);
                this.m_cmbLockLevel.Select += m_cmbLockLevel_Select;
            }
            
            // Runs in both modes after the combo has a selection. In edit mode it also reloads the
            // lock's item, LUID, location, quality status, warehouse and transactional key from
            // the database.
            SetMaxQuantity();

            // With a maximum of 50 and CurrentQuantity of 60, the field shows 50. In add mode with
            // CurrentQuantity left at 0, it shows 0.
            this.m_txtQuantity.Value = Math.Min(m_maxQuantity, CurrentQuantity).ToString();
		}

        #region InnerExecutions

        /// <summary>
        /// Before the list opens, it is rebuilt with a filter on the card currently entered. After
        /// a pick, the chosen entry is stored and checked with setCard false: the card fields are
        /// not overwritten, and the result of the check is ignored.
        /// </summary>
        void m_txtSalesInvoice_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (e.BeforeAction)
            {
                // Raising the shared counter gives the rebuilt list a new ID; for example,
                // PMXI_001 becomes PMXI_002.
                TordeniaAdjustLockedQuantityForm.Definitions.SALES_INVOICE_CHOOSE_FROM_LIST_ID++;
                this.m_salesInvoiceChooseFromList = this.ChooseFromLists.Add(Definitions.GetCurrentSalesInvoiceChooseFromListId(), SboBusinessObjectType.Invoice);
                // With a card entered, the list is narrowed to that customer's invoices. Every
                // condition except the last carries And to chain it to the next.
                if (!string.IsNullOrEmpty(this.m_txtCard.Value))
                {
                    this.m_salesInvoiceChooseFromList.Conditions.Add("InvntSttus", SboConditionOperation.Equal, "O", SboConditionReleationship.And);
                    this.m_salesInvoiceChooseFromList.Conditions.Add("isIns", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                    this.m_salesInvoiceChooseFromList.Conditions.Add(TordeniaOinvProvider.Field.CardCode, SboConditionOperation.Equal, this.m_txtCard.Value);
                }
                else
                {
                    // With no card entered, the filter keeps only the isIns and InvntSttus
                    // conditions, chained with And.
                    this.m_salesInvoiceChooseFromList.Conditions.Add("isIns", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                    this.m_salesInvoiceChooseFromList.Conditions.Add("InvntSttus", SboConditionOperation.Equal, "O");
                }
                // Points the edit text at the list just added. Until this call it still refers to
                // the ID registered before.
                this.m_txtSalesInvoice.SetChooseFromList(Definitions.GetCurrentSalesInvoiceChooseFromListId(), TordeniaOinvProvider.Field.DocEntry);
            }
            else
            {
                // Writes the pick into the data source bound to m_txtSalesInvoice, which
                // ValidateSalesInvoice then parses from the field's value.
                if (!string.IsNullOrEmpty(e.SelectedCodeValue))
                {
                    this.m_salesInvoiceUserDataSource.Value = e.SelectedCodeValue;
                    ValidateSalesInvoice(false);
                }
            }
        }
        /// <summary>
        /// Blocks leaving the field (ActionSucces false) when ValidateSalesInvoice fails. Because
        /// int.TryParse fails on an empty string, an empty field is rejected too, with no message.
        /// </summary>
        void m_txtSalesInvoice_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction)
            {
                if (!ValidateSalesInvoice(true))
                {
                    e.ActionSucces = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Handles only the after-action. Once the new level is selected, the maximum and its label
        /// are recomputed, but the quantity already in the field is not changed.
        /// </summary>
        void m_cmbLockLevel_Select(object sender, SboComboBoxEventArgs e)
        {
            if (!e.BeforeAction)
            {
                SetMaxQuantity();
                return;
            }
        }

        /// <summary>
        /// Same rule as the invoice field: an empty, non-numeric or unmatched order entry keeps the
        /// user in the field. With setCard true, a valid order also fills the customer code and
        /// name.
        /// </summary>
        void m_txtSalesOrder_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction)
            {
                if (!ValidateSalesOrder(true))
                {
                    e.ActionSucces = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns false without a message if the field is not an integer, including when it is
        /// empty. Returns false with a status bar error if GetQueryGetOpenSalesOrderLine finds no
        /// open line of that order for ItemCode, and true otherwise. If isValidating is already
        /// set, it returns true without any check. The finally block clears the flag on every exit
        /// path.
        /// </summary>
        private bool ValidateSalesOrder(bool setCard)
        {
            if (!isValidating)
            {
                try
                {
                    isValidating = true;

                    int salesOrderDocEntry;

                    if(!int.TryParse(m_txtSalesOrder.Value, out salesOrderDocEntry))
                    {
                        return false;
                    }

                    using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConn =
                            TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            string query = SboCommands.GetQueryGetOpenSalesOrderLine(salesOrderDocEntry, this.ItemCode, null,
                                                                                     dbConn.DbTool);
                            using (ISboRecordset recSlpCode = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
                            {
                                if (recSlpCode.RecordCount == 0)
                                {
                                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenSalesOrderLineNotFound",
                                                                             SboStatusBarMessageTime.Long,
                                                                             SboStatusBarMessageType.Error
                                        );
                                    return false;
                                }

                                // Copies the customer from the first returned row, which replaces
                                // whatever card the user entered before.
                                if (setCard)
                                {
                                    m_txtCardName.Value = recSlpCode.GetTypedValue<string>(TordeniaOcrdProvider.Field.CardName);
                                    m_txtCard.Value = recSlpCode.GetTypedValue<string>(TordeniaOcrdProvider.Field.CardCode);
                                }
                            }
                        }

                        // Reached only on the success path. The early returns above dispose the
                        // scope without completing it.
                        trans.Complete();
                    }
                }
                finally
                {
                    isValidating = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works the same way as ValidateSalesOrder, but for invoices: it runs
        /// GetQueryGetOpenSalesInvoiceLine and reports NoOpenSalesInvoiceLineNotFound when no row
        /// comes back.
        /// </summary>
        private bool ValidateSalesInvoice(bool setCard)
        {
            if (!isValidating)
            {
                try
                {
                    isValidating = true;

                    int invoiceDocEntry;

                    if (!int.TryParse(m_txtSalesInvoice.Value, out invoiceDocEntry))
                    {
                        return false;
                    }

                    using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConn =
                            TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            string query = SboCommands.GetQueryGetOpenSalesInvoiceLine(invoiceDocEntry, ItemCode, null, dbConn.DbTool);
                            using (
                                ISboRecordset recSlpCode =
                                    SboRecordsetHelper.RunQuery(
                                        s_log,
                                        query,
                                        dbConn
                                        )
                                )
                            {
                                if (recSlpCode.RecordCount == 0)
                                {
                                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoOpenSalesInvoiceLineNotFound",
                                                                             SboStatusBarMessageTime.Long,
                                                                             SboStatusBarMessageType.Error
                                        );
                                    return false;
                                }

                                if (setCard)
                                {
                                    m_txtCardName.Value = recSlpCode.GetTypedValue<string>(TordeniaOcrdProvider.Field.CardName);
                                    m_txtCard.Value = recSlpCode.GetTypedValue<string>(TordeniaOcrdProvider.Field.CardCode);
                                }
                            }
                        }

                        trans.Complete();
                    }
                }
                finally
                {
                    isValidating = false;
                }
            }

            return true;
        }

        /// <summary>
        /// An empty value passes here; the Update click rejects it later because double.TryParse
        /// fails on an empty string. Non-numeric text blocks the field and shows NotNumeric on the
        /// status bar.
        /// </summary>
        void m_txtQuantity_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction)
            {
                if (!string.IsNullOrEmpty(m_txtQuantity.Value))
                {
                    double value = 0;
                    if (!double.TryParse(m_txtQuantity.Value, out value))
                    {
                        this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", 
                            SboStatusBarMessageTime.Long,
                            SboStatusBarMessageType.Error
                        );
                        e.ActionSucces = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Handles only the after-action, storing the chosen code in the bound data source; the
        /// card name is not looked up in this handler.
        /// </summary>
        void m_txtCard_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                if (!string.IsNullOrEmpty(e.SelectedCodeValue))
                {
                    this.m_customerUserDataSource.Value = e.SelectedCodeValue;
                }
            }
        }

        /// <summary>
        /// Before opening, rebuilds the order list under a new ID, filtered on open orders and,
        /// when a card is entered, also on that card with And. After a pick, it stores the entry
        /// and checks it without changing the card fields.
        /// </summary>
        void m_txtSalesOrder_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (e.BeforeAction)
            {
                // For example, PMXC_001 becomes PMXC_002, so the rebuilt list is added under an ID
                // not used before in this session.
                TordeniaAdjustLockedQuantityForm.Definitions.SALES_ORDER_CHOOSE_FROM_LIST_ID++;
                this.m_salesOrderChooseFromList = this.ChooseFromLists.Add(Definitions.GetCurrentSalesOrderChooseFromListId(), SboBusinessObjectType.Order);
                if (!string.IsNullOrEmpty(this.m_txtCard.Value))
                {
                    this.m_salesOrderChooseFromList.Conditions.Add(TordeniaOrdrProvider.Field.DocStatus, SboConditionOperation.Equal, "O", SboConditionReleationship.And);
                    this.m_salesOrderChooseFromList.Conditions.Add(TordeniaOrdrProvider.Field.CardCode, SboConditionOperation.Equal, this.m_txtCard.Value);
                }
                else
                {
                    this.m_salesOrderChooseFromList.Conditions.Add(TordeniaOrdrProvider.Field.DocStatus, SboConditionOperation.Equal, "O");
                }
                this.m_txtSalesOrder.SetChooseFromList(Definitions.GetCurrentSalesOrderChooseFromListId(), TordeniaOrdrProvider.Field.DocEntry);
            }
            else
            {
                if (!string.IsNullOrEmpty(e.SelectedCodeValue))
                {
                    this.m_salesOrderUserDataSource.Value = e.SelectedCodeValue;
                    ValidateSalesOrder(false);
                }
            }
        }


        /// <summary>
        /// Skips the lookup while a sales document validation is running, and lets an empty card
        /// pass unchecked. Otherwise, SetCardName's result decides whether the user may leave the
        /// field.
        /// </summary>
        void m_txtCard_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction)
            {
                if (isValidating)
                {
                    return;
                }

                var cardCode = m_txtCard.Value;

                if (!string.IsNullOrEmpty(cardCode))
                {
                    e.ActionSucces = SetCardName(cardCode);
                }
            }
        }

		/// <summary>
		/// Parses the entries, then calls the provider with the identifier properties by ref inside
		/// one transaction and copies the refs back. On success it refreshes the parent list and
		/// closes; on a known error code it shows the message that matches the code.
		/// </summary>
		private void m_btnUpdate_Click(object sender, SboButtonEventArgs e)
		{
			double quantity = 0;
			if (!double.TryParse(this.m_txtQuantity.Value, out quantity))
			{
                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Errors.NotNumeric", MessageBoxButtons.OK);
				return;
			}

		    // TryParse sets the out value to 0 for an empty or invalid entry, so a missing sales
		    // order or invoice reaches the provider as 0.
		    int salesOrderDocEntry;
            int.TryParse(m_txtSalesOrder.Value, out salesOrderDocEntry);

            int salesInvoiceDocEntry;
            int.TryParse(m_txtSalesInvoice.Value, out salesInvoiceDocEntry);

            string itemCode = ItemCode;
            int? luid = LUID;
            string locationCode = LocationCode;
            string qualityStatus = QualityStatusCode;
            string tordeniaWhsCode = TordeniaWhsCode;
            int? itemTransactionalInfoKey = ItriKey;
            string baseType = BaseType;

            FensanixError resultError = null;
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection dbConn =
                    TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                {
                    // -1 is sent when the combo has no selection; otherwise the value is 0 for
                    // LUID or 1 for Batch.
                    int lockingLevel = -1;
                    if (m_cmbLockLevel.Selected != null)
                    {
                        lockingLevel = Convert.ToInt32(m_cmbLockLevel.Selected.Value);
                    }

                    var provider = new TordeniaInventoryLockingDetailProvider(dbConn);
                    resultError = provider.UpdateInventoryLocking(quantity, m_lockInternalKey, lockingLevel
                        , salesOrderDocEntry, salesInvoiceDocEntry, m_txtCard.Value
                        , ref itemCode, ref luid, ref locationCode, ref qualityStatus, ref tordeniaWhsCode
                        , ref itemTransactionalInfoKey, ref baseType);
                }
                // Complete is called whether or not resultError is set.
                trans.Complete();
            }

            // The values resolved by the provider are written back even when it returned an error,
            // so a second click sends the resolved values.
            ItemCode = itemCode;
            LUID = luid;
            LocationCode = locationCode;
		    QualityStatusCode = qualityStatus;
            TordeniaWhsCode = tordeniaWhsCode;
            ItriKey = itemTransactionalInfoKey;
            BaseType = baseType;

			// On success, the list on a TordeniaLockedQuantityForm parent is reloaded before
			// closing; any other parent just sees the form close.
			if (resultError == null)
			{
			    var form = ParentForm as TordeniaLockedQuantityForm;
			    if (form != null)
			    {
			        form.LoadFormData();
			    }
			    Close();
			    return;
			}

			// Each known code is routed to one of the Show methods below. For any other code,
			// nothing is shown and the form stays open.
			switch (resultError.ErrorCode)
			{
                case 3000501:
                    ShowNotEnoughFreeStock(resultError);
			        break;
                case 3000502:
                    ShowMultipleSalesDocumentsFilledIn(resultError);
			        break;
                case 3000503:
                    ShowNoOpenSalesOrderLineFound(resultError);
			        break;
                case 3000504:
                    ShowNoOpenSalesInvoiceLineFound(resultError);
			        break;
                case 3000505:
                    ShowNoCardCode(resultError);
			        break;
                case 3000506:
			        ShowQuantityToLockTooLarge(resultError);
			        break;
			}
		}

        /// <summary>
        /// Like every Show method here, it puts the error's text in a message box. This one and
        /// ShowNotEnoughFreeStock leave the focus where it is.
        /// </summary>
        private void ShowQuantityToLockTooLarge(FensanixError error)
        {
            this.Parent.ShowMessageBox(error.ToString(), MessageBoxButtons.OK);
        }

        /// <summary>
        /// The methods tied to a field also move the focus there after the message box: here to the
        /// customer code.
        /// </summary>
        private void ShowNoCardCode(FensanixError error)
        {
            this.Parent.ShowMessageBox(error.ToString(), MessageBoxButtons.OK);
            ActiveControl = m_txtCard;
        }

        private void ShowNoOpenSalesInvoiceLineFound(FensanixError error)
        {
            this.Parent.ShowMessageBox(error.ToString(), MessageBoxButtons.OK);
            ActiveControl = m_txtSalesInvoice;
        }

        private void ShowNoOpenSalesOrderLineFound(FensanixError error)
        {
            this.Parent.ShowMessageBox(error.ToString(), MessageBoxButtons.OK);
            ActiveControl = m_txtSalesOrder;
        }

        /// <summary>
        /// The multiple-documents error puts the focus on the sales order field, not the invoice
        /// field.
        /// </summary>
        private void ShowMultipleSalesDocumentsFilledIn(FensanixError error)
        {
            this.Parent.ShowMessageBox(error.ToString(), MessageBoxButtons.OK);
            ActiveControl = m_txtSalesOrder;
        }

        private void ShowNotEnoughFreeStock(FensanixError error)
        {
            this.Parent.ShowMessageBox(error.ToString(), MessageBoxButtons.OK);
        }

        /// <summary>
        /// Clears the name, then looks up the business partner. Returns false with a status bar
        /// error when no row is found or CardType is not C; otherwise it shows the name and returns
        /// true. The false returns leave the scope without Complete.
        /// </summary>
        private bool SetCardName(string cardCode)
        {
            this.m_txtCardName.Value = "";
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (
                    var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    string query = SboCommands.GetQueryGetBusinessPartner(cardCode, dbConn.DbCultureInfo);
                    using (
                        ISboRecordset recCustomer = SboRecordsetHelper.RunQuery(s_log, query, dbConn)
                        )
                    {
                        if (recCustomer.RecordCount == 0)
                        {
                            this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.CardCodeNotFound",
                                                                     SboStatusBarMessageTime.Long,
                                                                     SboStatusBarMessageType.Error
                                );
                            return false;
                        }

                        if (recCustomer.GetTypedValue<string>(TordeniaOcrdProvider.Field.CardType) != "C")
                        {
                            this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.CardIsNotCustomer",
                                                                     SboStatusBarMessageTime.Long,
                                                                     SboStatusBarMessageType.Error
                                );
                            return false;
                        }

                        this.m_txtCardName.Value = recCustomer.GetTypedValue<string>(TordeniaOcrdProvider.Field.CardName);
                    }
                }

                trans.Complete();
            }
            return true;
        }

        /// <summary>
        /// Clears the label and the maximum first, so if a lookup throws they stay empty and 0. In
        /// edit mode it reloads the identifiers and the locked quantity from the stored lock. It
        /// then asks the provider for the free quantity at the selected level and writes the
        /// resolved identifiers back into the properties.
        /// </summary>
        private void SetMaxQuantity()
        {
            m_lblMaxQuantity.Caption = "";
            m_maxQuantity = 0;

            double lockedQuantity = 0;
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var lockingDetailProvider = new TordeniaInventoryLockingDetailProvider(dbConn);

                    if (LockInternalKey != null)
                    {
                        // If GetBO returns null, the properties keep their current values and
                        // lockedQuantity stays 0.
                        using (var lockDetail = lockingDetailProvider.GetBO(LockInternalKey.Value))
                        {
                            if (lockDetail != null)
                            {
                                ItemCode = lockDetail.ItemCode;
                                LUID = lockDetail.LogisticUnitIdentKey;
                                LocationCode = lockDetail.StorageLocationCode;
                                QualityStatusCode = lockDetail.QualityStatusCode;
                                TordeniaWhsCode = lockDetail.TordeniaWhsCode;
                                ItriKey = lockDetail.ItemTransactionalInfoKey;

                                lockedQuantity = lockDetail.Quantity;
                            }
                        }
                    }

                    var itemCode = ItemCode;
                    var luid = LUID;
                    var locationCode = LocationCode;
                    var qualityStatusCode = QualityStatusCode;
                    var whsCode = TordeniaWhsCode;
                    var itriKey = ItriKey;
                    var baseType = BaseType;

                    int lockingLevel = -1;
                    if (m_cmbLockLevel.Selected != null)
                    {
                        lockingLevel = Convert.ToInt32(m_cmbLockLevel.Selected.Value);
                    }

                    // The lock's own quantity is added back because it is not free but may be
                    // kept. For example, 40 free plus a lock holding 10 gives a maximum of 50; in
                    // add mode the maximum stays at 40.
                    m_maxQuantity = lockingDetailProvider.GetQuantityFree(dbConn, lockingLevel
                        , ref itemCode, ref luid, ref locationCode, ref qualityStatusCode, ref whsCode, ref itriKey, ref baseType) + (LockInternalKey != null ? lockedQuantity : 0);

                    ItemCode = itemCode;
                    LUID = luid;
                    LocationCode = locationCode;
                    QualityStatusCode = qualityStatusCode;
                    TordeniaWhsCode = whsCode;
                    ItriKey = itriKey;
                    BaseType = baseType;

                    // The caption is built from a localized format that receives the maximum and
                    // Uom; Uom is set only by the caller.
                    m_lblMaxQuantity.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer,
                                                                          "Logex.AddOn.TordeniaAdjustLockedQuantityForm.LblMaxQuantity",
                                                                          m_maxQuantity,
                                                                          Uom);
                }
                trans.Complete();
            }
        }
        #endregion
    }
}

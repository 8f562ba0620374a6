/*
 * Shows an item with its two batch numbers and lets the user replace the second one. Callers fill
 * the write-only properties, and Initialize copies those fields into the form's controls, so the
 * values must be set before Initialize runs. On OK, the second batch text is normalized and saved
 * through the provider inside a transaction scope. The parent form is then reloaded if it is an
 * inventory report, and the form closes.
 */
using System;
using System.Reflection;
using System.Transactions;

using Fensanix.Sbo.Logex.Data.Providers;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Internal batch number change form.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0046", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaChangeInternalBatchForm.srf")]
    public class TordeniaChangeInternalBatchForm : SboForm
    {
        #region Definitions

        /// Define control identifier constants
        private static class Definitions
        {
            /// <summary>
            /// Initialize passes each constant to Controls.Get to fetch the matching control from
            /// the loaded form.
            /// </summary>
            public const string BTN_OK_ID = "1";
            public const string BTN_CANCEL_ID = "2";

            public const string INFO_STATIC_TEXT_ID = "TORDENIA_0001";

            public const string ITEM_STATIC_TEXT_ID = "TORDENIA_0002";
            public const string ITEM_EDIT_TEXT_ID = "TORDENIA_1001";

            public const string BATCH_STATIC_TEXT_ID = "TORDENIA_0003";
            public const string BATCH_EDIT_TEXT_ID = "TORDENIA_1002";

            public const string BATCH2_STATIC_TEXT_ID = "TORDENIA_0004";
            public const string BATCH2_EDIT_TEXT_ID = "TORDENIA_1003";
        }

        #endregion

        #region Private members

        private SboButton m_btnOk;
        private SboButton m_btnCancel;

        private SboStaticText m_lblInfo;

        private SboStaticText m_lblItem;
        private SboEditText m_txtItem;

        private SboStaticText m_lblBatch;
        private SboEditText m_txtBatch;

        private SboStaticText m_lblBatch2;
        private SboEditText m_txtBatch2;

        /// <summary>
        /// These fields hold the values given through the setters until Initialize copies them into
        /// the edit texts; nothing reads them back from the form.
        /// </summary>
        private string m_itemCode;
        private string m_itemDescription;
        private string m_batchNumber;
        private string m_batchNumber2;
        /// <summary>
        /// Row key passed unchanged to ChangeInternalBatchNumber when OK is pressed; it stays 0 if
        /// the ItriKey setter is never called.
        /// </summary>
        private int m_itriKey;
        /// <summary>
        /// Holds the uppercased and trimmed text that was written to the database on the last OK
        /// click.
        /// </summary>
        private string m_newBatchNumber2;

        #endregion


        #region Public properties

        /// <summary>
        /// Write-only; the value appears on the form only if it is assigned before Initialize.
        /// </summary>
        public string ItemCode
        {
            set
            {
                m_itemCode = value;
            }
        }

        public string ItemDescription
        {
            set
            {
                m_itemDescription = value;
            }
        }

        public string BatchNumber
        {
            set
            {
                m_batchNumber = value;
            }
        }

        public string BatchNumber2
        {
            set
            {
                m_batchNumber2 = value;
            }
        }

        /// <summary>
        /// Identifies which record ChangeInternalBatchNumber updates.
        /// </summary>
        public int ItriKey
        {
            set
            {
                m_itriKey = value;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Form constructor for the addon side form
        /// </summary>
        public TordeniaChangeInternalBatchForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public TordeniaChangeInternalBatchForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Starts in OK mode, and the OK handler sets the same mode again before closing.
            FormMode = SboFormMode.OK;

            m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            m_btnOk.Click += m_btnOk_Click;
            m_btnOk.LocalizationKey = "Logex.AddOn.ChangeInternalBatchForm.BtnOk";

            m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
            m_btnCancel.Click += m_btnCancel_Click;
            m_btnCancel.LocalizationKey = "Logex.AddOn.ChangeInternalBatchForm.BtnCancel";
            m_btnCancel.Enabled = true;

            m_lblInfo = Controls.Get<SboStaticText>(Definitions.INFO_STATIC_TEXT_ID);
            m_lblInfo.LocalizationKey = "Logex.AddOn.ChangeInternalBatchForm.LblInfo";

            m_lblItem = Controls.Get<SboStaticText>(Definitions.ITEM_STATIC_TEXT_ID);
            m_lblItem.LocalizationKey = "Logex.AddOn.ChangeInternalBatchForm.Item";

            m_txtItem = Controls.Get<SboEditText>(Definitions.ITEM_EDIT_TEXT_ID);
            // Item code and description are joined with " - ", so code A1 and description Bolt
            // show as "A1 - Bolt"; null parts concatenate as empty text.
            m_txtItem.DisplayText = m_itemCode + " - " + m_itemDescription;

            m_lblBatch = Controls.Get<SboStaticText>(Definitions.BATCH_STATIC_TEXT_ID);
            m_lblBatch.LocalizationKey = "Logex.AddOn.ChangeInternalBatchForm.BatchNumber";

            m_txtBatch = Controls.Get<SboEditText>(Definitions.BATCH_EDIT_TEXT_ID);
            // The first batch number is set through DisplayText, while the second uses Value,
            // which the OK handler reads back.
            m_txtBatch.DisplayText = m_batchNumber;

            m_lblBatch2 = Controls.Get<SboStaticText>(Definitions.BATCH2_STATIC_TEXT_ID);
            m_lblBatch2.LocalizationKey = "Logex.AddOn.ChangeInternalBatchForm.BatchNumber2";

            m_txtBatch2 = Controls.Get<SboEditText>(Definitions.BATCH2_EDIT_TEXT_ID);
            m_txtBatch2.Value = m_batchNumber2;
        }

        #endregion

        /// <summary>
        /// Does nothing in code, so any closing on Cancel comes from the button itself.
        /// </summary>
        void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {

        }

        void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            // A typed value of " ab12 " becomes "AB12" before it is saved.
            m_newBatchNumber2 = m_txtBatch2.Value.ToUpper().Trim();

            // If ChangeInternalBatchNumber throws, Complete is never reached, and disposing the
            // scope without it rolls the transaction back; the exception then skips the refresh
            // and close below.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Opening the connection inside the scope lets the update run within the ambient
                // transaction, and the connection is disposed before Complete.
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
                {
                    new TordeniaItemTransactionalInfoProviderBase(connection).ChangeInternalBatchNumber(m_itriKey, m_newBatchNumber2);
                }

                ts.Complete();
            }

            // Only an inventory report parent is reloaded so it shows the new batch number; any
            // other parent is left as it is.
            if (ParentForm is TordeniaInventoryReportForm)
            {
                ((TordeniaInventoryReportForm)ParentForm).GetDataFromDB(false);
            }
            
            FormMode = SboFormMode.OK;
            this.Close();
        }

        /// <summary>
        /// Form log.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}

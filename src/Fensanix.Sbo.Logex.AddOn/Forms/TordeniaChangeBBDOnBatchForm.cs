/*
 * Lets a user set a new best-before date on one batch, identified by an ITRI key, in a SAP
 * Business One form loaded from an embedded layout. Callers set the write-only properties before
 * Initialize, which copies them into captions and loads the current best-before date into a
 * date-bound edit box. On OK, the entered date must be later than today. If the same-batch query
 * returns more than one row, the user is asked whether all of them should change. The provider
 * then applies the change inside a transaction scope, an inventory-report parent is refreshed, and
 * the form closes.
 */
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Diagnostics;
using System;
using SAPbouiCOM;
using System.Windows.Forms;
using Attributes=Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Transactions;
using Fensanix.Sbo.Logex.AddOn.Forms;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [Attributes.SboForm(SboFormLoadType.XmlFile, "TORDENIA_0044", SBOResourceFileName = @"Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaChangeBBDOnBatchForm.srf")]
    public class TordeniaChangeBBDOnBatchForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These UIDs must match the item UIDs in the layout resource, because every control is
        /// fetched by them in Initialize.
        /// </summary>
        private static class Definitions
        {
            public const string BTN_OK_ID = "1";
            public const string BTN_CANCEL_ID = "2";
            public const string ITEM_STATIC_TEXT_ID = "TORDENIA_1001";
            public const string ITEM_EDIT_TEXT_ID = "TORDENIA_1002";
            public const string BATCH_STATIC_TEXT_ID = "TORDENIA_1003";
            public const string BATCH_EDIT_TEXT_ID = "TORDENIA_1004";
            public const string BATCH2_STATIC_TEXT_ID = "TORDENIA_1005";
            public const string BATCH2_EDIT_TEXT_ID = "TORDENIA_1006";
            public const string BESTBEFORE_STATIC_TEXT_ID = "TORDENIA_1007";
            public const string BESTBEFORE_EDIT_TEXT_ID = "TORDENIA_1008";
            /// <summary>
            /// A date-typed user data source, so the best-before edit box holds a date rather than
            /// free text.
            /// </summary>
            public const string USER_DATA_SOURCE_DUE_DATE = "TORDENIA_1009";
        }
        
        private SboButton m_btnOk;
        private SboButton m_btnCancel;
        private SboStaticText m_lblItemLabel;
        private SboStaticText m_lblItem;
        private SboStaticText m_lblBatchLabel;
        private SboStaticText m_lblBatch;
        private SboStaticText m_lblBatch2Label;
        private SboStaticText m_lblBatch2;
        private SboStaticText m_lblBestBeforeDateLabel;
        private SboEditText m_txtBestBeforeDate;

        private string m_itemCode;
        private string m_itemDescription;
        private string m_batchNumber;
        private string m_batchNumber2;
        /// <summary>
        /// Passed both to the same-batch query and to the provider; it is 0 if the caller never
        /// sets it.
        /// </summary>
        private int m_itriKey;
        /// <summary>
        /// Nullable, but Initialize reads .Value, so a caller that leaves it null gets an
        /// InvalidOperationException there.
        /// </summary>
        private DateTime? m_bestBeforeDate;
       
        /// <summary>
        /// Written by both the Validate handler and the OK handler; OK recomputes it, so the saved
        /// value always reflects the box's current text.
        /// </summary>
        private DateTime m_newBBD;
        /// <summary>
        /// Setters only: each value is consumed in Initialize, so it must be assigned before the
        /// form is initialized.
        /// </summary>
        public string ItemCode { set { this.m_itemCode = value; } }
        public string ItemDescription { set { this.m_itemDescription = value; } }
        public string BatchNumber { set { this.m_batchNumber = value; } }
        public string BatchNumber2 { set { this.m_batchNumber2 = value; } }
        public DateTime? BestBeforeDate { set { this.m_bestBeforeDate = value; } }
        public int ItriKey { set { this.m_itriKey = value; } }

        public TordeniaChangeBBDOnBatchForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) { }

        public TordeniaChangeBBDOnBatchForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm) { }

        public override void Initialize()
        {
            base.Initialize();
            // The data source has to exist before the edit box is bound to it further down.
            this.UserDataSources.Add(TordeniaChangeBBDOnBatchForm.Definitions.USER_DATA_SOURCE_DUE_DATE, SboUserDataSourceDataType.Date);
            this.FormMode = SboFormMode.Find;
            
            this.m_btnOk = this.Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            this.m_btnOk.Click += this.m_btnOk_Click;
            this.m_btnOk.LocalizationKey = "Logex.AddOn.ChangeBBDOnBatchForm.BtnOk";

            this.m_btnCancel = this.Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
            this.m_btnCancel.Click += this.m_btnCancel_Click;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.ChangeBBDOnBatchForm.BtnCancel";
            this.m_btnCancel.Enabled = true;

            this.m_lblItem = this.Controls.Get<SboStaticText>(Definitions.ITEM_EDIT_TEXT_ID);
            this.m_lblItem.Caption = $"{this.m_itemCode} - {this.m_itemDescription}";

            this.m_lblItemLabel = this.Controls.Get<SboStaticText>(Definitions.ITEM_STATIC_TEXT_ID);
            this.m_lblItemLabel.LocalizationKey = "Logex.AddOn.ChangeBBDOnBatchForm.Item";

            this.m_lblBatch = this.Controls.Get<SboStaticText>(Definitions.BATCH_EDIT_TEXT_ID);
            this.m_lblBatch.Caption = this.m_batchNumber;

            this.m_lblBatchLabel = this.Controls.Get<SboStaticText>(Definitions.BATCH_STATIC_TEXT_ID);
            this.m_lblBatchLabel.LocalizationKey = "Logex.AddOn.ChangeBBDOnBatchForm.BatchNumber";

            this.m_lblBatch2 = this.Controls.Get<SboStaticText>(Definitions.BATCH2_EDIT_TEXT_ID);
            this.m_lblBatch2.Caption = this.m_batchNumber2;

            this.m_lblBatch2Label = this.Controls.Get<SboStaticText>(Definitions.BATCH2_STATIC_TEXT_ID);
            this.m_lblBatch2Label.LocalizationKey = "Logex.AddOn.ChangeBBDOnBatchForm.BatchNumber2";

            this.m_txtBestBeforeDate = this.Controls.Get<SboEditText>(Definitions.BESTBEFORE_EDIT_TEXT_ID);
            // Editing the date is kept from changing the form mode, which stays Find until the
            // form closes.
            this.m_txtBestBeforeDate.AffectsFormMode = false;
            this.m_txtBestBeforeDate.Validate += m_txtBestBeforeDate_Validate;
            this.m_txtBestBeforeDate.BindToDataSource("", Definitions.USER_DATA_SOURCE_DUE_DATE);

            this.m_lblBestBeforeDateLabel = this.Controls.Get<SboStaticText>(Definitions.BESTBEFORE_STATIC_TEXT_ID);
            this.m_lblBestBeforeDateLabel.LocalizationKey = "Logex.AddOn.ChangeBBDOnBatchForm.BestBeforeDate";

            // Pre-fills the box with the batch's current best-before date in the format the bound
            // edit box expects.
            this.m_txtBestBeforeDate.Value = SboHelper.ConvertDateToBoundEditTextValue(this.m_bestBeforeDate.Value);
        }

        /// <summary>
        /// Intentionally does nothing here; any closing is left to the button itself.
        /// </summary>
        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {            
        }

        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            // Reads the box again instead of trusting the Validate handler, which skips empty
            // text.
            m_newBBD = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(this.m_txtBestBeforeDate.Value));
            // On a rejected date the status bar shows the error and the form stays open for
            // correction.
            if (!this.IsValidDate(m_newBBD))
            {
                return;
            }
            // Defaults to changing all of them, so when the query yields zero or one row no
            // question is asked.
            var willChangeBbdForAllBatches = true;
            // This read-only connection is disposed before the transaction starts, so the user
            // prompt never runs while a transaction is open.
            using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            {
                DbQueryBuilder query = SboCommands.GetBBDsForSameBatch(m_itriKey, dbConn.DbTool);
                using (ISboRecordset countBbd = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
                {
                    // For example, three rows prompt the question and a No answer limits the
                    // change; a single row skips the prompt.
                    if (countBbd.RecordCount > 1)
                    {
                        if (this.Parent.ShowMessageBoxLocalized(LngTag.Logex.AddOn.Questions.UpdateExpirationDate, MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            willChangeBbdForAllBatches = false;
                        }
                        
                    }
                }
            }
            // The connection is opened inside the scope so its work enlists in it. Complete is
            // reached only if ChangeBBDOnBatch returns normally, and otherwise disposing the scope
            // rolls the update back.
            using (var tran = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    var itemTransInfoProvider = new TordeniaItemTransactionalInfoProvider(dbConn);
                    itemTransInfoProvider.ChangeBBDOnBatch(this.m_itriKey, this.m_newBBD, willChangeBbdForAllBatches);
                }
                tran.Complete();
            }
            // Only an inventory-report parent is refreshed, so it shows the new date; other parent
            // forms are left as they are.
            if (this.ParentForm is TordeniaInventoryReportForm)
            {
                ((TordeniaInventoryReportForm)this.ParentForm).GetDataFromDB(false);
            }
            this.FormMode = SboFormMode.Find;
            this.Close();
        }

        private void m_txtBestBeforeDate_Validate(object sender, ItemEventArgs e)
        {
            // Acts only in the before phase and only on non-empty text, so clearing the box leaves
            // the previous m_newBBD in place.
            if (e.BeforeAction && !string.IsNullOrEmpty(this.m_txtBestBeforeDate.Value))
            {
                m_newBBD = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(this.m_txtBestBeforeDate.Value));                
            }
            // Always accepts, so this handler never stops the user from leaving the field.
            e.ActionSucces = true;
        }

        /// <summary>
        /// Verifies if the newBBD is a valid date for the update
        /// </summary>
        /// <param name="newBBD">new Best Before Date</param>
        /// <returns>is valid</returns>
        private bool IsValidDate(DateTime newBBD)
        {
            // Compare returns zero or less for a date equal to or before DateTime.Today at
            // midnight, so if today is day N, day N is rejected and day N+1 is accepted.
            if (DateTime.Compare(newBBD, DateTime.Today) < 1)
            {
                this.Parent.SetStatusBarMessageLocalized(LngTag.Logex.AddOn.TordeniaChangeBBDOnBatch.Errors.BBDTodayOrEarlier, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                return false;
            }
            return true;
        }
    }
}

/*
 * Extends an existing form with a print SSCC button beside cancel. After each load it is enabled
 * only when the OPOR header's DocStatus is "O", and it opens a print form keyed by a
 * purchase-order document reference. Before add and update, IsDataValid checks each line's new
 * quantity plus the existing quantity that a query returns against a per-item maximum, and lets
 * the user confirm or cancel. The OK click arms m_isFirstDataAdd in Add mode, so OnDataAdd
 * validates only an add that was started through that button, then clears the flag.
 */
using System;
using System.Drawing;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using SAPbobsCOM;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui.Controls.ButtonComboBox;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SboForm(SboFormLoadType.LogicOnly, "142")]
    public class TordeniaPurchaseOrderForm : SboForm
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Typed as the base class because in Add mode the OK control is fetched as a combo button,
        /// otherwise as a plain button.
        /// </summary>
        private SboButtonBase m_okButton;
        private SboButton m_cancelButton;
        private SboButton m_btnPrintSSCC;
        /// <summary>
        /// Set by the OK click in Add mode; read and reset in OnDataAdd's before-action pass.
        /// </summary>
        private bool m_isFirstDataAdd;

        private static class Definitions
        {
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";
            public const int DOC_ENTRY_DATA_TABLE_INDEX = 0;
            /// <summary>
            /// Column indexes into the POR1 line source that IsDataValid reads for item code and
            /// quantity.
            /// </summary>
            public const int ITEM_CODE_DATA_TABLE_INDEX = 9;
            public const int QUANTITY_DATA_TABLE_INDEX = 11;
            public const string PRINT_SSCC_BUTTON_ID = "TORDENIA_B_001";
        }

        public TordeniaPurchaseOrderForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // The form mode at initialization time decides which control type the OK button is
            // fetched as.
            if (FormMode == SboFormMode.Add)
            {
                m_okButton = Controls.Get<SboButtonCombo>(Definitions.OK_BUTTON_ID);
            }
            else
            {
                m_okButton = Controls.Get<SboButton>(Definitions.OK_BUTTON_ID);
            }
            m_okButton.Click += m_okButton_Click;

            m_cancelButton = Controls.Get<SboButton>(Definitions.CANCEL_BUTTON_ID);

            m_btnPrintSSCC = Controls.Add<SboButton>(Definitions.PRINT_SSCC_BUTTON_ID);
            m_btnPrintSSCC.Left = 320;
            m_btnPrintSSCC.Width = 130;
            m_btnPrintSSCC.LocalizationKey = "Logex.AddOn.PurchaseOrderForm.BtnPrintSSCC";
            m_btnPrintSSCC.Caption = "Print SSCC's";
            // Stays disabled until OnDataLoad sees an open document status.
            m_btnPrintSSCC.Enabled = false;
            m_btnPrintSSCC.Click += m_btnPrintSSCCButton_Click;
        }

        private void m_btnPrintSSCCButton_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                int docEntry;
                if (!int.TryParse(DBDataSources.Get("OPOR").GetValue(Definitions.DOC_ENTRY_DATA_TABLE_INDEX, 0), out docEntry))
                {
                    return;
                }

                var form = new TordeniaPrintSSCCForm(Parent);
                form.Key = new DocumentRef(SboObjectType.PurchaseOrder, docEntry);
                Parent.AddUserForm(form);
            }
        }
        #region Event Handler

        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
        {
             
            base.OnDataLoad(sboForm, e);
            if (!e.BeforeAction)
            {
                using (new Freezer(this))
                {
                    string docStatus= DBDataSources.Get("OPOR").GetValue("DocStatus", 0);
                    // Only "O" enables the button; any other value, including empty, disables it.
                    m_btnPrintSSCC.Enabled = docStatus == "O";
                }
            }
        }

        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            // Only an add started from this button in Add mode arms validation for the next
            // OnDataAdd.
            if (FormMode == SboFormMode.Add)
            {
                m_isFirstDataAdd = true;
            }
        }

        

        protected override void OnDataAdd(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataAdd(sboForm, e);
            // An add raised without the OK click skips validation; the finally resets the flag
            // even if validation throws, so a later add is not validated by a stale flag.
            if (e.BeforeAction && m_isFirstDataAdd)
            {
                try
                {
                    e.Cancel = !IsDataValid();
                }
                finally
                {
                    m_isFirstDataAdd = false;
                }
            }

            
        }
        
        protected override void OnDataUpdate(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataUpdate(sboForm, e);
            if (e.BeforeAction)
            {
                // Updates are validated on every before-action pass, without the flag.
                e.Cancel = !IsDataValid();
            }
        }

        /// <summary>
        /// Returns true outside Add and Update modes. For example, with a maximum of 100, an
        /// existing 80 and a new 30, 110 exceeds 100 and the user is asked: No returns false and
        /// stops the loop, Yes moves on to the next line.
        /// </summary>
        bool IsDataValid()
        {
            if (FormMode == SboFormMode.Add || FormMode == SboFormMode.Update)
            {
                using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                {
                    var invariantCulture = connection.DbCultureInfo;
                    for (int i = 0; i < DBDataSources.Get("POR1").Size; i++)
                    {
                        string itemCode = DBDataSources.Get("POR1").GetValue(Definitions.ITEM_CODE_DATA_TABLE_INDEX, i).Trim();
                        // The quantity string is parsed with the connection's DbCultureInfo, not
                        // the UI culture.
                        double newQuantity = Convert.ToDouble(DBDataSources.Get("POR1").GetValue(Definitions.QUANTITY_DATA_TABLE_INDEX, i), invariantCulture);
                        var query = SboCommands.GetQueryGetMaxQuantityForItem(itemCode, connection.DbTool);
                        using (var resultSet = SboRecordsetHelper.RunQuery(s_log, query, connection))
                        {
                            if (!resultSet.EoF)
                            {
                                double maxQuantity = resultSet.GetTypedValue<double>("U_TORDENIA_MQTY");
                                // A maximum of zero or less means no limit is checked for that
                                // item.
                                if (maxQuantity > 0)
                                {
                                    // existing + new
                                    double existingQuantity = resultSet.GetTypedValue<double>("Quantity");

                                    if (existingQuantity + newQuantity > maxQuantity)
                                    {
                                        if (Parent.ShowMessageBoxLocalized("Logex.AddOn.PurchaseOrderForm.Messages.MaximumQuantityExceeded", MessageBoxButtons.YesNo, itemCode, existingQuantity.ToString(), maxQuantity.ToString()) == DialogResult.No)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        #endregion

        protected override void OnResize()
        {
            using (new Freezer(this))
            {
                base.OnResize();
                if (m_btnPrintSSCC == null)
                {
                    return;
                }
                // The same placement as in the delivery form, with 5 as the spacing: right of
                // cancel left-to-right, left of it by width plus 5 right-to-left.
                m_btnPrintSSCC.Location = new System.Drawing.Point(m_cancelButton.Left + (RightToLeft() ? -(m_btnPrintSSCC.Width + 5) : m_cancelButton.Width + 5), m_cancelButton.Top);
            }
        }
    }
}

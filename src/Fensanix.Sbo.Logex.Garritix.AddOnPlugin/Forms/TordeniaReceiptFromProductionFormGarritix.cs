/*
 * Adds a "Print Labels" button left of item 70 on an existing form. Clicking it reads the
 * production order number, entry, completed quantity and item code from the OWOR data source and
 * opens the product label printing form with those values. GetLuid looks up a logistic unit
 * identifier for a production receipt number. It runs a query over a direct database connection
 * inside its own transaction scope and returns -1 when no row comes back. The button is editable
 * only in OK mode, because of the same pair of auto-managed attribute calls used elsewhere in this
 * add-on.
 */
using System;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using System.Drawing;
using System.Reflection;
using SAPbouiCOM;
using Fensanix.Sbo.Logex.Garritix.Data;
using SboCommands = Fensanix.Sbo.Logex.Garritix.Data.SboCommands;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Forms
{
    /// <summary>
    /// Binds this class to forms of type 65214 and adds logic to the existing form.
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "65214")]
    public class TordeniaReceiptFromProductionFormGarritix : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private static class Defs
        {
            public const string PRINT_LABELS_BUTTON_ID = "TORDENIA_2001";
            public const string BUTTON_PRODUCTION_ORDER_ID = "70";
        }

        #region controls 

        private SboButton m_btnPrintLabels;
  
        #endregion
        public TordeniaReceiptFromProductionFormGarritix(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {

        }

        public override void Initialize()
        {
            base.Initialize();

            // Item 70 is used only as the anchor for the new button's size, position and link.
            SboButton btnError = Controls.Get<SboButton>(Defs.BUTTON_PRODUCTION_ORDER_ID);

            m_btnPrintLabels = Controls.Add<SboButton>(Defs.PRINT_LABELS_BUTTON_ID);
            // 120 wide, placed 125 left of the anchor, leaving a 5-pixel gap between the button
            // and item 70.
            m_btnPrintLabels.Size = new Size(120, btnError.Height);
            m_btnPrintLabels.Location = btnError.Location + new Size(-125, 0);
            m_btnPrintLabels.LinkTo = Defs.BUTTON_PRODUCTION_ORDER_ID;
            m_btnPrintLabels.Caption = "Print Labels";
            m_btnPrintLabels.LocalizationKey = "Logex.AddOn.TordeniaReceiptFromProductionFormGarritix.BtnPrintLabels";
            // First all modes are made non-editable, then OK mode is re-enabled. In the reverse
            // order the button would stay disabled in OK mode.
            m_btnPrintLabels.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_All, SAPbouiCOM.BoModeVisualBehavior.mvb_False);
            m_btnPrintLabels.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_Ok, SAPbouiCOM.BoModeVisualBehavior.mvb_True);
            m_btnPrintLabels.Click += m_btnPrintLabels_Click;
        }

        private void m_btnPrintLabels_Click(object sender, SboButtonEventArgs e)
        {
            int prodOrderNumber = Convert.ToInt32(DBDataSources.Get("OWOR").GetValue("DocNum", 0));
            int prodOrderDocEntry = Convert.ToInt32(DBDataSources.Get("OWOR").GetValue("DocEntry", 0));
            double producedQty = Convert.ToDouble(DBDataSources.Get("OWOR").GetValue("CmpltQty", 0));
            string itemCode = DBDataSources.Get("OWOR").GetValue("ItemCode", 0);

            int receiptFromProductionNumber = Convert.ToInt32(DBDataSources.Get("OIGN").GetValue("DocNum", 0));
            int itemLineNum = Convert.ToInt32(DBDataSources.Get("IGN1").GetValue("LineNum", 0));

            // Only the order number, entry, produced quantity and item code are handed to the
            // label form before it is shown.
            GarritixPrintProductLabelsForm form = new GarritixPrintProductLabelsForm(Parent, SboApplicationHelper.GetUniqueID(), this);
            form.ProductionOrderDocNumber = prodOrderNumber;
            form.ProductionOrderDocEntry = prodOrderDocEntry;
            form.ProducedQty = producedQty;
            form.ItemCode = itemCode;
            Parent.AddUserForm(form);
        }

        /// <summary>
        /// Gets the logistic unit identifier of the given production receipt, or -1 if there is none.
        /// </summary>
        /// <param name="prodReceiptDocNumber">The production receipt document number.</param>
        public int GetLuid(int prodReceiptDocNumber)
        {
            int ret;
            // The command text is built with the connection's culture, so the receipt number is
            // formatted for the database.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var dbc = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    string cmd = SboCommands.GetLuid(prodReceiptDocNumber, dbc.DbCultureInfo);

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, dbc, null))
                    {
                        // Only the first row is read. With no rows the method returns -1 instead
                        // of throwing.
                        if (!rs.EoF)
                        {
                            ret = rs.GetTypedValue<int>("LogUnitIdentKey");
                        }
                        else
                        {
                            ret = -1;
                        }
                    }
                }

                // Complete must be called before the scope is disposed. Otherwise disposing the
                // scope rolls back the transaction.
                scope.Complete();
            }

            return ret;
        }

    }
}

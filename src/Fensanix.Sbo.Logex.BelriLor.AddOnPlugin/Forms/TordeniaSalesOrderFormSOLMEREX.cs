/*
 * Adds a "Run pick list robot for customer" button beside Cancel on the sales order form and runs
 * the pick list robot for the order's customer when it is clicked. Initialize finds Cancel, places
 * the new button next to it, makes it clickable only in OK mode and subscribes the click handler.
 * The handler asks whether automatic pick list creation should be overridden, reads CardCode from
 * the ORDR data source and passes both to PickListRobot over a default database connection,
 * reporting progress or errors in the status bar. A static flag stops a second run from starting
 * while one is active.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.SboGui;
using System.Drawing;
using Fensanix.Foundation.SboGui.Data;
using SAPbouiCOM;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Sbo.Logex.BelriLor.Generators.PickListRobot;
using System.Globalization;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using System.Drawing.Drawing2D;
using System.Data;

namespace Fensanix.Sbo.Logex.BelriLor.AddOnPlugin.Forms
{
    /// <summary>
    /// Binds this class to form type "139" loaded as LogicOnly; the class adds one item and looks
    /// up existing items by their IDs.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.LogicOnly, "139")]
    public class TordeniaSalesOrderFormSOLMEREX : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Initialize uses BTN_CANCEL_ID to find and anchor to Cancel, and BTN_GEN_PICKLIST as the
        /// new button's item ID.
        /// </summary>
        private static class Defs
        {
            public const string BTN_OK_ID = "1";
            public const string BTN_CANCEL_ID = "2";
            public const string ORDER_LINES_MATRIX_ID = "38";
            public const string ORDER_LINES_ITEMCODE_COLUMN_ID = "1";
            public const string ORDER_LINES_QTY_COLUMN_ID = "11";
            public const string ORDER_LINES_WHSCODE_COLUMN_ID = "24";
            public const string TXT_CARD_CODE = "4";
            public const string LINK_FREIGHT_CHARGES = "91";
            public const string COMBOBOX_COPY_FROM_ID = "10000330";
            public const string BTN_GEN_PICKLIST = "TORDENIA_K_01";
            public const string COMBOBOX_CURRENCY_ID = "70";

            public const string TXT_NUMATCARD_ID = "14";
            public const int VERTICAL_SPACING = 16;
        }

        private SboButton m_btnRunPickListRobot;
        private SboButton m_btnCancel;
        private CultureInfo m_fmtProvGui;
        /// <summary>
        /// Static, so one flag is shared by every open instance of this form; while a run is
        /// active, clicks on any of them are ignored silently.
        /// </summary>
        private static bool s_lockRobot = false;

        public TordeniaSalesOrderFormSOLMEREX(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {        
        }

        public override void Initialize()
        {
            base.Initialize();
            // Clone gives a writable copy, so setting the client's separators below leaves the
            // add-on's Language culture unchanged.
            m_fmtProvGui = (CultureInfo)this.Parent.Language.Clone();
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            m_btnCancel = this.Controls.Get<SboButton>(Defs.BTN_CANCEL_ID);
            m_btnRunPickListRobot = this.Controls.Add<SboButton>(Defs.BTN_GEN_PICKLIST);
            // Same height as Cancel, 5 pixels to its right; for example, Cancel at (10, 400) with
            // width 65 puts this button at (80, 400).
            m_btnRunPickListRobot.Size = new Size(160, m_btnCancel.Height);
            m_btnRunPickListRobot.Location = m_btnCancel.Location + new Size(m_btnCancel.Width + 5, 0);
            m_btnRunPickListRobot.LinkTo = Defs.BTN_CANCEL_ID;
            m_btnRunPickListRobot.Caption = "Run pick list robot for customer";
            m_btnRunPickListRobot.LocalizationKey = "BelriLor.AddOn.SalesOrderForm.BtnRunPickListRobot";
            // Order matters: editing is first turned off for all modes, then turned back on for OK
            // mode only.
            m_btnRunPickListRobot.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, (int)BoAutoFormMode.afm_All, BoModeVisualBehavior.mvb_False);
            m_btnRunPickListRobot.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Editable, (int)BoAutoFormMode.afm_Ok, BoModeVisualBehavior.mvb_True);

            m_btnRunPickListRobot.Click += m_btnRunPickListRobot_Click;
        }
               
        private void m_btnRunPickListRobot_Click(object sender, SboButtonEventArgs e)
        {
            if (!s_lockRobot)
            {
                try
                {
                    s_lockRobot = true;
                    SboDBDataSource docEntryDS = this.DBDataSources.Get("ORDR");

                    // Yes sets the override to true, No sets it to false, and Cancel returns
                    // without running; that return still passes through finally, which clears the
                    // lock.
                    DialogResult dr = Parent.ShowMessageBoxLocalized("BelriLor.AddOn.Questions.SalesOrderForm.OverrideAutoCreatePickList", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Cancel)
                    {
                        return;
                    }

                    bool overrideAutoCreatePickList = dr == DialogResult.Yes;

                    // The value read is CardCode from row 0, and it is passed as the robot's
                    // second argument.
                    string docNum = docEntryDS.GetValue("CardCode", 0);
                    Parent.SetStatusBarMessageLocalized("BelriLor.AddOn.PickListRobot.Start",SboStatusBarMessageTime.Long);
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        PickListRobot plr = new PickListRobot(dbConnection);
                        plr.OverrideAutoCreatePickList = overrideAutoCreatePickList;
                        plr.PerformPickListRobot(null,docNum,null);
                        
                    }
                    Parent.SetStatusBarMessageLocalized("BelriLor.AddOn.PickListRobot.Stop", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success);
                }
                catch (Exception ex)
                {
                    // On failure the success message is skipped, and the exception is logged at
                    // debug level and shown as an error.
                    s_log.Debug(ex.Message, ex);
                    Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                }
                finally
                {
                    // Reset on every exit path, so later clicks can start a new run.
                    s_lockRobot = false;
                }
            }
        }
    }
}

/*
 * Builds a small add-on form where a user picks a warehouse and runs the pick-list robot for it.
 * Initialize creates the controls in code, fills the warehouse combo from a database query and
 * wires the Execute button to its click handler, so it must run before any click can arrive. The
 * click handler checks for a real selection, opens a fresh connection, passes the warehouse code
 * to the pick-list provider and reports the outcome in the status bar. The m_lock field is the
 * only state shared across clicks and stops a second run from starting while one is in progress.
 */
using System;
using System.Drawing;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Velsario.AddOnPlugin.Definitions;

namespace Fensanix.Sbo.Logex.Velsario.AddOnPlugin.Forms
{
    /// <summary>
    /// Registered with the add-on with the GUI built by code, using the pick-list robot identifier
    /// for both attribute arguments.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, TordeniaFormTypeSF.PICK_LIST_ROBOT, TordeniaFormTypeSF.PICK_LIST_ROBOT)]
    public class TordeniaRunPickListRobotForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SboButton m_btnExecute;
        private SboComboBox m_cmbWarehouse;
        private SboStaticText m_lblWarehouse;

        /// <summary>
        /// Set while a run is in progress, so a click that arrives meanwhile is ignored without any
        /// message.
        /// </summary>
        private bool m_lock;

        #region Constructors

        public TordeniaRunPickListRobotForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {

        }

        public TordeniaRunPickListRobotForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {

        }

        #endregion

        /// <summary>
        /// Item UIDs for the controls; the label and the combo refer to each other through these
        /// values in LinkTo.
        /// </summary>
        private struct Definitions
        {
            public const string BTN_EXECUTE = "TORDENIA_0001";
            public const string LBL_WAREHOUSE_ID = "TORDENIA_0002";
            public const string CMB_WAREHOUSE_ID = "TORDENIA_0003";
        }

        public override void Initialize()
        {
            base.Initialize();

            this.FormMode = SboFormMode.Ok;
            this.LocalizationKey = "Logex.AddOn.Velsario.PickListRobotForm";

            // These values are placed as used below: the combo goes at x 140, y 20 with width 120,
            // and the label goes at x 20, y 20 with width 102, both 14 high.
            int top = 20;
            int left = 20;
            int controlWidth = 140;
            int leftSecondColumn = 120;
            int controlHeight = 102;

            // ////////////////////////////////////////
            // Warehosue combobox
            // //////////////////////////////////////
            m_cmbWarehouse = this.Controls.Add<SboComboBox>(Definitions.CMB_WAREHOUSE_ID);
            m_cmbWarehouse.Location = new Point(controlWidth, top);
            m_cmbWarehouse.Size = new Size(leftSecondColumn, 14);
            m_cmbWarehouse.LinkTo = Definitions.LBL_WAREHOUSE_ID;
            m_cmbWarehouse.DisplayValidValueDescription = true;
            // The blank first entry lets the combo show no warehouse, and the click handler treats
            // its empty value as no selection.
            m_cmbWarehouse.ValidValues.Add("", "");
            using (var conn = this.Parent.GetOpenDbConnection(typeof(TordeniaDbConnectionSql), false))
            {
                var oseWarehouseProvider = new TordeniaOseWarehouseProvider(conn);
                // Each result row adds its Code as the value and its Name as the description, and
                // DisplayValidValueDescription makes the combo show the name.
                using (var warehouses = oseWarehouseProvider.GetAllOseWarehousesNotCancelled(true))
                {
                    while (!warehouses.EoF)
                    {
                        m_cmbWarehouse.ValidValues.Add(warehouses.Code, warehouses.Name);
                        warehouses.MoveNext();
                    }
                }
            }

            // ////////////////////////////////////////
            // Warehouse label
            // //////////////////////////////////////
            m_lblWarehouse = this.Controls.Add<SboStaticText>(Definitions.LBL_WAREHOUSE_ID);
            m_lblWarehouse.Location = new Point(left, top);
            m_lblWarehouse.Size = new Size(controlHeight, 14);
            m_lblWarehouse.LinkTo = Definitions.CMB_WAREHOUSE_ID;
            m_lblWarehouse.Caption = "Warehouse";
            m_lblWarehouse.LocalizationKey = "Logex.AddOn.Velsario.PickListRobotFrom.LblWarehouse";

            top += 30;

            // ////////////////////////////////////////
            // Execute button 
            // //////////////////////////////////////
            m_btnExecute = this.Controls.Add<SboButton>(Definitions.BTN_EXECUTE);
            m_btnExecute.Left = left;
            m_btnExecute.Top = top;
            m_btnExecute.Width = 120;
            m_btnExecute.Height = 20;
            m_btnExecute.Caption = "Execute";
            m_btnExecute.LocalizationKey = "Logex.AddOn.Velsario.PickListRobotFrom.BtnExecute";
            m_btnExecute.Click += this.m_btnExecute_Click;

            top += 30;
            // After two 30-pixel steps from 20, top is 80, so the client area is 320 by 80.
            this.DefButton = Definitions.BTN_EXECUTE;
            this.ClientSize = new Size(320, top);
        }

        private void m_btnExecute_Click(object sender, SboButtonEventArgs e)
        {
            // A null selection or the blank entry goes to the warning branch instead of running
            // the robot.
            if ((m_cmbWarehouse.Selected != null) && (!string.IsNullOrEmpty(m_cmbWarehouse.Selected.Value)))
            {
                if (!m_lock)
                {
                    try
                    {
                        m_lock = true;
                        // A new connection is opened for each run and disposed before the success
                        // message is shown, so success is reported only when PerformPickListRobot
                        // returns without throwing.
                        using (var conn = this.Parent.GetOpenDbConnection(typeof(TordeniaDbConnectionSql), false))
                        {
                            var providerPickList = new Data.Providers.TordeniaPickListProvider(conn);
                            providerPickList.PerformPickListRobot(m_cmbWarehouse.Selected.Value, null);
                        }

                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.Velsario.PickListRobotForm.PickListRobotExecuted",
                            SboStatusBarMessageTime.Long, SboStatusBarMessageType.Success);
                    }
                    catch (Exception ex)
                    {
                        // Any exception is logged and its message shown to the user as an error,
                        // and then finally clears the lock so later clicks work again.
                        s_log.Error("Error performing pick list  robot", ex);
                        this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                    }
                    finally
                    {
                        m_lock = false;
                    }
                }
            }
            else
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.Velsario.PickListRobotForm.NoWarehouseSelected",
                               SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning);
            }
        }

    }
}

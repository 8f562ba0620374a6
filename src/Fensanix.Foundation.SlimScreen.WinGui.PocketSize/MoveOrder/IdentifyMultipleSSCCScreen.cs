/*
 * Screen that lists SSCCs from a supplied dataset in a grid and accepts GS1-128 barcode scans.
 * Each user action is handed to the reply channel, always after PrepareToSendReply. SSCCDS,
 * DisableDeleteButton, ForceDataEntry and ReplyChannel are write-only and are read later, so they
 * must be set before the screen loads or acts. OnLoad binds the grid and enables the Forward and
 * Delete buttons only when rows exist. Scans and Forward read the SSCC from the GS1 data object
 * that OnLoad attaches to the barcode container.
 */
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using DataGrid = Fensanix.Foundation.WinGui.PocketSize.DataGrid;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using System.Drawing;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
    public class IdentifyMultipleSSCCScreen : BarcodeBaseScreen, IIdentifyMultipleSSCCScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts as an empty DataSet, so if SSCCDS is never set, OnLoad finds no tables and binds
        /// nothing.
        /// </summary>
        DataSet m_dsSSCC = new DataSet();
        /// <summary>
        /// Attached to BarcodeContainerObject in OnLoad. Later reads go through
        /// BarcodeContainerObject.GS1DataObject rather than this field.
        /// </summary>
        GS1Data m_gs1DataObject = new GS1Data();
        IIdentifyMultipleSSCCScreenReply m_replyChannel;
        bool m_disableDeleteButton;
        bool m_forceDataEntry;

        #region Constructors
        public IdentifyMultipleSSCCScreen()
        {
            InitializeComponent();
            // Only Back is available until OnLoad finds at least one SSCC row.
            EnableToolBarButtons(ToolBarButtons.Back);
            // Each grid row is drawn as an SSCCVisualizer. The mappings copy the named dataset
            // columns into the visualizer's matching properties.
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(SSCCVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.SSCC.Name, "SSCC"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.STORAGE_LOCATION_CODE.Name, "StorageLocationCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_CODE.Name, "WarehouseCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_NAME.Name, "WarehouseName"));
            m_dgSSCC.ControlRowRenderer = renderer;
            
        }
        #endregion

        #region Protected methods

        protected override void OnLoad(EventArgs e)
        {
            // Set ahead of base.OnLoad, together with ForceGS1_128, so they are in place before
            // base loading runs.
            BarcodeContainerObject.GS1DataObject = m_gs1DataObject;
            ForceGS1_128 = true;
            base.OnLoad(e);
            // The grid is bound only here, so a dataset assigned after load is not shown.
            if (m_dsSSCC.Tables.Count > 0)
            {
                m_dgSSCC.DataSource = m_dsSSCC.Tables[0];
                if (m_dsSSCC.Tables[0].Rows.Count > 0)
                {
                    // DisableDeleteButton only matters when rows exist. With an empty table, only
                    // Back stays enabled.
                    if (m_disableDeleteButton == false)
                    {
                        EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward | ToolBarButtons.DeleteContent);
                    }
                    else
                    {
                        EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
                    }
                }
            }
        }

        protected override void Forward()
        {
            SendForward();
        }

        protected override void DeleteContent()
        {
            SendDeleteContent();
        }


        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void BarCodeScanned()
        {
            SendGS1DataEntered();
        }
        /// <summary>
        /// Puts a barcode icon on the text box as its secondary notification.
        /// </summary>
        public override void ShowTextBoxNotificationIconIfNeeded()
        {
            m_txtBarCode.SecondaryNotificationImage = Properties.Resources.barcode32;
            m_txtBarCode.ShowSecondaryNotification = true;
        }
        #endregion

        #region IIdentifyMultipleSSCCScreen Members

        public IIdentifyMultipleSSCCScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public System.Data.DataSet SSCCDS
        {
            set 
            {
                // The incoming dataset is checked against the SSCCDataSet definition before it
                // replaces the current one.
                KnownDataSets.SSCCDataSet.ValidateMatchesDataSet(value);
                m_dsSSCC = value;
            }
        }

        public bool DisableDeleteButton
        {
            set { m_disableDeleteButton = value; }
        }

        public bool ForceDataEntry
        {
            set { m_forceDataEntry = value; }
        }

        #endregion

        #region Private methods

        private void SendBackRequested()
        {
            this.PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendForward()
        {
            // With ForceDataEntry set, Forward needs a scanned SSCC and sends it. Otherwise
            // Forward sends an empty string and skips ForwardValidation.
            if (m_forceDataEntry)
            {
                GS1Data gs1 = BarcodeContainerObject.GS1DataObject;
                // A null, empty or whitespace-only SSCC counts as no SSCC.
                if (gs1.Sscc != null && gs1.Sscc.Trim() != "")
                {
                    // A failed ForwardValidation returns without sending a reply or showing a
                    // message here.
                    if (!ForwardValidation())
                    {
                        return;
                    }
                    this.PrepareToSendReply();
                    m_replyChannel.ForwardRequested(gs1.Sscc);
                }
                else
                {
                    // The barcode text is selected so the next scan or keystroke replaces it.
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), false);
                    m_txtBarCode.Focus();
                    m_txtBarCode.SelectAll();
                }
            }
            else
            {
                this.PrepareToSendReply();
                m_replyChannel.ForwardRequested(string.Empty);
            }
        }

        private void SendGS1DataEntered()
        {
            GS1Data gs1 = BarcodeContainerObject.GS1DataObject;
            // A scan without an SSCC is reported and never reaches the reply channel.
            if (gs1.Sscc != null && gs1.Sscc.Trim() != "")
            {
                this.PrepareToSendReply();
                m_replyChannel.SSCCScanned(gs1.Sscc);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), false);
                m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
            }
        }

        private void SendDeleteContent()
        {
            // The grid has MultiSelect false, so at most one row is selected. With no selection,
            // delete does nothing.
            if (m_dgSSCC.DataGridView.SelectedRows.Count > 0)
            {
                this.PrepareToSendReply();
                // The reply carries the row's LUID column value, converted to an int, not the SSCC
                // text.
                m_replyChannel.DeleteSSCC(Convert.ToInt32(m_dgSSCC.DataGridView.SelectedRows[0].Cells[KnownDataSets.SSCCDataSet.Columns.LUID.Name].Value));
            }
        }

        /// <summary>
        /// Clicking the grid returns focus to the barcode box, so scanner input keeps landing
        /// there.
        /// </summary>
        private void m_dgSSCC_Click(object sender, EventArgs e)
        {
            m_txtBarCode.Focus();
            m_txtBarCode.SelectAll();
        }

        /// <summary>
        /// The grid's TabStop is false, and any focus it gets by other means is sent back to the
        /// barcode box.
        /// </summary>
        private void m_dgSSCC_Enter(object sender, EventArgs e)
        {
            m_txtBarCode.Focus();
            m_txtBarCode.SelectAll();
        }

        #endregion

        #region Local_vars

        IContainer components = null;
        private DataGrid m_dgSSCC;

        #endregion

        #region NotImplementedIBaseScreen

        /// <summary>
        /// These explicit IBaseScreen setters pass their values on to the same-named members
        /// inherited from the base screen.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow { set { CallingWorkflow = value; } }

        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_dgSSCC = new DataGrid();
            SuspendLayout();
            // 
            // m_txtBarCode
            // 
            m_txtBarCode.Location = new Point(3, 46);
            // 
            // m_dgSSCC
            // 
            m_dgSSCC.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            m_dgSSCC.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            m_dgSSCC.ColumnHeadersHeight = 23;
            m_dgSSCC.ColumnHeadersVisible = false;
            m_dgSSCC.DataSource = null;
            m_dgSSCC.Location = new Point(0, 79);
            m_dgSSCC.MultiSelect = false;
            m_dgSSCC.Name = "m_dgSSCC";
            m_dgSSCC.RowHeight = 50;
            m_dgSSCC.Size = new Size(240, 204);
            m_dgSSCC.TabIndex = 26;
            m_dgSSCC.TabStop = false;
            m_dgSSCC.Click += new EventHandler(m_dgSSCC_Click);
            m_dgSSCC.Enter += new EventHandler(m_dgSSCC_Enter);
            // 
            // IdentifyMultipleSSCCScreen
            // 
            AutoScaleDimensions = new SizeF(9F, 18F);
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_dgSSCC);
            Name = "IdentifyMultipleSSCCScreen";
            Controls.SetChildIndex(m_txtBarCode, 0);
            Controls.SetChildIndex(m_dgSSCC, 0);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}

/*
 * A touch-screen barcode screen that lists SSCC rows from a supplied DataSet and turns user
 * actions into calls on a reply channel. The caller sets ReplyChannel, SSCCDS and the two flags,
 * and OnLoad then binds the first table to the grid and picks the toolbar buttons. Scans and the
 * Forward, Back and DeleteContent overrides each route to a private Send method, which calls
 * PrepareToSendReply before invoking the reply channel. One GS1Data object is attached to the
 * barcode container, and the scan and forward paths read the parsed SSCC back from it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.MoveOrder
{
    public class IdentifyMultipleSSCCScreen : BarcodeBaseScreen, IIdentifyMultipleSSCCScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Private properties

        /// <summary>
        /// Set through ReplyChannel; every Send method dereferences it without a null check, so it
        /// must be assigned before the user can act.
        /// </summary>
        IIdentifyMultipleSSCCScreenReply m_replyChannel;
        /// <summary>
        /// Starts as an empty DataSet, so if SSCCDS is never set OnLoad finds no tables and leaves
        /// the grid unbound.
        /// </summary>
        DataSet m_dsSSCC = new DataSet();
        /// <summary>
        /// Set through DisableDeleteButton and read only in OnLoad, so setting it after load does
        /// not change the toolbar.
        /// </summary>
        bool m_disableDeleteButton;
        /// <summary>
        /// Set through ForceDataEntry and read on each Forward, so it takes effect whenever it
        /// changes.
        /// </summary>
        bool m_forceDataEntry;

        /// <summary>
        /// Handed to the barcode container in OnLoad; the scan and forward paths read it back
        /// through BarcodeContainerObject.GS1DataObject.
        /// </summary>
        Fensanix.Foundation.GS1.GS1Data m_gs1DataObject = new Fensanix.Foundation.GS1.GS1Data();

        System.ComponentModel.IContainer components = null;
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgSSCC;

        #endregion Private properties

        #region Private functions

        public IdentifyMultipleSSCCScreen()
        {
            // Only Back is enabled at construction; OnLoad may widen this once data is known.
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Back);

            // Each grid row is drawn by an SSCCVisualizer, with four SSCC dataset columns copied
            // into its named properties.
            DataGridControlRowRenderer defaultControlRowRenderer =
                new DataGridControlRowRenderer(typeof(SSCCVisualizer));

            defaultControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCDataSet.Columns.SSCC.Name,
                "SSCC"));

            defaultControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCDataSet.Columns.STORAGE_LOCATION_CODE.Name,
                "StorageLocationCode"));

            defaultControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_CODE.Name,
                "WarehouseCode"));

            defaultControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_NAME.Name,
                "WarehouseName"));

            m_dgSSCC.ControlRowRenderer = defaultControlRowRenderer;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The GS1 object and ForceGS1_128 are set before base.OnLoad so they are already in
            // place when the base screen loads.
            BarcodeContainerObject.GS1DataObject = m_gs1DataObject;
            ForceGS1_128 = true;
            base.OnLoad(e);

            // Only the first table is shown. Forward, and DeleteContent unless disabled, are
            // enabled only when it has at least one row; otherwise the constructor's Back-only
            // setting stays.
            if (m_dsSSCC.Tables.Count > 0)
            {
                m_dgSSCC.DataSource = m_dsSSCC.Tables[0];
                if (m_dsSSCC.Tables[0].Rows.Count > 0)
                {
                    if (!m_disableDeleteButton)
                    {
                        EnableToolBarButtons(ToolBarButtons.Back |
                                             ToolBarButtons.Forward |
                                             ToolBarButtons.DeleteContent);
                    }
                    else
                    {
                        EnableToolBarButtons(ToolBarButtons.Back |
                                             ToolBarButtons.Forward);
                    }
                }
            }

            m_txtBarCode.Focus();
        }

        protected override void Forward()
        {
            SendForward();
        }

        protected override void DeleteContent()
        {
            SendDeleteContent();
        }

        /// <summary>
        /// Back
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void BarCodeScanned()
        {
            SendGS1DataEntered();
        }
        
        #endregion Private functions

        #region Public properties

        public IIdentifyMultipleSSCCScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public DataSet SSCCDS
        {
            set
            {
                // Checked against the known SSCC dataset layout before replacing the current set;
                // OnLoad reads it, so it must be set before loading to be displayed.
                KnownDataSets.SSCCDataSet.ValidateMatchesDataSet(value);

                m_dsSSCC = value;
            }
        }

        #endregion Public properties

        #region Private funtions

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendForward()
        {
            // When forced, a non-blank SSCC from the last barcode is required and passed on;
            // otherwise only ForwardValidation gates the request and an empty string is sent.
            if (m_forceDataEntry)
            {
                Fensanix.Foundation.GS1.GS1Data gs1Data = BarcodeContainerObject.GS1DataObject;

                if (gs1Data.Sscc != null &&
                    gs1Data.Sscc.Trim() != "")
                {
                    // ForwardValidation runs only after the SSCC check passes, and false stops
                    // before PrepareToSendReply.
                    if (!ForwardValidation())
                    {
                        return;
                    }

                    PrepareToSendReply();

                    m_replyChannel.ForwardRequested(gs1Data.Sscc);
                }
                else
                {
                    // For example an Sscc of "  " trims to "", so the error is shown and the
                    // barcode text is reselected for a rescan.
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), false);
                    m_txtBarCode.Focus();
                    m_txtBarCode.SelectAll();
                }
            }
            else
            {
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();

                m_replyChannel.ForwardRequested(string.Empty);
            }
        }

        private void SendGS1DataEntered()
        {
            Fensanix.Foundation.GS1.GS1Data gs1Data = BarcodeContainerObject.GS1DataObject;

            // Same null-or-blank rule as the forced Forward path; a barcode without an SSCC shows
            // the error instead of notifying the channel.
            if (gs1Data.Sscc != null &&
                gs1Data.Sscc.Trim() != "")
            {
                PrepareToSendReply();

                m_replyChannel.SSCCScanned(gs1Data.Sscc);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), false);
                m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
            }
        }

        /// <summary>
        /// Sends the delete request for the selected SSCC.
        /// </summary>
        private void SendDeleteContent()
        {
            // With no selected row nothing is sent. The grid has MultiSelect off, and the LUID
            // cell of the first selected row is converted with Convert.ToInt32 and sent as the
            // delete key.
            if (m_dgSSCC.DataGridView.SelectedRows.Count > 0)
            {
                PrepareToSendReply();

                m_replyChannel.DeleteSSCC(
                    Convert.ToInt32(
                        m_dgSSCC.DataGridView.SelectedRows[0].Cells[
                            KnownDataSets.SSCCDataSet.Columns.LUID.Name].Value));
            }
        }

        #endregion Private funtions

        #region Event handlers

        /// <summary>
        /// Touching the grid returns focus to the barcode box, so scanner input keeps arriving
        /// there.
        /// </summary>
        private void m_dgSSCC_Click(object sender, EventArgs e)
        {
            m_txtBarCode.Focus();
            m_txtBarCode.SelectAll();
        }

        /// <summary>
        /// Same as Click, for keyboard or programmatic entry into the grid.
        /// </summary>
        private void m_dgSSCC_Enter(object sender, EventArgs e)
        {
            m_txtBarCode.Focus();
            m_txtBarCode.SelectAll();
        }

        #endregion Event handlers

        #region Public properties

        /// <summary>
        /// Disables the button for e.g. prevention scrapping item
        /// </summary>
        public bool DisableDeleteButton
        {
            set { m_disableDeleteButton = value; }
        }

        /// <summary>
        /// Forces an SSCC value to be entered before forwarding
        /// </summary>
        public bool ForceDataEntry
        {
            set { m_forceDataEntry = value; }
        }
        #endregion Public properties
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base screen handles its own
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgSSCC = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(22, 114);
            // 
            // m_dgSSCC
            // 
            this.m_dgSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_dgSSCC.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgSSCC.ColumnHeadersHeight = 23;
            this.m_dgSSCC.ColumnHeadersVisible = false;
            this.m_dgSSCC.DataSource = null;
            this.m_dgSSCC.Location = new System.Drawing.Point(0, 178);
            this.m_dgSSCC.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgSSCC.MultiSelect = false;
            this.m_dgSSCC.Name = "m_dgSSCC";
            this.m_dgSSCC.RowHeight = 57;
            this.m_dgSSCC.Size = new System.Drawing.Size(1024, 525);
            this.m_dgSSCC.TabIndex = 26;
            this.m_dgSSCC.TabStop = false;
            this.m_dgSSCC.Click += new System.EventHandler(this.m_dgSSCC_Click);
            this.m_dgSSCC.Enter += new System.EventHandler(this.m_dgSSCC_Enter);
            // 
            // IdentifyMultipleSSCCScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_dgSSCC);
            this.Name = "IdentifyMultipleSSCCScreen";
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.Controls.SetChildIndex(this.m_dgSSCC, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

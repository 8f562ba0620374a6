/*
 * A handheld barcode screen shows a grid of candidate SSCCs and accepts a scanned or typed GS1-128
 * barcode, replying only when the barcode's SSCC matches a row in that list. The caller supplies
 * SSCCDS, ButtonKey and ReplyChannel through setters, and OnLoad then binds the grid and shows or
 * collapses the optional button. Forward and a completed scan both go through SendSSCCEntered,
 * while Back and the button click send their own replies. Every reply to the channel is preceded
 * by PrepareToSendReply.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
using DataGrid = Fensanix.Foundation.WinGui.PocketSize.DataGrid;
using Label = Fensanix.Foundation.WinGui.PocketSize.Label;
using TextBox = Fensanix.Foundation.WinGui.PocketSize.TextBox;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class IdentifySSCCListScreen : BarcodeBaseScreen, IIdentifySSCCListScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IIdentifySSCCListScreenReply m_replyChannel;
        /// <summary>
        /// Starts as an empty DataSet rather than null, so OnLoad and SendSSCCEntered see zero
        /// tables when SSCCDS was never set.
        /// </summary>
        private DataSet m_dsSSCC = new DataSet();
        /// <summary>
        /// Null or empty hides the extra button and collapses its layout row.
        /// </summary>
        private String m_buttonKey;

        private System.ComponentModel.IContainer components;
        private DataGrid m_dgPossibleSSCC;
        [ControlCustomization("btn1", false)]
        private Button m_btn1;
        private System.Windows.Forms.TableLayoutPanel m_tlpSSCC;

        public IdentifySSCCListScreen() : base()
        {
            InitializeComponent();
            EnableToolBarButtons((ToolBarButtons.Back | ToolBarButtons.Forward));
            // Each grid row is drawn by an SSCCVisualizer; every mapping pairs a data-set column
            // name with the visualizer property that receives its value.
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(SSCCVisualizer));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.SSCC.Name, "SSCC"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.STORAGE_LOCATION_CODE.Name, "StorageLocationCode"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_CODE.Name, "WarehouseCode"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_NAME.Name, "WarehouseName"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.SSCC_LOCATION_CODE.Name, "SSCCLocationCode"));
            
            m_dgPossibleSSCC.ControlRowRenderer = rowRenderer;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // Set ahead of base.OnLoad, so the setting is already in place while the base class
            // loads.
            this.ForceGS1_128 = true;
            base.OnLoad(e);
            if (m_dsSSCC.Tables.Count > 0)
            {
                m_dgPossibleSSCC.DataSource = m_dsSSCC.Tables[0];
                // Adding the column when it is missing lets SendSSCCEntered read
                // SSCC_LOCATION_CODE from every row; values in an added column are DBNull, which
                // Convert.ToString turns into an empty string.
                if (!m_dsSSCC.Tables[0].Columns.Contains(KnownDataSets.SSCCDataSet.Columns.SSCC_LOCATION_CODE.Name))
                {
                    m_dsSSCC.Tables[0].Columns.Add(KnownDataSets.SSCCDataSet.Columns.SSCC_LOCATION_CODE.Name);
                }
            }

            if (!String.IsNullOrEmpty(m_buttonKey))
            {
                m_btn1.Visible = true;
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
                m_btn1.Tag = m_buttonKey;
                // Row 1 of the table layout holds the button; 25 percent restores the 75/25 split,
                // and 0 gives the grid the whole height.
                m_tlpSSCC.RowStyles[1].Height = 25f;
            }
            else
            {
                m_btn1.Visible = false;
                m_tlpSSCC.RowStyles[1].Height = 0f;
            }

        }

        protected override void Forward()
        {
            SendSSCCEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void BarCodeScanned()
        {
            SendSSCCEntered();
        }

        #region IIdentifySSCCListScreen Members

        /// <summary>
        /// The explicit interface setters only forward to the base screen's properties.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }

        public string ButtonKey
        {
            set { this.m_buttonKey = value; }
        }

        public IIdentifySSCCListScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        public DataSet SSCCDS
        {
            set
            {
                // Validation against the known SSCC data-set layout runs before the stored data
                // set is replaced.
                KnownDataSets.SSCCDataSet.ValidateMatchesDataSet(value);
                m_dsSSCC = value;
            }
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendButtonClicked(String buttonKey)
        {
            PrepareToSendReply();
            m_replyChannel.ButtonClicked(buttonKey);
        }

        private void SendSSCCEntered()
        {
            // A null Sscc means the parsed barcode carries no SSCC, so it cannot match any row.
            var enteredSscc = BarcodeContainerObject.GS1DataObject;
            if (enteredSscc.Sscc == null)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), true);
                m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
                return;
            }

            // With no tables the lookup yields an empty array and falls into the not-in-list
            // branch; single quotes are doubled so the value stays one string literal in the
            // DataTable.Select filter, e.g. a value of 12'3 becomes '12''3'.
            DataRow[] rows = m_dsSSCC.Tables.Count == 0 ? new DataRow[0] : m_dsSSCC.Tables[0].Select(KnownDataSets.SSCCDataSet.Columns.SSCC.Name + " = '" + enteredSscc.Sscc.Replace("'", "''") + "'");
            if (rows == null || rows.Length < 1)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_SSCC_NOT_IN_LIST"), true);
                m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
                return;
            }

            // The base screen's validation can still stop the reply after the SSCC has been found
            // in the list.
            if (!base.ForwardValidation())
            {
                return;
            }
            PrepareToSendReply();
            // When the list holds the same SSCC more than once, the first matching row supplies
            // the LUID and the location code.
            m_replyChannel.SSCCEntered(enteredSscc.Sscc, Convert.ToInt32(rows[0][KnownDataSets.SSCCDataSet.Columns.LUID.Name]), Convert.ToString(rows[0][KnownDataSets.SSCCDataSet.Columns.SSCC_LOCATION_CODE.Name]));
        }

        private void m_btn1_Click(object sender, EventArgs e)
        {
            // Tag holds the button key assigned in OnLoad, and that key is passed back unchanged.
            this.SendButtonClicked(((Button)sender).Tag.ToString());
        }

        private void m_dgPossibleSSCC_Enter(object sender, EventArgs e)
        {
            // Focus returns to the barcode text box whenever the grid is entered, so typed or
            // scanned input keeps reaching that box.
            this.m_txtBarCode.Focus();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The grid sits in row 0 and the button in row 1 of a one-column table layout, and OnLoad
        /// later resizes row 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgPossibleSSCC = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_tlpSSCC = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpSSCC.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(3, 42);
            // 
            // m_dgPossibleSSCC
            // 
            this.m_dgPossibleSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgPossibleSSCC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_dgPossibleSSCC.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgPossibleSSCC.ColumnHeadersHeight = 23;
            this.m_dgPossibleSSCC.ColumnHeadersVisible = false;
            this.m_dgPossibleSSCC.DataSource = null;
            this.m_dgPossibleSSCC.Location = new System.Drawing.Point(0, 0);
            this.m_dgPossibleSSCC.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgPossibleSSCC.MultiSelect = false;
            this.m_dgPossibleSSCC.Name = "m_dgPossibleSSCC";
            this.m_dgPossibleSSCC.RowHeight = 46;
            this.m_dgPossibleSSCC.Size = new System.Drawing.Size(240, 155);
            this.m_dgPossibleSSCC.TabIndex = 25;
            this.m_dgPossibleSSCC.Enter += new System.EventHandler(this.m_dgPossibleSSCC_Enter);
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(3, 158);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(234, 46);
            this.m_btn1.TabIndex = 26;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // m_tlpSSCC
            // 
            this.m_tlpSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpSSCC.ColumnCount = 1;
            this.m_tlpSSCC.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpSSCC.Controls.Add(this.m_btn1, 0, 1);
            this.m_tlpSSCC.Controls.Add(this.m_dgPossibleSSCC, 0, 0);
            this.m_tlpSSCC.Location = new System.Drawing.Point(0, 73);
            this.m_tlpSSCC.Name = "m_tlpSSCC";
            this.m_tlpSSCC.RowCount = 2;
            this.m_tlpSSCC.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.m_tlpSSCC.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpSSCC.Size = new System.Drawing.Size(240, 207);
            this.m_tlpSSCC.TabIndex = 27;
            // 
            // IdentifySSCCListScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpSSCC);
            this.Name = "IdentifySSCCListScreen";
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.Controls.SetChildIndex(this.m_tlpSSCC, 0);
            this.m_tlpSSCC.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

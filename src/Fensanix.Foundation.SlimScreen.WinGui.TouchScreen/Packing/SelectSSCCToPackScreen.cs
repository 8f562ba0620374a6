/*
 * Shows a touch-screen list of SSCC rows taken from a caller-supplied data set, and lets the
 * operator narrow that list by typing or scanning into a text box. The chosen row, or another
 * action, is reported through a reply channel. The SSCCDS setter checks and stores the data set,
 * and OnLoad binds its first table to the grid. Each text change builds a filtered copy of that
 * table and rebinds the grid to the copy. Forward, Enter on a single match, Back and the
 * start-new-pallet button each end in a reply-channel call, so ReplyChannel must be set before any
 * of them fires.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Packing;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using DataGrid = Fensanix.Foundation.WinGui.TouchScreen.DataGrid;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing
{
    public class SelectSSCCToPackScreen : BaseScreen, ISelectSSCCToPackScreen, IBaseScreen
    {
        #region Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ISelectSSCCToPackScreenReply m_replyChannel;
        /// <summary>
        /// Starts as a data set with no tables, so OnLoad and the text filter skip binding until
        /// SSCCDS replaces it.
        /// </summary>
        private DataSet m_dsSSCC = new DataSet();
        #endregion

        #region Constructors
        public SelectSSCCToPackScreen()
            : base()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Forward
                                    | ToolBarButtons.Back
                                    | ToolBarButtons.Keyboard);

            // Each grid row is drawn by a PackingSSCCVisualizer, and every mapping links a
            // data-set column to the visualizer property of the given name.
            DataGridControlRowRenderer cust = new DataGridControlRowRenderer(typeof(PackingSSCCVisualizer));
            cust.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
               SSCCPackingDataSet.Columns.SSCC.Name, "SSCC"));
            cust.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
               SSCCPackingDataSet.Columns.CARD_NAME.Name, "CardName"));
            cust.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
               SSCCPackingDataSet.Columns.SHIP_TO_ADDRESS.Name, "ShipToAddress"));
            cust.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
               SSCCPackingDataSet.Columns.LOCATION_CODE.Name, "LocationCode"));
            cust.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
               SSCCPackingDataSet.Columns.MASTER_SSCC.Name, "MasterSSCC"));

            m_dgSSCC.ControlRowRenderer = cust;
        }
        #endregion

        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Binds the unfiltered first table only when a data set with tables has been supplied;
            // otherwise the grid keeps the null source set in InitializeComponent.
            if (m_dsSSCC.Tables.Count > 0)
            {
                m_dgSSCC.DataSource = m_dsSSCC.Tables[0];
            }
            m_btn1.SetHideKeyAndButtonText(this, "MSG_BUTTON_PACKING_START_NEW_PALLET");

            // Focus starts in the text box, so scanned or typed input goes straight into the
            // filter.
            m_txtSscc.Focus();
        }

        protected override void Forward()
        {
            SendSSCCSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the key first, and its return value decides Handled before the base
            // handler runs.
            e.Handled = m_dgSSCC.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
           
        }

        private void m_btn1_Click(object sender, EventArgs e)
        {
            // PrepareToSendReply comes before every reply-channel call in this class.
            PrepareToSendReply();
            m_replyChannel.StartNewPallet();
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Foundation.Validate.IsNotNull(e, "e");
            
            // Enter sends a selection only when the filter has narrowed the grid to exactly one
            // row. With zero or several rows, Enter is still swallowed and nothing is sent.
            if (m_txtSscc.Focused && e.KeyChar == '\r')
            {
                if (m_dgSSCC.DataSource is DataTable)
                {
                    if (((DataTable)m_dgSSCC.DataSource).Rows.Count == 1)
                    {
                        SendSSCCSelected();
                    }
                }
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }
        #endregion

        private void m_txtSscc_TextChanged(object sender, EventArgs e)
        {
            if (m_dsSSCC.Tables.Count == 0)
            {
                return;
            }
            // Stays null unless the GS1 parse yields an SSCC; in that case the raw-text fallback
            // below is used instead.
            string sscc = null;
            if (m_barcodeController != null)
            {
                try
                {
                    // Clears the SSCC left from the previous parse on the reused container, so an
                    // old value is not read back when the new text holds none.
                    if (m_barcodeContainer?.GS1DataObject != null)
                    {
                        m_barcodeContainer.GS1DataObject.Sscc = null;
                    }

                    m_barcodeContainer = m_barcodeController.GetScannedData(m_txtSscc.Text, false, m_barcodeContainer);
                        
                    if (m_barcodeContainer != null && !string.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.Sscc))
                    {
                        sscc = m_barcodeContainer.GS1DataObject.Sscc;
                    }
                }
                catch (Exception ex)
                {
                    // A parse failure is only logged; control falls through to the raw-text path,
                    // so filtering still happens.
                    s_log.Error("Error during barcode parsing", ex);
                }

            }

            if (string.IsNullOrEmpty(sscc))
            {
                // Fallback: AIM identifiers are stripped, and a leading "00" (the GS1 application
                // identifier for SSCC) is dropped only when more than 18 characters remain. A
                // 20-character "00" followed by 18 digits becomes the 18-digit SSCC. An
                // 18-character value starting with "00" is left whole.
                sscc = BarcodeHelper.StripAimIds(m_txtSscc.Text);
                if (sscc.Length > 18 && sscc.StartsWith("00"))
                {
                    sscc = sscc.Substring(2);
                }
            }

            // The asterisks make each LIKE test match the text anywhere in a column value; the
            // helper formats and escapes it for a DataTable.Select expression.
            string filterCriteria = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + sscc + "*", CultureInfo.InvariantCulture);

            // Clone copies the schema without rows, so the full source table stays intact for the
            // next keystroke.
            DataSet filteredSSCCs = m_dsSSCC.Clone();

            // A row is kept if any of the five listed columns matches, and it is copied by value
            // into the clone's first table.
            foreach(DataRow dr in m_dsSSCC.Tables[0].Select(SSCCPackingDataSet.Columns.SSCC.Name + " like " + filterCriteria + " OR "
				+ SSCCPackingDataSet.Columns.CARD_NAME.Name + " like " + filterCriteria + " OR "
				+ SSCCPackingDataSet.Columns.LOCATION_CODE.Name + " like " + filterCriteria + " OR "
				+ SSCCPackingDataSet.Columns.MASTER_SSCC.Name + " like " + filterCriteria + " OR "
				+ SSCCPackingDataSet.Columns.SHIP_TO_ADDRESS.Name + " like " + filterCriteria))
            {
                filteredSSCCs.Tables[0].Rows.Add(dr.ItemArray);
            }

            // Rebinding on every change means the grid always shows the filter for the current
            // text, not a narrowing of the previous result.
            m_dgSSCC.DataSource = filteredSSCCs.Tables[0];
        }

        protected override void Keyboard(ref BaseScreenWithToolbar.KeyboardStyle style, ref ContentAlignment align, ref System.Drawing.Point location)
        {
            align = ContentAlignment.BottomCenter;
            // Anchors the keyboard at its bottom centre, at the screen's horizontal middle and 70
            // px above its bottom edge. For Location (0,0) and size 1024×768 that is (512, 698).
            location = new System.Drawing.Point(Location.X + Width / 2, Location.Y + Height - 70);
            ActiveControl = m_txtSscc;
        }

        #region ISelectSSCCToPackScreen Members
        public ISelectSSCCToPackScreenReply ReplyChannel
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
                // The value is checked before it is stored, and it is only stored here: the grid
                // picks it up in OnLoad or on the next text change.
                SSCCPackingDataSet.ValidateMatchesDataSet(value);

                m_dsSSCC = value;
            }
        }

        #endregion

        #region IBaseScreen
        /// <summary>
        /// These explicit interface setters only forward to the matching base-class properties.
        /// </summary>
        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons 
        { set => base.ListOfQuickAccessButtons = value; }
        string IBaseScreen.CallingWorkflow { set => base.CallingWorkflow = value; }
        IBaseScreenReply IBaseScreen.BaseReplyChannel { set => base.BaseReplyChannel = value; }
        #endregion

        #region Communication
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
            
        }

        private void SendSSCCSelected()
        {
            // MultiSelect is off in InitializeComponent, so at most one row is selected and row 0
            // is the one reported. With nothing selected, a message is shown and focus moves to
            // the grid.
            if (m_dgSSCC.DataGridView.SelectedRows.Count > 0)
            {
                // A failed ForwardValidation returns without any reply or message from this
                // method.
                if (ForwardValidation() == false)
                {
                    return;
                }

                PrepareToSendReply();
                // Sends the SSCC and master SSCC as text and the LUID as an int. The master LUID
                // goes through a nullable conversion.
                m_replyChannel.SSCCSelected(m_dgSSCC.DataGridView.SelectedRows[0].Cells[SSCCPackingDataSet.Columns.SSCC.Name].Value.ToString(),
                                            Convert.ToInt32(m_dgSSCC.DataGridView.SelectedRows[0].Cells[SSCCPackingDataSet.Columns.LUID.Name].Value),
                                            m_dgSSCC.DataGridView.SelectedRows[0].Cells[SSCCPackingDataSet.Columns.MASTER_SSCC.Name].Value.ToString(),
                                            Convertor.ConvertToInt32Nullable(m_dgSSCC.DataGridView.SelectedRows[0].Cells[SSCCPackingDataSet.Columns.MASTER_LUID.Name].Value));
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgSSCC.Focus();
            }
        }
        #endregion

        #region Controls
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_dgSSCC = new DataGrid();
            m_tlpSSCC = new TableLayoutPanel();
            m_btn1 = new Button();
            m_txtSscc = new TextBoxWithHint();
            m_tlpSSCC.SuspendLayout();
            SuspendLayout();
            // 
            // m_dgSSCC
            // 
            m_dgSSCC.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            m_dgSSCC.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            m_dgSSCC.ColumnHeadersHeight = 23;
            m_dgSSCC.ColumnHeadersVisible = false;
            m_dgSSCC.DataSource = null;
            m_dgSSCC.Location = new System.Drawing.Point(2, 2);
            m_dgSSCC.Margin = new Padding(2);
            m_dgSSCC.MultiSelect = false;
            m_dgSSCC.Name = "m_dgSSCC";
            m_dgSSCC.RowHeight = 97;
            m_dgSSCC.Size = new System.Drawing.Size(1020, 440);
            m_dgSSCC.TabIndex = 26;
            // 
            // m_tlpSSCC
            // 
            m_tlpSSCC.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            m_tlpSSCC.ColumnCount = 1;
            m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlpSSCC.Controls.Add(m_btn1, 0, 1);
            m_tlpSSCC.Controls.Add(m_dgSSCC, 0, 0);
            m_tlpSSCC.Location = new System.Drawing.Point(0, 146);
            m_tlpSSCC.Name = "m_tlpSSCC";
            m_tlpSSCC.RowCount = 2;
            m_tlpSSCC.RowStyles.Add(new RowStyle(SizeType.Percent, 80F));
            m_tlpSSCC.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            m_tlpSSCC.Size = new System.Drawing.Size(1024, 556);
            m_tlpSSCC.TabIndex = 28;
            // 
            // m_btn1
            // 
            m_btn1.AllowResizeOfFont = false;
            m_btn1.Anchor = AnchorStyles.None;
            m_btn1.FlatStyle = FlatStyle.Flat;
            m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btn1.HideKey = null;
            m_btn1.LocalizationKey = null;
            m_btn1.Location = new System.Drawing.Point(246, 452);
            m_btn1.Margin = new Padding(2);
            m_btn1.MinimumFontSize = 8F;
            m_btn1.Name = "m_btn1";
            m_btn1.Icon = Properties.Resources.package_new;
            m_btn1.Size = new System.Drawing.Size(532, 95);
            m_btn1.TabIndex = 27;
            m_btn1.Text = "button1";
            m_btn1.UseVisualStyleBackColor = false;
            m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // m_txtSscc
            // 
            m_txtSscc.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            m_txtSscc.BorderStyle = BorderStyle.FixedSingle;
            m_txtSscc.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_txtSscc.ForeColor = System.Drawing.Color.Black;
            m_txtSscc.LocalizationKey = null;
            m_txtSscc.Location = new System.Drawing.Point(4, 93);
            m_txtSscc.Margin = new Padding(2);
            m_txtSscc.Name = "m_txtSscc";
            m_txtSscc.Size = new System.Drawing.Size(1016, 40);
            m_txtSscc.TabIndex = 31;
            m_txtSscc.TextAlign = HorizontalAlignment.Center;
            m_txtSscc.TextChanged += new System.EventHandler(this.m_txtSscc_TextChanged);
            // 
            // SelectSSCCToPackScreen
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_txtSscc);
            Controls.Add(m_tlpSSCC);
            Margin = new Padding(2);
            Name = "SelectSSCCToPackScreen";
            Controls.SetChildIndex(m_keyboard, 0);
            Controls.SetChildIndex(m_tlpSSCC, 0);
            Controls.SetChildIndex(m_txtSscc, 0);
            m_tlpSSCC.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private DataGrid m_dgSSCC;
        [ControlCustomization("btn1", Visible: false)] private Button m_btn1;
        private TableLayoutPanel m_tlpSSCC;
        [ControlCustomization("txtSscc", Visible: false)] private TextBoxWithHint m_txtSscc;
        #endregion
    }
}

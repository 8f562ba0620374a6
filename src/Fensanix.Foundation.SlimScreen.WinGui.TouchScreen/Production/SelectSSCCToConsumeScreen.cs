/*
 * Shows a touch-screen list of SSCCs for a production order and lets the operator pick one by
 * scanning its barcode or pressing one of up to four configurable buttons, each outcome going back
 * through the reply channel. The caller sets ReplyChannel, SSCCDS, ButtonTexts and ProductionOrder
 * before the form loads, because OnLoad reads the button texts and the dataset only once. OnLoad
 * hides buttons with empty text, resizes their columns and binds the first table to the grid. A
 * scan is accepted only when its SSCC appears in that first table. Every reply is preceded by
 * PrepareToSendReply.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Select SSCC to consume screen.
    /// </summary>
    public class SelectSSCCToConsumeScreen : BarcodeBaseScreen, ISelectSSCCToConsumeScreen
    {
        /// <summary>
        /// Receives every decision made on this screen and is called without a null check, so it
        /// must be set before any button, scan, back or refresh action.
        /// </summary>
        ISelectSSCCToConsumeScreenReply m_replyChannel;
        /// <summary>
        /// Index i is the button in layout column i and takes its text from position i of
        /// ButtonTexts.
        /// </summary>
        Button[] m_buttons;
        /// <summary>
        /// Starts as an empty dataset so OnLoad and BarCodeScanned find zero tables until SSCCDS is
        /// assigned.
        /// </summary>
        DataSet m_dsSSCC = new DataSet();

        System.ComponentModel.IContainer components;
        Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgSSCC;
        TableLayoutPanel m_tlpSSCC;
        [ControlCustomization("btn2", false)]
        Button m_btn2;
        [ControlCustomization("lblMessage", false)]
        Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMessage;
        [ControlCustomization("lblProductionOrder", false)]
        Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblProductionOrder;
        [ControlCustomization("btn1", false)]
        Button m_btn1;
        [ControlCustomization("btn3", false)]
        Button m_btn3;
        [ControlCustomization("btn4", false)]
        Button m_btn4;

        /// <summary>
        /// Reply channel.
        /// </summary>
        public ISelectSSCCToConsumeScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// Select SSCC screen constructor
        /// </summary>
        public SelectSSCCToConsumeScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.RefreshContent);

            // rendering of datagrid content
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(ProductionSSCCVisualizer));
            // Each mapping binds a dataset column name to a property of ProductionSSCCVisualizer,
            // which draws one grid row.
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCForProductionDataSet.Columns.SSCC.Name, "SSCC"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCForProductionDataSet.Columns.ITEM_CODE.Name, "ItemCode"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCForProductionDataSet.Columns.ITEM_NAME.Name, "ItemName"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCForProductionDataSet.Columns.QUANTITY.Name, "Quantity"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCForProductionDataSet.Columns.UOM.Name, "Uom"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCForProductionDataSet.Columns.UOM_DECIMALS.Name, "UomDecimals"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCForProductionDataSet.Columns.LOCATION_CODE.Name, "LocationCode"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.SSCCForProductionDataSet.Columns.LUID.Name, "LUID"));
            m_dgSSCC.ControlRowRenderer = rowRenderer;

            m_buttons = new[] { m_btn1, m_btn2, m_btn3, m_btn4 };
        }

        /// <summary>
        /// OnLoad event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            int tableWidthWithButtons = 0;
            bool enableTableWidthWithButtons = false;

            m_tlpSSCC.SuspendLayout();

            // Runs from right to left so a hidden column knows whether any button to its right is
            // visible. A visible column gets 25 percent. A hidden column gets 5 once a button to
            // its right is visible, otherwise 0, and column 0 always gets 5 when hidden. Example:
            // texts for buttons 1 and 2 only give columns 3 and 2 a width of 0 and columns 1 and 0
            // a width of 25. A text for button 4 only gives 5, 5, 5, 25.
            for (int i = 3; i >= 0; i--)
            {
                if (!String.IsNullOrEmpty(m_buttons[i].Text))
                {
                    m_buttons[i].Visible = true;
                    m_tlpSSCC.ColumnStyles[i].Width = 25;
                    tableWidthWithButtons = 5;
                    enableTableWidthWithButtons = true;
                }
                else
                {
                    m_buttons[i].Visible = false;
                    m_tlpSSCC.ColumnStyles[i].Width = (i > 0 || enableTableWidthWithButtons) ? tableWidthWithButtons : 5;
                }
            }

            m_tlpSSCC.ResumeLayout();
            ForceGS1_128 = true;

            base.OnLoad(e);

            // Binding happens only here, after base.OnLoad, so a dataset assigned later is not
            // shown.
            if (m_dsSSCC.Tables.Count > 0)
            {
                m_dgSSCC.DataSource = m_dsSSCC.Tables[0];
            }
        }

        /// <summary>
        /// Handle back action.
        /// </summary>
        protected override void Back()
        {
            // Every reply in this class is sent only after PrepareToSendReply.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Handle refresh action.
        /// </summary>
        protected override void RefreshContent()
        {
            SendRefreshRequested();
        }

        /// <summary>
        /// Intercepts key down event.
        /// </summary>
        /// <param name="e"></param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the key first, for example to move its selection, and base still
            // receives the event with Handled set by the grid.
            e.Handled = m_dgSSCC.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        #region Event handlers
        /// <summary>
        /// Event handles clicking on button.
        /// </summary>
        /// <param name="sender">Control that is raising the event.</param>
        /// <param name="e">Event arguments.</param>
        void m_btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // The reply carries the button Tag, the string "1" to "4" set in InitializeComponent,
            // so the receiver identifies the button by position and not by its shown text.
            m_replyChannel.ButtonPressed(((System.Windows.Forms.Button)sender).Tag);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Set production order to display.
        /// </summary>
        public string ProductionOrder
        {
            set
            {
                m_lblProductionOrder.Text = value;
            }
        }

        /// <summary>
        /// Options to display barcode box in specific screen
        /// </summary>
        public bool ShowBarcodeBox
        {
            set
            {
                m_txtBarCode.Visible = value;
            }
        }

        /// <summary>
        /// Titles of buttons.
        /// </summary>
        public string[] ButtonTexts
        {
            set
            {
                for (int i = 0; i < m_buttons.Length; i++)
                {
                    // A null or short array clears the text of the remaining buttons, and OnLoad
                    // then hides them. Example: two texts show buttons 1 and 2 and hide 3 and 4.
                    if (value != null && value.Length > i)
                    {
                        m_buttons[i].SetHideKeyAndButtonText(this, value[i], null);
                    }
                    else
                    {
                        m_buttons[i].Text = null;
                    }
                }
            }
        }

        /// <summary>
        /// SSCC dataset to be selected from
        /// </summary>
        public DataSet SSCCDS
        {
            set
            {
                // The dataset is checked against the SSCCForProductionDataSet layout before it
                // replaces the current one.
                KnownDataSets.SSCCForProductionDataSet.ValidateMatchesDataSet(value);
                m_dsSSCC = value;
            }
        }

        /// <summary>
        /// Sends refresh requested signal.
        /// </summary>
        void SendRefreshRequested()
        {
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        /// <summary>
        /// Gets called when the barcode got scanned.
        /// </summary>
        protected override void BarCodeScanned()
        {
            // The SSCC comes from the GS1 data parsed from the scan and may be null.
            string sscc = BarcodeContainerObject.GS1DataObject.Sscc;

            // The filter compares the SSCC column with a quoted literal, so each single quote is
            // doubled and a null SSCC becomes the empty string. Example: O'1 becomes the literal
            // 'O''1'. A dataset with no table rejects every scan.
            if (m_dsSSCC.Tables.Count > 0 && m_dsSSCC.Tables[0].Select(string.Format("{0} = '{1}'",
                KnownDataSets.SSCCForProductionDataSet.Columns.SSCC.Name, (sscc ?? string.Empty).Replace("'", "''"))).Length > 0)
            {
                // When ForwardValidation returns false the scan is dropped and no reply is sent.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                // The SSCC is returned as scanned, with null as the second argument.
                m_replyChannel.SSCCSelected(sscc, null);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_SSCC_NOT_IN_LIST"), false);
                // Selecting the barcode text lets the next scan overwrite the rejected value.
                m_txtBarCode.SelectAll();
            }
        }

        #endregion

        private void m_dgSSCC_Enter(object sender, EventArgs e)
        {
            // Focus goes straight back to the barcode box whenever the grid is entered, so scanner
            // input keeps landing there.
            m_txtBarCode.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid fills row 0 (80 percent) across all four columns, and the buttons sit one per
        /// column in row 1 (20 percent). Each button starts hidden with placeholder text. That text
        /// is not empty, so if ButtonTexts is never set, OnLoad shows all four buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSSCCToConsumeScreen));
            m_dgSSCC = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            m_tlpSSCC = new TableLayoutPanel();
            m_btn2 = new Button();
            m_btn1 = new Button();
            m_btn3 = new Button();
            m_btn4 = new Button();
            m_lblMessage = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_lblProductionOrder = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_tlpSSCC.SuspendLayout();
            SuspendLayout();
            //
            // m_txtBarCode
            //
            m_txtBarCode.Location = new Point(20, 128);
            //
            // m_dgSSCC
            //
            m_dgSSCC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_dgSSCC.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            m_dgSSCC.ColumnHeadersHeight = 23;
            m_dgSSCC.ColumnHeadersVisible = false;
            m_tlpSSCC.SetColumnSpan(m_dgSSCC, 4);
            m_dgSSCC.DataSource = null;
            m_dgSSCC.Location = new Point(2, 2);
            m_dgSSCC.Margin = new Padding(2);
            m_dgSSCC.MultiSelect = false;
            m_dgSSCC.Name = "m_dgSSCC";
            m_dgSSCC.RowHeight = 70;
            m_dgSSCC.Size = new Size(1020, 418);
            m_dgSSCC.TabIndex = 26;
            m_dgSSCC.Enter += new EventHandler(m_dgSSCC_Enter);
            //
            // m_tlpSSCC
            //
            m_tlpSSCC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_tlpSSCC.ColumnCount = 4;
            m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.00062F));
            m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.00062F));
            m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.00062F));
            m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24.99813F));
            m_tlpSSCC.Controls.Add(m_dgSSCC, 0, 0);
            m_tlpSSCC.Controls.Add(m_btn2, 1, 1);
            m_tlpSSCC.Controls.Add(m_btn1, 0, 1);
            m_tlpSSCC.Controls.Add(m_btn3, 2, 1);
            m_tlpSSCC.Controls.Add(m_btn4, 3, 1);
            m_tlpSSCC.Location = new Point(0, 176);
            m_tlpSSCC.Name = "m_tlpSSCC";
            m_tlpSSCC.RowCount = 2;
            m_tlpSSCC.RowStyles.Add(new RowStyle(SizeType.Percent, 80F));
            m_tlpSSCC.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            m_tlpSSCC.Size = new Size(1024, 528);
            m_tlpSSCC.TabIndex = 28;
            //
            // m_btn2
            //
            m_btn2.Anchor = AnchorStyles.None;
            m_btn2.FlatStyle = FlatStyle.Flat;
            m_btn2.Font = new Font("Verdana", 17F);
            m_btn2.LocalizationKey = null;
            m_btn2.Location = new Point(258, 427);
            m_btn2.Margin = new Padding(2);
            m_btn2.Name = "m_btn2";
            m_btn2.Icon = Properties.Resources.stop;
            m_btn2.Size = new Size(252, 95);
            m_btn2.TabIndex = 27;
            m_btn2.Tag = "2";
            m_btn2.Text = "button2";
            m_btn2.UseVisualStyleBackColor = false;
            m_btn2.Visible = false;
            m_btn2.Click += new EventHandler(m_btn_Click);
            //
            // m_btn1
            //
            m_btn1.Anchor = AnchorStyles.None;
            m_btn1.FlatStyle = FlatStyle.Flat;
            m_btn1.Font = new Font("Verdana", 17F);
            m_btn1.LocalizationKey = null;
            m_btn1.Location = new Point(2, 427);
            m_btn1.Margin = new Padding(2);
            m_btn1.Name = "m_btn1";
            m_btn1.DisabledIcon = Properties.Resources.package_add_disabled;
            m_btn1.Icon = Properties.Resources.package_add;
            m_btn1.Size = new Size(252, 95);
            m_btn1.TabIndex = 28;
            m_btn1.Tag = "1";
            m_btn1.Text = "button1";
            m_btn1.UseVisualStyleBackColor = false;
            m_btn1.Visible = false;
            m_btn1.Click += new EventHandler(m_btn_Click);
            //
            // m_btn3
            //
            m_btn3.Anchor = AnchorStyles.None;
            m_btn3.FlatStyle = FlatStyle.Flat;
            m_btn3.Font = new Font("Verdana", 17F);
            m_btn3.LocalizationKey = null;
            m_btn3.Location = new Point(514, 427);
            m_btn3.Margin = new Padding(2);
            m_btn3.Name = "m_btn3";
            m_btn3.Icon = Properties.Resources.shoppingcart;
            m_btn3.Size = new Size(252, 95);
            m_btn3.TabIndex = 29;
            m_btn3.Tag = "3";
            m_btn3.Text = "button3";
            m_btn3.UseVisualStyleBackColor = false;
            m_btn3.Visible = false;
            m_btn3.Click += new EventHandler(m_btn_Click);
            //
            // m_btn4
            //
            m_btn4.Anchor = AnchorStyles.None;
            m_btn4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_btn4.FlatStyle = FlatStyle.Flat;
            m_btn4.Font = new Font("Verdana", 17F);
            m_btn4.LocalizationKey = null;
            m_btn4.Location = new Point(770, 427);
            m_btn4.Margin = new Padding(2);
            m_btn4.Name = "m_btn4";
            m_btn4.Icon = (Image)resources.GetObject("m_btn4.Image");
            m_btn4.Size = new Size(252, 95);
            m_btn4.TabIndex = 29;
            m_btn4.Tag = "4";
            m_btn4.Text = "button4";
            m_btn4.UseVisualStyleBackColor = false;
            m_btn4.Visible = false;
            m_btn4.Click += new EventHandler(m_btn_Click);
            //
            // m_lblMessage
            //
            m_lblMessage.LocalizationKey = null;
            m_lblMessage.Location = new Point(22, 92);
            m_lblMessage.Name = "m_lblMessage";
            m_lblMessage.Size = new Size(240, 26);
            m_lblMessage.Style = TransparentLabelStyle.Bold;
            m_lblMessage.TabIndex = 34;
            m_lblMessage.Text = "Production order:";
            m_lblMessage.UseMnemonic = false;
            //
            // m_lblProductionOrder
            //
            m_lblProductionOrder.LocalizationKey = null;
            m_lblProductionOrder.Location = new Point(268, 92);
            m_lblProductionOrder.Name = "m_lblProductionOrder";
            m_lblProductionOrder.Size = new Size(240, 26);
            m_lblProductionOrder.Style = TransparentLabelStyle.Bold;
            m_lblProductionOrder.TabIndex = 35;
            m_lblProductionOrder.Text = "{PO}";
            m_lblProductionOrder.UseMnemonic = false;
            //
            // SelectSSCCToConsumeScreen
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_lblProductionOrder);
            Controls.Add(m_lblMessage);
            Controls.Add(m_tlpSSCC);
            Margin = new Padding(2);
            Name = "SelectSSCCToConsumeScreen";
            Controls.SetChildIndex(m_txtBarCode, 0);
            Controls.SetChildIndex(m_tlpSSCC, 0);
            Controls.SetChildIndex(m_lblMessage, 0);
            Controls.SetChildIndex(m_lblProductionOrder, 0);
            m_tlpSSCC.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

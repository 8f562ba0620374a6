/*
 * Shows a localized yes/no question above an item info panel and reports the user's answer through
 * a reply channel. The workflow first sets write-only inputs: message key, item data, toolbar
 * flags, button keys, default focus and the reply channel. OnLoad reads them once to fill the
 * label, buttons, toolbar and panel. Each of the four exits (Yes, No, toolbar Back and toolbar
 * Forward) calls PrepareToSendReply and then exactly one reply-channel method. The IBaseScreen
 * members only pass their values on to the base class.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
    /// <summary>
    /// Yes/no question screen with an item info panel. Every input is a write-only setter that is
    /// only read in OnLoad, so the workflow must set them before the screen loads.
    /// </summary>
    public class DecisionWithItemInfoScreen : BaseScreen, IDecisionWithItemInfoScreen, IBaseScreen
    {
        /// <summary>
        /// Must be set before the user can act, because every exit calls into it without a null
        /// check.
        /// </summary>
        private IDecisionWithItemInfoScreenReply m_replyChannel;
        private ToolBarButtons m_enabledToolBarButtons;
        private string m_messageKey;
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;
        private string m_batchNumber;
        private bool m_allowToGoForward;
        /// <summary>
        /// Tri-state: true focuses Yes, false focuses No, null leaves focus wherever the base
        /// screen puts it.
        /// </summary>
        private bool? m_defaultFocus;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TransparentStyledLabel m_lblMessage;
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnYes;
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnNo;
        private ItemInfoVisualizer m_itemInfoVisualizer;

        public DecisionWithItemInfoScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only resolved through GetMessage in OnLoad, so setting it after load leaves the label
        /// unchanged.
        /// </summary>
        public string MessageKey { set { m_messageKey = value; } }

        public IDecisionWithItemInfoScreenReply ReplyChannel { set { m_replyChannel = value; } }

        public int DocNum { set { m_docNum = value; } }

        public string ItemCode { set { m_itemCode = value; } }

        public string ItemDescription { set { m_itemDescription = value; } }

        public string BatchNumber { set { m_batchNumber = value; } }

        public bool AllowToGoForward { set { m_allowToGoForward = value; } }

        /// <summary>
        /// The int is cast straight to the ToolBarButtons flags with no range check, so the caller
        /// must pass valid flag bits.
        /// </summary>
        public int EnabledToolBarButtons { set { m_enabledToolBarButtons = (ToolBarButtons)value; } }

        /// <summary>
        /// These are the only inputs with getters; a null or empty value keeps the designer's key
        /// and text.
        /// </summary>
        public string ButtonKeyYes { get; set; }
        public string ButtonKeyNo { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            // Replaces the designer placeholder text with the localized question.
            m_lblMessage.Text = GetMessage(m_messageKey);

            // An empty key keeps the designer's MSG_BUTTON_NO key and text.
            if (!string.IsNullOrEmpty(ButtonKeyNo))
                m_btnNo.SetHideKeyAndButtonText(this, ButtonKeyNo);

            // Same rule as for No: an empty key keeps MSG_BUTTON_YES.
            if (!string.IsNullOrEmpty(ButtonKeyYes))
                m_btnYes.SetHideKeyAndButtonText(this, ButtonKeyYes);

            // Forward can only be added here, never removed. If the configured flags already
            // contain Forward, a false AllowToGoForward has no effect.
            ToolBarButtons buttonsToEnable = m_enabledToolBarButtons;

            if (m_allowToGoForward)
                buttonsToEnable |= ToolBarButtons.Forward;

            // Example: configured flags Back with AllowToGoForward true pass Back|Forward here.
            EnableToolBarButtons(buttonsToEnable);

            // The batch caption is localized at load time rather than set in the designer.
            m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            // All item values are copied to the panel before the visibility check, so a hidden
            // panel still holds them.
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;

            // The panel is hidden when there is no item code, even if a batch or document number
            // was set.
            if (string.IsNullOrEmpty(m_itemCode))
            {
                m_itemInfoVisualizer.Visible = false;
            }

            // Nullable comparison: a null m_defaultFocus matches neither this branch nor the next,
            // so no button is focused here.
            if (this.m_defaultFocus == true)
            {
                this.m_btnYes.Focus();
            }

            if (this.m_defaultFocus == false)
            {
                this.m_btnNo.Focus();
            }

            // base.OnLoad runs after the focus calls, so anything the base class does on load
            // happens after them.
            base.OnLoad(e);
        }

        protected override void Back()
        {
            // PrepareToSendReply runs before every reply-channel call, so all four exits leave the
            // screen in the same state.
            PrepareToSendReply();

            m_replyChannel.BackRequested();
        }

        protected override void Forward()
        {
            PrepareToSendReply();

            m_replyChannel.ForwardRequested();
        }

        /// <summary>
        /// Wired to the Yes button's Click event in InitializeComponent.
        /// </summary>
        private void m_btnYes_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();

            m_replyChannel.Yes();
        }

        private void m_btnNo_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();

            m_replyChannel.No();
        }

        /// <summary>
        /// Disposes the designer container before the base screen releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the message spans both columns of row 0, Yes and No share row 1, and the item
        /// panel is anchored to the bottom below the table.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.m_lblMessage = new TransparentStyledLabel();
            this.m_btnYes = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btnNo = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.m_lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnYes, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_btnNo, 1, 1);
            this.tableLayoutPanel1.Location = new Point(0, 36);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(240, 160);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.m_lblMessage, 2);
            this.m_lblMessage.LocalizationKey = null;
            this.m_lblMessage.Location = new Point(3, 0);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new Size(234, 105);
            this.m_lblMessage.Style = default(Fensanix.Foundation.WinGui.TransparentLabelStyle);
            this.m_lblMessage.TabIndex = 28;
            this.m_lblMessage.Text = "Question comes here";
            this.m_lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblMessage.UseMnemonic = false;
            // 
            // m_btnYes
            // 
            this.m_btnYes.AllowResizeOfFont = true;
            this.m_btnYes.Anchor = AnchorStyles.None;
            this.m_btnYes.BackColor = Color.Gainsboro;
            this.m_btnYes.FlatStyle = FlatStyle.Flat;
            this.m_btnYes.Font = new Font("Verdana", 11.25F);
            this.m_btnYes.ForeColor = Color.Black;
            this.m_btnYes.HideKey = "MSG_BUTTON_YES";
            this.m_btnYes.LocalizationKey = "MSG_BUTTON_YES";
            this.m_btnYes.Location = new Point(20, 108);
            this.m_btnYes.MinimumFontSize = 8F;
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new Size(80, 45);
            this.m_btnYes.TabIndex = 26;
            this.m_btnYes.Text = "Yes";
            this.m_btnYes.UseVisualStyleBackColor = true;
            this.m_btnYes.Click += new EventHandler(this.m_btnYes_Click);
            // 
            // m_btnNo
            // 
            this.m_btnNo.AllowResizeOfFont = true;
            this.m_btnNo.Anchor = AnchorStyles.None;
            this.m_btnNo.BackColor = Color.Gainsboro;
            this.m_btnNo.FlatStyle = FlatStyle.Flat;
            this.m_btnNo.Font = new Font("Verdana", 11.25F);
            this.m_btnNo.ForeColor = Color.Black;
            this.m_btnNo.HideKey = "MSG_BUTTON_NO";
            this.m_btnNo.LocalizationKey = "MSG_BUTTON_NO";
            this.m_btnNo.Location = new Point(140, 108);
            this.m_btnNo.MinimumFontSize = 8F;
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new Size(80, 45);
            this.m_btnNo.TabIndex = 25;
            this.m_btnNo.Text = "No";
            this.m_btnNo.UseVisualStyleBackColor = true;
            this.m_btnNo.Click += new EventHandler(this.m_btnNo_Click);
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_itemInfoVisualizer.BackColor = Color.Silver;
            this.m_itemInfoVisualizer.Location = new Point(0, 198);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new Size(240, 85);
            this.m_itemInfoVisualizer.TabIndex = 33;
            // 
            // DecisionWithItemInfoScreen
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_itemInfoVisualizer);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DecisionWithQualityInfoScreen";
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region IBaseScreen Members

        /// <summary>
        /// Explicit implementations that only forward each value to the matching base-class setter,
        /// so the workflow can configure the screen through IBaseScreen.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }

        /// <summary>
        /// Public even though it sits in this region; it only stores the value that OnLoad reads
        /// when choosing the focused button.
        /// </summary>
        public System.Nullable<bool> DefaultFocus { set { m_defaultFocus = value; } }
        #endregion
    }
}

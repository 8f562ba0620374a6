/*
 * Shows a yes/no question during picking above the status of one picked SSCC, and passes the
 * user's answer to a reply channel. Callers set the write-only properties, including ReplyChannel,
 * before the screen loads. OnLoad then turns the message key into label text and fills the
 * visualizer with the SSCC, the shipping dock and a combined customer string. Each button click
 * calls the base screen's PrepareToSendReply first, then Yes or No on the channel.
 */
using System;
using System.Drawing;
using Fensanix.Foundation.SlimScreen.Customization;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.SlimScreen.Interfaces;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    public class PickingDecisionScreen : BaseScreen, IPickingDecisionScreen
    {
        /// <summary>
        /// Gets the answer on a button click, so it must be set before the first click.
        /// </summary>
        private IPickingDecisionScreenReply m_replyChannel;

        /// <summary>
        /// Hold the raw values from the setters, untouched until OnLoad reads them, so null stays
        /// null until then.
        /// </summary>
        private string m_messageKey, m_sscc, m_cardCode, m_cardName, m_shippingDock;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        [ControlCustomization("lblMessage")] private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblMessage;
        [ControlCustomization("btnYes")] private Foundation.WinGui.PocketSize.Button m_btnYes;
        [ControlCustomization("btnNo")] private Foundation.WinGui.PocketSize.Button m_btnNo;
        private PickedSSCCStatusVisualizer m_pickedSSCCVisualizer;

        public PickingDecisionScreen()
        {
            InitializeComponent();
            // Toolbar buttons are turned off, so the answer is given through the Yes and No
            // buttons.
            EnableToolBarButtons(ToolBarButtons.None);
        }

        #region IPickingDecisionScreen implementation

        /// <summary>
        /// These setters only store values, which OnLoad applies. Set them before the screen loads,
        /// because later changes are not shown.
        /// </summary>
        public string MessageKey
        {
            set { m_messageKey = value; }
        }

        public IPickingDecisionScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public string SSCC
        {
            set { m_sscc = value; }
        }

        public string CardCode
        {
            set { m_cardCode = value; }
        }

        public string CardName
        {
            set { m_cardName = value; }
        }

        public string ShippingDock
        {
            set { m_shippingDock = value; }
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // The message key is resolved through GetMessage, and the label text is in place
            // before base.OnLoad runs.
            m_lblMessage.Text = GetMessage(m_messageKey);
            base.OnLoad(e);
            m_pickedSSCCVisualizer.SSCC = m_sscc;
            m_pickedSSCCVisualizer.ShippingDock = m_shippingDock;
            // A null code or name concatenates as empty, so code "C1" with a null name shows "C1 -
            // ".
            m_pickedSSCCVisualizer.Customer = m_cardCode + " - " + m_cardName;
        }

        private void m_btnYes_Click(object sender, EventArgs e)
        {
            // PrepareToSendReply always runs before the reply. If ReplyChannel was never set, this
            // line throws NullReferenceException.
            PrepareToSendReply();
            m_replyChannel.Yes();
        }

        private void m_btnNo_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // Mirrors the Yes handler, with the same order and the same need for ReplyChannel.
            m_replyChannel.No();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The first table row takes 100 percent of the height and the second is auto-sized, so the
        /// buttons row fits its content and the message label, spanning both columns, fills the
        /// rest. The visualizer sits outside the table, above it.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            m_lblMessage = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            m_btnYes = new Foundation.WinGui.PocketSize.Button();
            m_btnNo = new Foundation.WinGui.PocketSize.Button();
            m_pickedSSCCVisualizer = new PickedSSCCStatusVisualizer();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(m_lblMessage, 0, 0);
            tableLayoutPanel1.Controls.Add(m_btnYes, 0, 1);
            tableLayoutPanel1.Controls.Add(m_btnNo, 1, 1);
            tableLayoutPanel1.Location = new Point(3, 125);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(234, 155);
            tableLayoutPanel1.TabIndex = 28;
            // 
            // m_lblMessage
            // 
            m_lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.SetColumnSpan(m_lblMessage, 2);
            m_lblMessage.LocalizationKey = null;
            m_lblMessage.Location = new Point(3, 0);
            m_lblMessage.Name = "m_lblMessage";
            m_lblMessage.Size = new Size(228, 104);
            m_lblMessage.Style = Foundation.WinGui.TransparentLabelStyle.Default;
            m_lblMessage.TabIndex = 28;
            m_lblMessage.Text = "Question comes here";
            m_lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            m_lblMessage.UseMnemonic = false;
            // 
            // m_btnYes
            // 
            m_btnYes.Anchor = AnchorStyles.None;
            m_btnYes.BackColor = ColorTranslator.FromHtml("#D0F3D7");
            m_btnYes.FlatStyle = FlatStyle.Flat;
            m_btnYes.Font = new Font("Verdana", 11.25F);
            m_btnYes.ForeColor = Color.Black;
            m_btnYes.LocalizationKey = "MSG_BUTTON_YES";
            m_btnYes.Location = new Point(18, 107);
            m_btnYes.Name = "m_btnYes";
            m_btnYes.Size = new Size(80, 45);
            m_btnYes.TabIndex = 26;
            m_btnYes.Text = "Yes";
            m_btnYes.TextAlign = ContentAlignment.MiddleCenter;
            m_btnYes.HideKey = "MSG_BUTTON_YES";
            m_btnYes.UseVisualStyleBackColor = true;
            m_btnYes.Click += new EventHandler(m_btnYes_Click);
            // 
            // m_btnNo
            // 
            m_btnNo.Anchor = AnchorStyles.None;
            m_btnNo.BackColor = ColorTranslator.FromHtml("#FAD1D1");
            m_btnNo.FlatStyle = FlatStyle.Flat;
            m_btnNo.Font = new Font("Verdana", 11.25F);
            m_btnNo.ForeColor = Color.Black;
            m_btnNo.LocalizationKey = "MSG_BUTTON_NO";
            m_btnNo.Location = new Point(135, 107);
            m_btnNo.Name = "m_btnNo";
            m_btnNo.Size = new Size(80, 45);
            m_btnNo.TabIndex = 25;
            m_btnNo.Text = "No";
            m_btnNo.TextAlign = ContentAlignment.MiddleCenter;
            m_btnNo.HideKey = "MSG_BUTTON_NO";
            m_btnNo.UseVisualStyleBackColor = true;
            m_btnNo.Click += new EventHandler(m_btnNo_Click);
            // 
            // m_pickedSSCCVisualizer
            // 
            m_pickedSSCCVisualizer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_pickedSSCCVisualizer.Location = new Point(0, 35);
            m_pickedSSCCVisualizer.Name = "m_pickedSSCCVisualizer";
            m_pickedSSCCVisualizer.Size = new Size(240, 84);
            m_pickedSSCCVisualizer.TabIndex = 29;
            // 
            // PickingDecisionScreen
            // 
            AutoScaleDimensions = new SizeF(9F, 18F);
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_pickedSSCCVisualizer);
            Controls.Add(tableLayoutPanel1);
            Name = "PickingDecisionScreen";
            Controls.SetChildIndex(tableLayoutPanel1, 0);
            Controls.SetChildIndex(m_pickedSSCCVisualizer, 0);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region IBaseScreen Members

        /// <summary>
        /// These explicit IBaseScreen members forward to the base screen's own properties.
        /// </summary>
        Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { CallingWorkflow = value; }
        }

        #endregion
    }
}

/*
 * Shows a yes/no question about the next item to pick and passes the user's answer back to a reply
 * channel. Callers first set the write-only properties (message key, reply channel and item
 * details), which are only stored in fields. OnLoad then turns the key into the question text and
 * copies the stored item details into the item visualizer. Clicking Yes or No calls
 * PrepareToSendReply and then forwards the matching call to the reply channel.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.WinGui.PocketSize;
using System;
using System.Windows.Forms;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    public class PickingProductDecisionScreen : BaseScreen, IPickingProductDecisionScreen
    {
        /// <summary>
        /// Must be set before either button is clicked, since both click handlers call it with no
        /// null check.
        /// </summary>
        private IPickingProductDecisionScreenReply m_replyChannel;

        /// <summary>
        /// These fields are read only in OnLoad, so values set after the screen has loaded do not
        /// reach the label or the visualizer.
        /// </summary>
        string m_messageKey;
        string m_itemCode;
        string m_itemDescription;
        string m_itemPackagingTypes;
        string m_batchNumber;
        DateTime? m_bestBeforeDate;
        string m_locationCodes;
        string m_imagePath;

        #region Interface implementations

        public string MessageKey
        {
            set
            {
                this.m_messageKey = value;
            }
        }

        public IPickingProductDecisionScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        public string ItemCode
        {
            set
            {
                this.m_itemCode = value;
            }
        }

        public string ItemDescription
        {
            set
            {
                this.m_itemDescription = value;
            }
        }

        public string ItemPackagingTypes
        {
            set
            {
                this.m_itemPackagingTypes = value;
            }
        }

        public string BatchNumber
        {
            set
            {
                this.m_batchNumber = value;
            }
        }

        public DateTime? BestBeforeDate
        {
            set
            {
                this.m_bestBeforeDate = value;
            }
        }

        public string LocationCodes
        {
            set
            {
                this.m_locationCodes = value;
            }
        }

        public string ImagePath
        {
            set
            {
                this.m_imagePath = value;
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PickingProductDecisionScreen" /> class.
        /// </summary>
        public PickingProductDecisionScreen() : base()
        {
            InitializeComponent();
            // Passing None leaves the two on-screen buttons as the only way to answer.
            EnableToolBarButtons(ToolBarButtons.None);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // The caller-supplied key is looked up through GetMessage, which replaces the
            // designer's placeholder text.
            m_lblMessage.Text = GetMessage(m_messageKey);
            base.OnLoad(e);
            // Initialise properties of the item visualizer
            this.m_itemToPickVisualizer.BatchNumberLabelText = this.GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BATCH_NUMBER");
            this.m_itemToPickVisualizer.BestBeforeDateLabelText = this.GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BEST_BEFORE_DATE");
            this.m_itemToPickVisualizer.BatchNumber = m_batchNumber;
            this.m_itemToPickVisualizer.BestBeforeDate = m_bestBeforeDate;
            this.m_itemToPickVisualizer.ItemDescription = m_itemDescription;
            this.m_itemToPickVisualizer.ItemCode = m_itemCode;
            this.m_itemToPickVisualizer.ItemPackagingTypes = m_itemPackagingTypes;
            this.m_itemToPickVisualizer.ImagePath = m_imagePath;
            // A null or empty location string is replaced by a localized message, so the
            // visualizer never shows a blank storage location.
            if (!String.IsNullOrEmpty(m_locationCodes))
                this.m_itemToPickVisualizer.StorageLocations = m_locationCodes;
            else
                this.m_itemToPickVisualizer.StorageLocations = this.GetMessage("MSG_NO_PICK_LOCATION_AVAILABLE");
        }

        /// <summary>
        /// Both handlers keep the same order: PrepareToSendReply runs before the answer is
        /// forwarded to the reply channel.
        /// </summary>
        private void m_btnYes_Click(object sender, EventArgs e)
        {
            this.PrepareToSendReply();
            this.m_replyChannel.Yes();
        }

        private void m_btnNo_Click(object sender, EventArgs e)
        {
            this.PrepareToSendReply();
            this.m_replyChannel.No();
        }

        #region Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        [ControlCustomization("lblMessage", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblMessage;
        [ControlCustomization("btnYes", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnYes;
        [ControlCustomization("btnNo", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnNo;
        private ItemToPickStatusVisualizer m_itemToPickVisualizer;

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base class
        /// releases the rest.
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
        /// The table puts the question in row 0 across both columns and lets it take all spare
        /// height. The button row sizes to its content, with Yes in the left column and No in the
        /// right. The visualizer sits below the table and is anchored to the bottom edge. The two
        /// SetChildIndex calls leave the visualizer at index 0 and the table at index 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblMessage = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_btnYes = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btnNo = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_itemToPickVisualizer = new ItemToPickStatusVisualizer();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // tableLayoutPanel1
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.m_lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnYes, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_btnNo, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 36);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(240, 128);
            this.tableLayoutPanel1.TabIndex = 28;
            // m_lblMessage
            this.m_lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.m_lblMessage, 2);
            this.m_lblMessage.LocalizationKey = null;
            this.m_lblMessage.Location = new System.Drawing.Point(3, 0);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(234, 77);
            this.m_lblMessage.Style = default(Fensanix.Foundation.WinGui.TransparentLabelStyle);
            this.m_lblMessage.TabIndex = 28;
            this.m_lblMessage.Text = "Question comes here";
            this.m_lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblMessage.UseMnemonic = false;
            // m_btnYes
            this.m_btnYes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnYes.BackColor = System.Drawing.ColorTranslator.FromHtml("#D0F3D7");
            this.m_btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnYes.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnYes.ForeColor = System.Drawing.Color.Black;
            this.m_btnYes.LocalizationKey = "MSG_BUTTON_YES";
            this.m_btnYes.Location = new System.Drawing.Point(20, 80);
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new System.Drawing.Size(80, 45);
            this.m_btnYes.TabIndex = 26;
            this.m_btnYes.Text = "Yes";
            this.m_btnYes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnYes.HideKey = "MSG_BUTTON_YES";
            this.m_btnYes.UseVisualStyleBackColor = true;
            this.m_btnYes.Click += new System.EventHandler(this.m_btnYes_Click);
            // m_btnNo
            this.m_btnNo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnNo.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAD1D1");
            this.m_btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnNo.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnNo.ForeColor = System.Drawing.Color.Black;
            this.m_btnNo.LocalizationKey = "MSG_BUTTON_NO";
            this.m_btnNo.Location = new System.Drawing.Point(140, 80);
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new System.Drawing.Size(80, 45);
            this.m_btnNo.TabIndex = 25;
            this.m_btnNo.Text = "No";
            this.m_btnNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnNo.HideKey = "MSG_BUTTON_NO";
            this.m_btnNo.UseVisualStyleBackColor = true;
            this.m_btnNo.Click += new System.EventHandler(this.m_btnNo_Click);
            // m_itemToPickVisualizer
            this.m_itemToPickVisualizer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_itemToPickVisualizer.Location = new System.Drawing.Point(0, 163);
            this.m_itemToPickVisualizer.Name = "m_itemToPickVisualizer";
            this.m_itemToPickVisualizer.Size = new System.Drawing.Size(240, 120);
            this.m_itemToPickVisualizer.TabIndex = 33;
            // PickingProductDecisionScreen
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_itemToPickVisualizer);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PickingProductDecisionScreen";
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.m_itemToPickVisualizer, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

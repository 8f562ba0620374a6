/*
 * A pocket-size WinForms screen that takes a CMR number by typing or scanning, shows a customer
 * name and address given to it beforehand, and reports the result to a reply channel. The
 * controller sets ReplyChannel, CustomerName and CustomerAddress through write-only properties,
 * and OnLoad copies the name and address into labels. Forward and an Enter key in the entry box
 * both lead to SendDataEntered. It rejects input that is empty once AIM identifiers are stripped,
 * then runs ForwardValidation, and only then calls PrepareToSendReply and the reply channel. Back
 * calls PrepareToSendReply and BackRequested with no checks.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Shipping;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Shipping
{
    public class EnterCMRNumberScreen : BaseScreen, IEnterCMRNumberScreen
    {
        #region Fields
        /// <summary>
        /// Stays null until ReplyChannel is set, and both send methods call through it without a
        /// null check, so it must be assigned before the user can press Back or Forward.
        /// </summary>
        private IEnterCMRNumberScreenReply m_replyChannel = null;
        /// <summary>
        /// Read only in OnLoad, so setting the name or address after the screen has loaded leaves
        /// the labels unchanged.
        /// </summary>
        string m_customerName;
        string m_customerAddress;
        #endregion

        public EnterCMRNumberScreen() : base()
        {
            InitializeComponent();
            // Only Back and Forward are enabled, so the screen has exactly two exits, both
            // reaching the reply channel.
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
        }

        #region Properties
        public IEnterCMRNumberScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public string CustomerName
        {
            set { m_customerName = value; }
        }

        public string CustomerAddress
        {
            set { m_customerAddress = value; }
        }


        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // These captions come from the message lookup and replace the designer text.
            m_lblLabelCustomerAddress.Text = GetMessage("MSG_LBL_CUSTOMER_ADDRESS");
            m_lblLabelCustomerName.Text = GetMessage("MSG_LBL_CUSTOMER_NAME");
            m_lblCustomerAddress.Text = m_customerAddress;
            m_lblCustomerName.Text = m_customerName;
            // Focusing and selecting all lets the next scan or keystroke replace any leftover
            // text.
            this.m_txtValue.Focus();
            this.m_txtValue.SelectAll();
        }

        #region Overrides
        /// <summary>
        /// Sends data to the controller
        /// </summary>
        protected override void Forward()
        {
            SendDataEntered();
        }

        ///<summary>
        ///Sends message about cancelling to the controller
        ///</summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Intercepts the scanner character
        /// </summary>
        /// <param name="e">
        /// A <see cref="KeyPressEventArgs"/> object that contains the event data. 
        /// </param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Only Enter with the entry box focused submits, and the event is then marked handled.
            // It is still passed to base.OnKeyPress in every case.
            if (this.m_txtValue.Focused && (e.KeyChar == '\r'))
            {
                SendDataEntered();
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sends BackRequested message to the <see cref="ReplyChannel"/>.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends CMRNumberEntered message to the <see cref="ReplyChannel"/>.
        /// </summary>
        private void SendDataEntered()
        {
            // Input with nothing left after stripping AIM identifiers shows an error and refocuses
            // the box for another try, and no reply is sent.
            if (string.IsNullOrEmpty(BarcodeHelper.StripAimIds(this.m_txtValue.Text)))
            {
                this.NotifyInvalidInput(GetMessage("MSG_ERROR_NO_CMR_ENTERED"), true);
                this.m_txtValue.Focus();
                this.m_txtValue.SelectAll();
                return;
            }

            // When ForwardValidation returns false the method simply returns, and no reply is
            // sent.
            if (!ForwardValidation())
            {
                return;
            }

            PrepareToSendReply();
            // The stripped text, not the raw box content, is what reaches the controller.
            m_replyChannel.CMRNumberEntered(BarcodeHelper.StripAimIds(this.m_txtValue.Text));
        }


        #endregion
        #region Dispose

        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit dispose, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Component Designer generated code
        #region Fields
        #region Logging

        private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Customization keys drop the m_ prefix of the field they tag.
        /// </summary>
        [ControlCustomization("txtValue")]
        private TextBoxWithHint m_txtValue;
        [ControlCustomization("lblLabelCustomerName")]
        private TransparentStyledLabel m_lblLabelCustomerName;
        [ControlCustomization("lblCustomerName")]
        private TransparentStyledLabel m_lblCustomerName;
        [ControlCustomization("lblLabelCustomerAddress")]
        private TransparentStyledLabel m_lblLabelCustomerAddress;
        [ControlCustomization("lblCustomerAddress")]
        private TransparentStyledLabel m_lblCustomerAddress;

        #endregion
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtValue = new TextBoxWithHint();
            this.m_lblLabelCustomerName = new TransparentStyledLabel();
            this.m_lblCustomerName = new TransparentStyledLabel();
            this.m_lblLabelCustomerAddress = new TransparentStyledLabel();
            this.m_lblCustomerAddress = new TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_txtValue
            // 
            this.m_txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtValue.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtValue.ForeColor = System.Drawing.Color.Black;
            this.m_txtValue.LocalizationKey = null;
            this.m_txtValue.Location = new System.Drawing.Point(0, 64);
            this.m_txtValue.Name = "m_txtValue";
            this.m_txtValue.Size = new System.Drawing.Size(240, 26);
            this.m_txtValue.TabIndex = 27;
            this.m_txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_lblLabelCustomerName
            // 
            this.m_lblLabelCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLabelCustomerName.LocalizationKey = null;
            this.m_lblLabelCustomerName.Location = new System.Drawing.Point(3, 109);
            this.m_lblLabelCustomerName.Name = "m_lblLabelCustomerName";
            this.m_lblLabelCustomerName.Size = new System.Drawing.Size(234, 20);
            this.m_lblLabelCustomerName.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelStyle1;
            this.m_lblLabelCustomerName.TabIndex = 28;
            this.m_lblLabelCustomerName.Text = "Customer Name";
            this.m_lblLabelCustomerName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblLabelCustomerName.UseMnemonic = false;
            // 
            // m_lblCustomerName
            // 
            this.m_lblCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCustomerName.LocalizationKey = null;
            this.m_lblCustomerName.Location = new System.Drawing.Point(3, 129);
            this.m_lblCustomerName.Name = "m_lblCustomerName";
            this.m_lblCustomerName.Size = new System.Drawing.Size(234, 20);
            this.m_lblCustomerName.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelStyle2;
            this.m_lblCustomerName.TabIndex = 28;
            this.m_lblCustomerName.Text = "Customer 1";
            this.m_lblCustomerName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblCustomerName.UseMnemonic = false;
            // 
            // m_lblLabelCustomerAddress
            // 
            this.m_lblLabelCustomerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLabelCustomerAddress.LocalizationKey = null;
            this.m_lblLabelCustomerAddress.Location = new System.Drawing.Point(3, 149);
            this.m_lblLabelCustomerAddress.Name = "m_lblLabelCustomerAddress";
            this.m_lblLabelCustomerAddress.Size = new System.Drawing.Size(234, 20);
            this.m_lblLabelCustomerAddress.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelStyle1;
            this.m_lblLabelCustomerAddress.TabIndex = 28;
            this.m_lblLabelCustomerAddress.Text = "Customer Address";
            this.m_lblLabelCustomerAddress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblLabelCustomerAddress.UseMnemonic = false;
            // 
            // m_lblCustomerAddress
            // 
            this.m_lblCustomerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCustomerAddress.LocalizationKey = null;
            this.m_lblCustomerAddress.Location = new System.Drawing.Point(3, 169);
            this.m_lblCustomerAddress.Name = "m_lblCustomerAddress";
            this.m_lblCustomerAddress.Size = new System.Drawing.Size(234, 109);
            this.m_lblCustomerAddress.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelStyle2;
            this.m_lblCustomerAddress.TabIndex = 28;
            this.m_lblCustomerAddress.Text = "Information Comes Here";
            this.m_lblCustomerAddress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblCustomerAddress.UseMnemonic = false;
            // 
            // EnterCMRNumberScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblCustomerAddress);
            this.Controls.Add(this.m_lblLabelCustomerAddress);
            this.Controls.Add(this.m_lblCustomerName);
            this.Controls.Add(this.m_lblLabelCustomerName);
            this.Controls.Add(this.m_txtValue);
            this.Name = "EnterCMRNumberScreen";
            this.Controls.SetChildIndex(this.m_txtValue, 0);
            this.Controls.SetChildIndex(this.m_lblLabelCustomerName, 0);
            this.Controls.SetChildIndex(this.m_lblCustomerName, 0);
            this.Controls.SetChildIndex(this.m_lblLabelCustomerAddress, 0);
            this.Controls.SetChildIndex(this.m_lblCustomerAddress, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #region IBaseScreen Members

        /// <summary>
        /// The explicit IBaseScreen setters forward to the base class members, so callers holding
        /// the interface configure the same state.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set{ base.CallingWorkflow = value;}
        }

        #endregion
    }
}

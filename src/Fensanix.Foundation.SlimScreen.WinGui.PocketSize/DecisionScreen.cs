/*
 * Shows a yes/no question and reports the user's choice back to the workflow. The caller sets the
 * message key, its parameters, optional button caption keys, the back flag and the reply channel,
 * and OnLoad reads them once to fill the screen. Each choice (Yes, No, or Back when allowed) runs
 * PrepareToSendReply and then calls the matching method on the reply channel. The layout is a
 * two-column table with the message spanning the top row and the two buttons side by side below
 * it.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
using Label = Fensanix.Foundation.WinGui.PocketSize.Label;
#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Represents a DecisionScreen.
    /// </summary>
    public class DecisionScreen : BaseScreen, IDecisionScreen
    {
		#region Control Declaration

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		[ControlCustomizationAttribute("lblMessage", false)]
        private TransparentStyledLabel m_lblMessage;
        
        [ControlCustomizationAttribute("btnYes", false)]
        private Button m_btnYes;

        [ControlCustomizationAttribute("btnNo", false)]
        private Button m_btnNo;

        #endregion

        #region Private Members

        /// <summary>
        /// Every button handler and Back dereference this without a null check, so it must be
        /// assigned before the user can choose.
        /// </summary>
        private IDecisionScreenReply m_replyChannel;

        private string m_messageKey;

        /// <summary>
        /// Starts empty rather than null, so GetMessage always gets an array even when Parameters
        /// is never set.
        /// </summary>
        private object[] m_parameters = new object[] {};

        #endregion

        #region Constructors

        public DecisionScreen()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

			// Back is switched on later in OnLoad only when AllowToGoBack is true. Forward is
			// never offered, because the answer comes only from the two buttons.
			EnableToolBarButtons(ToolBarButtons.None);
            
            Title = "";
        }

        #endregion

        #region IDecisionScreen Members

        /// <summary>
        /// The IDecisionScreen inputs are write-only here. The values are kept in fields and used
        /// only when the screen loads.
        /// </summary>
        public string MessageKey
        {
            set { m_messageKey = value; }
        }

        public IDecisionScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public object[] Parameters
        {
            set { m_parameters = value; }
        }

        public string ButtonKeyYes { get; set; }

        public string ButtonKeyNo { get; set; }

        /// <summary>
        /// Defaults to false, so Back stays disabled unless this is set before the screen loads.
        /// </summary>
        public bool AllowToGoBack { get; set; }

        #endregion

        #region Overridden Methods

        protected override void OnLoad(EventArgs e)
        {
            // The message, its parameters and the caption keys are read only here, so they must be
            // set before the screen loads. Later changes are not shown. Parameters starts as an
            // empty array, so a message without parameters needs no setter call.
            m_lblMessage.Text = GetMessage(m_messageKey, m_parameters);

            // A null or empty key keeps the designer's default caption key.
            if (!string.IsNullOrEmpty(ButtonKeyNo))
            {
                m_btnNo.SetHideKeyAndButtonText(this, ButtonKeyNo);
            }
            if (!string.IsNullOrEmpty(ButtonKeyYes))
            {
                m_btnYes.SetHideKeyAndButtonText(this, ButtonKeyYes);
            }
            // The constructor disables every toolbar button, so Back is offered only when this
            // flag is set.
            if (AllowToGoBack == true)
            {
				EnableToolBarButtons(ToolBarButtons.Back);
            }
            // Focus starts on No rather than Yes, matching its lower tab index.
            m_btnNo.Focus();
            base.OnLoad(e);
        }

        /// <summary>
        /// As with Yes and No, the reply is prepared before the workflow is told. ReplyChannel must
        /// be set before any choice, or this call throws.
        /// </summary>
        protected override void Back()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }
        #endregion
        #region Events Handling

        /// <summary>
        /// Wired to Yes in InitializeComponent. It follows the same prepare-then-notify order as No
        /// and Back.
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

        #endregion


        #region Dispose
        protected override void Dispose( bool disposing )
        {
            // Child components are released only on an explicit Dispose, not from a finalizer.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The first row takes 100 percent of the height, so the message label absorbs any resize
        /// while the button row keeps its natural height.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblMessage = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_btnYes = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btnNo = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.m_lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnNo, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_btnYes, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 39);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(234, 242);
            this.tableLayoutPanel1.TabIndex = 28;

            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.m_lblMessage, 2);
            this.m_lblMessage.LocalizationKey = null;
            this.m_lblMessage.Location = new System.Drawing.Point(3, 0);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(228, 168);
            this.m_lblMessage.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Message;
            this.m_lblMessage.TabIndex = 28;
            this.m_lblMessage.Text = "Question comes here";
            this.m_lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblMessage.UseMnemonic = false;
            // 
            // m_btnYes
            // 
            this.m_btnYes.AllowResizeOfFont = true;
            this.m_btnYes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnYes.BackColor = System.Drawing.ColorTranslator.FromHtml("#D0F3D7");
            this.m_btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnYes.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnYes.ForeColor = System.Drawing.Color.Black;
            this.m_btnYes.HideKey = "MSG_BUTTON_YES";
            this.m_btnYes.LocalizationKey = "MSG_BUTTON_YES";
            this.m_btnYes.Location = new System.Drawing.Point(3, 171);
            this.m_btnYes.MinimumFontSize = 8F;
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new System.Drawing.Size(111, 68);
            this.m_btnYes.TabIndex = 26;
            this.m_btnYes.Text = "Geregistreerde goederen verwijderen";
            this.m_btnYes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnYes.UseVisualStyleBackColor = true;
            this.m_btnYes.Click += new System.EventHandler(this.m_btnYes_Click);
            this.m_btnYes.SupportsIcon = false;
            // 
            // m_btnNo
            // 
            this.m_btnNo.AllowResizeOfFont = true;
            this.m_btnNo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnNo.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAD1D1");
            this.m_btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnNo.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnNo.ForeColor = System.Drawing.Color.Black;
            this.m_btnNo.HideKey = "MSG_BUTTON_NO";
            this.m_btnNo.LocalizationKey = "MSG_BUTTON_NO";
            this.m_btnNo.Location = new System.Drawing.Point(120, 171);
            this.m_btnNo.MinimumFontSize = 8F;
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new System.Drawing.Size(111, 68);
            this.m_btnNo.TabIndex = 25;
            this.m_btnNo.Text = "No";
            this.m_btnNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnNo.UseVisualStyleBackColor = true;
            this.m_btnNo.Click += new System.EventHandler(this.m_btnNo_Click);
            this.m_btnNo.SupportsIcon = false;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DecisionScreen";
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }

}

using System;
using System.Windows.Forms;
using System.ComponentModel;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Represents a type-safe screen capable of entering <see cref="DateTime"/>.
    /// </summary>
    public class EnterDateScreen : BaseScreen, Interfaces.IEnterDateScreen
    {
        private IEnterDateScreenReply m_replyChannel;
        private DateTime? m_defaultDate;
        private String m_information;

        private Boolean m_allowToGoBack;

        private String m_buttonKey;

        private ToolBarButtons m_enabledToolBarButtons;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        [ControlCustomization("lblInformation", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblInformation;

        private DateProvider m_dateProvider;

        private System.Windows.Forms.TableLayoutPanel m_tlp;

        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnterDateScreen"/> class.
        /// </summary>
        public EnterDateScreen()
        {
            InitializeComponent();
            this.Disposed += EnterDateScreen_Disposed;
        }

        /// <summary>
        /// This undoes the culture set in OnLoad.
        /// </summary>
        private void EnterDateScreen_Disposed(object sender, EventArgs e)
        {
            DateTimeHelper.CultureToUse = null;
        }

        #region Public setters

        /// <summary>
        /// Gets or sets the reply channel.
        /// </summary>
        public IEnterDateScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Gets or sets the information text on the screen.
        /// </summary>
        public String Information
        {
            set { m_information = value; }
        }

        /// <summary>
        /// Gets or sets the DateTime that will be assigned to the DateProvider as a default value.
        /// </summary>
        public DateTime? DefaultDate
        {
            set { m_defaultDate = value; }
        }

        /// <summary>
        /// The key for the additional button if any shall be shown on the screen
        /// </summary>
        public String ButtonKey
        {
            set { m_buttonKey = value; }
        }

        /// <summary>
        /// Specifies whether user can go back or not.
        /// </summary>
        public Boolean AllowToGoBack
        {
            set { m_allowToGoBack = value; }
        }

        /// <summary>
        /// Specifies which toolbar buttons are to be enabled on this screen.
        /// </summary>
        public Int32 EnabledToolBarButtons
        {
            // The integer is taken as ToolBarButtons flags. Zero means the screen picks its own
            // buttons in OnLoad.
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }
        #endregion

        #region Focus handling
        /// <summary>
        /// The screen behaves a little differently to user input depending on the control on which the focus is.
        /// The following method "intercepts" user input and performs the appropriate steps.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // This is the default behaviour. This way we will react to the keys pressed 
            // independently of which control has the focus.
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Enter submits the date whatever control has focus. Marking the key handled keeps
                // it from being processed further.
                SendDate();
                e.Handled = true;
            }
        }
        #endregion Focus handling

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Load"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad(System.EventArgs e)
        {
            // The culture is set on DateTimeHelper itself, not on this screen. It is cleared again
            // when the screen is disposed, so it applies only while this screen exists.
            DateTimeHelper.CultureToUse = this.ScreenLocalizer.ResourceStore.DefaultCulture;
            
            var enabledToolBarButtons = m_enabledToolBarButtons;
            // Only when no buttons were given does AllowToGoBack matter. true gives Back|Forward,
            // false gives Forward alone. Any nonzero value is used as it is.
            if (enabledToolBarButtons == 0)
            {
                enabledToolBarButtons |= m_allowToGoBack ? (ToolBarButtons.Back | ToolBarButtons.Forward) : ToolBarButtons.Forward;
            }
            EnableToolBarButtons(enabledToolBarButtons);
            
            // An empty key hides the extra button. Otherwise the key supplies its text and comes
            // back in ButtonClicked.
            if (string.IsNullOrEmpty(m_buttonKey))
            {
                m_btn1.Visible = false;
            }
            else
            {
                m_btn1.Visible = true;
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey, null);
            }

            // Without a default date, the information text is cleared and entry starts at the
            // current local time. Information is then ignored.
            if (!m_defaultDate.HasValue)
            {
                m_lblInformation.Text = "";
                m_dateProvider.Date = DateTime.Now;
            }
            else
            {
                // Information is a message key. For example, key text "Expires" and a default date
                // give "Expires" followed on the next line by the date in short format.
                if (!string.IsNullOrEmpty(m_information))
                {
                    m_lblInformation.Text = GetMessage(m_information) + Environment.NewLine + m_defaultDate.Value.ToShortDateString();
                }
                else
                {
                    m_lblInformation.Text = "";
                }

                m_dateProvider.Date = m_defaultDate;
            }
            m_dateProvider.EnterDateInfoDay = GetMessage("MSG_LBL_ENTER_DATE_INFO_DAY");
            m_dateProvider.EnterDateInfoMonth = GetMessage("MSG_LBL_ENTER_DATE_INFO_MONTH");
            m_dateProvider.EnterDateInfoYear = GetMessage("MSG_LBL_ENTER_DATE_INFO_YEAR");
            base.OnLoad(e);
            // The date entry takes focus after base.OnLoad, so typing starts there.
            m_dateProvider.Focus();
        }

        /// <summary>
        /// Performs the appropriate tasks after a Forward toolbar button click.
        /// </summary>
        protected override void Forward()
        {
            SendDate();
        }

        /// <summary>
        /// Performs the appropriate tasks after a Back toolbar button click.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Performs the appropriate tasks after a Time toolbar button click.
        /// </summary>
        protected override void Time()
        {
            // The Time reply sends no date.
            PrepareToSendReply();
            m_replyChannel.TimeRequested();
        }

        private void SendDate()
        {
            // A missing date shows the error and returns focus to the date entry. No reply is
            // sent.
            if (m_dateProvider.Date.HasValue)
            {
                // Validation runs only once a date exists.
                if (!ForwardValidation()) return;
                PrepareToSendReply();
                m_replyChannel.DateEntered(m_dateProvider.Date.Value);
            }
            else
            {
                String message = GetMessage("MSG_ERROR_ENTERED_DATE_INCORRECT");
                NotifyInvalidInput(message, false);
                m_dateProvider.Focus();
            }
        }

        /// <summary>
        /// Sends the back requested.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.ButtonClicked(m_buttonKey);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblInformation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            m_dateProvider = new DateProvider();
            m_tlp = new TableLayoutPanel();
            m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            m_tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new System.Drawing.Point(3, 0);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(234, 107);
            this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Default;
            this.m_lblInformation.TabIndex = 30;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            m_dateProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            m_dateProvider.Date = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            m_dateProvider.EnterDateInfoDay = null;
            m_dateProvider.EnterDateInfoMonth = null;
            m_dateProvider.EnterDateInfoYear = null;
            m_dateProvider.Location = new System.Drawing.Point(0, 35);
            m_dateProvider.Name = "m_dateProvider";
            m_dateProvider.Size = new System.Drawing.Size(240, 88);
            m_dateProvider.TabIndex = 31;
            m_tlp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            m_tlp.ColumnCount = 1;
            m_tlp.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            m_tlp.Controls.Add(this.m_lblInformation, 0, 0);
            m_tlp.Controls.Add(m_btn1, 0, 1);
            m_tlp.Location = new System.Drawing.Point(0, 123);
            m_tlp.Name = "m_tlp";
            m_tlp.RowCount = 2;
            m_tlp.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            m_tlp.RowStyles.Add(new RowStyle());
            m_tlp.Size = new System.Drawing.Size(240, 160);
            m_tlp.TabIndex = 32;
            // 
            // m_btn1
            // 
            m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            m_btn1.ForeColor = System.Drawing.Color.Black;
            m_btn1.LocalizationKey = null;
            m_btn1.Location = new System.Drawing.Point(23, 110);
            m_btn1.Name = "m_btn1";
            m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            m_btn1.Size = new System.Drawing.Size(194, 47);
            m_btn1.TabIndex = 31;
            m_btn1.Text = "button1";
            m_btn1.UseVisualStyleBackColor = false;
            m_btn1.Click += m_btn1_Click;
            // 
            // EnterDateScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(m_tlp);
            this.Controls.Add(m_dateProvider);
            this.Name = "EnterDateScreen";
            this.Controls.SetChildIndex(m_dateProvider, 0);
            this.Controls.SetChildIndex(m_tlp, 0);
            m_tlp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region IEnterDateScreen Members

        IBaseScreenReply IBaseScreen.BaseReplyChannel { set { BaseReplyChannel = value; } }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow { set { CallingWorkflow = value; } }
        #endregion
    }
}

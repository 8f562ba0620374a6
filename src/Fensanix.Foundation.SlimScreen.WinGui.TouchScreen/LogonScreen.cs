/*
 * Collects a user name and password on a touch-screen form and reports the outcome through the
 * reply channel. Callers set the write-only properties and the reply channel before the screen
 * loads, because OnLoad reads them once to choose the visible boxes, toolbar buttons, title,
 * initial focus and logo. Enter in either box, Forward, Back and Stop lead to the reply calls, and
 * credentials go out only after ForwardValidation passes. A failed validation or a No to the quit
 * question sends nothing.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.TouchScreen;
using Label = Fensanix.Foundation.WinGui.Label;
using TextBox = Fensanix.Foundation.WinGui.TouchScreen.TextBox;



namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Logon screen that collects user name and password and replies through the reply channel with
    /// the credentials, a back request or a cancel.
    /// </summary>
    public class LogonScreen : BaseScreen, ILogonScreen
    {
        #region private fields
        /// <summary>
        /// Log object.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Written only by the ReplyChannel setter; there is no getter, so the screen never hands
        /// the channel back out.
        /// </summary>
        private ILogonScreenReply m_replyChannel;
        /// <summary>
        /// Both request flags start true, so both boxes show unless a caller turns one off. OnLoad
        /// is their only reader, so changing them after load has no visible effect.
        /// </summary>
        private bool m_passwordShouldBeRequested = true;
        private bool m_userNameShouldBeRequested = true;
        private string m_imageLocation;
        private System.ComponentModel.IContainer components;
        #endregion

        #region constructors
        
        /// <summary>
        /// Constructor. 
        /// </summary>
        public LogonScreen()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Default toolbar. OnLoad sets it again based on IsForCredentialCheck, so that flag
            // must be set before the screen loads.
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Stop);
        }
        #endregion

        #region ILogonScreen members

        /// <summary>
        /// Read only in OnLoad to choose the toolbar; SendCredentials and the other reply paths
        /// behave the same either way.
        /// </summary>
        public bool IsForCredentialCheck { get; set; }

        public ILogonScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// Like RequestPassword and ImageLocation, this is write-only: the value waits in a field
        /// until OnLoad applies it.
        /// </summary>
        public bool RequestUserName
        {
            set
            {
                m_userNameShouldBeRequested = value;
            }
        }

        /// <summary>
        /// Also decides initial focus: a non-empty value moves focus to a visible password box when
        /// the screen loads.
        /// </summary>
        public string DefaultUserName { get; set; }

        public bool RequestPassword
        {
            set { m_passwordShouldBeRequested = value; }
        }

        public string ImageLocation
        {
            set { m_imageLocation = value; }
        }
        #endregion

        #region IBaseScreen members

        /// <summary>
        /// These explicit IBaseScreen members only pass values through to the base class setters of
        /// the same names.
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

        #endregion

        #region public methods
        /// <summary>
        /// Enter in the user name box moves to the password box, or sends the credentials when the
        /// password box is hidden. Enter in the password box always sends.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            e.IsNotNull("e");

            if (e.KeyChar == (char)Keys.Enter)
            {
                // ENTER pressed 
                if (m_txtUserName.Focused)
                {
                    if (m_txtPassword.Visible)
                    {
                        m_txtPassword.Focus();
                        // Selecting all lets the next typed or scanned password replace any text
                        // already in the box.
                        m_txtPassword.SelectAll();
                    }
                    else
                    {
                        SendCredentials();
                    }
                    // Handled is set only when one of the two boxes has focus; Enter anywhere else
                    // reaches the base handler unmarked.
                    e.Handled = true;
                }
                else if (m_txtPassword.Focused)
                {
                    SendCredentials();
                    e.Handled = true;
                }
            }
            // The base handler still runs, even for keys marked handled above.
            base.InterceptKeyPress(e);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, so the toolbar, visibility, title, focus and logo settings
            // below are applied after it.
            base.OnLoad(e);
            // Always hide cog on this screen.
            HideCog();

            // A credential check shows Right and Top instead of the Left and Stop buttons used for
            // a normal logon.
            if (IsForCredentialCheck)
            {
                EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Stop);
            }
            else
            {
                EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Stop);
            }

            // Each label follows its box, so a hidden field leaves no caption behind.
            m_lblUserName.Visible = m_userNameShouldBeRequested;
            m_txtUserName.Visible = m_userNameShouldBeRequested;
            // The default name is filled in even when the box is hidden, and SendCredentials still
            // sends it.
            m_txtUserName.Text = DefaultUserName;
            m_lblPassword.Visible = m_passwordShouldBeRequested;
            m_txtPassword.Visible = m_passwordShouldBeRequested;
            // The title should always be localized.
            if (!string.IsNullOrEmpty(TitleKey))
            {
                // Without a TitleKey the designer text "Enter User Name and Password" remains.
                Title = GetMessage(TitleKey);
            }

            // With a prefilled name the user only needs to type the password.
            if (!string.IsNullOrEmpty(DefaultUserName) && m_txtPassword.Visible)
            {
                // Example: DefaultUserName "op1" with both boxes shown puts the cursor in the
                // password box; with the password box hidden, focus is not moved here.
                m_txtPassword.Focus();
            }

            // Only null keeps the designer logo; any other value replaces it.
            if (m_imageLocation != null)
            {
                // Logged at debug level so the chosen image path can be traced.
                s_log.DebugFormat("The file '{0}' is used as image.", m_imageLocation);
                m_pctLogo.ImageLocation = m_imageLocation;
            };
        }

        /// <summary>
        /// Forward shares SendCredentials with both Enter paths, so every way of submitting runs
        /// the same validation and stripping.
        /// </summary>
        protected override void Forward()
        {
            // User pressed NEXT button 
            SendCredentials();
        }

        protected override void Back()
        {
            // user pressed BACK button
            PrepareToSendReply();
            // Throws NullReferenceException if ReplyChannel was never set. The same applies to the
            // other reply calls.
            m_replyChannel.BackRequested();
        }

        protected override void Stop()
        {
            string message = GetMessage("MSG_QUESTION_QUIT_APPLICATION");

            // Only Yes cancels the logon. Any other answer leaves the screen open.
            if (AskYesNoQuestion(message) == DialogResult.Yes)
            {
                // user pressed CANCEL button
                CancelLogOn();
            }
        }

        #region private methods
        /// <summary>
        /// Reached only from Stop after a Yes answer.
        /// </summary>
        private void CancelLogOn()
        {
            s_log.Debug("CancelLogOn -- Start");
            // Every reply path calls PrepareToSendReply before it talks to the reply channel.
            PrepareToSendReply();
            m_replyChannel.Canceled();
            s_log.Debug("CancelLogOn -- Done");
        }

        /// <summary>
        /// ForwardValidation runs before PrepareToSendReply, so a rejected entry never triggers the
        /// reply preparation.
        /// </summary>
        private void SendCredentials()
        {
            s_log.Debug("SendCredentials -- Start");

            // On failed validation nothing is sent and the screen stays open for correction.
            if (!ForwardValidation())
            {
                return;
            }

            PrepareToSendReply();
            // Both values go through StripAimIds, so a scanned name or password arrives without
            // its barcode prefix. The password is sent even when its box is hidden.
            m_replyChannel.CredentialsEntered(BarcodeHelper.StripAimIds(m_txtUserName.Text), BarcodeHelper.StripAimIds(m_txtPassword.Text));
            s_log.Debug("SendCredentials -- Done");
        }

        /// <summary>
        /// Releases the designer container when disposing, then always calls the base Dispose, also
        /// for calls with disposing false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LogonScreen));
            this.m_txtUserName = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_txtPassword = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_lblUserName = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblPassword = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_alphaNumericKeyboard = new Fensanix.Foundation.WinGui.TouchScreen.AlphaNumericKeyboard();
            this.m_pctLogo = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pctLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_txtUserName
            // 
            this.m_txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtUserName.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(195)))), ((int)(((byte)(202)))));
            this.m_txtUserName.BorderColorFocused = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(100)))), ((int)(((byte)(217)))));
            this.m_txtUserName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.m_txtUserName.Lines = new string[0];
            this.m_txtUserName.LocalizationKey = null;
            this.m_txtUserName.Location = new System.Drawing.Point(143, 126);
            this.m_txtUserName.MaxLength = 32767;
            this.m_txtUserName.Multiline = false;
            this.m_txtUserName.Name = "m_txtUserName";
            this.m_txtUserName.NotificationImage = ((System.Drawing.Image)(resources.GetObject("m_txtUserName.NotificationImage")));
            this.m_txtUserName.Padding = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.m_txtUserName.PasswordChar = '\0';
            this.m_txtUserName.ReadOnly = false;
            this.m_txtUserName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtUserName.SecondaryNotificationImage = null;
            this.m_txtUserName.SelectedText = "";
            this.m_txtUserName.SelectionLength = 0;
            this.m_txtUserName.SelectionStart = 0;
            this.m_txtUserName.ShowNotification = false;
            this.m_txtUserName.ShowSecondaryNotification = false;
            this.m_txtUserName.Size = new System.Drawing.Size(747, 40);
            this.m_txtUserName.TabIndex = 0;
            this.m_txtUserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtUserName.WordWrap = true;
            // 
            // m_txtPassword
            // 
            this.m_txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPassword.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(195)))), ((int)(((byte)(202)))));
            this.m_txtPassword.BorderColorFocused = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(100)))), ((int)(((byte)(217)))));
            this.m_txtPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.m_txtPassword.Lines = new string[0];
            this.m_txtPassword.LocalizationKey = null;
            this.m_txtPassword.Location = new System.Drawing.Point(143, 213);
            this.m_txtPassword.MaxLength = 32767;
            this.m_txtPassword.Multiline = false;
            this.m_txtPassword.Name = "m_txtPassword";
            this.m_txtPassword.NotificationImage = ((System.Drawing.Image)(resources.GetObject("m_txtPassword.NotificationImage")));
            this.m_txtPassword.Padding = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.m_txtPassword.PasswordChar = '*';
            this.m_txtPassword.ReadOnly = false;
            this.m_txtPassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtPassword.SecondaryNotificationImage = null;
            this.m_txtPassword.SelectedText = "";
            this.m_txtPassword.SelectionLength = 0;
            this.m_txtPassword.SelectionStart = 0;
            this.m_txtPassword.ShowNotification = false;
            this.m_txtPassword.ShowSecondaryNotification = false;
            this.m_txtPassword.Size = new System.Drawing.Size(747, 40);
            this.m_txtPassword.TabIndex = 1;
            this.m_txtPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtPassword.WordWrap = true;
            // 
            // m_lblUserName
            // 
            this.m_lblUserName.AutoSize = true;
            this.m_lblUserName.LocalizationKey = "SlimScreen.LogOnScreen.LblUsername";
            this.m_lblUserName.Location = new System.Drawing.Point(137, 91);
            this.m_lblUserName.Name = "m_lblUserName";
            this.m_lblUserName.Size = new System.Drawing.Size(176, 32);
            this.m_lblUserName.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblUserName.TabIndex = 0;
            this.m_lblUserName.Text = "User Name:";
            this.m_lblUserName.UseMnemonic = false;
            // 
            // m_lblPassword
            // 
            this.m_lblPassword.AutoSize = true;
            this.m_lblPassword.LocalizationKey = "SlimScreen.LogOnScreen.LblPassword";
            this.m_lblPassword.Location = new System.Drawing.Point(137, 178);
            this.m_lblPassword.Name = "m_lblPassword";
            this.m_lblPassword.Size = new System.Drawing.Size(152, 32);
            this.m_lblPassword.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblPassword.TabIndex = 2;
            this.m_lblPassword.Text = "Password:";
            this.m_lblPassword.UseMnemonic = false;
            // 
            // m_alphaNumericKeyboard
            // 
            this.m_alphaNumericKeyboard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_alphaNumericKeyboard.Location = new System.Drawing.Point(32, 396);
            this.m_alphaNumericKeyboard.Name = "m_alphaNumericKeyboard";
            this.m_alphaNumericKeyboard.Size = new System.Drawing.Size(963, 300);
            this.m_alphaNumericKeyboard.TabIndex = 28;
            // 
            // m_pctLogo
            // 
            this.m_pctLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pctLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_pctLogo.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.FensanixLogo;
            this.m_pctLogo.ImageLocation = "";
            this.m_pctLogo.LocalizationKey = "";
            this.m_pctLogo.Location = new System.Drawing.Point(316, 273);
            this.m_pctLogo.Name = "m_pctLogo";
            this.m_pctLogo.Size = new System.Drawing.Size(396, 103);
            this.m_pctLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pctLogo.TabIndex = 29;
            this.m_pctLogo.TabStop = false;
            // 
            // LogonScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_pctLogo);
            this.Controls.Add(this.m_alphaNumericKeyboard);
            this.Controls.Add(this.m_txtUserName);
            this.Controls.Add(this.m_txtPassword);
            this.Controls.Add(this.m_lblUserName);
            this.Controls.Add(this.m_lblPassword);
            this.LocalizationKey = "SlimScreen.LogOnScreen";
            this.Name = "LogonScreen";
            this.Title = "Enter User Name and Password";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_lblPassword, 0);
            this.Controls.SetChildIndex(this.m_lblUserName, 0);
            this.Controls.SetChildIndex(this.m_txtPassword, 0);
            this.Controls.SetChildIndex(this.m_txtUserName, 0);
            this.Controls.SetChildIndex(this.m_alphaNumericKeyboard, 0);
            this.Controls.SetChildIndex(this.m_pctLogo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pctLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region controls
        [ControlCustomization("txtUserName", false)]
        private TextBox m_txtUserName;
        [ControlCustomization("txtPassword", false)]
        private TextBox m_txtPassword;
        [ControlCustomization("lblUserName", false)]
        private TransparentStyledLabel m_lblUserName;
        [ControlCustomization("lblPassword", false)]
        private TransparentStyledLabel m_lblPassword;
        /// <summary>
        /// The on-screen keyboard is only created, placed and added to Controls; no code here
        /// handles its input.
        /// </summary>
        private AlphaNumericKeyboard m_alphaNumericKeyboard;

        private Fensanix.Foundation.WinGui.TouchScreen.PictureBox m_pctLogo;

        #endregion
    }
}

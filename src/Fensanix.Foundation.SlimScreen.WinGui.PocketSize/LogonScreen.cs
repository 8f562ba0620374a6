/*
 * Shows a logon prompt for a user name and password and hands the result back to a controller
 * through an ILogonScreenReply channel. The controller sets the write-only options (reply channel,
 * which fields to request, default user name, image) before the form loads, and OnLoad turns them
 * into field visibility, prefilled text, title, focus and logo. Enter, the Forward toolbar action,
 * Back and a confirmed Stop each end in exactly one reply-channel call. Each reply path calls
 * PrepareToSendReply before that call and uses the reply channel without a null check, so it must
 * be assigned before the user can act.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize.Properties;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// A screen that prompts the user for a username and a password.
    /// </summary>
    /// <contracts pre="this.ReplyChannel != null" post="true" />
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "due to BaseScreen")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "not my code")]
    public class LogonScreen : BaseScreen, ILogonScreen
    {
        /// <summary>
        /// Used for logging purposes
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set only through ReplyChannel; CredentialsEntered, BackRequested and Canceled are all
        /// called on it directly.
        /// </summary>
        private ILogonScreenReply m_replyChannel;
        /// <summary>
        /// Null keeps the logo image set by the designer; OnLoad copies any other value to the
        /// picture box.
        /// </summary>
        private string m_imageLocation;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogonScreen"/> class. 
        /// </summary>
        public LogonScreen()
        {
            InitializeComponent();
            // OnLoad sets the toolbar again based on IsForCredentialCheck, so this setting covers
            // only the time before load.
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Stop);
        }

        #region ILogonScreen Members

        /// <summary>
        /// Gets or sets a value indicating whether this instance is used to check credentials.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is used to check credentials; otherwise, <c>false</c>.
        /// </value>
        public bool IsForCredentialCheck { get; set; }

        /// <summary>
        /// Sets the reply channel.
        /// </summary>
        /// <value>The reply channel.</value>
        public ILogonScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// Both fields start out requested, so the form asks for both unless the controller turns
        /// one off.
        /// </summary>
        private bool m_userNameShouldBeRequested = true;

        /// <summary>
        /// Sets a value indicating whether the controller should request a username from the view.
        /// </summary>
        /// <value><c>true</c> if the controller should request a username from the user; otherwise, <c>false</c>.</value>
        public bool RequestUserName
        {
            set
            {
                m_userNameShouldBeRequested = value;
            }
        }

        /// <summary>
        /// Sets the default value for userName.
        /// </summary>
        /// <value>The default user name.</value>
        public string DefaultUserName { get; set; }

        /// <summary>
        /// Drives the visibility of the password label and box; InterceptKeyPress checks that
        /// visibility to choose its path.
        /// </summary>
        private bool m_passwordShouldBeRequested = true;

        /// <summary>
        /// Sets a value indicating whether the controller should prompt the user for a password.
        /// </summary>
        /// <value><c>true</c> if the controller should prompt the user for a password; otherwise, <c>false</c>.</value>
        public bool RequestPassword
        {
            set
            {
                m_passwordShouldBeRequested = value;
            }
        }

        /// <summary>
        /// Set the imageLocation of the picture shown on the screen 
        /// </summary>
        /// <value>Location of the picture</value>
        public string ImageLocation
        {
            set
            {
                m_imageLocation = value;
            }
        }

        #endregion

        /// <summary>
        /// Intercepts a key press
        /// </summary>
        /// <param name="e">
        /// An <see cref="KeyPressEventArgs" /> that holds the event data.
        /// </param>
        /// <contracts>
        /// <pre> e != null </pre>
        /// </contracts>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Throws when e is null, before KeyChar is read.
            Fensanix.Foundation.Validate.IsNotNull(e, "e");
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Enter in the user name box moves to the password box and selects its text when
                // the box is visible; with the password hidden, it sends the credentials at once.
                if (m_txtUserName.Focused)
                {
                    if (m_txtPassword.Visible)
                    {
                        m_txtPassword.Focus();
                        m_txtPassword.SelectAll();
                    }
                    else
                    {
                        SendCredentials();
                    }
                    // Marks the key as consumed in both user name branches; the base method below
                    // is still called either way.
                    e.Handled = true;
                }
                else if (m_txtPassword.Focused)
                {
                    SendCredentials();
                    e.Handled = true;
                }
            }
            // Runs for every key, handled or not, so the base handling is never skipped.
            base.InterceptKeyPress(e);
        }

        /// <summary>
        /// Raises the <c name="Form.Load">Load</c> event.
        /// </summary>
        /// <param name="e">A <c name="EventArgs">EventArgs</c> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // HideCog is called only after base.OnLoad.
            HideCog();

            // A credential check offers Back in place of Stop, so the user can return instead of
            // being asked to quit.
            if (IsForCredentialCheck)
            {
                EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back); //ENABLE BACK/CANCEL BUTTON
            }
            else
            {
                EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Stop);
            }
            m_lblUserName.Visible = m_userNameShouldBeRequested;
            m_txtUserName.Visible = m_userNameShouldBeRequested;
            // The default is copied only into an empty box, so text already in the box is kept.
            if (string.IsNullOrEmpty(m_txtUserName.Text))
            {
                m_txtUserName.Text = DefaultUserName;
            }
            m_lblPassword.Visible = m_passwordShouldBeRequested;
            m_txtPassword.Visible = m_passwordShouldBeRequested;
            // With an empty TitleKey, the designer title "Enter User Name and Password" stays.
            if (!string.IsNullOrEmpty(TitleKey))
            {
                Title = GetMessage(TitleKey);
            }
            // With a known user name and a visible password box, focus goes straight to the
            // password box.
            if (!string.IsNullOrEmpty(DefaultUserName) && m_txtPassword.Visible)
            {
                m_txtPassword.Focus();
            }

            // Loading new image on sceen
            if (null != m_imageLocation)
            {
                s_log.DebugFormat("The file '{0}' is used as image.", m_imageLocation);
                m_pctLogo.ImageLocation = m_imageLocation;
            }
        }

        /// <summary>
        /// Will be called when screen is requested to go forward
        /// </summary>
        protected override void Forward()
        {
            // Forward takes the same validated path as Enter, so both ways of submitting behave
            // alike.
            SendCredentials();
        }

        /// <summary>
        /// Will be called when screen is requested to go back
        /// </summary>
        protected override void Back()
        {
            PrepareToSendReply();
            // Back skips ForwardValidation, so it is reported even when the fields would fail
            // validation.
            m_replyChannel.BackRequested();
        }

        protected override void Stop()
        {
            string questionText = GetMessage("MSG_QUESTION_QUIT_APPLICATION");

            // Any answer other than Yes leaves the screen open and sends nothing.
            if (AskYesNoQuestion(questionText) == DialogResult.Yes)
            {
                CancelLogOn();
            }
        }

        /// <summary>
        /// Cancel logging on.
        /// </summary>
        private void CancelLogOn()
        {
            s_log.Debug("CancelLogOn -- Start");

            PrepareToSendReply();
            // Canceled is reached only from Stop after a Yes answer.
            m_replyChannel.Canceled();

            s_log.Debug("CancelLogOn -- Done");
        }

        /// <summary>
        /// Sends the credentials.
        /// </summary>
        /// <contracts>
        /// <pre>
        /// m_replyChannel != null
        /// </pre>
        /// </contracts>
        private void SendCredentials()
        {
            s_log.Debug("SendCredentials -- Start");

            // When validation fails, the method returns before PrepareToSendReply and before any
            // reply, so the screen stays active.
            if (!ForwardValidation())
            {
                return;
            }

            // Called before the reply, in the same order as Back and CancelLogOn.
            PrepareToSendReply();

            // remove AIM ids + line terminations
            m_replyChannel.CredentialsEntered(
                BarcodeHelper.StripAimIds(m_txtUserName.Text),
                BarcodeHelper.StripAimIds(m_txtPassword.Text));

            s_log.Debug("SendCredentials -- Done");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            // This InitializeComponent never assigns components, so the null check is what keeps
            // this call from failing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogonScreen));
            this.m_lblUserName = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_txtUserName = new Foundation.WinGui.PocketSize.TextBox();
            this.m_txtPassword = new Foundation.WinGui.PocketSize.TextBox();
            this.m_lblPassword = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pctLogo = new Foundation.WinGui.PocketSize.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pctLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblUserName
            // 
            this.m_lblUserName.AutoSize = true;
            this.m_lblUserName.LocalizationKey = "SlimScreen.LogOnScreen.LblUsername";
            this.m_lblUserName.Location = new System.Drawing.Point(0, 43);
            this.m_lblUserName.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.m_lblUserName.Name = "m_lblUserName";
            this.m_lblUserName.Size = new System.Drawing.Size(98, 18);
            this.m_lblUserName.Style = Foundation.WinGui.TransparentLabelStyle.Transparent;
            this.m_lblUserName.TabIndex = 0;
            this.m_lblUserName.Text = "User Name:";
            this.m_lblUserName.UseMnemonic = false;
            // 
            // m_txtUserName
            // 
            this.m_txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtUserName.BorderColor = System.Drawing.Color.FromArgb(188, 195, 202);
            this.m_txtUserName.BorderColorFocused = System.Drawing.Color.FromArgb(0, 100, 217);
            this.m_txtUserName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.m_txtUserName.Lines = new string[0];
            this.m_txtUserName.LocalizationKey = null;
            this.m_txtUserName.Location = new System.Drawing.Point(0, 64);
            this.m_txtUserName.MaxLength = 32767;
            this.m_txtUserName.Multiline = false;
            this.m_txtUserName.Name = "m_txtUserName";
            this.m_txtUserName.NotificationImage = ((System.Drawing.Image)(resources.GetObject("m_txtUserName.NotificationImage")));
            this.m_txtUserName.Padding = new System.Windows.Forms.Padding(4);
            this.m_txtUserName.PasswordChar = '\0';
            this.m_txtUserName.ReadOnly = false;
            this.m_txtUserName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtUserName.SecondaryNotificationImage = null;
            this.m_txtUserName.SelectedText = "";
            this.m_txtUserName.SelectionLength = 0;
            this.m_txtUserName.SelectionStart = 0;
            this.m_txtUserName.ShowNotification = false;
            this.m_txtUserName.ShowSecondaryNotification = false;
            this.m_txtUserName.Size = new System.Drawing.Size(240, 26);
            this.m_txtUserName.TabIndex = 0;
            this.m_txtUserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtUserName.WordWrap = true;
            // 
            // m_txtPassword
            // 
            this.m_txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPassword.BorderColor = System.Drawing.Color.FromArgb(188, 195, 202);
            this.m_txtPassword.BorderColorFocused = System.Drawing.Color.FromArgb(0, 100, 217);
            this.m_txtPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.m_txtPassword.Lines = new string[0];
            this.m_txtPassword.LocalizationKey = null;
            this.m_txtPassword.Location = new System.Drawing.Point(0, 114);
            this.m_txtPassword.MaxLength = 32767;
            this.m_txtPassword.Multiline = false;
            this.m_txtPassword.Name = "m_txtPassword";
            this.m_txtPassword.NotificationImage = ((System.Drawing.Image)(resources.GetObject("m_txtPassword.NotificationImage")));
            this.m_txtPassword.Padding = new System.Windows.Forms.Padding(4);
            this.m_txtPassword.PasswordChar = '*';
            this.m_txtPassword.ReadOnly = false;
            this.m_txtPassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtPassword.SecondaryNotificationImage = null;
            this.m_txtPassword.SelectedText = "";
            this.m_txtPassword.SelectionLength = 0;
            this.m_txtPassword.SelectionStart = 0;
            this.m_txtPassword.ShowNotification = false;
            this.m_txtPassword.ShowSecondaryNotification = false;
            this.m_txtPassword.Size = new System.Drawing.Size(240, 26);
            this.m_txtPassword.TabIndex = 1;
            this.m_txtPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtPassword.WordWrap = true;
            // 
            // m_lblPassword
            // 
            this.m_lblPassword.AutoSize = true;
            this.m_lblPassword.LocalizationKey = "SlimScreen.LogOnScreen.LblPassword";
            this.m_lblPassword.Location = new System.Drawing.Point(0, 93);
            this.m_lblPassword.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.m_lblPassword.Name = "m_lblPassword";
            this.m_lblPassword.Size = new System.Drawing.Size(87, 18);
            this.m_lblPassword.Style = Foundation.WinGui.TransparentLabelStyle.Transparent;
            this.m_lblPassword.TabIndex = 2;
            this.m_lblPassword.Text = "Password:";
            this.m_lblPassword.UseMnemonic = false;
            // 
            // m_pctLogo
            // 
            this.m_pctLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pctLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_pctLogo.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FensanixLogo;
            this.m_pctLogo.ImageLocation = "";
            this.m_pctLogo.LocalizationKey = null;
            this.m_pctLogo.Location = new System.Drawing.Point(12, 185);
            this.m_pctLogo.Name = "m_pctLogo";
            this.m_pctLogo.Size = new System.Drawing.Size(216, 85);
            this.m_pctLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pctLogo.TabIndex = 10;
            this.m_pctLogo.TabStop = false;
            // 
            // LogonScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtPassword);
            this.Controls.Add(this.m_lblPassword);
            this.Controls.Add(this.m_lblUserName);
            this.Controls.Add(this.m_txtUserName);
            this.Controls.Add(this.m_pctLogo);
            this.LocalizationKey = "SlimScreen.LogOnScreen";
            this.Margin = new System.Windows.Forms.Padding(8, 6, 8, 6);
            this.Name = "LogonScreen";
            this.Title = "Enter User Name and Password";
            this.Controls.SetChildIndex(this.m_pctLogo, 0);
            this.Controls.SetChildIndex(this.m_txtUserName, 0);
            this.Controls.SetChildIndex(this.m_lblUserName, 0);
            this.Controls.SetChildIndex(this.m_lblPassword, 0);
            this.Controls.SetChildIndex(this.m_txtPassword, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pctLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Each customization attribute registers the field under the id in its string, which is
        /// not the field name, for example "lblUserName" for m_lblUserName.
        /// </summary>
        [ControlCustomization("lblUserName", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblUserName;
        [ControlCustomization("lblPassword", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblPassword;
        private Foundation.WinGui.PocketSize.PictureBox m_pctLogo;
        [ControlCustomization("txtUserName", false)]
        private Foundation.WinGui.PocketSize.TextBox m_txtUserName;
        [ControlCustomization("txtPassword", false)]
        private Foundation.WinGui.PocketSize.TextBox m_txtPassword;
        private IContainer components;

        #endregion
    }
}

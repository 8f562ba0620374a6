/*
 * A touch screen asks for a date and returns it through the reply channel set with ReplyChannel.
 * The starting date comes from DefaultDate, or from the current time if none is set. Callers set
 * the write-only properties before the screen loads. OnLoad then reads them to choose the toolbar
 * buttons, to show or hide the optional extra button, to fill the information label and to
 * localize the date provider's hints. Forward, Enter, Back, Time and the extra button each call
 * PrepareToSendReply before calling one reply method. OnLoad installs a shared DateTimeHelper
 * culture, and the Disposed handler sets it back to null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public class EnterDateScreen : BaseScreen, IEnterDateScreen
    {
        private IEnterDateScreenReply m_replyChannel;
        private DateTime? m_defaultDate;
        private string m_information;
        private bool m_allowToGoBack;
        private string m_buttonKey;
        private ToolBarButtons m_enabledToolBarButtons;
        private IContainer components;

        [ControlCustomization("lblInformation", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblInformation;
        private DateProvider m_dateProvider;
        private NumericKeyboard numericKeyboard1;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;

        public EnterDateScreen()
        {
            InitializeComponent();

            // This runs before any setter can have run, so m_allowToGoBack is still false here and
            // only Forward is enabled. OnLoad applies the buttons that follow from the properties
            // the caller sets.
            if (m_allowToGoBack)
            {
                EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
            }
            else
            {
                EnableToolBarButtons(ToolBarButtons.Forward);
            }

            this.Disposed += new EventHandler(EnterDateScreen_Disposed); 
        }

        /// <summary>
        /// Clears the culture that OnLoad put on DateTimeHelper, so it does not outlive this
        /// screen.
        /// </summary>
        private void EnterDateScreen_Disposed(object sender, EventArgs e)
        {
            DateTimeHelper.CultureToUse = null;
        }

        public IEnterDateScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        public string Information
        {
            set
            {
                this.m_information = value;
            }
        }

        public DateTime? DefaultDate
        {
            set
            {
                this.m_defaultDate = value;
            }
        }

        public string ButtonKey
        {
            set
            {
                this.m_buttonKey = value;
            }
        }

        public bool AllowToGoBack
        {
            set
            {
                this.m_allowToGoBack = value;
            }
        }

        /// <summary>
        /// The integer is cast straight to ToolBarButtons flags. Zero (None) makes OnLoad fall back
        /// to the AllowToGoBack rule.
        /// </summary>
        public int EnabledToolBarButtons
        {
            set
            {
                this.m_enabledToolBarButtons = (ToolBarButtons)value;
            }
        }

        #region Overrided methods

        /// <summary>
        /// Enter submits the date the same way Forward does. All other keys are left unhandled.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SendDate();
                e.Handled = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            DateTimeHelper.CultureToUse = ScreenLocalizer.ResourceStore.DefaultCulture;

            var toolBarButtons = m_enabledToolBarButtons;
            // For example, with EnabledToolBarButtons unset (None) and AllowToGoBack true, this
            // gives Forward | Back. Any non-zero value is used as it is, and AllowToGoBack is then
            // ignored.
            if (toolBarButtons == ToolBarButtons.None)
            {
                toolBarButtons |= m_allowToGoBack ? ToolBarButtons.Forward | ToolBarButtons.Back : ToolBarButtons.Forward;
            }

            EnableToolBarButtons(toolBarButtons);

            if (String.IsNullOrEmpty(m_buttonKey))
            {
                m_btn1.Visible = false;
            }
            else
            {
                m_btn1.Visible = true;
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
            }

            // With no default date, the label is blank and the provider starts at the current date
            // and time. Otherwise the label shows the information message and, on the next line,
            // the default date in the current UI culture's short date pattern.
            if (m_defaultDate == null)
            {
                m_lblInformation.Text = "";
                m_dateProvider.Date = DateTime.Now;
            }
            else
            {
                m_lblInformation.Text = GetMessage(m_information) + Environment.NewLine + m_defaultDate.Value.ToString(CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern);
                m_dateProvider.Date = m_defaultDate.Value;
            }

            //Localize labels in DateProvider
            m_dateProvider.EnterDateInfoDay = GetMessage("MSG_LBL_ENTER_DATE_INFO_DAY");
            m_dateProvider.EnterDateInfoMonth = GetMessage("MSG_LBL_ENTER_DATE_INFO_MONTH");
            m_dateProvider.EnterDateInfoYear = GetMessage("MSG_LBL_ENTER_DATE_INFO_YEAR");

            base.OnLoad(e);

            // Focus is set after base.OnLoad, so the date provider gets the last focus change of
            // the load.
            m_dateProvider.Focus();
        }

        protected override void Forward()
        {
            SendDate();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Asks for a time and sends no date.
        /// </summary>
        protected override void Time()
        {
            PrepareToSendReply();
            m_replyChannel.TimeRequested();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// If the provider holds no date, the screen shows MSG_ERROR_NO_VALUE_ENTERED, refocuses
        /// the provider and sends no reply. If it holds a date, ForwardValidation can still stop
        /// the reply before DateEntered is called.
        /// </summary>
        private void SendDate()
        {
            if (m_dateProvider.Date != null)
            {
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                m_replyChannel.DateEntered(m_dateProvider.Date.Value);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);

                m_dateProvider.Focus();
            }
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// The extra button sends its own key back, so the caller can tell which configured button
        /// was pressed.
        /// </summary>
        private void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.ButtonClicked(m_buttonKey);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Date set here is overwritten in OnLoad. Each SetChildIndex(…, 0) brings its control
        /// to the front, so m_btn1 ends up frontmost and the inherited m_keyboard ends up behind
        /// the screen's own controls.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblInformation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_dateProvider = new DateProvider();
            numericKeyboard1 = new NumericKeyboard();
            m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            SuspendLayout();
            // 
            // m_lblInformation
            // 
            m_lblInformation.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
            m_lblInformation.LocalizationKey = null;
            m_lblInformation.Location = new Point(29, 225);
            m_lblInformation.Name = "m_lblInformation";
            m_lblInformation.Size = new Size(963, 139);
            m_lblInformation.Style = TransparentLabelStyle.Standard;
            m_lblInformation.TabIndex = 30;
            m_lblInformation.Text = "Information Comes Here";
            m_lblInformation.TextAlign = ContentAlignment.MiddleCenter;
            m_lblInformation.UseMnemonic = false;
            // 
            // m_dateProvider
            // 
            m_dateProvider.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            m_dateProvider.Date = new DateTime(2007, 1, 1, 0, 0, 0, 0);
            m_dateProvider.EnterDateInfoDay = null;
            m_dateProvider.EnterDateInfoMonth = null;
            m_dateProvider.EnterDateInfoYear = null;
            m_dateProvider.Location = new Point(0, 134);
            m_dateProvider.Name = "m_dateProvider";
            m_dateProvider.Size = new Size(1024, 88);
            m_dateProvider.TabIndex = 31;
            // 
            // numericKeyboard1
            // 
            numericKeyboard1.Anchor = AnchorStyles.Bottom;
            numericKeyboard1.Location = new Point(351, 371);
            numericKeyboard1.Name = "numericKeyboard1";
            numericKeyboard1.Size = new Size(323, 321);
            numericKeyboard1.TabIndex = 32;
            // 
            // m_btn1
            // 
            m_btn1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btn1.FlatStyle = FlatStyle.Flat;
            m_btn1.Font = new Font("Verdana", 20.25F);
            m_btn1.LocalizationKey = null;
            m_btn1.Location = new Point(691, 612);
            m_btn1.Margin = new Padding(20, 3, 20, 3);
            m_btn1.Name = "m_btn1";
            m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            m_btn1.Size = new Size(323, 80);
            m_btn1.TabIndex = 33;
            m_btn1.Text = "button1";
            m_btn1.UseVisualStyleBackColor = false;
            m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // EnterDateScreen
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_btn1);
            Controls.Add(numericKeyboard1);
            Controls.Add(m_dateProvider);
            Controls.Add(m_lblInformation);
            Name = "EnterDateScreen";
            Controls.SetChildIndex(m_keyboard, 0);
            Controls.SetChildIndex(m_lblInformation, 0);
            Controls.SetChildIndex(m_dateProvider, 0);
            Controls.SetChildIndex(numericKeyboard1, 0);
            Controls.SetChildIndex(m_btn1, 0);
            ResumeLayout(false);
        }

        #region IEnterDateScreen Members

        /// <summary>
        /// These explicit IBaseScreen members only pass each value on to the base class property.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }

        #endregion
    }
}

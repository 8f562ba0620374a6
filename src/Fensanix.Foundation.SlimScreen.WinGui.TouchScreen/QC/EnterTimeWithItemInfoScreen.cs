/*
 * Shows a touch screen step where the operator picks a time of day, with the item code,
 * description, batch and document number shown beneath it. The caller sets the write-only
 * properties before the screen loads, and OnLoad copies them into the toolbar, the information
 * label, the time picker and the item panel. Return or Forward sends the picked time through the
 * reply channel, and Back sends a back request. While the screen exists, DateTimeHelper uses the
 * screen's default culture. The Disposed handler clears that setting.
 */
namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.QC
{
    using System;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.SlimScreen.Interfaces.QC;
    using Fensanix.Foundation.WinGui.TouchScreen;
    using System.Windows.Forms;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Utilities;

    /// <summary>
    /// Touch screen step that collects a time of day and shows item code, description, batch and
    /// document number. Settings are write-only properties read in OnLoad.
    /// </summary>
    public class EnterTimeWithItemInfoScreen : BaseScreen, IEnterTimeWithItemInfoScreen
    {
        
        /// <summary>
        /// Must be set before the operator submits or goes back, because both reply paths call it
        /// without a null check.
        /// </summary>
        private IEnterTimeWithItemInfoScreenReply m_replyChannel;
        /// <summary>
        /// Null means no preset time, and the picker then starts at the current time of day.
        /// </summary>
        private TimeSpan? m_defaultTime;
        private string m_information;
        private bool m_allowToGoBack;
        private string m_batchNumber;
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;
        /// <summary>
        /// A set of buttons combined with bitwise OR. None means OnLoad derives the buttons from
        /// m_allowToGoBack.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;

        private System.ComponentModel.IContainer components;
        private TransparentStyledLabel m_lblInformation;
        private TimeProvider m_timeProvider;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        private System.Windows.Forms.TableLayoutPanel m_tlp;
        private NumericKeyboard numericKeyboard1;

        public EnterTimeWithItemInfoScreen()
        {
            InitializeComponent();

            // m_allowToGoBack is still false while the constructor runs, so this always enables
            // Time; OnLoad sets the buttons again from the configured values.
            if (m_allowToGoBack)
                EnableToolBarButtons(ToolBarButtons.Back);
            else
                EnableToolBarButtons(ToolBarButtons.TimeRegistration);

            // The culture set in OnLoad is a static setting of DateTimeHelper, so it is cleared
            // again when this screen is disposed.
            this.Disposed += new EventHandler(EnterTimeScreen_Disposed);
        }

        private void EnterTimeScreen_Disposed(object sender, EventArgs e)
        {
            DateTimeHelper.CultureToUse = null;
        }

        #region IEnterTimeWithItemInfoScreen Members

        public IEnterTimeWithItemInfoScreenReply ReplyChannel
        {
            set { this.m_replyChannel = value; }
        }

        public string Information
        {
            set { this.m_information = value; }
        }

        public TimeSpan? DefaultTime
        {
            set { this.m_defaultTime = value; }
        }

        public bool AllowToGoBack
        {
            set { this.m_allowToGoBack = value; }
        }

        /// <summary>
        /// The int is cast to ToolBarButtons with no range check, so any value is stored as given.
        /// </summary>
        public int EnabledToolBarButtons
        {
            set { this.m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

        /// <summary>
        /// Passed on to the item panel in OnLoad, even when that panel is hidden.
        /// </summary>
        public int DocNum
        {
            set { this.m_docNum = value; }
        }

        public string ItemCode
        {
            set { this.m_itemCode = value; }
        }

        public string ItemDescription
        {
            set { this.m_itemDescription = value; }
        }

        public string BatchNumber
        {
            set { this.m_batchNumber = value; }
        }

        #endregion

        #region Event Handlers
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Return always submits the time, whatever control has focus. The base key handling is
            // not called here.
            if (e.KeyChar == (Char)Keys.Return)
            {
                this.SendTime();
                e.Handled = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Shares the screen's default culture with DateTimeHelper for as long as this screen
            // exists.
            DateTimeHelper.CultureToUse = this.ScreenLocalizer.ResourceStore.DefaultCulture;

            // For example, None with AllowToGoBack true gives only Back. Any other configured
            // value is used unchanged, and AllowToGoBack is then ignored.
            ToolBarButtons buttons = m_enabledToolBarButtons;

            if (buttons == ToolBarButtons.None)
            {
                buttons |= this.m_allowToGoBack ? ToolBarButtons.Back : ToolBarButtons.TimeRegistration;
            }

            this.EnableToolBarButtons(buttons);

            if (m_defaultTime.HasValue)
            {
                // The information text is shown only together with a default time, followed by
                // that time in TimeSpan format, for example "08:30:00".
                if (!string.IsNullOrEmpty(m_information))
                {
                    // m_information is passed to GetMessage, so it is a message key and not
                    // literal text.
                    m_lblInformation.Text = GetMessage(m_information) +
                        System.Environment.NewLine +
                        m_defaultTime.Value.ToString();
                }
                else
                {
                    m_lblInformation.Text = "";
                }

                // A preset time takes the place of the picker's designer value of 00:00:00.
                m_timeProvider.Time = m_defaultTime.Value;
            }
            else
            {
                m_lblInformation.Text = "";
                // Without a default time the picker starts at the current local time of day,
                // including seconds.
                m_timeProvider.Time = DateTime.Now.TimeOfDay;
            }

            // The prompts for each part of the time come from localized message keys.
            m_timeProvider.EnterHours = GetMessage("MSG_LBL_ENTER_TIME_INFO_HOUR");
            m_timeProvider.EnterMinutes = GetMessage("MSG_LBL_ENTER_TIME_INFO_MINUTES");
            m_timeProvider.EnterSeconds = GetMessage("MSG_LBL_ENTER_TIME_INFO_SECONDS");
            // This focus is temporary, because the picker takes focus again after base.OnLoad.
            m_itemInfoVisualizer.Focus();
            m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;

            // An empty or null item code hides the whole item panel. The other item values stay
            // assigned but are not shown.
            if (string.IsNullOrEmpty(m_itemCode))
                m_itemInfoVisualizer.Visible = false;

            // Unlike the text screen, item info is filled in before base.OnLoad runs, and only
            // focusing the picker comes after it.
            base.OnLoad(e);

            m_timeProvider.Focus();
        }
        #endregion

        #region BaseScreen overriden methods

        /// <summary>
        /// The toolbar's forward action and the Return key share the same validation and reply
        /// path.
        /// </summary>
        protected override void Forward()
        {
            this.SendTime();
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sends either one TimeEntered reply or a message about invalid input, never both.
        /// </summary>
        private void SendTime()
        {
            // Time stays empty when the picker does not hold a valid time. The reply is then not
            // sent and the operator stays on this screen.
            if (m_timeProvider.Time.HasValue)
            {
                // Runs PrepareToSendReply before the reply goes out, and SendBackRequested does
                // the same.
                this.PrepareToSendReply();
                this.m_replyChannel.TimeEntered(m_timeProvider.Time.Value);
                return;
            }
            else
            {
                // The picker gets focus again, so the operator can correct the time straight away.
                NotifyInvalidInput(GetMessage("MSG_ERROR_ENTERED_TIME_INCORRECT"), false);
                m_timeProvider.Focus();
                return;
            }            
        }

        /// <summary>
        /// Going back does not check the picked time, so it works even when the picker holds no
        /// valid value.
        /// </summary>
        private void SendBackRequested()
        {            
            this.PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }
        #endregion

        #region IBaseScreen members

        /// <summary>
        /// The explicit interface setters pass each value on to the base screen's own property of
        /// the same name.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { this.BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                this.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                this.CallingWorkflow = value;
            }
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets BaseScreen
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer methods
        /// <summary>
        /// Puts the picker at the top, a table below it, and the keyboard anchored to the bottom.
        /// In the table the label row takes the remaining height and the item row sizes to its
        /// content. Setting each child index to 0 in turn leaves the keyboard in front and the
        /// picker at the back.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblInformation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_timeProvider = new TimeProvider();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.numericKeyboard1 = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
            this.m_tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(1024, 150);
            this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.MainInformationLabel;
            this.m_lblInformation.TabIndex = 30;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // m_timeProvider
            // 
            this.m_timeProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_timeProvider.Location = new System.Drawing.Point(0, 81);
            this.m_timeProvider.Name = "m_timeProvider";
            this.m_timeProvider.Size = new System.Drawing.Size(1024, 88);
            this.m_timeProvider.TabIndex = 31;
            this.m_timeProvider.Time = System.TimeSpan.Parse("00:00:00");
            // 
            // m_tlp
            // 
            this.m_tlp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp.ColumnCount = 1;
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Controls.Add(this.m_lblInformation, 0, 0);
            this.m_tlp.Controls.Add(this.m_itemInfoVisualizer, 0, 1);
            this.m_tlp.Location = new System.Drawing.Point(0, 169);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 2;
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp.Size = new System.Drawing.Size(1024, 260);
            this.m_tlp.TabIndex = 32;
            // 
            // numericKeyboard1
            // 
            this.numericKeyboard1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.numericKeyboard1.Location = new System.Drawing.Point(360, 432);
            this.numericKeyboard1.Name = "m_numericKeyboard";
            this.numericKeyboard1.Size = new System.Drawing.Size(320, 270);
            this.numericKeyboard1.TabIndex = 35;
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(3, 100);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(1018, 150);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // EnterTimeWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_timeProvider);
            this.Controls.Add(this.m_tlp);
            this.Controls.Add(this.numericKeyboard1);
            this.Name = "EnterTimeWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_timeProvider, 0);
            this.Controls.SetChildIndex(this.m_tlp, 0);
            this.Controls.SetChildIndex(this.numericKeyboard1, 0);
            this.m_tlp.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

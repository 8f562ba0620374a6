/*
 * Shows a pocket-size screen that asks the user for a date, with item details underneath, and
 * reports the outcome through a reply channel. The caller sets the write-only properties before
 * the form loads: reply channel, default date, information key, back permission, toolbar mask and
 * item data. OnLoad turns these into toolbar state, label text and the visualizer's fields. Both
 * Enter and Forward go through SendDate, while Back sends BackRequested.
 * DateTimeHelper.CultureToUse is static and shared, so it is set on load and cleared when the
 * screen is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Fensanix.Foundation.Utilities;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
    public class EnterDateWithItemInfoScreen : BaseScreen, IEnterDateWithItemInfoScreen, IBaseScreen
    {
        #region Attributes

        private IEnterDateWithItemInfoScreenReply m_replyChannel;
        private DateTime? m_defaultDate;
        private string m_information;
        private bool m_allowToGoBack;

        private string m_batchNumber;
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;

        private ToolBarButtons m_enabledToolBarButtons;

        private IContainer components;
        private TransparentStyledLabel m_lblInformation;
        private DateProvider m_dateProvider;
        private TableLayoutPanel m_tlp;
        private ItemInfoVisualizer m_itemInfoVisualizer;
       
        #endregion

        #region Constructor(s) and Destructor(s)

        public EnterDateWithItemInfoScreen()
        {           
            InitializeComponent();
            // Clearing the culture on disposal keeps the culture chosen in OnLoad from staying in
            // effect for DateTimeHelper after this screen is gone.
            Disposed += new EventHandler(EnterDateScreen_Disposed);
        }

        void EnterDateScreen_Disposed(object sender, EventArgs e)
        {
            DateTimeHelper.CultureToUse = null;
        }

        #endregion

        #region Interface Implementation

        public IEnterDateWithItemInfoScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        public string Information
        {
            set
            {
                m_information = value;
            }
        }

        public DateTime? DefaultDate
        {
            set
            {
                m_defaultDate = value;
            }
        }

        public bool AllowToGoBack
        {
            set
            {
                m_allowToGoBack = value;
            }
        }

        /// <summary>
        /// The int is cast directly to the ToolBarButtons flags, and zero (None) makes OnLoad
        /// choose the default buttons.
        /// </summary>
        public int EnabledToolBarButtons
        {
            set
            {
                m_enabledToolBarButtons = (ToolBarButtons)value;
            }
        }

        public int DocNum
        {
            set
            {
                m_docNum = value;
            }

        }

        public string ItemCode
        {
            set
            {
                m_itemCode = value;
            }

        }

        public string ItemDescription
        {
            set
            {
                m_itemDescription = value;
            }

        }

        public string BatchNumber
        {
            set
            {
                m_batchNumber = value;
            }

        }
        #endregion

        #region Event Handlers

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Enter ('\r') submits the date just as Forward does, and marking the key handled
            // stops it from being processed further. Other keys pass through untouched.
            if (e.KeyChar == '\r')
            {
                SendDate();
                e.Handled = true;
            }
        }
        #endregion

        #region Form Methods

        protected override void OnLoad(EventArgs e)
        {
            DateTimeHelper.CultureToUse = ScreenLocalizer.ResourceStore.DefaultCulture;
            ToolBarButtons buttonsToEnable = m_enabledToolBarButtons;
            // Defaults apply only to an empty mask. For example, None with m_allowToGoBack true
            // gives Back|Forward, and None with it false gives Forward alone. Any non-empty mask
            // is used exactly as given, even if it has no Forward.
            if (buttonsToEnable == ToolBarButtons.None)
            {
                buttonsToEnable |= (m_allowToGoBack) ? (ToolBarButtons.Back | ToolBarButtons.Forward) : ToolBarButtons.Forward;
            }
            EnableToolBarButtons(buttonsToEnable);

            // With a default date, the label shows the localized information message with the date
            // on a second line, or stays blank if there is no information key. Without a default
            // date, the picker starts at the current time.
            if (m_defaultDate != null)
            {
                if (!string.IsNullOrEmpty(m_information))
                {
                    m_lblInformation.Text = GetMessage(m_information) + Environment.NewLine +
                    m_defaultDate.Value.ToShortDateString();
                }
                else
                {
                    m_lblInformation.Text = "";
                }

                m_dateProvider.Date = m_defaultDate.Value;
            }
            else
            {
                m_lblInformation.Text = "";
                m_dateProvider.Date = DateTime.Now;
            }

            // These are the localized prompt texts the picker uses for its day, month and year
            // parts.
            m_dateProvider.EnterDateInfoDay = GetMessage("MSG_LBL_ENTER_DATE_INFO_DAY");
            m_dateProvider.EnterDateInfoMonth = GetMessage("MSG_LBL_ENTER_DATE_INFO_MONTH");
            m_dateProvider.EnterDateInfoYear = GetMessage("MSG_LBL_ENTER_DATE_INFO_YEAR");

            //need this to prevent auto select the input
            m_itemInfoVisualizer.Focus();
            
            m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;

            // With no item code the visualizer is hidden, so only the information label remains in
            // the table.
            if (string.IsNullOrEmpty(m_itemCode))
            {
                m_itemInfoVisualizer.Visible = false;
            }
            
            base.OnLoad(e);
            
            //need this to set focus, because before this setting focus on te panel 
            //started editing the date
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

        private void SendDate()
        {
            // A null date counts as invalid input: no reply is sent, an error is shown, and focus
            // returns to the picker so the user can correct the entry.
            if (m_dateProvider.Date != null)
            {
                // PrepareToSendReply runs before every reply on the channel, here and in
                // SendBackRequested.
                PrepareToSendReply();
                m_replyChannel.DateEntered(m_dateProvider.Date.Value);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_ENTERED_DATE_INCORRECT"), false);
                m_dateProvider.Focus();
            }
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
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
        /// The date picker sits at the top. Below it, a one-column table holds the information
        /// label in a row that takes the remaining height and the visualizer in an auto-sized row.
        /// The design-time date and label text are always replaced in OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblInformation = new TransparentStyledLabel();
            this.m_dateProvider = new DateProvider();
            this.m_tlp = new TableLayoutPanel();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.m_tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Dock = DockStyle.Fill;
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new Point(0, 0);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new Size(234, 107);
            this.m_lblInformation.Style = default(Fensanix.Foundation.WinGui.TransparentLabelStyle);
            this.m_lblInformation.TabIndex = 30;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // m_dateProvider
            // 
            this.m_dateProvider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_dateProvider.Date = new DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.m_dateProvider.EnterDateInfoDay = null;
            this.m_dateProvider.EnterDateInfoMonth = null;
            this.m_dateProvider.EnterDateInfoYear = null;
            this.m_dateProvider.Location = new Point(0, 35);
            this.m_dateProvider.Name = "m_dateProvider";
            this.m_dateProvider.Size = new Size(240, 88);
            this.m_dateProvider.TabIndex = 31;
            // 
            // m_tlp
            // 
            this.m_tlp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_tlp.ColumnCount = 1;
            this.m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.m_tlp.Controls.Add(this.m_lblInformation, 0, 0);
            this.m_tlp.Controls.Add(this.m_itemInfoVisualizer, 0, 1);
            this.m_tlp.Location = new Point(0, 123);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 2;
            this.m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.m_tlp.RowStyles.Add(new RowStyle());
            this.m_tlp.Size = new Size(240, 160);
            this.m_tlp.TabIndex = 32;
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_itemInfoVisualizer.BackColor = Color.Silver;
            this.m_itemInfoVisualizer.Location = new Point(0, 72);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new Size(240, 85);
            this.m_itemInfoVisualizer.TabIndex = 33;
            // 
            // EnterDateWithItemInfoScreen
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_tlp);
            this.Controls.Add(this.m_dateProvider);
            this.Name = "EnterDateScreen";
            this.Controls.SetChildIndex(this.m_dateProvider, 0);
            this.Controls.SetChildIndex(this.m_tlp, 0);
            this.m_tlp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region IBaseScreen Members

        /// <summary>
        /// These explicit IBaseScreen members only forward each value to the base class setter of
        /// the same name.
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
            set { base.CallingWorkflow = value; }
        }
        #endregion

    }
}

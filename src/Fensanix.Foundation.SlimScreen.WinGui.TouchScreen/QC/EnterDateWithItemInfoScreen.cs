/*
 * Runs a touch-screen step where the user enters a date, with item details shown underneath when
 * an item code is supplied. The caller sets its values through the write-only properties before
 * the screen loads, and they are only stored in fields until then. OnLoad then sets the shared
 * date culture, picks the toolbar buttons, seeds the date provider and fills the labels. Enter or
 * Forward passes the chosen date to the reply channel, while Back reports a back request.
 * Disposing the screen clears the culture that OnLoad set.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.QC
{
    /// <summary>
    /// A screen enabling the user to input date.
    /// </summary>
    public class EnterDateWithItemInfoScreen : BaseScreen, IEnterDateWithItemInfoScreen, IBaseScreen
    {

        #region Private members

        /// <summary>
        /// Receives DateEntered or BackRequested, so it has to be set before the user can press
        /// Enter, Forward or Back.
        /// </summary>
        private IEnterDateWithItemInfoScreenReply m_replyChannel;
        private DateTime? m_defaultDate;
        private string m_information;
        private bool m_allowToGoBack;
        private string m_batchNumber;
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;
        /// <summary>
        /// None (0) means no explicit choice was made, and OnLoad then derives the buttons from
        /// m_allowToGoBack.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;

        #endregion

        #region Constructor

        /// <summary>
        /// Create a new instance of <see cref="EnterDateWithItemInfoScreen"/>.
        /// </summary>
        public EnterDateWithItemInfoScreen()
        {

            InitializeComponent();
            if (m_allowToGoBack)
            {
                EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
            }
            else
            {
                // These are only the starting buttons; OnLoad works them out again once the
                // setters have run.
                EnableToolBarButtons(ToolBarButtons.Forward);
            }

            // Pairs with OnLoad, which sets DateTimeHelper.CultureToUse, so that the shared
            // setting is reset when the screen goes away.
            Disposed += new EventHandler(EnterDateScreen_Disposed);
        }

        #endregion

        #region Event handlers

        private void EnterDateScreen_Disposed(object sender, EventArgs e)
        {
            DateTimeHelper.CultureToUse = null;
        }

        #endregion

        #region IEnterDateWithItemInfoScreen Members

        /// <summary>
        /// Reply channel to the BL module
        /// </summary>
        public IEnterDateWithItemInfoScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Sets the information to be displayed
        /// </summary>
        public string Information
        {
            set { m_information = value; }
        }

        /// <summary>
        /// Sets the default date to be displayedon start
        /// </summary>
        public DateTime? DefaultDate
        {
            set { m_defaultDate = value; }
        }

        /// <summary>
        /// Sets whether the user should be allowed to go back
        /// </summary>
        public bool AllowToGoBack
        {
            set { m_allowToGoBack = value; }
        }

        /// <summary>
        /// Sets which toolbar buttons are to be enabled
        /// </summary>
        public int EnabledToolBarButtons
        {
            // The int is cast to the flags enum unchecked, so any bit pattern is accepted. For
            // example, 0 becomes None and brings in the default rule in OnLoad.
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

        /// <summary>
        /// Sets the DocNum.
        /// </summary>
        public int DocNum
        {
            set
            {
                m_docNum = value;
            }
        }

        /// <summary>
        /// Sets the item code.
        /// </summary>
        public string ItemCode
        {
            set
            {
                m_itemCode = value;
            }
        }

        /// <summary>
        /// Sets the item description.
        /// </summary>
        public string ItemDescription
        {
            set
            {
                m_itemDescription = value;
            }
        }

        /// <summary>
        /// Sets the batch number.
        /// </summary>
        public string BatchNumber
        {
            set
            {
                m_batchNumber = value;
            }
        }
        #endregion

        #region Protected overrides

        /// <summary>
        /// Sends the user date if Enter key was pressed.
        /// </summary>
        /// <param name="e">The parameters for the event</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Keys.Enter is 13, so this matches a carriage-return character. Marking the key
            // handled stops it from being processed any further.
            if (e.KeyChar == Convert.ToChar(Keys.Enter))
            {
                SendDate();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">The parameters for the event</param>
        protected override void OnLoad(EventArgs e)
        {
            // Set before the date provider is given a date, so date handling on this screen uses
            // the resource store's default culture.
            DateTimeHelper.CultureToUse = ScreenLocalizer.ResourceStore.DefaultCulture;

            ToolBarButtons buttons = m_enabledToolBarButtons;
            // Example: with EnabledToolBarButtons 0 and AllowToGoBack true this gives
            // Back|Forward, and with AllowToGoBack false only Forward. Any nonzero value is used
            // as it is, and AllowToGoBack is then ignored.
            if (buttons == ToolBarButtons.None)
            {
                buttons |= m_allowToGoBack ? ToolBarButtons.Back | ToolBarButtons.Forward : ToolBarButtons.Forward;
            }
            EnableToolBarButtons(buttons);

            if (m_defaultDate.HasValue)
            {
                // The information text appears only when there is a default date. It is looked up
                // by key through GetMessage, and the date after it is formatted with the current
                // UI culture's short date pattern, for example M/d/yyyy under en-US.
                if (!string.IsNullOrEmpty(m_information))
                {
                    m_lblInformation.Text = this.GetMessage(m_information) + Environment.NewLine + m_defaultDate.Value.ToString(CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern);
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
                // Without a default date the provider starts at the present moment, time of day
                // included.
                m_dateProvider.Date = DateTime.Now;
            }

            m_dateProvider.EnterDateInfoDay = this.GetMessage("MSG_LBL_ENTER_DATE_INFO_DAY");
            m_dateProvider.EnterDateInfoMonth = this.GetMessage("MSG_LBL_ENTER_DATE_INFO_MONTH");
            m_dateProvider.EnterDateInfoYear = this.GetMessage("MSG_LBL_ENTER_DATE_INFO_YEAR");

            // Focus moves to the date provider again after base.OnLoad, so this call does not
            // decide where focus ends up.
            m_itemInfoVisualizer.Focus();
            m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;
            // A null or empty item code hides the whole visualizer, even though the other item
            // fields were assigned above.
            if (string.IsNullOrEmpty(m_itemCode))
            {
                m_itemInfoVisualizer.Visible = false;
            }

            base.OnLoad(e);

            // Done after base.OnLoad so that typed and keypad input goes to the date entry.
            m_dateProvider.Focus();
        }

        /// <summary>
        /// Sends the user date upon forward action
        /// </summary>
        protected override void Forward()
        {
            SendDate();
        }

        /// <summary>
        /// Sends BackRequested upon back action
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shared by the Enter key and Forward. A missing date triggers a message and refocuses the
        /// date entry, and the reply channel is not called.
        /// </summary>
        private void SendDate()
        {
            if (m_dateProvider.Date.HasValue)
            {
                // Called before the reply is sent, on both the date path and the back path.
                PrepareToSendReply();
                m_replyChannel.DateEntered(m_dateProvider.Date.Value);
            }
            else
            {
                NotifyInvalidInput(this.GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
                m_dateProvider.Focus();
            }
        }

        /// <summary>
        /// Needs no date, so the user can go back even while the date is empty.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }
        #endregion

        #region Visual Controls

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container if there is one, then lets the base class dispose
            // the controls and the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblInformation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_dateProvider = new DateProvider();
            numericKeyboard1 = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
            m_itemInfoVisualizer = new ItemInfoVisualizer();
            m_tlp = new TableLayoutPanel();
            m_tlp.SuspendLayout();
            SuspendLayout();
            // 
            // m_tlp
            // 
            m_tlp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_tlp.ColumnCount = 1;
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlp.Controls.Add(m_lblInformation, 0, 0);
            m_tlp.Controls.Add(m_itemInfoVisualizer, 0, 1);
            m_tlp.Location = new Point(0, 170);
            m_tlp.Name = "m_tlp";
            m_tlp.RowCount = 2;
            m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_tlp.RowStyles.Add(new RowStyle());
            m_tlp.Size = new Size(1024, 260);
            m_tlp.TabIndex = 28;
            // 
            // m_lblInformation
            // 
            m_lblInformation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_lblInformation.LocalizationKey = null;
            m_lblInformation.Name = "m_lblInformation";
            m_lblInformation.Size = new Size(1024, 100);
            m_lblInformation.Style = TransparentLabelStyle.Normal;
            m_lblInformation.Location = new Point(3, 47);
            m_lblInformation.TabIndex = 30;
            m_lblInformation.Text = "Information Comes Here";
            m_lblInformation.TextAlign = ContentAlignment.MiddleCenter;
            m_lblInformation.UseMnemonic = false;
            // 
            // m_itemInfoVisualizer
            // 
            m_itemInfoVisualizer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            m_itemInfoVisualizer.Location = new Point(3, 100);
            m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            m_itemInfoVisualizer.Size = new Size(1018, 150);
            m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_dateProvider
            // 
            m_dateProvider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_dateProvider.Date = new DateTime(2007, 1, 1, 0, 0, 0, 0);
            m_dateProvider.Location = new Point(0, 81);
            m_dateProvider.Name = "m_dateProvider";
            m_dateProvider.Size = new Size(1024, 88);
            m_dateProvider.TabIndex = 31;
            // 
            // m_numericKeyboard
            // 
            numericKeyboard1.Anchor = AnchorStyles.Bottom;
            numericKeyboard1.Location = new Point(360, 432);
            numericKeyboard1.Name = "m_numericKeyboard";
            numericKeyboard1.Size = new Size(320, 270);
            numericKeyboard1.TabIndex = 35;
            // 
            // EnterDateWithItemInfoScreen
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_dateProvider);
            Controls.Add(m_tlp);
            Controls.Add(numericKeyboard1);
            Name = "EnterDateWithItemInfoScreen";
            Controls.SetChildIndex(m_dateProvider, 0);
            Controls.SetChildIndex(m_tlp, 0);
            Controls.SetChildIndex(numericKeyboard1, 0);
            m_tlp.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion

        private IContainer components;
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblInformation;
        private DateProvider m_dateProvider;
        private Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard numericKeyboard1;
        private TableLayoutPanel m_tlp;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// These explicit IBaseScreen members only pass their values on to the matching properties
        /// inherited from BaseScreen.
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
            set
            {
                base.CallingWorkflow = value;
            }
        }
        #endregion
    }
}

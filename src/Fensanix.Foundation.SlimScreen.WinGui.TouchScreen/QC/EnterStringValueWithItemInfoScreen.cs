/*
 * A touch-screen form that asks for a text value while showing item details (code, description,
 * batch number, document number), then reports the result through a reply channel. The caller
 * fills the write-only properties before the form loads. OnLoad then applies casing, picks toolbar
 * buttons, builds the information text and adjusts the layout from those values. Each reply made
 * through the channel is preceded by PrepareToSendReply. Entered text has AIM identifiers stripped
 * before it is checked or sent.
 */
namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.QC
{
    using Diagnostics;
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using Fensanix.Foundation.WinGui.TouchScreen;
    using Foundation.Collections;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.SlimScreen.Interfaces.QC;
    using Fensanix.Foundation.Barcode;
    using Button = System.Windows.Forms.Button;

    /// <summary>
    /// Implements the QC entry screen interface on top of BaseScreen, which supplies the toolbar,
    /// message lookup, error display and the Forward/Back/Time hooks overridden here.
    /// </summary>
    public class EnterStringValueWithItemInfoScreen : BaseScreen, IEnterStringValueWithItemInfoScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private System.ComponentModel.IContainer components;

        private AlphaNumericKeyboard m_alphaNumericKeyboard;

        private ItemInfoVisualizer m_itemInfoVisualizer;

        private TextBoxWithHint m_txtValue;

        private TransparentStyledLabel m_lblInformation;

        private System.Windows.Forms.TableLayoutPanel m_tlpMain;


        /// <summary>
        /// Must be set before any reply is sent, since every reply path calls it without a null
        /// check.
        /// </summary>
        private IEnterStringValueWithItemInfoScreenReply m_replyChannel;
        private string m_information;
        private string m_messageAddendum;
        private bool m_forceDataEntry;
        private bool m_allowToGoBack;
        private bool m_forceUppercase;
        private string m_defaultValue;
        private bool m_allowMultiLine;
        private int m_minimumNumberOfCharacters;
        /// <summary>
        /// Starts as an empty array, so formatting the information message has an array to pass
        /// when Parameters is never set.
        /// </summary>
        private object[] m_parameters = new object[0];
        private string m_batchNumber;
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;
        private ToolBarButtons m_enabledToolBarButtons;

        public EnterStringValueWithItemInfoScreen()
        {
            this.InitializeComponent();
        }

        #region IEnterStringValueWithItemInfoScreen Members
        public IEnterStringValueWithItemInfoScreenReply ReplyChannel
        {
            set { this.m_replyChannel = value; }
        }

        public string Information
        {
            set { this.m_information = value; }
        }

        public bool ForceDataEntry
        {
            set { this.m_forceDataEntry = value; }
        }

        public bool ForceUppercase
        {
            set { this.m_forceUppercase = value; }
        }

        public string MessageAddendum
        {
            set { this.m_messageAddendum = value; }
        }

        public bool AllowToGoBack
        {
            set { this.m_allowToGoBack = value; }
        }

        public string DefaultValue
        {
            set { this.m_defaultValue = value; }
        }

        public bool AllowMultiLine
        {
            set { this.m_allowMultiLine = value; }
        }

        public int MinimumNumberOfCharacters
        {
            set { this.m_minimumNumberOfCharacters = value; }
        }

        public object[] Parameters
        {
            set { this.m_parameters = value; }
        }

        /// <summary>
        /// The int is cast straight to the flags enum, so any combination of bits the caller passes
        /// is kept as given.
        /// </summary>
        public int EnabledToolBarButtons
        {
            set { this.m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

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
        protected override void OnLoad(EventArgs e)
        {
            this.m_showErrorAsync = false;

            if (this.m_forceUppercase)
            {
                m_txtValue.CharacterCasing = CharacterCasing.Upper;
            }
            else
            {
                m_txtValue.CharacterCasing = CharacterCasing.Normal;
            }

            ToolBarButtons buttons = m_enabledToolBarButtons;

            // Only an unset (None) value gets the fallback button; any other mask is used unchanged.
            // Back is added when going back is allowed, otherwise Time.
            if (buttons == ToolBarButtons.None)
            {
                buttons |= this.m_allowToGoBack ? ToolBarButtons.Back : ToolBarButtons.TimeRegistration;
            }

            this.EnableToolBarButtons(buttons);
            // The addendum always goes on its own line under the formatted information message,
            // even when it is null or empty.
            m_lblInformation.Text = GetMessage(m_information, m_parameters) + Environment.NewLine + m_messageAddendum;

            base.OnLoad(e);

            // The default value is selected at the end of OnLoad, so the first keystroke replaces
            // it rather than appending to it.
            m_txtValue.Text = m_defaultValue;
            m_itemInfoVisualizer.Focus();
            m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;

            // Row 1 of the layout holds the information label, and a zero percent height collapses
            // that row.
            if (string.IsNullOrEmpty(m_lblInformation.Text))
                m_tlpMain.RowStyles[1].Height = 0;

            if (m_allowMultiLine)
            {
                m_txtValue.Multiline = true;
                // Row 0 was designed at 15 percent, so percent rows go from 15:100 to 60:100, and
                // the text box gets 60/160 = 37.5% of the space left after the auto-sized row.
                m_tlpMain.RowStyles[0].Height = 60; //restrict the area where valuee can be written
            }

            // Without an item code the item panel is hidden, leaving only the text box and
            // information label visible.
            if (string.IsNullOrEmpty(m_itemCode))
                m_itemInfoVisualizer.Visible = false;

            if (string.IsNullOrEmpty(m_itemCode))
                m_itemInfoVisualizer.Visible = false;

            m_txtValue.Focus();
            m_txtValue.SelectAll();
        }

        /// <summary>
        /// Forward applies the same validation as pressing Enter in single-line mode.
        /// </summary>
        protected override void Forward()
        {
            this.SendDataEntered();
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }

        protected override void Time()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.TimeRequested();
        }

        /// <summary>
        /// In single-line mode Enter submits, and the key is marked handled so it is not processed
        /// further. In multiline mode Enter is left alone so it can insert a line break. The base
        /// handler runs in both cases.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            if (m_txtValue.Focused && e.KeyChar == (Char)Keys.Return && !this.m_allowMultiLine)
            {
                this.SendDataEntered();
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Sends the clicked button's Tag as text. A null Tag becomes an empty string through
        /// Convert.ToString.
        /// </summary>
        private void m_btn1_Click(object sender, EventArgs e)
        {
            this.PrepareToSendReply();
            this.m_replyChannel.ButtonClicked(Convert.ToString(((Button)sender).Tag));
        }

        private void SendBackRequested()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Without forced entry any text is sent, including an empty value. With forced entry, an
        /// empty stripped value is rejected first, then the length rule below applies.
        /// </summary>
        private void SendDataEntered()
        {
            if (!m_forceDataEntry)
            {
                this.PrepareToSendReply();
                this.m_replyChannel.StringEntered(BarcodeHelper.StripAimIds(m_txtValue.Text));
                return;
            }

            if (string.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtValue.Text)))
            {
                // On rejection nothing is sent, and the text is refocused and selected so the user
                // can retype it at once.
                this.NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
                m_txtValue.Focus();
                m_txtValue.SelectAll();
                return;
            }
            
            // The length is measured after AIM identifiers are stripped, so their characters
            // do not count toward the minimum. A minimum of zero or less accepts any non-empty value.
            if (BarcodeHelper.StripAimIds(m_txtValue.Text).Length >= m_minimumNumberOfCharacters)
            {
                this.PrepareToSendReply();
                this.m_replyChannel.StringEntered(BarcodeHelper.StripAimIds(m_txtValue.Text));
                return;
            }

            // With a minimum of 5 and the text "AB12", the length is 4 and fails the check, so the
            // user sees the error message formatted with 5 and the screen stays open.
            this.NotifyInvalidInput(GetMessage("MSG_ERROR_VALUE_ENTERED_DOES_NOT_MEET_MINIMUM_REQUIREMENT", m_minimumNumberOfCharacters), false);
            m_txtValue.Focus();
            m_txtValue.SelectAll();
        }

        #endregion

        #region IBaseScreen members
        /// <summary>
        /// These explicit interface members forward the values to the matching BaseScreen members.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { this.BaseReplyChannel = value; }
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
        #region Overridden methods
        /// <summary>
        /// Releases the designer container only on an explicit dispose, then lets BaseScreen
        /// release its own resources.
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
        /// Builds the layout as a single-column table: the text box in row 0, the information label
        /// in row 1, the item panel in row 2, and the on-screen keyboards below. Each
        /// SetChildIndex(x, 0) call moves x to the front, so the final z-order puts the table at
        /// the front, the alphanumeric keyboard behind it, and the base keyboard at the same
        /// location behind both.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_alphaNumericKeyboard = new Fensanix.Foundation.WinGui.TouchScreen.AlphaNumericKeyboard();
            this.m_txtValue = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_lblInformation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_keyboard
            // 
            this.m_keyboard.Location = new System.Drawing.Point(32, 403);
            // 
            // m_alphaNumericKeyboard
            // 
            this.m_alphaNumericKeyboard.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_alphaNumericKeyboard.Location = new System.Drawing.Point(32, 403);
            this.m_alphaNumericKeyboard.Name = "m_alphaNumericKeyboard";
            this.m_alphaNumericKeyboard.Size = new System.Drawing.Size(960, 300);
            this.m_alphaNumericKeyboard.TabIndex = 28;
            // 
            // m_txtValue
            // 
            this.m_txtValue.BackColor = System.Drawing.Color.White;
            this.m_txtValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtValue.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtValue.ForeColor = System.Drawing.Color.Black;
            this.m_txtValue.LocalizationKey = null;
            this.m_txtValue.Location = new System.Drawing.Point(3, 3);
            this.m_txtValue.Name = "m_txtValue";
            this.m_txtValue.Size = new System.Drawing.Size(1018, 40);
            this.m_txtValue.TabIndex = 29;
            this.m_txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new System.Drawing.Point(3, 20);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(1018, 138);
            this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.MainInformationLabel;
            this.m_lblInformation.TabIndex = 30;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(3, 162);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(1018, 150);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_txtValue, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_lblInformation, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_itemInfoVisualizer, 0, 2);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 83);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 3;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.Size = new System.Drawing.Size(1024, 315);
            this.m_tlpMain.TabIndex = 29;
            // 
            // EnterStringValueWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Controls.Add(this.m_alphaNumericKeyboard);
            this.Name = "EnterStringValueWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_alphaNumericKeyboard, 0);
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.m_tlpMain.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Shows a pocket-size reception screen where the user enters a best-before date for an item. The
 * caller sets the write-only properties before the screen loads. OnLoad then copies them into the
 * item info visualizer and the date provider, and sets the DateTimeHelper culture, which the
 * Disposed handler clears again. Forward and the Enter key both validate the date and report it
 * through the reply channel. Back reports BackRequested, and the optional button reports
 * ButtonClicked. PrepareToSendReply runs before each of these reply calls.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
    public class EnterBestBeforeDateScreen : BaseScreen, IEnterBestBeforeDateScreen, IBaseScreen
    {
        #region -[Constants]-
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region -[Private Members]-
        /// <summary>
        /// Every reply path dereferences this channel, so it has to be set before the user can
        /// press Forward, Back, Enter or the button.
        /// </summary>
        private IEnterBestBeforeDateScreenReply m_replyChannel;
        private string m_currentSSCC;
        private string m_poNumber;
        private double m_stillToReceive;
        private string m_itemDescription;
        private string m_itemCode;
        private string m_itemBarcode;
        private string m_batchnumber;
        private string m_uom;
        /// <summary>
        /// Null has two effects: the date provider starts at the current time, and the visualizer's
        /// best-before caption is left empty.
        /// </summary>
        private DateTime? m_defaultDateTime;
        /// <summary>
        /// A null or empty key hides m_btn1 in OnLoad; otherwise the key drives the button's hide
        /// key and text.
        /// </summary>
        private string m_buttonKey;

        #endregion
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region -[Component members]-
        private DateProvider m_dateProvider;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        [ControlCustomization("btn1")]
        private Fensanix.Foundation.WinGui.Button m_btn1;
        #endregion

        /// <summary>
        /// Class constructor
        /// </summary>
        public EnterBestBeforeDateScreen()
        {
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

            // Undoes, when the screen is disposed, the culture that OnLoad assigns to
            // DateTimeHelper.
            Disposed += EnterBestBeforeDateScreen_Disposed;
        }

        void EnterBestBeforeDateScreen_Disposed(object sender, EventArgs e)
        {
            DateTimeHelper.CultureToUse = null;
        }

        /// <summary>
        /// Reply channel implementation
        /// </summary>
        public IEnterBestBeforeDateScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Item name property
        /// </summary>
        public string ItemDescription
        {
            set { m_itemDescription = value; }
        }

        /// <summary>
        /// Item code property
        /// </summary>
        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Item barcode property
        /// </summary>
        public string ItemBarcode
        {
            set { m_itemBarcode = value; }
        }

        /// <summary>
        /// Purchse order number property
        /// </summary>
        public int PONumber
        {
            // The number is stored as text because the visualizer's DocNum takes a string, so 4711
            // is shown as "4711".
            set { m_poNumber = value.ToString(); }
        }

        /// <summary>
        /// Current SSCC property
        /// </summary>
        public string CurrentSSCC
        {
            set { m_currentSSCC = value; }
        }

        /// <summary>
        /// Quantity property
        /// </summary>
        public double StillToReceive
        {
            set { m_stillToReceive = value; }
        }

        /// <summary>
        /// Batch number
        /// </summary>
        public string BatchNumber
        {
            set { m_batchnumber = value; }
        }

        /// <summary>
        /// UOM property
        /// </summary>
        public string Uom
        {
            set { m_uom = value; }
        }

        /// <summary>
        /// Default Date and time
        /// </summary>
        public DateTime? DefaultDateTime
        {
            set { m_defaultDateTime = value; }
        }

        /// <summary>
        /// Numeric keyboard button's key
        /// </summary>
        public string ButtonKey
        {
			set { m_buttonKey = value; }
        }

        /// <summary>
        /// Method for PDA terminal action interception with keyboard
        /// </summary>
        /// <param name="e"></param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Enter takes the same path as the Forward toolbar button, including validation.
            if (e.KeyChar == (char)Keys.Enter)
            {
                SendBestBeforeDateEntered();

                //Setting Handled to true will prevent the keypress at the focused control
                e.Handled = true;
            }
        }

        /// <summary>
        /// Tasks to do on screen load
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The culture is assigned before base.OnLoad and before the date provider is filled
            // below.
            DateTimeHelper.CultureToUse = ScreenLocalizer.ResourceStore.DefaultCulture;

            base.OnLoad(e);

			// With no button key, the button is hidden and the date provider moves from its
			// designer top of 43 down to 63.
			if (String.IsNullOrEmpty(m_buttonKey))
			{
				m_btn1.Visible = false;
                m_dateProvider.Top = 63;
            }
			else
			{
				ButtonExtensions.SetHideKeyAndButtonText(m_btn1, this, m_buttonKey);
			}

            m_itemInfoVisualizer.DocNum = m_poNumber;
            m_itemInfoVisualizer.Quantity = m_stillToReceive;
            m_itemInfoVisualizer.ItemBarcode = m_itemBarcode;
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.ItemUOM = m_uom;
            m_itemInfoVisualizer.BatchNumber = m_batchnumber;
            m_itemInfoVisualizer.BestBeforeDate = m_defaultDateTime;
            m_itemInfoVisualizer.SSCC = m_currentSSCC;

			m_itemInfoVisualizer.MessageQuantity = GetMessage("MSG_LBL_STILL_TO_RECEIVE");
			// Without a default date the best-before caption is blank, which matches the null
			// BestBeforeDate passed just above.
			m_itemInfoVisualizer.MessageBestBeforeDate = m_defaultDateTime != null ? GetMessage("MSG_LBL_BEST_BEFORE_DATE") : "";

            m_dateProvider.EnterDateInfoDay = GetMessage("MSG_LBL_ENTER_DATE_INFO_DAY");
            m_dateProvider.EnterDateInfoMonth = GetMessage("MSG_LBL_ENTER_DATE_INFO_MONTH");
            m_dateProvider.EnterDateInfoYear = GetMessage("MSG_LBL_ENTER_DATE_INFO_YEAR");
            // Replaces the designer placeholder date with either the supplied default or the
            // current moment.
            m_dateProvider.Date = m_defaultDateTime != null ? m_defaultDateTime : DateTime.Now;

            // Focus goes to the date entry so that it receives the user's input.
            this.m_dateProvider.Focus();
        }

        /// <summary>
        /// Method called from base class when Forward has been selected.
        /// </summary>
        protected override void Forward()
        {
            SendBestBeforeDateEntered();
        }

        /// <summary>
        /// Method called from base class when Back has been selected.
        /// </summary>
		protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Method is called to inform parent screen that the Back has been pressed
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Method is called to inform parent screen that the Forward has been pressed
        /// </summary>
        private void SendBestBeforeDateEntered()
        {
			// A null Date from the provider is treated as an invalid entry. The user gets an
			// error, focus returns to the date entry, and no reply is sent.
			if (m_dateProvider.Date != null)
			{
				// When the base-class validation fails, the method returns without calling
				// PrepareToSendReply or the reply channel.
				if (!ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();

				// Date is known to be non-null at this point, so reading .Value cannot throw.
				m_replyChannel.BestBeforDateEntered(m_dateProvider.Date.Value);
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_ENTERED_BEST_BEFORE_DATE_INCORRECT"), false);
                this.m_dateProvider.Focus();
			}
        }

		/// <summary>
		/// The extra button bypasses date validation and only reports that it was clicked.
		/// </summary>
		private void m_btn1_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			m_replyChannel.ButtonClicked();
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// Repeats the repositioning from OnLoad, so a hidden button also leaves the date
			// provider at top 63 on this path.
			if (!m_btn1.Visible)
			{
                m_dateProvider.Top = 63;
            }
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then always hands off
            // to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dateProvider = new DateProvider();
			this.m_itemInfoVisualizer = new ItemInfoVisualizer();
			this.m_btn1 = new Fensanix.Foundation.WinGui.Button();
			this.SuspendLayout();
            // 
            // m_dateProvider
            // 
            this.m_dateProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dateProvider.Date = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.m_dateProvider.EnterDateInfoDay = null;
            this.m_dateProvider.EnterDateInfoMonth = null;
            this.m_dateProvider.EnterDateInfoYear = null;
            this.m_dateProvider.Location = new System.Drawing.Point(0, 43);
            this.m_dateProvider.Name = "m_dateProvider";
            this.m_dateProvider.Size = new System.Drawing.Size(240, 59);
            this.m_dateProvider.TabIndex = 26;

			// 
			// m_itemInfoVisualizer
			// 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 151);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(240, 132);
			this.m_itemInfoVisualizer.TabIndex = 27;

			// 
			// m_btn1
			// 
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_btn1.ForeColor = System.Drawing.Color.Black;
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(13, 108);
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size(213, 37);
			this.m_btn1.TabIndex = 28;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
			// 
			// EnterBestBeforeDateScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_btn1);
			this.Controls.Add(this.m_itemInfoVisualizer);
            this.Controls.Add(this.m_dateProvider);
			this.Name = "EnterBestBeforeDateScreen";
            this.Controls.SetChildIndex(this.m_dateProvider, 0);
            this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
			this.Controls.SetChildIndex(this.m_btn1, 0);
			this.ResumeLayout(false);
		}
        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// These explicit interface implementations only forward each setter to the same-named
        /// property inherited from the base screen.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { this.BaseReplyChannel = value; }
        }

        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { this.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { this.CallingWorkflow = value; }
        }

        #endregion
    }
}

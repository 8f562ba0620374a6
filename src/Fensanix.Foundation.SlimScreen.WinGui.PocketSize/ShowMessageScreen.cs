/*
 * Shows one message on a pocket-size screen and reports back when the user dismisses it or time
 * runs out. Callers set the write-only properties before the form loads, because OnLoad reads them
 * once to pick the label text and the panel color: a FensanixError first, then a message key, then
 * a fallback text. After loading, a queued call fits the label to its panel, centers it, and shows
 * the up/down buttons only when the text is taller than the panel. Those buttons scroll by moving
 * the label in 120-pixel steps. OK and MaxTimeExceeded both answer through the reply channel.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public class ShowMessageScreen : BaseScreen, IShowMessageScreen, IBaseScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private IShowMessageScreenReply m_replyChannel;
		private object[] m_parameters = new object[0];
		private bool m_showButton;
        private string m_messageKey;
        private string m_messageAddendum;
		private FensanixError m_tordeniaError;
        private bool m_noTranslationOfMessageKey;

		private bool m_isError = false;
        private int m_locV = 0;
        private int m_locH = 0;
        /// <summary>
        /// m_locV is how far the label is scrolled up, so its top sits at -m_locV. m_locH is the
        /// left offset that centers it. m_scrollStep is the number of pixels moved per button
        /// press.
        /// </summary>
        private int m_scrollStep = 120;
        #region Form events handling

        public ShowMessageScreen()
			: base()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
            m_btnOK.Visible = m_showButton;

            // When an error is set, it wins, and the message key, addendum and IsError are
            // ignored.
            if (m_tordeniaError != null)
            {
                if (ScreenLocalizer != null)
                {
                    try
                    {
                        m_lblMessage.Text = ScreenLocalizer.ResourceStore.GetFensanixErrorMessage(m_tordeniaError);
                    }
                    catch (Exception exception)
                    {
                        s_log.Error("Error occured while translating error: ", exception);
                        m_lblMessage.Text = m_tordeniaError.ToString();
                    }
                }
                else
                {
                    m_lblMessage.Text = m_tordeniaError.ToString();
                }

                m_pnlMessage.BackColor = ErrorBackColor;
            }
            else if (m_messageKey != null)
            {
                // The addendum always follows a line break. A null addendum concatenates as empty,
                // so the text then ends with a bare newline. With NoTranslationOfMessageKey set,
                // the key itself is shown and Parameters are not used.
                m_lblMessage.Text = (m_noTranslationOfMessageKey ? m_messageKey : GetMessage(m_messageKey, m_parameters)) + Environment.NewLine + m_messageAddendum;
                if (m_isError)
                {
                    m_pnlMessage.BackColor = ErrorBackColor;
                }
                else
                {
                    m_pnlMessage.BackColor = MessageBackColor;
                }
            }
            else
            {
                // Neither an error nor a key was given, so a fixed error message is shown on the
                // error color.
                m_lblMessage.Text = GetMessage("MSG_NO_MESSAGE_KEY_AND_NO_TORDENIA_ERROR_FILLED_IN");

                m_pnlMessage.BackColor = ErrorBackColor;
            }
            
            base.OnLoad(e);
            // AfterLoad is queued through the message loop so that scrolling runs only after
            // OnLoad and the base load have finished.
            BeginInvoke(new MethodInvoker(AfterLoad));
        }
        private void AfterLoad()
        {
            PerformScrolling();
        }
        private void m_btnOK_Click(object sender, EventArgs e)
        {
			PrepareToSendReply();
			// m_replyChannel must be set before this runs; the same holds for MaxTimeExceeded.
			m_replyChannel.OK();
		}

		protected override void MaxTimeExceeded()
		{
			m_replyChannel.OK();
		}

		#endregion

		#region Screen navigation

        private void m_btnUp_Click(object sender, EventArgs e)
        {
            // Clamped at 0, so pressing up at the top does nothing.
            m_locV = Math.Max(m_locV - m_scrollStep, 0);
            ScrollMessage();
        }
        
        private void m_btnDown_Click(object sender, EventArgs e)
        {
            // Upper limit example: label height 400 and panel height 228 give 400 - (228 - 60) =
            // 232. From 120, the next press stops at 232 instead of 240.
            m_locV = Math.Min(m_locV + m_scrollStep, m_lblMessage.Height - (m_pnl.Height - 60));
            ScrollMessage();
        }

        private void m_lblMessage_Click(object sender, EventArgs e)
        {
            // Only the label moves back to the top here. m_locV keeps its value, so the next
            // up/down press continues from the old offset.
            m_lblMessage.Location = new Point(m_locH, 0);
        }

        private void ScrollMessage()        
        {
            m_lblMessage.Location = new Point(m_locH, -m_locV);
        }

        private void PerformScrolling()
        {
            // A width of 1 or less means the panel has not been laid out yet, so nothing is
            // measured.
            if (m_pnl.Width > 1)
            {
				try
				{
					m_tlp.SuspendLayout();

					// A MaximumSize height of 0 means there is no height limit, so the auto-sized
					// label wraps at the panel width and grows downward.
					m_lblMessage.MaximumSize = new Size(m_pnl.Width, 0);

					// Example: panel 198 wide and label 190 wide give (198 - 190) / 2 = 4. A label
					// wider than the panel gives 0.
					m_locH = Math.Max(0, m_pnl.Width - m_lblMessage.Width) / 2;

					SetScrollbars();
					ScrollMessage();
				}
				finally
				{
					m_tlp.ResumeLayout();
				}
			}
        }

        private void m_pnl_Resize(object sender, EventArgs e)
        {
            PerformScrolling();
        }

        private void SetScrollbars()
        {
	        // If the text fits, the offset is reset, the arrows are hidden and OK spans one
	        // column. Otherwise the arrows show and OK spans both percent columns.
	        if (m_lblMessage.Height <= m_pnl.Height)
	        {
		        if (m_locV != 0)
		        {
			        m_locV = 0;
			        ScrollMessage();
		        }
		        m_tlp.SetColumnSpan(m_btnOK, 1);
		        m_btnDown.Visible = false;
		        m_btnUp.Visible = false;
	        }
	        else
	        {
		        m_btnDown.Visible = true;
		        m_btnUp.Visible = true;
		        m_tlp.SetColumnSpan(m_btnOK, 2);
	        }
		}
        #endregion
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
		    if(disposing && components != null)
		    {
		        components.Dispose();
		    }
            base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.m_pnlMessage = new System.Windows.Forms.Panel();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnDown = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btnUp = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btnOK = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_pnl = new System.Windows.Forms.Panel();
            this.m_lblMessage = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pnlBottom = new System.Windows.Forms.Panel();
            this.m_pnlRight = new System.Windows.Forms.Panel();
            this.m_pnlLeft = new System.Windows.Forms.Panel();
            this.m_pnlTop = new System.Windows.Forms.Panel();
            this.m_pnlMessage.SuspendLayout();
            this.m_tlp.SuspendLayout();
            this.m_pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlMessage
            // 
            this.m_pnlMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlMessage.BackColor = System.Drawing.ColorTranslator.FromHtml("#ECECEE");
            this.m_pnlMessage.Controls.Add(this.m_tlp);
            this.m_pnlMessage.Controls.Add(this.m_pnlBottom);
            this.m_pnlMessage.Controls.Add(this.m_pnlRight);
            this.m_pnlMessage.Controls.Add(this.m_pnlLeft);
            this.m_pnlMessage.Controls.Add(this.m_pnlTop);
            this.m_pnlMessage.Location = new System.Drawing.Point(0, 0);
            this.m_pnlMessage.Name = "m_pnlMessage";
            this.m_pnlMessage.Size = new System.Drawing.Size(240, 283);
            this.m_pnlMessage.TabIndex = 51;
            // 
            // m_tlp
            // 
            this.m_tlp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp.ColumnCount = 3;
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tlp.Controls.Add(this.m_btnDown, 2, 1);
            this.m_tlp.Controls.Add(this.m_btnUp, 2, 0);
            this.m_tlp.Controls.Add(this.m_btnOK, 1, 2);
            this.m_tlp.Controls.Add(this.m_pnl, 0, 0);
            this.m_tlp.Location = new System.Drawing.Point(4, 4);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 3;
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp.Size = new System.Drawing.Size(233, 274);
            this.m_tlp.TabIndex = 60;
            // 
            // m_btnDown
            // 
            this.m_btnDown.AllowResizeOfFont = true;
            this.m_btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_btnDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnDown.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnDown.ForeColor = System.Drawing.Color.Black;
            this.m_btnDown.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.nav_down;
            this.m_btnDown.RoundedCorners = Fensanix.Foundation.WinGui.RoundedCorners.BottomRight;
            this.m_btnDown.LocalizationKey = null;
            this.m_btnDown.Location = new System.Drawing.Point(198, 114);
            this.m_btnDown.Margin = new System.Windows.Forms.Padding(0);
            this.m_btnDown.MinimumFontSize = 8F;
            this.m_btnDown.Name = "m_btnDown";
            this.m_btnDown.Selectable = false;
            this.m_btnDown.Size = new System.Drawing.Size(35, 114);
            this.m_btnDown.TabIndex = 55;
            this.m_btnDown.UseVisualStyleBackColor = false;
            this.m_btnDown.Visible = false;
            this.m_btnDown.Click += new System.EventHandler(this.m_btnDown_Click);
            // 
            // m_btnUp
            // 
            this.m_btnUp.AllowResizeOfFont = true;
            this.m_btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_btnUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnUp.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnUp.ForeColor = System.Drawing.Color.Black;
            this.m_btnUp.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.nav_up;
            this.m_btnUp.RoundedCorners = Fensanix.Foundation.WinGui.RoundedCorners.TopRight;
            this.m_btnUp.LocalizationKey = null;
            this.m_btnUp.Location = new System.Drawing.Point(198, 0);
            this.m_btnUp.Margin = new System.Windows.Forms.Padding(0);
            this.m_btnUp.MinimumFontSize = 8F;
            this.m_btnUp.Name = "m_btnUp";
            this.m_btnUp.Selectable = false;
            this.m_btnUp.Size = new System.Drawing.Size(35, 114);
            this.m_btnUp.TabIndex = 54;
            this.m_btnUp.UseVisualStyleBackColor = false;
            this.m_btnUp.Visible = false;
            this.m_btnUp.Click += new System.EventHandler(this.m_btnUp_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.AllowResizeOfFont = true;
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp.SetColumnSpan(this.m_btnOK, 2);
            this.m_btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnOK.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnOK.ForeColor = System.Drawing.Color.Black;
            this.m_btnOK.LocalizationKey = null;
            this.m_btnOK.Location = new System.Drawing.Point(150, 231);
            this.m_btnOK.MinimumFontSize = 8F;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(80, 40);
            this.m_btnOK.TabIndex = 53;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnOK.HideKey = "MSG_BUTTON_OK";
            this.m_btnOK.UseVisualStyleBackColor = false;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_pnl
            // 
            this.m_tlp.SetColumnSpan(this.m_pnl, 2);
            this.m_pnl.Controls.Add(this.m_lblMessage);
            this.m_pnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnl.Location = new System.Drawing.Point(0, 0);
            this.m_pnl.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnl.Name = "m_pnl";
            this.m_tlp.SetRowSpan(this.m_pnl, 2);
            this.m_pnl.Size = new System.Drawing.Size(198, 228);
            this.m_pnl.TabIndex = 58;
            this.m_pnl.Resize += new System.EventHandler(this.m_pnl_Resize);
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.AutoSize = true;
            this.m_lblMessage.LocalizationKey = null;
            this.m_lblMessage.Location = new System.Drawing.Point(0, 0);
            this.m_lblMessage.MaximumSize = new System.Drawing.Size(190, 0);
            this.m_lblMessage.MinimumSize = new System.Drawing.Size(190, 220);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(190, 220);
            this.m_lblMessage.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Default;
            this.m_lblMessage.TabIndex = 52;
            this.m_lblMessage.Text = "Message comes here";
            this.m_lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblMessage.UseMnemonic = false;
            this.m_lblMessage.Click += new System.EventHandler(this.m_lblMessage_Click);
            // 
            // m_pnlBottom
            // 
            this.m_pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlBottom.Location = new System.Drawing.Point(3, 278);
            this.m_pnlBottom.Name = "m_pnlBottom";
            this.m_pnlBottom.Size = new System.Drawing.Size(234, 1);
            this.m_pnlBottom.TabIndex = 59;
            // 
            // m_pnlRight
            // 
            this.m_pnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlRight.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlRight.Location = new System.Drawing.Point(236, 3);
            this.m_pnlRight.Name = "m_pnlRight";
            this.m_pnlRight.Size = new System.Drawing.Size(1, 277);
            this.m_pnlRight.TabIndex = 58;
            // 
            // m_pnlLeft
            // 
            this.m_pnlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pnlLeft.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlLeft.Location = new System.Drawing.Point(2, 3);
            this.m_pnlLeft.Name = "m_pnlLeft";
            this.m_pnlLeft.Size = new System.Drawing.Size(1, 277);
            this.m_pnlLeft.TabIndex = 55;
            // 
            // m_pnlTop
            // 
            this.m_pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlTop.Location = new System.Drawing.Point(2, 3);
            this.m_pnlTop.Name = "m_pnlTop";
            this.m_pnlTop.Size = new System.Drawing.Size(234, 1);
            this.m_pnlTop.TabIndex = 54;
            // 
            // ShowMessageScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_pnlMessage);
            this.Name = "ShowMessageScreen";
            this.Controls.SetChildIndex(this.m_pnlMessage, 0);
            this.m_pnlMessage.ResumeLayout(false);
            this.m_tlp.ResumeLayout(false);
            this.m_pnl.ResumeLayout(false);
            this.m_pnl.PerformLayout();
            this.ResumeLayout(false);

		}

		private Panel m_pnlMessage;
		[ControlCustomization("btnOK", false)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btnOK;
		[ControlCustomization("lblMessage", false)]
		private TransparentStyledLabel m_lblMessage;
		private Panel m_pnlTop;
		private Panel m_pnlLeft;
		private Panel m_pnlRight;
		private Panel m_pnlBottom;
		private TableLayoutPanel m_tlp;
		[ControlCustomization("btnUp", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnUp;
        [ControlCustomization("btnDown", false)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btnDown;
		private Panel m_pnl;
		#endregion

		#region IShowMessageScreen Members

		/// <summary>
		/// These setters only store values. OnLoad reads them once, so setting them after loading
		/// does not change what is shown.
		/// </summary>
		public IShowMessageScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}

		public string MessageKey
		{
			set { m_messageKey = value; }
		}
		public bool NoTranslationOfMessageKey
		{
			set { m_noTranslationOfMessageKey = value; }
		}
        public string MessageAddendum			
		{
            set { m_messageAddendum = value; }
		}

		public FensanixError TordeniaError
		{
			set { m_tordeniaError = value; }
		}

		public object[] Parameters
		{
			set { m_parameters = value; }
		}

		public bool ShowButton
		{
			set { m_showButton = value; }
		}

		public bool IsError
		{
			set { m_isError = value; }
		}
		#region IBaseScreen Members

		/// <summary>
		/// Explicit IBaseScreen members pass each value straight to the matching BaseScreen
		/// property.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set { base.BaseReplyChannel = value; }
		}
		Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set { base.ListOfQuickAccessButtons = value; }
		}

		string IBaseScreen.CallingWorkflow
		{
			set { base.CallingWorkflow = value; }
		}
		#endregion
		#endregion

	}
}

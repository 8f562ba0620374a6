/*
 * Collects a POI number and an optional folio range, then reports them through a reply channel or
 * sends a back request. The host sets the reply channel, default value and toolbar settings
 * through write-only properties before the screen loads, because OnLoad reads them only once.
 * Forward, or Enter in the last folio box, runs SendDataEntered, which checks the text boxes in
 * order and stops at the first failure. Key filters let only digits and control keys into all
 * three boxes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public class EnterPOIScreen : BaseScreen, IEnterPOIScreen
	{
		/// <summary>
		/// Receives either POIEntered or BackRequested, and PrepareToSendReply is always called
		/// just before either one.
		/// </summary>
		private IEnterPOIScreenReply m_replyChannel;
		private bool m_allowToGoBack;
		private string m_defaultValue;
		private object[] m_parameters = new object[0];
        /// <summary>
        /// None means the host set nothing, so OnLoad works out the buttons from m_allowToGoBack
        /// instead.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		private System.ComponentModel.IContainer components;
		[ControlCustomization("txtPOI", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtPOI;
		private System.Windows.Forms.TableLayoutPanel m_tlpMain;
		[ControlCustomization("txtFolioFrom", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtFolioFrom;
		[ControlCustomization("lblPOI", false)]
		private Fensanix.Foundation.WinGui.PocketSize.StyledLabel m_lblPOI;
		[ControlCustomization("lblFolio", false)]
		private Fensanix.Foundation.WinGui.PocketSize.StyledLabel m_lblFolio;
		[ControlCustomization("txtFolioTo", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtFolioTo;

		public EnterPOIScreen()
		{
			InitializeComponent();
		}

		public IEnterPOIScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}

		public bool AllowToGoBack
		{
			set { m_allowToGoBack = value; }
		}

		public string DefaultValue
		{
			set { m_defaultValue = value; }
		}

		public object[] Parameters
		{
			set { m_parameters = value; }
		}

        public int EnabledToolBarButtons
        {
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

		protected override void OnLoad(EventArgs e)
		{
			m_showErrorAsync = false;
			// Buttons set explicitly always win. Otherwise the screen gets Forward only, or
			// Forward and Back when going back is allowed; for example, None with m_allowToGoBack
			// true gives Forward|Back.
			ToolBarButtons toolbarButtons = m_enabledToolBarButtons != ToolBarButtons.None ? m_enabledToolBarButtons : m_allowToGoBack ? ToolBarButtons.Forward | ToolBarButtons.Back : ToolBarButtons.Forward;
			EnableToolBarButtons(toolbarButtons);
			m_lblPOI.Text = GetMessage("MSG_LBL_POI");
			m_lblFolio.Text = GetMessage("MSG_LBL_FOLIO");
			base.OnLoad(e);
			// The default text is placed after base.OnLoad, then focused and selected so the first
			// keystroke replaces it.
			m_txtPOI.Text = m_defaultValue;
			m_txtPOI.Focus();
			m_txtPOI.SelectAll();
		}

		protected override void Forward()
		{
			SendDataEntered();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Foundation.Validate.IsNotNull(e, "e");
			// Enter is acted on only while the To box has focus; in every other case the key goes
			// on to base.OnKeyPress.
			if (m_txtFolioTo.Focused && e.KeyChar == '\r')
			{
				SendDataEntered();
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		private void SendDataEntered()
		{
			// The empty check uses the text with AIM identifiers stripped, so input made only of
			// identifiers counts as empty. The unstripped text is what gets validated and sent.
			if (string.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtPOI.Text)))
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
				m_txtPOI.Focus();
				m_txtPOI.SelectAll();
				return;
			}
			string inputText = m_txtPOI.Text;
			int folioFrom = 0;
			int folioTo = 0;
			string errMsg = null;
			// Checks run POI, then From, then To, and To is checked against the parsed From value.
			// Every failure puts focus back on the POI box.
			if (!ValidateSbo.IsValidPoiNumber(inputText, out errMsg))
			{
				NotifyInvalidInput(GetMessage(errMsg), false);
				m_txtPOI.Focus();
				m_txtPOI.SelectAll();
				return;
			}
			if (!ValidateSbo.IsValidFolioNumberFrom(m_txtFolioFrom.Text, out folioFrom, out errMsg))
			{
				NotifyInvalidInput(GetMessage(errMsg), false);
				m_txtPOI.Focus();
				m_txtPOI.SelectAll();
				return;
			}
			if (!ValidateSbo.IsValidFolioNumberTo(folioFrom, m_txtFolioTo.Text, out folioTo, out errMsg))
			{
				NotifyInvalidInput(GetMessage(errMsg), false);
				m_txtPOI.Focus();
				m_txtPOI.SelectAll();
				return;
			}
			// ForwardValidation runs only after all field checks pass, and a false result returns
			// without sending a reply.
			if (!ForwardValidation())
			{
				return;
			}
			PrepareToSendReply();
			// An empty box sends null rather than whatever the validator wrote to folioFrom or
			// folioTo, so only filled boxes produce a number.
			int? folioNumberFrom = null;
			if (!string.IsNullOrEmpty(m_txtFolioFrom.Text))
			{
				folioNumberFrom = folioFrom;
			}
			int? folioNumberTo = null;
			if (!string.IsNullOrEmpty(m_txtFolioTo.Text))
			{
				folioNumberTo = folioTo;
			}
			m_replyChannel.POIEntered(inputText, folioNumberFrom, folioNumberTo);
		}

		private void m_txtPOI_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Rejects any character that is neither a digit nor a control key such as Backspace;
			// both folio boxes repeat this filter.
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void m_txtFolioFrom_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void m_txtFolioTo_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void m_txtFolioFrom_Leave(object sender, EventArgs e)
		{
			// When focus leaves From and To is empty, From is copied into To, so a single folio
			// becomes a one-item range. For example, From 12 with To empty gives 12 to 12, while a
			// To value already typed is kept.
			if (string.IsNullOrEmpty(this.m_txtFolioTo.Text))
			{
				this.m_txtFolioTo.Text = this.m_txtFolioFrom.Text;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a one-column table with the POI label in row 0, the POI box in row 1, the folio
		/// label in row 2, From in row 3 and To in row 5. Only the key filters and the From Leave
		/// handler are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_txtPOI = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.m_lblPOI = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
			this.m_lblFolio = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
			this.m_txtFolioFrom = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.m_txtFolioTo = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.m_tlpMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_txtPOI
			// 
			this.m_txtPOI.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtPOI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_txtPOI.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_txtPOI.ForeColor = System.Drawing.Color.Black;
			this.m_txtPOI.LocalizationKey = null;
			this.m_txtPOI.Location = new System.Drawing.Point(3, 25);
			this.m_txtPOI.Name = "m_txtPOI";
			this.m_txtPOI.Size = new System.Drawing.Size(232, 26);
			this.m_txtPOI.TabIndex = 26;
			this.m_txtPOI.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtPOI_KeyPress);
			// 
			// m_tlpMain
			// 
			this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tlpMain.ColumnCount = 1;
			this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpMain.Controls.Add(this.m_lblPOI, 0, 0);
			this.m_tlpMain.Controls.Add(this.m_lblFolio, 0, 2);
			this.m_tlpMain.Controls.Add(this.m_txtFolioFrom, 0, 3);
			this.m_tlpMain.Controls.Add(this.m_txtFolioTo, 0, 5);
			this.m_tlpMain.Controls.Add(this.m_txtPOI, 0, 1);
			this.m_tlpMain.Location = new System.Drawing.Point(0, 41);
			this.m_tlpMain.Name = "m_tlpMain";
			this.m_tlpMain.RowCount = 7;
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_tlpMain.Size = new System.Drawing.Size(238, 237);
			this.m_tlpMain.TabIndex = 29;
			// 
			// m_lblPOI
			// 
			this.m_lblPOI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblPOI.LocalizationKey = null;
			this.m_lblPOI.Location = new System.Drawing.Point(3, 0);
			this.m_lblPOI.Name = "m_lblPOI";
			this.m_lblPOI.Size = new System.Drawing.Size(232, 22);
			this.m_lblPOI.Style = Fensanix.Foundation.WinGui.LabelStyle.Header;
			this.m_lblPOI.TabIndex = 35;
			this.m_lblPOI.Text = "POI number:";
			this.m_lblPOI.UseMnemonic = false;
			// 
			// m_lblFolio
			// 
			this.m_lblFolio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblFolio.LocalizationKey = null;
			this.m_lblFolio.Location = new System.Drawing.Point(3, 54);
			this.m_lblFolio.Name = "m_lblFolio";
			this.m_lblFolio.Size = new System.Drawing.Size(232, 22);
			this.m_lblFolio.Style = Fensanix.Foundation.WinGui.LabelStyle.Header;
			this.m_lblFolio.TabIndex = 34;
			this.m_lblFolio.Text = "Folio range:";
			this.m_lblFolio.UseMnemonic = false;
			// 
			// m_txtFolioFrom
			// 
			this.m_txtFolioFrom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtFolioFrom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_txtFolioFrom.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_txtFolioFrom.ForeColor = System.Drawing.Color.Black;
			this.m_txtFolioFrom.LocalizationKey = null;
			this.m_txtFolioFrom.Location = new System.Drawing.Point(3, 79);
			this.m_txtFolioFrom.Name = "m_txtFolioFrom";
			this.m_txtFolioFrom.Size = new System.Drawing.Size(232, 26);
			this.m_txtFolioFrom.TabIndex = 27;
			this.m_txtFolioFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtFolioFrom_KeyPress);
			this.m_txtFolioFrom.Leave += new System.EventHandler(this.m_txtFolioFrom_Leave);
			// 
			// m_txtFolioTo
			// 
			this.m_txtFolioTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtFolioTo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_txtFolioTo.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_txtFolioTo.ForeColor = System.Drawing.Color.Black;
			this.m_txtFolioTo.LocalizationKey = null;
			this.m_txtFolioTo.Location = new System.Drawing.Point(3, 111);
			this.m_txtFolioTo.Name = "m_txtFolioTo";
			this.m_txtFolioTo.Size = new System.Drawing.Size(232, 26);
			this.m_txtFolioTo.TabIndex = 28;
			this.m_txtFolioTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtFolioTo_KeyPress);
			// 
			// EnterPOIScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_tlpMain);
			this.Name = "EnterPOIScreen";
			this.Controls.SetChildIndex(this.m_tlpMain, 0);
			this.m_tlpMain.ResumeLayout(false);
			this.m_tlpMain.PerformLayout();
			this.ResumeLayout(false);
		}

		#region IBaseScreen Members

		/// <summary>
		/// These explicit IBaseScreen setters pass values straight to the base screen's properties.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set { base.BaseReplyChannel = value; }
		}

		Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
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

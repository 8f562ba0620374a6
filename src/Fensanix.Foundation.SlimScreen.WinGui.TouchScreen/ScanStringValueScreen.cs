/*
 * Shows a touch screen that collects one scanned or typed string and reports the outcome through a
 * reply channel. The caller sets the write-only properties first, and OnLoad then applies the
 * casing, toolbar buttons, default value, information text and up to five key buttons. Forward,
 * Enter and each key button call PrepareToSendReply and then one reply method. StringScanned gets
 * the box text, passed through BarcodeHelper.StripAimIds unless DoNotStripAimID is set.
 * ButtonClicked gets the clicked button's key, and Back leads to BackRequested.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using Label = System.Windows.Forms.Label;
using TableLayoutPanel = System.Windows.Forms.TableLayoutPanel;
using TextBox = Fensanix.Foundation.WinGui.TouchScreen.TextBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen {
	/// <summary>
	/// IBaseScreen is also implemented explicitly at the end, where each setter forwards to the
	/// BaseScreen property of the same name.
	/// </summary>
	public class ScanStringValueScreen : BaseScreen, IScanStringValueScreen, IBaseScreen {
		/// <summary>
		/// Receives every reply, so it must be set before Enter, Forward, Back or a key button is
		/// used; each reply path calls it directly.
		/// </summary>
		IScanStringValueScreenReply m_replyChannel;

		/// <summary>
		/// When true, an empty text box blocks Forward with an error instead of sending an empty
		/// string.
		/// </summary>
		bool m_forceDataEntry;
		/// <summary>
		/// Read in OnLoad to add the Back toolbar button; when false only Forward is enabled.
		/// </summary>
		bool m_allowToGoBack;
		bool m_forceUppercase;
		/// <summary>
		/// Keys for the button column, in row order; null hides all five buttons.
		/// </summary>
		string[] m_allowedButtonKeys;
		
		Button[] m_listOfButtons;
		string m_defaultValue;
		string m_information;
		string m_messageAddendum;

		private System.ComponentModel.IContainer components;

		public ScanStringValueScreen() {
			InitializeComponent();
			LoadListOfButtons();
		}

		#region IScanStringValueScreen Members

		public string MessageAddendum {
			set { m_messageAddendum = value; }
		}

		public string Information {
			set { m_information = value; }
		}

		public string DefaultValue {
			set { m_defaultValue = value; }
		}

		public IScanStringValueScreenReply ReplyChannel {
			set { m_replyChannel = value; }
		}

		public bool ForceDataEntry {
			set { m_forceDataEntry = value; }
		}

		public bool ForceUppercase {
			set { m_forceUppercase = value; }
		}

		public bool AllowToGoBack {
			set { m_allowToGoBack = value; }
		}

		public string[] AllowedButtonKeys {
			set { m_allowedButtonKeys = value; }
		}

		/// <summary>
		/// Unlike the other settings this one is read on every send, not in OnLoad, so changing it
		/// after load still takes effect.
		/// </summary>
		public bool DoNotStripAimID {
			get;
			set;
		}

		#endregion

		/// <summary>
		/// Enter takes the same path as Forward. Handled keeps the key from reaching the text box.
		/// </summary>
		public override void InterceptKeyPress(KeyPressEventArgs e) {
			// use Enter key for text box editor forcing it to be a typical editor - Enter must be handled as Forward
			if (e.KeyChar == (char)Keys.Enter)
			{
				SendStringValue();
				e.Handled = true;
			}
		}

		/// <summary>
		/// The settings are read here, so the caller must set them before the screen loads.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// The else branch sets Normal explicitly, so the box never keeps an earlier casing
			// when this flag is false.
			if (m_forceUppercase) {
				m_txtStringValue.CharacterCasing = CharacterCasing.Upper;
			} else {
				m_txtStringValue.CharacterCasing = CharacterCasing.Normal;
			}

			if (m_allowToGoBack) {
				this.EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
			} else {
				this.EnableToolBarButtons(ToolBarButtons.Forward);
			}

			base.OnLoad(e);
			// The default value is placed after base.OnLoad and is then fully selected, so a new
			// scan replaces it.
			m_txtStringValue.Text = m_defaultValue;

			// Information is passed to GetMessage. The addendum is shown only together with it.
			if (!string.IsNullOrEmpty(m_information)) {
				// Example: if GetMessage turns m_information into "Scan pallet" and the addendum
				// is "A1", the label shows "Scan pallet" with "A1" on the next line. A null
				// addendum concatenates as an empty second line.
				m_lblInformation.Text = GetMessage(m_information) + Environment.NewLine + m_messageAddendum;
				m_lblInformation.Visible = true;
			} else {
				m_lblInformation.Visible = false;
			}

			// Runs after the default value is placed, so focus and full selection cover that
			// value.
			SelectTextBox();
			SetButtonVisibility();
		}

		private void m_btn_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			// Tag holds the key stored by SetButtonVisibility; Convert.ToString returns an empty
			// string for a null Tag.
			m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button) sender).Tag));
		}

		protected override void Forward() {
			SendStringValue();
		}

		protected override void Back() {
			SendBackRequested();
		}

		/// <summary>
		/// The value is sent only after ForwardValidation passes. Without ForceDataEntry an empty
		/// entry is sent as is. With it, an empty box shows an error, selects the text again and
		/// sends no reply.
		/// </summary>
		private void SendStringValue() {
            //skip stripping AimIDs if feature is enabled
            string scannedValue = DoNotStripAimID ? m_txtStringValue.Text : BarcodeHelper.StripAimIds(m_txtStringValue.Text);

			if (!m_forceDataEntry) {
				if (ForwardValidation()) {
					// On every reply path PrepareToSendReply runs immediately before the reply
					// method is called.
					PrepareToSendReply();
					m_replyChannel.StringScanned(scannedValue);
				}
			} else {
				if (string.IsNullOrEmpty(m_txtStringValue.Text)) {
					NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
					// Focus and selection return to the box, so the next scan or entry goes
					// straight into it.
					m_txtStringValue.Focus();
					m_txtStringValue.SelectAll();
				} else if (ForwardValidation()) {
					PrepareToSendReply();
					m_replyChannel.StringScanned(scannedValue);
				}
			}
		}

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Button i takes key i from AllowedButtonKeys and keeps it in Tag, which m_btn_Click
		/// reports back. Keys beyond the fifth are ignored. A null or shorter array hides the
		/// remaining buttons and sets their rows to height 0, so the visible buttons share the
		/// panel. Height 20 matches the percent row style set in InitializeComponent.
		/// </summary>
		private void SetButtonVisibility()
		{
			for (int i = 0; i < m_listOfButtons.Length; i++) {
				// Example with keys {"A","B"}: rows 0 and 1 get height 20 and Tags "A" and "B",
				// and rows 2 to 4 get height 0. The percent rows then total 40, so each visible
				// button takes half the panel height.
				if (m_allowedButtonKeys != null && m_allowedButtonKeys.Length > i) {
					m_listOfButtons[i].Visible = true;
					m_listOfButtons[i].Tag = m_allowedButtonKeys[i];
					m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtonKeys[i], null);
					tlpButtons.RowStyles[i].Height = 20;
				} else {
					m_listOfButtons[i].Visible = false;
					tlpButtons.RowStyles[i].Height = 0;
				}
			}
		}

		private void LoadListOfButtons()
		{
			// Array index must match the tlpButtons row of each button (m_btn1 is row 0 … m_btn5
			// is row 4), because SetButtonVisibility uses the same index for RowStyles. This must
			// run after InitializeComponent, since the fields are null before it.
			m_listOfButtons = new[] { m_btn1, m_btn2, m_btn3, m_btn4, m_btn5 };
		}

		/// <summary>
		/// Click is handled as well as Enter because tapping a box that already has focus raises no
		/// Enter event, yet the text should still be selected.
		/// </summary>
		private void m_txtStringValue_Click(object sender, EventArgs e)
		{
			SelectTextBox();
		}

		/// <summary>
		/// Selecting everything on click or focus lets the next scan overwrite the old value
		/// instead of appending to it.
		/// </summary>
		private void m_txtStringValue_Enter(object sender, EventArgs e)
		{
			SelectTextBox();
		}

		private void SelectTextBox()
		{
			m_txtStringValue.Focus();
			m_txtStringValue.SelectAll();
		}

		///<summary>
		///Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		///<summary>
		///Required method for Designer support - do not modify
		///the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent() {
            this.m_txtStringValue = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn4 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn2 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn3 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn5 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.button1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.button2 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.button3 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_lblInformation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.tlpButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtStringValue
            // 
            this.m_txtStringValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtStringValue.BackColor = System.Drawing.Color.White;
            this.m_txtStringValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtStringValue.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtStringValue.ForeColor = System.Drawing.Color.Black;
            this.m_txtStringValue.LocalizationKey = null;
            this.m_txtStringValue.Location = new System.Drawing.Point(32, 89);
            this.m_txtStringValue.Name = "m_txtStringValue";
            this.m_txtStringValue.Size = new System.Drawing.Size(960, 40);
            this.m_txtStringValue.TabIndex = 29;
            this.m_txtStringValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtStringValue.Click += new System.EventHandler(this.m_txtStringValue_Click);
            this.m_txtStringValue.Enter += new System.EventHandler(this.m_txtStringValue_Enter);
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_btn4, 0, 3);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn3, 0, 2);
            this.tlpButtons.Controls.Add(this.m_btn5, 0, 4);
            this.tlpButtons.Location = new System.Drawing.Point(310, 226);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 5;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.Size = new System.Drawing.Size(422, 477);
            this.tlpButtons.TabIndex = 30;
            // 
            // m_btn4
            // 
            this.m_btn4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn4.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn4.LocalizationKey = null;
            this.m_btn4.Location = new System.Drawing.Point(20, 295);
            this.m_btn4.Margin = new System.Windows.Forms.Padding(10);
            this.m_btn4.Name = "m_btn4";
            this.m_btn4.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn4.Size = new System.Drawing.Size(382, 75);
            this.m_btn4.TabIndex = 3;
            this.m_btn4.Text = "button4";
            this.m_btn4.UseVisualStyleBackColor = false;
            this.m_btn4.Click += new System.EventHandler(this.m_btn_Click);
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(20, 10);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(10);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(382, 75);
            this.m_btn1.TabIndex = 0;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn_Click);
            // 
            // m_btn2
            // 
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(20, 105);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(10);
            this.m_btn2.Name = "m_btn2";        
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(382, 75);
            this.m_btn2.TabIndex = 1;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.m_btn_Click);
            // 
            // m_btn3
            // 
            this.m_btn3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn3.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn3.LocalizationKey = null;
            this.m_btn3.Location = new System.Drawing.Point(20, 200);
            this.m_btn3.Margin = new System.Windows.Forms.Padding(10);
            this.m_btn3.Name = "m_btn3";
            this.m_btn3.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn3.Size = new System.Drawing.Size(382, 75);
            this.m_btn3.TabIndex = 2;
            this.m_btn3.Text = "button3";
            this.m_btn3.UseVisualStyleBackColor = false;
            this.m_btn3.Click += new System.EventHandler(this.m_btn_Click);
            // 
            // m_btn5
            // 
            this.m_btn5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn5.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn5.LocalizationKey = null;
            this.m_btn5.Location = new System.Drawing.Point(20, 390);
            this.m_btn5.Margin = new System.Windows.Forms.Padding(10);
            this.m_btn5.Name = "m_btn5";
            this.m_btn5.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn5.Size = new System.Drawing.Size(382, 77);
            this.m_btn5.TabIndex = 3;
            this.m_btn5.Text = "button5";
            this.m_btn5.UseVisualStyleBackColor = false;
            this.m_btn5.Click += new System.EventHandler(this.m_btn_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.button1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.button2, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.button1.LocalizationKey = null;
            this.button1.Location = new System.Drawing.Point(20, 80);
            this.button1.Margin = new System.Windows.Forms.Padding(20);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(160, 1);
            this.button1.TabIndex = 3;
            this.button1.Text = "button4";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.m_btn_Click);
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.button2.LocalizationKey = null;
            this.button2.Location = new System.Drawing.Point(20, 20);
            this.button2.Margin = new System.Windows.Forms.Padding(20);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(160, 1);
            this.button2.TabIndex = 0;
            this.button2.Text = "button1";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.m_btn_Click);
            // 
            // button3
            // 
            this.button3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.button3.LocalizationKey = null;
            this.button3.Location = new System.Drawing.Point(20, 110);
            this.button3.Margin = new System.Windows.Forms.Padding(20);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(382, 50);
            this.button3.TabIndex = 1;
            this.button3.Text = "button2";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.m_btn_Click);
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new System.Drawing.Point(31, 135);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(963, 91);
            this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblInformation.TabIndex = 31;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // ScanStringValueScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblInformation);
            this.Controls.Add(this.m_txtStringValue);
            this.Controls.Add(this.tlpButtons);
            this.Name = "ScanStringValueScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.m_txtStringValue, 0);
            this.Controls.SetChildIndex(this.m_lblInformation, 0);
            this.tlpButtons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		
		[ControlCustomization("txtStringValue", false)]
		private TextBox m_txtStringValue;

		private TableLayoutPanel tlpButtons;
		[ControlCustomization("btn4", false)]
		private Button m_btn4;
		[ControlCustomization("btn1", false)]
		private Button m_btn1;
		[ControlCustomization("btn2", false)]
		private Button m_btn2;
		[ControlCustomization("btn3", false)]
		private Button m_btn3;
		[ControlCustomization("btn5", false)]
		private Button m_btn5;
		private TableLayoutPanel tableLayoutPanel1;
		[ControlCustomization("button1", false)]
		private Button button1;
		[ControlCustomization("button2", false)]
		private Button button2;
		[ControlCustomization("button3", false)]
		private Button button3;
		[ControlCustomization("lblInformation", false)]
		private TransparentStyledLabel m_lblInformation;
		#region IBaseScreen Members

		/// <summary>
		/// These explicit setters let a caller holding only IBaseScreen configure the reply
		/// channel, quick access buttons and calling workflow kept by BaseScreen.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel {
			set { BaseReplyChannel = value; }
		}

		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons {
			set { ListOfQuickAccessButtons = value; }
		}

		 string IBaseScreen.CallingWorkflow {
			set { CallingWorkflow = value; }
		}

		#endregion
	}
}

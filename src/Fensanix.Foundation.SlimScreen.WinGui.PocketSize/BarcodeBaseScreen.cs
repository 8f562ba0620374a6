/*
 * A base screen that takes a barcode from one text box and parses it into a BarcodeContainer.
 * Keyboard input arrives through the Intercept* overrides. Group-separator keys become
 * GS1Helper.GS in the box. Enter runs GS1DataEntered and, if it succeeds, the virtual
 * BarCodeScanned hook. Left or Right on an empty or placeholder box moves back or forward. Parsing
 * goes through m_barcodeController when it is set, otherwise through local GTIN or element-string
 * parsing. Any failure is logged, reported through NotifyInvalidInput, and the box is refocused
 * with its text selected so the next scan replaces it.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public class BarcodeBaseScreen : BaseScreen
	{
		/// <summary>
		/// When true, GS1DataEntered returns true at once, leaving the container untouched.
		/// </summary>
		private bool m_returnScannedValue;

		/// <summary>
		/// Set when a Packet key arrives so InterceptKeyPress treats a following GSCode char as a
		/// separator; this class never clears it.
		/// </summary>
		private bool m_unicodeDetected;

		[ControlCustomizationAttribute("txtBarCode", false)]
		protected TextBoxWithHint m_txtBarCode;

		/// <summary>
		/// Collects key codes of one scan, such as "[ShiftKey+][D1][-ShiftKey]", logged and emptied
		/// on Return.
		/// </summary>
		private StringBuilder m_barcodeKeyDownLog = new StringBuilder();

		private IContainer components;

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public bool ReturnScannedValue
		{
			get
			{
				return this.m_returnScannedValue;
			}
			set
			{
				this.m_returnScannedValue = value;
			}
		}

		/// <summary>
		/// Each read reruns GS1DataEntered against the current box text before returning the
		/// container, whether or not parsing succeeded.
		/// </summary>
		protected BarcodeContainer BarcodeContainerObject
		{
			get
			{
				this.GS1DataEntered();
				return this.m_barcodeContainer;
			}
			set
			{
				this.m_barcodeContainer = value;
			}
		}

		public BarcodeBaseScreen()
		{
			this.InitializeComponent();
		}

		protected virtual void BarCodeScanned()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns true when the text was stored into m_barcodeContainer (or ReturnScannedValue is
		/// set), false on empty input or any error.
		/// </summary>
		private bool GS1DataEntered()
		{
			string text;
			RegexOptions regexOptions;
			if (this.m_returnScannedValue)
			{
				return true;
			}
			if (this.m_barcodeController == null)
			{
				if (this.m_barcodeContainer == null)
				{
					this.m_barcodeContainer = new BarcodeContainer();
				}
				if (this.m_barcodeContainer.GS1DataObject == null)
				{
					this.m_barcodeContainer.GS1DataObject = new GS1Data();
				}
				text = this.m_txtBarCode.Text;
				regexOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace;
				// A 13- or 14-digit string is treated as a GTIN when m_forceGS1_128 is set or its
				// EAN-14 form passes CheckGTIN; "12345" or letters fall through to element-string
				// parsing.
				if ((new Regex("^[0-9]{13,14}$", regexOptions)).Match(text).Success && (this.m_forceGS1_128 || GS1DataElementValidator.CheckGTIN(GS1Helper.ConvertToEAN14("0", text)) == null))
				{
					try
					{
						BarcodeHelper.SetGTIN(GS1Helper.ConvertToEAN14("0", text), this.m_barcodeContainer);
						return true;
					}
					catch (Exception exception)
					{
						BarcodeBaseScreen.s_log.Warn("GS1DataEntered -- GS1 Barcode component threw an error:", exception);
						base.NotifyInvalidInput(exception.Message.ToString(), false);
						this.m_txtBarCode.Focus();
						this.m_txtBarCode.SelectAll();
						return false;
					}
				}
				try
				{
					// Drops the selected part, so a still-selected "--> BarCode <--" placeholder
					// becomes empty and the method returns false without a message.
					if (this.m_txtBarCode.SelectionLength != 0)
					{
						this.m_txtBarCode.Text = this.m_txtBarCode.Text.Replace(this.m_txtBarCode.SelectedText, "");
					}
					if (this.m_txtBarCode.Text.Trim() != "")
					{
						// A non-null error from the parser is rethrown so the catch below reports
						// it like any other failure.
						FensanixError error = BarcodeHelper.ParseElementString(this.m_txtBarCode.Text.Trim(), this.ForceGS1_128, this.m_barcodeContainer);
						if (error != null)
						{
							throw new FensanixException(error);
						}
						return true;
					}
				}
				catch (Exception exception)
				{
					BarcodeBaseScreen.s_log.Warn("GS1DataEntered -- GS1 Barcode component threw an error:", exception);
					base.NotifyInvalidInput(exception.Message.ToString(), false);
					this.m_txtBarCode.Focus();
					this.m_txtBarCode.SelectAll();
					return false;
				}
				// Reached only for blank text.
				return false;
			}
			try
			{
				// Strips the placeholder, then collapses runs of separators, so three GS in a row
				// become one before the controller parses.
				string scannedText = this.m_txtBarCode.Text.Replace("--> BarCode <--", "");
				while (scannedText.IndexOf(string.Concat(GS1Helper.GS, GS1Helper.GS)) > 0)
				{
					scannedText = scannedText.Replace(string.Concat(GS1Helper.GS, GS1Helper.GS), GS1Helper.GS);
				}
				this.m_barcodeContainer = this.m_barcodeController.GetScannedData(scannedText, this.m_forceGS1_128, this.m_barcodeContainer);
				return true;
			}
			catch (Exception exception)
			{
				BarcodeBaseScreen.s_log.Warn("GS1DataEntered -- GS1 Barcode component threw an error:", exception);
				base.NotifyInvalidInput(exception.Message.ToString(), false);
				this.m_txtBarCode.Focus();
				this.m_txtBarCode.SelectAll();
				return false;
			}
		}

		private void InitializeComponent()
		{
			this.m_txtBarCode = new TextBoxWithHint();
			base.SuspendLayout();
			this.m_txtBarCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_txtBarCode.BorderStyle = BorderStyle.FixedSingle;
			this.m_txtBarCode.Font = new System.Drawing.Font("Verdana", 11.25f);
			this.m_txtBarCode.ForeColor = System.Drawing.Color.Black;
			this.m_txtBarCode.LocalizationKey = "SlimScreen.WinGui.PocketSize.txtBarcode";
			this.m_txtBarCode.Location = new System.Drawing.Point(3, 48);
			this.m_txtBarCode.Margin = new System.Windows.Forms.Padding(2);
			this.m_txtBarCode.Name = "m_txtBarCode";
			this.m_txtBarCode.Size = new System.Drawing.Size(235, 26);
			this.m_txtBarCode.TabIndex = 0;
			this.m_txtBarCode.Text = "--> BarCode <--";
			this.m_txtBarCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtBarCode.Click += new System.EventHandler(this.m_txtBarCode_Click);
			this.AutoScaleMode = AutoScaleMode.None;
			base.Controls.Add(this.m_txtBarCode);
			base.Margin = new System.Windows.Forms.Padding(2);
			base.Name = "BarcodeBaseScreen";
			base.Controls.SetChildIndex(this.m_txtBarCode, 0);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public override void InterceptKeyDown(KeyEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");
			if (this.m_txtBarCode.Focused)
			{
				// Packet keys carry Unicode input; the flag lets the later KeyPress recognise the
				// separator char.
				if (e.KeyCode == Keys.Packet)
				{
					this.m_unicodeDetected = true;
					BarcodeBaseScreen.s_log.DebugFormat("Unicode packet char detected", new object[0]);
				}
				this.m_barcodeKeyDownLog.Append('[');
				this.m_barcodeKeyDownLog.Append(e.KeyCode);
				switch (e.KeyCode)
				{
					case Keys.ShiftKey:
					case Keys.ControlKey:
					case Keys.Menu:
					{
						this.m_barcodeKeyDownLog.Append('+');
						break;
					}
				}
				this.m_barcodeKeyDownLog.Append(']');
				if (e.KeyCode == Keys.Return)
				{
					BarcodeBaseScreen.s_log.Debug(this.m_barcodeKeyDownLog.ToString());
					this.m_barcodeKeyDownLog.Length = 0;
				}
				BarcodeBaseScreen.s_log.DebugFormat("Barcode investigation: Textbox: ***  '{0}'  ***; KeyValue = {1}, KeyCode = {2}", this.m_txtBarCode.Text, e.KeyValue, e.KeyCode);
				// The separator replaces the current selection; Handled stops the raw key reaching
				// the box.
				if (base.IsGSSymbol(e.KeyValue, e.KeyCode))
				{
					this.m_txtBarCode.SelectedText = GS1Helper.GS;
					e.Handled = true;
				}
			}
		}

		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");
			BarcodeBaseScreen.s_log.DebugFormat("Key pressed on barcode screen: {0}, code: {1}", e.KeyChar, (int)e.KeyChar);
			if (this.m_txtBarCode.Focused)
			{
				// Returns early, so base.OnKeyPress is skipped for this char.
				if (this.m_unicodeDetected && e.KeyChar == GS1Helper.GSCode)
				{
					this.m_txtBarCode.SelectedText = GS1Helper.GS;
					e.Handled = true;
					BarcodeBaseScreen.s_log.DebugFormat("Unicode packet group separator processed", new object[0]);
					return;
				}
				else if (e.KeyChar == '\r')
				{
					// Enter is always marked handled, so it never reaches the box, even when
					// parsing fails.
					if (this.GS1DataEntered())
					{
						this.BarCodeScanned();
					}
					e.Handled = true;
				}
			}
			// Runs for every other key, including when the box is not focused.
			base.OnKeyPress(e);
		}

		public override void InterceptKeyUp(KeyEventArgs e)
		{
			if (this.m_txtBarCode.Focused)
			{
				switch (e.KeyCode)
				{
					case Keys.ShiftKey:
					case Keys.ControlKey:
					case Keys.Menu:
					{
						this.m_barcodeKeyDownLog.Append('[');
						this.m_barcodeKeyDownLog.Append('-');
						this.m_barcodeKeyDownLog.Append(e.KeyCode);
						this.m_barcodeKeyDownLog.Append(']');
						break;
					}
				}
			}
			// Arrow keys navigate only while the box holds nothing scanned and the matching button
			// is enabled; otherwise the base handles them.
			if (e.KeyCode == Keys.Right)
			{
				if ((string.IsNullOrEmpty(this.m_txtBarCode.Text) || this.m_txtBarCode.Text == "--> BarCode <--") && base.ForwardButton.Enabled)
				{
					base.ForwardWithLog();
				}
				else
				{
					base.InterceptKeyUp(e);
				}
			}
			else if (e.KeyCode != Keys.Left)
			{
				base.InterceptKeyUp(e);
			}
			else
			{
				if ((string.IsNullOrEmpty(this.m_txtBarCode.Text) || this.m_txtBarCode.Text == "--> BarCode <--") && base.BackButton.Enabled)
				{
					base.BackWithLog();
				}
				else
				{
					base.InterceptKeyUp(e);
				}
			}
		}

		/// <summary>
		/// Selecting all on click lets the next scan overwrite the old value.
		/// </summary>
		private void m_txtBarCode_Click(object sender, EventArgs e)
		{
			this.m_txtBarCode.SelectAll();
		}

		/// <summary>
		/// Focus and selection on load put the placeholder under the first scan, which
		/// GS1DataEntered then removes.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			this.m_txtBarCode.Focus();
			this.m_txtBarCode.SelectAll();
			base.OnLoad(e);
		}
	}
}

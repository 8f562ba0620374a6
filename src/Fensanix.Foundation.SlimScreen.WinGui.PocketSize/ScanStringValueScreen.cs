using System;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public partial class ScanStringValueScreen : BaseScreen, IScanStringValueScreen, IBaseScreen
	{
		#region Fields
		private IScanStringValueScreenReply m_replyChannel;
		private bool m_forceDataEntry;
		private bool m_allowToGoBack;
		private bool m_forceUppercase;
		private string[] m_allowedButtonKeys;
		private Button[] m_listOfButtons;
		private string m_defaultValue;
		private string m_information;
		private string m_messageAddendum;
		#endregion

		public ScanStringValueScreen()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates the buttons; earlier, the array would
			// hold only nulls.
			LoadListOfButtons();
		}

		#region Properties
		/// <summary>
		/// Sets default value for this screen
		/// </summary>
		/// <value>Default text</value>
		public string DefaultValue
		{
			set { m_defaultValue = value; }
		}

		/// <summary>
		/// Sets message addendum for this screen
		/// </summary>
		/// <value>Message addendum</value>
		public string MessageAddendum
		{
			set { m_messageAddendum = value; }
		}

		/// <summary>
		/// Sets information message key for this screen
		/// </summary>
		/// <value>Information</value>
		public string Information
		{
			set { m_information = value; }
		}

		/// <summary>
		/// Sets reply channel for this screen
		/// </summary>
		/// <value>Reply channel</value>
		public IScanStringValueScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}

		/// <summary>
		/// Sets whether a value must be entered before continuing
		/// </summary>
		/// <value>Set to true to require a value</value>
		public bool ForceDataEntry
		{
			set { m_forceDataEntry = value; }
		}

		/// <summary>
		/// Sets whether the entered text is converted to uppercase
		/// </summary>
		/// <value>Set to true to force uppercase</value>
		public bool ForceUppercase
		{
			set { m_forceUppercase = value; }
		}

		/// <summary>
		/// Sets visible/hidden flag for the back toolbar button
		/// </summary>
		/// <value>Set to true to show it, false to hide it</value>
		public bool AllowToGoBack
		{
			set { m_allowToGoBack = value; }
		}

		/// <summary>
		/// Sets allowed custom button keys array
		/// </summary>
		/// <value>Array of allowed button keys</value>
		public string[] AllowedButtonKeys
		{
			set { m_allowedButtonKeys = value; }
		}

		public bool DoNotStripAimID { get; set; }

		#endregion
		#region screen built in operations
		/// <summary>
		/// Intercepts key press action (KeyPress event)
		/// </summary>
		/// <param name="e">KeyPressEventArgs containing information about which key was pressed (of type <see cref="KeyPressEventArgs"/>) </param>
		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			// Enter submits the value the same way as Forward; marking it handled keeps the
			// carriage return out of the text box.
			if (e.KeyChar == '\r')
			{
				SendStringValue();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Raises the <see cref="Form.Load"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			if (m_forceUppercase)
			{
				m_txtStringValue.CharacterCasing = CharacterCasing.Upper;
			}
			else
			{
				m_txtStringValue.CharacterCasing = CharacterCasing.Normal;
			}

			if (m_allowToGoBack)
			{
				// Forward is always enabled; Back only when the caller allows going back.
				EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
			}
			else
			{
				EnableToolBarButtons(ToolBarButtons.Forward);
			}

			base.OnLoad(e);

			// Replaces the designer placeholder text; a null default leaves the box empty.
			m_txtStringValue.Text = m_defaultValue;

			if (!string.IsNullOrEmpty(m_information))
			{
				// The addendum goes on a second line; a null addendum adds nothing but the line
				// break.
				m_lblInformation.Text = GetMessage(m_information) + Environment.NewLine + m_messageAddendum;
				m_lblInformation.Visible = true;
			}
			else
				m_lblInformation.Visible = false;

			// Selecting all lets the next scan or keystroke replace the default instead of
			// appending to it.
			SelectTextBox();
			SetButtonVisibility();
		}

		private void m_btn_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			// Tag holds the button key assigned in SetButtonVisibility, so the caller receives
			// that key.
			m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
		}
		#endregion

		#region Toolbar operations
		/// <summary>
		/// Checks input data integrity and sends it to reply channel, and closes the screen.
		/// </summary>
		protected override void Forward()
		{
			SendStringValue();
		}

		/// <summary>
		/// Sends a back request to the reply channel.
		/// </summary>
		protected override void Back()
		{
			SendBackRequested();
		}

		private void SendStringValue()
		{
			// The empty check below applies to this result, not to the raw text.
			string value = DoNotStripAimID ? m_txtStringValue.Text : BarcodeHelper.StripAimIds(m_txtStringValue.Text);

			// With data entry forced, an empty value is rejected before ForwardValidation runs;
			// otherwise an empty value still goes through ForwardValidation and can be sent.
			if (m_forceDataEntry)
			{
				if (string.IsNullOrEmpty(value))
				{
					NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
					m_txtStringValue.Focus();
					m_txtStringValue.SelectAll();
					return;
				}

				if (!ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();
				m_replyChannel.StringScanned(value);
			}
			else
			{
				if (!ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();
				m_replyChannel.StringScanned(value);
			}
		}

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}
		#endregion
		private void SetButtonVisibility()
		{
			for (int i = 0; i < 3; i++)
			{
				// A null or short key array hides the remaining buttons, and keys past the third
				// are ignored. Two keys show m_btn1 and m_btn2 and collapse row 2.
				if (m_allowedButtonKeys != null && m_allowedButtonKeys.Length > i)
				{
					m_listOfButtons[i].Visible = true;
					m_listOfButtons[i].Tag = m_allowedButtonKeys[i];
					m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtonKeys[i]);
					tlpButtons.RowStyles[i].Height = 25;
				}
				else
				{
					m_listOfButtons[i].Visible = false;
					tlpButtons.RowStyles[i].Height = 0;
				}
			}
		}
		private void LoadListOfButtons()
		{
			m_listOfButtons = new Button[3];
			m_listOfButtons[0] = m_btn1;
			m_listOfButtons[1] = m_btn2;
			m_listOfButtons[2] = m_btn3;
		}
		private void m_txtStringValue_Click(object sender, EventArgs e)
		{
			SelectTextBox();
		}
		private void m_txtStringValue_Enter(object sender, EventArgs e)
		{
			SelectTextBox();
		}
		private void SelectTextBox()
		{

			m_txtStringValue.Focus();
			m_txtStringValue.SelectAll();

		}

		private void m_txtStringValue_KeyDown(object sender, KeyEventArgs e)
		{
			int keyValue = e.KeyValue;
			Keys keyCode = e.KeyCode;

			if (IsGSSymbol(keyValue, keyCode))
			{
				// Inserts the group separator at the caret, replacing any selected text.
				m_txtStringValue.SelectedText = GS1Helper.GS;
				e.Handled = true;
			}
		}

	}
}

using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
	public partial class SelectButtonScreen : BaseScreen, ISelectButtonScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// This must be set before any button, key or toolbar action, because every reply goes
		/// through it.
		/// </summary>
		private ISelectButtonScreenReply m_replyChannel;

		private string[] m_allowedButtons;
		private Boolean m_showStopButton;

		private ToolBarButtons m_enabledToolBarButtons = ToolBarButtons.None;

		private string[] m_prefixTitleKey;

		private Fensanix.Foundation.WinGui.TouchScreen.Button[] m_listOfButtons = null;
		private Int32 m_buttonCounter = 0;

		public SelectButtonScreen()
		{
			s_log.Debug(".ctor -- Start");
			InitializeComponent();
			LoadListOfButtons();
			s_log.Debug(".ctor -- End");
		}

		#region Properties
		/// <summary>
		/// Set property showStopButton.
		/// </summary>
		public Boolean ShowStopButton
		{
			set { m_showStopButton = value; }
		}
		/// <summary>
		/// Set property ReplyChannel.
		/// </summary>
		public ISelectButtonScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}
		/// <summary>
		/// Set property AllowedButtons.
		/// </summary>
		public string[] AllowedButtons
		{
			set { m_allowedButtons = value; }
		}
		/// <summary>
		/// Set number property EnabledToolBarButtons.
		/// </summary>
		public int EnabledToolBarButtons
		{
			// The cast does no range check, so any int is taken as a set of flags.
			set { m_enabledToolBarButtons = (ToolBarButtons)value; }
		}
		/// <summary>
		/// Set property PrefixTitleKey.
		/// </summary>
		public string[] PrefixTitleKey
		{
			set { m_prefixTitleKey = value; }
		}
		#endregion

		private void SelectButtonScreen_Load(object sender, EventArgs e)
		{
			#region Set the screen title
			
			String title = "";
			
			if (m_prefixTitleKey != null && m_prefixTitleKey.Length > 0)
			{
				StringBuilder prefix = new StringBuilder();
				String separation = "";

				// The separator is empty before the first key, so keys ["A", "B"] and Title "X"
				// give "msg(A) -> msg(B): X".
				foreach (String keyPrefix in m_prefixTitleKey)
				{
					prefix.Append(separation);
					prefix.Append(GetMessage(keyPrefix));
					separation = " -> ";
				}

				prefix.AppendFormat(": {0}", Title);
				title = prefix.ToString();
			}
			else
			{
				title = Title;
			}

			Title = title;
			
			#endregion

			// The default is worked out in a local copy, so the configured value stays None.
			ToolBarButtons enabledToolBarButtons = m_enabledToolBarButtons;

			if (enabledToolBarButtons == ToolBarButtons.None)
			{
				// When nothing is configured, exactly one of Stop or Back is shown.
				enabledToolBarButtons |= m_showStopButton ? ToolBarButtons.Stop : ToolBarButtons.Back;
			}

			EnableToolBarButtons(enabledToolBarButtons);

			SetButtonVisibility();

			// If no entry is allowed, no button is visible and nothing takes focus.
			if (m_listOfButtons[0].Visible)
			{
				m_listOfButtons[0].Focus();
			}
		}

		/// <summary>
		/// This function handles the desired button 's clicks on the screen.
		/// </summary>
		/// <param name="sender">
		/// An <see cref="System.Windows.Forms.Button"/> that represents the event sender .
		/// </param>
		/// <param name="e">
		/// An <see cref="EventArgs"/> that contains the event data .
		/// </param>
		private void btn_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();

			// The Tag holds the allowed-button key set in SetButtonVisibility, so the reply
			// carries that key and not the shown text.
			m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
		}

		/// <summary>
		/// This function handles the key up event.
		/// </summary>
		/// <param name="e">
		/// An <see cref="KeyEventArgs"/> that contains the event data.
		/// </param>
		public override void InterceptKeyUp(KeyEventArgs e)
		{
			// Down goes forward only from the first button, and Up goes back only from the last
			// visible one.
			if (e.KeyCode == Keys.Down && m_listOfButtons[0].Focused && ForwardButton.Enabled)
			{
				Forward();
			}
			else if (e.KeyCode == Keys.Up && m_buttonCounter > 0 && m_listOfButtons[Math.Min(m_buttonCounter, m_listOfButtons.Length) - 1].Focused && BackButton.Enabled)
			{
				Back();
			}
			//The right arrow mimics the forward click, 
			//but if the cursor is placed in a textfield, the right arrow key is the key navigation within the textfield,
			//furthermore, KeyUp event is active if a key pressed down, appeared only after a right arrow KeyUp event,
			//otherwise the forward logic never reached
			else if (e.KeyCode == Keys.Right 
				&& (RealActiveControl == null || !(RealActiveControl is System.Windows.Forms.TextBox) || String.IsNullOrEmpty(((System.Windows.Forms.TextBox)RealActiveControl).Text)) 
				&& ForwardButton.Enabled)
			{
				Forward();
			}
			//The left arrow mimics the backward click, 
			//but if the cursor is placed in a textfield, the left arrow key is the key navigation within the textfield,
			//furthermore, KeyUp event is active if a key pressed down, appeared only after a left arrow KeyUp event,
			//otherwise the backward logic never reached
			else if (e.KeyCode == Keys.Left 
				&& (RealActiveControl == null || !(RealActiveControl is System.Windows.Forms.TextBox) || String.IsNullOrEmpty(((System.Windows.Forms.TextBox)RealActiveControl).Text)) 
				&& BackButton.Enabled)
			{
				Back();
			}
			else 
			{
				base.InterceptKeyUp(e);
			}
		}

		/// <summary>
		/// This function handles the back sequence
		/// </summary>
		protected override void Back()
		{
			PrepareToSendReply();

			m_replyChannel.BackRequested();
		}

		/// <summary>
		/// This function handles the stop sequence
		/// </summary>
		protected override void Stop()
		{
			PrepareToSendReply();

			m_replyChannel.StopRequested();
		}

		/// <summary>
		/// This function handles the forward sequence
		/// </summary>
		protected override void Forward()
		{
			if (ForwardValidation())
			{
				PrepareToSendReply();

				m_replyChannel.ForwardRequested();
			}
		}

		/// <summary>
		/// Set button visibilitions according to its state in user right.
		/// </summary>
		private void SetButtonVisibility()
		{
			m_buttonCounter = 0;
			int n = 0;

			// Non-empty entries are packed into the top slots in order, so ["a", "", "b"] shows
			// m_btn1 as "a" and m_btn2 as "b". Null or empty entries take no slot. At most four
			// non-empty entries fit, and a fifth would index past the four buttons.
			for (int i = 0; i < m_allowedButtons.Length; i++)
			{
				if (!String.IsNullOrEmpty(m_allowedButtons[i]))
				{
					m_listOfButtons[n].Visible = true;
					m_listOfButtons[n].Tag = m_allowedButtons[i];
					m_listOfButtons[n].SetHideKeyAndButtonText(this, m_allowedButtons[i]);

					tlpButtons.RowStyles[n].Height = 25;

					n++;
					m_buttonCounter++;
				}
			}

			for (; n < m_listOfButtons.Length; n++)
			{
				m_listOfButtons[n].Visible = false;
				// A zero height on a percent row collapses it, so the visible buttons share the
				// panel between them.
				tlpButtons.RowStyles[n].Height = 0;
			}
		}

		private void LoadListOfButtons()
		{
			// Index n must match row n of tlpButtons, because SetButtonVisibility sizes
			// RowStyles[n] for m_listOfButtons[n].
			m_listOfButtons = new Fensanix.Foundation.WinGui.TouchScreen.Button[]
			{
				m_btn1,
				m_btn2,
				m_btn3,
				m_btn4
			};
		}
	}
}

using System;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Barcode;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
	/// <summary>
	/// Pocket size implementation of the Identify Location Screen.
	/// </summary>
	public partial class IdentifyLocationScreen : BaseScreen, IIdentifyLocationScreen
	{
		#region Member variables

		/// <summary>
		/// Log object for the class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Reply to all events.
		/// </summary>
		private IIdentifyLocationScreenReply m_replyChannel;

		/// <summary>
		/// Contains buttons to be shown on the screen. [maximum 3].
		/// <para>Values can be: OK, CANCEL, YES, NO</para>
		/// </summary>
		private string[] m_allowedButtons;

		/// <summary>
		/// List of buttons available.
		/// </summary>
		private Fensanix.Foundation.WinGui.PocketSize.Button[] m_listOfButtons;

		/// <summary>
		/// Name of the location.
		/// </summary>
		private string m_defaultLocation;

		/// <summary>
		/// Stores the current stock value.
		/// </summary>
		private double? m_locationCurrentStock;

		/// <summary>
		/// Stores maximum capacity.
		/// </summary>
		private double? m_locationMaximumStock;

		/// <summary>
		/// Stores the UoM.
		/// </summary>
		private string m_uom;

		/// <summary>
		/// Determines if default location visualizes or not.
		/// </summary>
		private bool m_hideDefaultLocation;

		/// <summary>
		/// Shows enabled toolbar buttons.
		/// </summary>
		private ToolBarButtons m_enabledToolBarButtons;

		#endregion

		#region Interface implementation

		/// <summary>
		/// Reply to all events.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				base.BaseReplyChannel = value;
			}
		}

		/// <summary>
		/// Reply to all events.
		/// </summary>
		public IIdentifyLocationScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

		/// <summary>
		/// Contains buttons to be shown on the screen. [maximum 3].
		/// <para>Values can be: OK, CANCEL, YES, NO</para>
		/// </summary>
		public string[] AllowedButtons
		{
			set
			{
				m_allowedButtons = value;
			}
		}

		/// <summary>
		/// Gets or sets the quick access buttons.
		/// </summary>
		/// <value>The quick access buttons.</value>
		Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				base.ListOfQuickAccessButtons = value;
			}
		}

		/// <summary>
		/// Stores the current stock value.
		/// </summary>
		public double? LocationCurrentStock
		{
			set
			{
				m_locationCurrentStock = value;
			}
		}

		/// <summary>
		/// Stores maximum capacity.
		/// </summary>
		public double? LocationMaximumStock
		{
			set
			{
				m_locationMaximumStock = value;
			}
		}

		/// <summary>
		/// Stores the UoM.
		/// </summary>
		public string Uom
		{
			set
			{
				m_uom = value;
			}
		}

		/// <summary>
		/// Name of the location.
		/// </summary>
		public string DefaultLocation
		{
			set
			{
				m_defaultLocation = value;
			}
		}

		/// <summary>
		/// Determines if default location visualizes or not.
		/// </summary>
		public bool HideDefaultLocation
		{
			set
			{
				m_hideDefaultLocation = value;
			}
		}

		/// <summary>
		/// Sets the toolbar buttons to enable.
		/// </summary>
		public int EnabledToolBarButtons
		{
			set
			{
				// Any int is accepted. Zero maps to None, which OnLoad replaces with Forward and
				// Back.
				m_enabledToolBarButtons = (ToolBarButtons)value;
			}
		}


		/// <summary>
		/// Name of the current screen stored in the database and then in the User Profile.
		/// </summary>
		string IBaseScreen.CallingWorkflow
		{
			set
			{
				base.CallingWorkflow = value;
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="T:Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder.IdentifyLocationScreen"/> class.
		/// </summary>
		public IdentifyLocationScreen()
			: base()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because m_btn1 to m_btn3 are created there and
			// the array would otherwise hold nulls.
			LoadListOfButtons();
		}

		#region BackWorker implementation

		/// <summary>
		/// Handles the click of a button.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		private void btn_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			// The Tag holds the button's entry from AllowedButtons, set in SetButtonVisibility, so
			// the reply gets that string, such as "OK".
			m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
		}

		#endregion

		#region BackWorker events

		/// <summary>
		/// Raises the load event.
		/// </summary>
		/// <param name="e">Arguments.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Zero (None) means no explicit setting, so Forward and Back are enabled by default.
			if (m_enabledToolBarButtons == ToolBarButtons.None)
			{
				EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
			}
			else
			{
				EnableToolBarButtons(m_enabledToolBarButtons);
			}

			// AllowedButtons is only read here, so it has to be set before the screen loads.
			SetButtonVisibility();

			// Selecting all the text means the next scan or keystroke replaces the previous entry
			// instead of appending to it.
			m_txtLocationCode.Focus();
			m_txtLocationCode.SelectAll();
			// Stock, capacity and UoM are only handed to the visualizer when a default location
			// exists. With none, it shows "N/A" and the stock fields are left as they were.
			if (String.IsNullOrEmpty(m_defaultLocation))
			{
				defaultLocationStatusVisualizer1.DefaultLocation = "N/A";
				defaultLocationStatusVisualizer1.DefaultLocationLabel = GetMessage("MSG_LABEL_DEFAULT_LOCATION");
			}
			else
			{
				defaultLocationStatusVisualizer1.DefaultLocation = m_defaultLocation;
				defaultLocationStatusVisualizer1.DefaultLocationLabel = GetMessage("MSG_LABEL_DEFAULT_LOCATION");
				defaultLocationStatusVisualizer1.LocationCurrentStock = m_locationCurrentStock;
				defaultLocationStatusVisualizer1.LocationMaximumStock = m_locationMaximumStock;
				defaultLocationStatusVisualizer1.Uom = m_uom;
				defaultLocationStatusVisualizer1.StockLabelText = GetMessage("MSG_LABEL_CURRENT_STOCK");
			}
			// This applies in both branches, so HideDefaultLocation also hides the "N/A" display.
			defaultLocationStatusVisualizer1.Visible = !m_hideDefaultLocation;

			m_txtLocationCode.Focus();
			m_txtLocationCode.SelectAll();
		}

		/// <summary>
		/// Intercepts a key press and sends the location when Enter is pressed in the location field.
		/// </summary>
		/// <param name="e">Arguments.</param>
		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");

			// Enter only submits while the location field has focus. Handled marks the key as
			// consumed for later handlers that check it.
			if ((m_txtLocationCode.Focused == true) && (e.KeyChar == '\r'))
			{
				SendLocationEntered();
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}

		#endregion

		#region Event sending

		/// <summary>
		/// Sends notification when the forward key is pressed.
		/// </summary>
		protected override void Forward()
		{
			SendLocationEntered();
		}


		/// <summary>
		/// Sends back signal.
		/// </summary>
		protected override void Back()
		{
			SendBackRequested();
		}

		/// <summary>
		/// Sends a back requested event to the reply.
		/// </summary>
		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Sends notification when the forward key is pressed.
		/// </summary>
		private void SendLocationEntered()
		{
			// Whitespace-only input counts as empty. The text that is sent is the untrimmed
			// original, passed only through StripAimIds.
			if (m_txtLocationCode.Text.Trim() != String.Empty)
			{
				if (ForwardValidation() == false)
				{
					return;
				}

				PrepareToSendReply();
				m_replyChannel.LocationEntered(BarcodeHelper.StripAimIds(m_txtLocationCode.Text));
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_LOCATION_CANNOT_BE_EMPTY"), false);
				m_txtLocationCode.Focus();

			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Sets the button visibility.
		/// </summary>
		private void SetButtonVisibility()
		{
			// Buttons are filled in the order of AllowedButtons. Entries beyond the third are
			// ignored. A null or shorter array hides the remaining buttons.
			for (int i = 0; i < m_listOfButtons.Length; i++)
			{
				if (m_allowedButtons != null && m_allowedButtons.Length > i)
				{
					m_listOfButtons[i].Visible = true;
					m_listOfButtons[i].Tag = m_allowedButtons[i];
					m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i]);
					// The designer's row styles are Percent, so the heights are relative. With two
					// buttons the rows are 50, 50 and 0, giving 50% each. With three, each gets
					// 50/150, a third.
					tlpButtons.RowStyles[i].Height = 50;
				}
				else
				{
					m_listOfButtons[i].Visible = false;
					tlpButtons.RowStyles[i].Height = 0;
				}
			}
		}

		/// <summary>
		/// Loads the list of buttons.
		/// </summary>
		private void LoadListOfButtons()
		{
			// Index order must match the tlpButtons rows 0 to 2, because SetButtonVisibility uses
			// the same index for both.
			m_listOfButtons = new Fensanix.Foundation.WinGui.PocketSize.Button[3];
			m_listOfButtons[0] = m_btn1;
			m_listOfButtons[1] = m_btn2;
			m_listOfButtons[2] = m_btn3;
		}
		#endregion
	}
}

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Data.Sbo.Generators;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Extensions;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// Base class for all screens.
	/// This screen class is intended to be used in full screen mode only. Only one screen should be visible at the same time.
	/// </summary>
	public partial class BaseScreen : BaseScreenWithToolbar, ILocalizable
	{
		#region members

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		// Key code of the pressed key according to this http://msdn.microsoft.com/en-us/library/ms927178.aspx
		private int m_lastKey;
		private int m_lastKey1;
		private int m_lastKey2;
		private int m_lastKey3;
		private int m_lastKey4;
		// Localization key of the view
		private string m_localizationKey;
		// Key of the title text
		private string m_titleKey;

		// Error parameters
		private object[] m_initialErrorParams;

		// Display max time
		private int m_maxTimeForMessage;
		// Max time for the screen
		private DateTime m_maxTime;
		/// <summary>
		/// This variable stores information wether it is necessary to show error asynchronously. Default value is true.
		/// </summary>
		protected bool m_showErrorAsync = true;

		// Is initial screen error key set as an error
		private bool m_initialErrorKeyIsError = true;
		private ErrorWindow errorWindow;

		// Is shown GS1-128 or not
		private bool m_allowGS1_128 = true;

		/// <summary>
		/// Type of the screen
		/// </summary>
		private ScreenType m_screenType;

		// Barcode controller used for GS1-128 barcodes
		protected IBarcodeController m_barcodeController;

		// Barcode container
		protected BarcodeContainer m_barcodeContainer;

		protected bool m_forceGS1_128;

		private int m_buttonCounter;

		/// <summary>
		/// List of controls that should be re-enabled to enable screen back
		/// </summary>
		private List<Control> m_controlsToReenable = new List<Control>();

		private System.Windows.Forms.Button[] m_listOfButtons = new System.Windows.Forms.Button[4];

		private bool m_showQuickAccessMenu;
		private int opacity;
		private bool m_block = false;

		/// <summary>
		/// Gets and sets wether FORCE GS1-128 should be forced
		/// </summary>
		public bool ForceGS1_128
		{
			get
			{
				return m_forceGS1_128;
			}
			
			set
			{
				m_forceGS1_128 = value;
			}
		}
		/// <summary>
		/// Sets the barcode controller used for GS1-128 barcodes
		/// </summary>
		public IBarcodeController BarcodeController
		{
			set
			{
				m_barcodeController = value;
			}
		}

		/// <summary>
		/// To ensure downward compatibility, please always use UpdatePanel's InitialErrorKey which sets this.
		/// Sets an initial error key which will be shown on the screen.
		/// </summary>
		/// <example>m_panel.InitialErrorKey = m_locale.GetMessage("ErrorKey")</example> 
		public string InitialErrorKey
		{
			set
			{
				m_initialErrorKey = value;
			}
		}

		/// <summary>
		/// Sets an initial error key's params which will be shown on the screen.
		/// </summary>
		/// <example>m_panel.InitialErrorParams = new object[] { "param1", "param2" };</example> 
		public object[] InitialErrorParams
		{
			set
			{
				m_initialErrorParams = value;
			}
		}
		
		/// <summary>
		/// Sets ScreenType of the screen. For the meaning of the types see <see cref="Fensanix.Foundation.SlimScreen.Interfaces.Definitions.ScreenType" /> 
		/// </summary>
		public ScreenType ScreenType
		{
			set
			{
				m_screenType = value;
			}
		}

		/// <summary>
		/// Sets if the initial error key's specified error or info
		/// </summary>
		public bool InitialErrorKeyIsError
		{
			set
			{
				m_initialErrorKeyIsError = value;
			}
		}

		/// <summary>
		/// Sets the maximum time for message dialog to display. If not set it displays till message dialog response.
		/// </summary>
		public int MaxTimeForMessage
		{
			set
			{
				m_maxTimeForMessage = value;
			}
		}

		/// <summary>
		/// Sets whether to allow Barcode Scanner GS1-128 parsing.
		/// </summary>
		public bool AllowGS1_128
		{
			get
			{
				return m_allowGS1_128;
			}
			set
			{
				m_allowGS1_128 = value;
			}
		}

		#endregion

		/// <summary>
		/// Basic constructor of the base screen.
		/// </summary>
		public BaseScreen()
		{
			InitializeComponent();
			EnableToolBarButtons(ToolBarButtons.None);
			// Must follow InitializeComponent, which creates the four buttons the array refers to.
			LoadListOfButtons();
		}

		#region event handling members

		/// <summary>
		/// Occurs when the form visible property gets changed
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && !string.IsNullOrEmpty(Fensanix.Foundation.WinGui.Utilities.ControlToFocus))
			{
				Control control = this.GetControlByName(Fensanix.Foundation.WinGui.Utilities.ControlToFocus);
				control?.Select();
				// One-shot request: cleared even when no control with that name is found.
				Fensanix.Foundation.WinGui.Utilities.ControlToFocus = null;
			}
		}

		/// <summary>
		/// Occurs when the form loads
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Any non-null key is shown here, even an empty one.
			if (m_initialErrorKey != null)
			{
				// If there is an error key set, tries to retrieve this message, otherwise shows null
				NotifyInvalidInput(GetMessage(m_initialErrorKey, m_initialErrorParams), m_showErrorAsync);
			}

			// Zero or negative means no timeout. Example: 30 ends the screen about 30 seconds
			// after load.
			if (m_maxTimeForMessage > 0)
			{
				m_maxTime = DateTime.Now.AddSeconds(Convert.ToDouble(m_maxTimeForMessage));
				m_timerMaxScreenTime.Enabled = true;
			}

			if (m_screenType == ScreenType.Menu)
			{
				BackColor = ScreenMenuBackColor;
			}

			m_pbCog.Visible = IsCustomizable && !string.IsNullOrEmpty(WorkflowId) && !string.IsNullOrEmpty(ScreenId);
			m_pbCog.BringToFront();
			m_pbCog.Customizable = false;
			// Customization mode is switched off every time the screen loads.
			CustomizeModeIsOn = false;
		}

		public override void ShowTextBoxNotificationIconIfNeeded()
		{
			ShowTextBoxNotificationIcon(Properties.Resources.search32, Properties.Resources.barcode32, m_barcodeController != null);
		}

		/// <summary>
		/// Makes the cog (customization button) invisible
		/// </summary>
		protected void HideCog()
		{
			m_pbCog.Visible = false;
		}

		/// <summary>
		/// Once the control has been created we should perform some actions
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			StartUpValues startUpValues = StartUpValues.GetStartUpValuesForClient();
			foreach (Control control in base.GetAll(this, typeof(Fensanix.Foundation.WinGui.PocketSize.Button)))
			{
				Fensanix.Foundation.WinGui.PocketSize.Button button = control as Fensanix.Foundation.WinGui.PocketSize.Button;
				// Precedence: customization mode shows every button, then a per-user customization
				// can hide it, then a matching hide key hides it.
				if (!DoNotUseCustomization)
				{
					if (DoNotUseCustomization || IsCustomizable)
					{
						button.Visible = true;
					}
					else if (startUpValues.Customizations != null && StartUpValues.GetStartUpValuesForClient().Customizations.Any(x => x.WorkflowId == WorkflowId && x.ScreenId == ScreenId && x.ControlId == this.GetCustomControlId(control) && !x.CustomizationItemForCurrentUser.Visible))
					{
						button.Visible = false;
					}
					else if (button.HideKey != null && startUpValues.ButtonsToHide != null && startUpValues.ButtonsToHide.Contains(startUpValues.CreateKeyForHidingButtons(CallingWorkflow, TitleKey, button.HideKey)))
					{
						button.Visible = false;
						TableLayoutPanel panel = button.Parent as TableLayoutPanel;
						if (panel != null)
						{
							// Collapsing the button's column or row to zero closes the gap it
							// leaves. This is done only for single-row or single-column panels,
							// where the cell belongs to that button alone.
							if (panel.RowStyles.Count == 1)
							{
								int col = panel.GetColumn(button);
								panel.ColumnStyles[col].Width = 0;
							}
							else if (panel.ColumnStyles.Count == 1)
							{
								int row = panel.GetRow(button);
								panel.RowStyles[row].Height = 0;
							}
						}
					}
				}
			}
		}

		public override void ChangeTitleBackColor(Color color)
		{
			base.ChangeTitleBackColor(color);
			m_lblTitle.BackColor = color;
		}

		#endregion

		#region properties

		/// <summary>
		/// Sets the title of the screen
		/// </summary>
		public string Title
		{
			get
			{
				return m_lblTitle.Text;
			}
			set
			{
				m_lblTitle.Text = value;
			}
		}

		public string TitleKeySuffix { get; set; } = null;
		
		public string TitleKey
		{
			get
			{
				return m_titleKey;
			}
			set
			{
				m_titleKey = value;
				string titlePart = this.GetMessage(value);
				// When the key resolves to nothing the title stays as it was. TitleKeySuffix is
				// read here, so set it before TitleKey.
				if (!string.IsNullOrEmpty(titlePart))
				{
					Title = titlePart + TitleKeySuffix;
				}
			}
		}

		protected bool IsGSSymbol(int keyValue, Keys keyCode)
		{
			try
			{
				s_log.DebugFormat("Barcode investigation: LastKey4: {0}; LastKey3: {1}; LastKey2: {2}; LastKey1: {3}; LastKey: {4}; KeyValue = {5}, KeyCode = {6}", m_lastKey4, m_lastKey3, m_lastKey2, m_lastKey1, m_lastKey, keyValue, keyCode);
				
				// Checking whether the barcode is the GS1-128 type or not

				// If the barcode scanner does not allow GS1-128 parsing, just don're care
				if (!m_allowGS1_128)
					return false;

				// See http://msdn.microsoft.com/en-us/library/ms927178.aspx for key codes
				// 17 is control, 186 is ';', 187 is '\', 221 is '<', 231 is '¢' (in OME), 219 is '>'
				if (UseBarcodeAltMode)
				{
					if (m_lastKey == 17 && keyValue == 231 ||  // Control + 'æ'
						m_lastKey == 17 && keyValue == 219 ||  // Control + '>'
						m_lastKey == 17 && keyValue == 221 ||  // Control + '<'							
						m_lastKey == 17 && keyValue == 186 ||  // Control + ';'
						m_lastKey == 17 && keyValue == 187 ||  // Control + '\'
						keyValue == 18 ||//ALT
						keyCode == Keys.F1 ||//F1 Easytouch
						(m_lastKey3 == 18 && m_lastKey2 == 96 && m_lastKey1 == 96 && m_lastKey == 98 && keyValue == 105 || // Alt + NumPad(02)
						m_lastKey4 == 18 && m_lastKey3 == 96 && m_lastKey2 == 96 && m_lastKey1 == 96 && m_lastKey == 98 && keyValue == 105)) // Alt + NumPad(002)
					{
						return true;
					}
				}
				else
				{
					if (m_lastKey == 17 && keyValue == 231 ||  // Control + 'æ'
						m_lastKey == 17 && keyValue == 219 ||  // Control + '>'
						m_lastKey == 17 && keyValue == 221 ||  // Control + '<'							
						m_lastKey == 17 && keyValue == 186 ||  // Control + ';'
						m_lastKey == 17 && keyValue == 187 ||  // Control + '\'
						keyCode == Keys.F1 ||//F1 Easytouch
						(m_lastKey3 == 18 && m_lastKey2 == 96 && m_lastKey1 == 96 && m_lastKey == 98 && keyValue == 105 || // Alt + NumPad(02)
						m_lastKey4 == 18 && m_lastKey3 == 96 && m_lastKey2 == 96 && m_lastKey1 == 96 && m_lastKey == 98 && keyValue == 105)) // Alt + NumPad(002)
					{
						return true;
					}
				}
				return false;
			}
			finally
			{
				// Runs in finally so every key joins the five-key history even when GS1-128 is off
				// or a match returns early; re-enabling detection then sees the real preceding
				// keys.
				m_lastKey4 = m_lastKey3;
				m_lastKey3 = m_lastKey2;
				m_lastKey2 = m_lastKey1;
				m_lastKey1 = m_lastKey;
				m_lastKey = keyValue;
			}
		}

		/// <summary>
		/// Enables the given toolbar buttons, disables all others.
		/// </summary>
		/// <param name="buttonsToEnable">State of the buttons</param>
		protected void EnableToolBarButtons(ToolBarButtons buttonsToEnable)
		{
			// Each flag sets one button; flags not set disable their button. Example: 0x5 enables
			// Back and Refresh only.
			m_btnBack.Enabled = (buttonsToEnable & ToolBarButtons.Back) == ToolBarButtons.Back;
			m_btnForward.Enabled = (buttonsToEnable & ToolBarButtons.Forward) == ToolBarButtons.Forward;
			m_btnRefreshContent.Enabled = (buttonsToEnable & ToolBarButtons.RefreshContent) == ToolBarButtons.RefreshContent;
			m_btnStop.Enabled = (buttonsToEnable & ToolBarButtons.Stop) == ToolBarButtons.Stop;
			m_btnDelete.Enabled = (buttonsToEnable & ToolBarButtons.DeleteContent) == ToolBarButtons.DeleteContent;
		}

		/// <summary>
		/// Notification of invalid input. Display an error message.
		/// </summary>
		/// <remarks>
		/// This method raises ResetBarcodeStreamQueue event. If resetting the barcode
		/// stream of a command is not intended the last command data sequence type 
		/// should be stored and restored after calling this method.
		/// </remarks>
		/// <param name="async">
		/// Whether the method should be called asynchronously (from a background thread) 
		/// because the message window should be displayed from a designated thread 
		/// (the main screen thread).
		/// </param>
		protected override void NotifyInvalidInput(string errorText, bool async)
		{
			if (async)
			{
				NotifyInvalidInputDelegate invoker = NotifyInvalidInput;
				// BeginInvoke posts the call to the thread that owns the screen's handle, so the
				// handle must already exist.
				BeginInvoke(invoker, new object[] { errorText });
			}
			else
			{
				NotifyInvalidInput(errorText);
			}
		}

		private delegate void NotifyInvalidInputDelegate(string errorText);

		protected void NotifyInvalidInput(string errorText)
		{
			Enabled = false;
			// The cog state is saved before hiding so the finally block restores what was there.
			bool visibleCog = m_pbCog.Visible;
			try
			{
				m_pbCog.Visible = false;
				errorWindow = new ErrorWindow(WorkflowId, ScreenId, Size);
				errorWindow.ErrorText = errorText;

				if (m_initialErrorKeyIsError)
				{
					s_log.Error(errorText);
				}

				SetMessageWindowLocation(errorWindow);

				errorWindow.BackColor = m_initialErrorKeyIsError ? ErrorBackColor : MessageBackColor;
				
				if (ScreenLocalizer != null)
				{
					errorWindow.ScreenLocalizer = ScreenLocalizer;
					ScreenLocalizer.LocalizeControl(errorWindow);
				}
				
				errorWindow.ShowDialog(this);
			}
			finally
			{
				m_pbCog.Visible = visibleCog;
				Enabled = true;
				// Cleared so the timeout tick does not call MaxTimeExceeded on a window that has
				// already closed.
				errorWindow = null;
				Focus();
			}
		}

		/// <summary>
		/// Gets and sets VisibleCog property
		/// </summary>
		protected bool VisibleCog
		{
			get
			{
				return m_pbCog.Visible;
			}
			set
			{
				m_pbCog.Visible = value;
			}
		}
		#endregion

		/// <summary>
		/// Displays a yes/no question dialog.
		/// User picks with to answer yes or no
		/// </summary>
		/// <returns>True if user press yes, false if user replies no</returns>
		protected DialogResult AskYesNoQuestion(string question)
		{
			// The screen stays disabled while the modal dialog is open and is re-enabled even if
			// the dialog throws.
			Enabled = false;
			try
			{
				ConfirmWindow askWindow = new ConfirmWindow(WorkflowId, ScreenId, Size);
				askWindow.Question = question;

				SetMessageWindowLocation(askWindow);

				if (ScreenLocalizer != null)
				{
					askWindow.ScreenLocalizer = ScreenLocalizer;
					ScreenLocalizer.LocalizeControl(askWindow);
				}

				return askWindow.ShowDialog(this);
			}
			finally
			{
				Enabled = true;
			}
		}

		#region ILocalizable Members

		/// <summary>
		/// Localization key of the view
		/// </summary>
		public string LocalizationKey
		{
			get
			{
				return m_localizationKey;
			}
			set
			{
				m_localizationKey = value;
			}
		}

		#endregion

		#region button event handlers

		private void m_btnBack_Click(object sender, EventArgs e)
		{
			BackWasPressed = true;
			BackWithLog();
		}

		protected void EnableBackButton(bool enable)
		{
			m_btnBack.Enabled = enable;
		}

		private void m_btnStop_Click(object sender, EventArgs e)
		{
			StopWithLog();
		}

		private void m_btnRefreshContent_Click(object sender, EventArgs e)
		{
			RefreshContentWithLog();
		}

		private void m_btnForward_Click(object sender, EventArgs e)
		{
			ForwardWithLog();
		}

		private void m_btnDelete_Click(object sender, EventArgs e)
		{
			DeleteContentWithLog();
		}

		#endregion

		/// <summary>
		/// Occurs when the maximum time tick elaspes.
		/// </summary>
		private void m_timerMaxScreenTime_Tick(object sender, EventArgs e)
		{
			// Checked once a second, so the timeout fires up to about a second late. It fires
			// once, then the timer stops itself.
			if (DateTime.Now > m_maxTime)
			{
				MaxTimeExceeded();

				// An error window still open at timeout is closed through MaxTimeExceeded.
				if (errorWindow != null)
				{
					errorWindow.MaxTimeExceeded();
					errorWindow = null;
				}

				m_timerMaxScreenTime.Enabled = false;
			}
		}

		private void BaseScreen_BackColorChanged(object sender, EventArgs e)
		{
			// Bottom bar children take the bar's colour, not the screen's new colour.
			foreach (Control control in m_tblBottomBar.Controls)
			{
				control.BackColor = m_tblBottomBar.BackColor;
			}
		}

		/// <summary>
		/// Intercepts keys. Used here to navigate back and forward with the left and right arrow keys
		/// when no text box with text has the focus.
		/// </summary>
		public override void InterceptKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Right && e.Alt == false)
			{
				// Arrows navigate only when the focused control is not a text box or the text box
				// is empty, so arrows still move the caret in text. A disabled target button lets
				// the key fall through to the base class.
				if (RealActiveControl == null || !(RealActiveControl is System.Windows.Forms.TextBox) || string.IsNullOrEmpty(((System.Windows.Forms.TextBox)RealActiveControl).Text))
				{
					if (m_btnForward.Enabled)
					{
						ForwardWithLog();
						return;
					}
				}
			}
			if (e.KeyCode == Keys.Left && e.Alt == false)
			{
				if (RealActiveControl == null || !(RealActiveControl is System.Windows.Forms.TextBox) || string.IsNullOrEmpty(((System.Windows.Forms.TextBox)RealActiveControl).Text))
				{
					if (m_btnBack.Enabled)
					{
						BackWithLog();
						return;
					}
				}
			}
			base.InterceptKeyUp(e);
		}

		/// <summary>
		/// Returns the real control that currently has focus
		/// </summary>
		public Control RealActiveControl
		{
			get
			{
				Control ret = ActiveControl;
				// Follows ActiveControl down through nested user controls to the control that
				// really has focus.
				while (ret is System.Windows.Forms.UserControl && ((System.Windows.Forms.UserControl)ret).ActiveControl != null)
				{
					ret = ((System.Windows.Forms.UserControl)ret).ActiveControl;
				}
				return ret;
			}
		}

		public System.Windows.Forms.Button BackButton
		{
			get
			{
				return m_btnBack;
			}
		}

		public System.Windows.Forms.Button ForwardButton
		{
			get
			{
				return m_btnForward;
			}
		}

		/// <summary>
		/// Hides title
		/// </summary>
		/// <param name="hide">True to hide title, false to show title</param>
		public void HideTitle(bool hide)
		{
			m_lblTitle.Visible = !hide;
			m_pnlSeparatorTop.Visible = !hide;
		}

		/// <summary>
		/// Hides toolbar
		/// </summary>
		/// <param name="hide">True to hide toolbar, false to show toolbar</param>
		public void HideToolbar(bool hide)
		{
			m_tblBottomBar.Visible = !hide;
			m_pnlSeparatorBottom.Visible = !hide;
		}

		protected override void PrepareToSendReply()
		{
			// The timeout is stopped first so it cannot fire while a reply is in progress.
			m_timerMaxScreenTime.Enabled = false;
			base.PrepareToSendReply();
			List<Control> enabledControls = new List<Control>();
			enabledControls.Add(m_progressBar);
			// Only direct children are examined. Controls that were already disabled are not
			// recorded, so ReenableScreen leaves them disabled.
			foreach (Control control in Controls)
			{
				if (control.Enabled)
				{
					m_controlsToReenable.Add(control);
				}
				// The progress bar is the only child left enabled.
				control.Enabled = enabledControls.Contains(control);
			}
			m_progressBar.Visible = true;
			m_progressBar.BringToFront();
		}

		protected override void ReenableScreen()
		{
			foreach (Control control in m_controlsToReenable)
			{
				control.Enabled = true;
			}
			// Cleared so the next PrepareToSendReply starts a fresh record.
			m_controlsToReenable.Clear();
			m_progressBar.Visible = false;
			base.ReenableScreen();
		}

		private void m_btnQuickAccess_Click(object sender, EventArgs e)
		{
			// Tag holds the string array of keys for this button; null is passed on as null.
			string[] keys = (string[])((System.Windows.Forms.Button)sender).Tag;
			if (keys != null && keys.Length > 0)
			{
				foreach (string key in keys)
				{
					LogButtonClicked("QuickAccess " + key);
				}
			}
			// The screen is locked before the reply is sent, so repeated taps cannot send it
			// twice.
			PrepareToSendReply();
			BaseReplyChannel.QuickAccessMenuButtonClicked(keys);
		}

		private void SetButtonVisibility()
		{
			m_buttonCounter = 0;
			int i = 0;

			if (ListOfQuickAccessButtons != null)
			{
				foreach (string key in ListOfQuickAccessButtons.Keys)
				{
					if (!string.IsNullOrEmpty(key))
					{
						m_listOfButtons[i].Visible = true;
						m_listOfButtons[i].Tag = ListOfQuickAccessButtons[key];
						m_listOfButtons[i].Text = GetMessage(key);
						tlpButtons.RowStyles[i].Height = 25;
						i++;
						m_buttonCounter++;
					}
				}
			}

			for(int j = i; j < 4; j++)
			{
				m_listOfButtons[j].Visible = false;
				tlpButtons.RowStyles[j].Height = 0;
			}
		}

		private void LoadListOfButtons()
		{
			m_listOfButtons = new System.Windows.Forms.Button[4];
			m_listOfButtons[0] = m_btn1QuickAccess;
			m_listOfButtons[1] = m_btn2QuickAccess;
			m_listOfButtons[2] = m_btn3QuickAccess;
			m_listOfButtons[3] = m_btn4QuickAccess;
		}

		private void m_pbShowQuickMenu_Click(object sender, EventArgs e)
		{
			m_showQuickAccessMenu = true;
			// Starts just above the top edge, fully transparent, so the timer can slide it down.
			m_pnlQuickAccess.Location = new Point(0, -m_pnlQuickAccess.Height);
			m_pnlQuickAccess.Visible = true;
			m_pnlQuickAccess.BringToFront();
			m_pbShowQuickMenu.Visible = false;
			opacity = 0;
			m_pbHideQuickMenu.Visible = false;
			m_timerQuickAccess.Start();
		}

		private void m_pbHideQuickMenu_Click(object sender, EventArgs e)
		{
			m_showQuickAccessMenu = false;
			m_pbHideQuickMenu.Visible = false;
			opacity = 255;
			m_timerQuickAccess.Start();
		}

		private void m_lblTitle_MouseDown(object sender, MouseEventArgs e)
		{
			if (!m_showQuickAccessMenu)
			{
				// MouseMove is also routed here, so the handle appears while the pointer is in a
				// 40 px wide band centred on the title and in its top 30 px. Example: width 240
				// gives x between 100 and 140, exclusive.
				if ((e.X > m_lblTitle.Width / 2 - 20) && (e.X < m_lblTitle.Width / 2 + 20) && e.Y < 30)
				{
					m_pbShowQuickMenu.BringToFront();
					m_pbShowQuickMenu.Visible = true;
				}
				else
				{
					m_pbShowQuickMenu.Visible = false;
				}
			}
			else
			{
				m_pbShowQuickMenu.Visible = false;
			}
		}

		private void m_timerQuickAccess_Tick(object sender, EventArgs e)
		{
			try
			{
				// DoEvents below can dispatch another Tick while this one runs; the flag makes
				// that nested tick do nothing.
				if (!m_block)
				{
					m_block = true;
					// Moves 20 px per 10 ms tick, down when showing and up when hiding, and
					// opacity changes by half the step. Example: from y = -294 the panel needs 16
					// ticks to pass y = 13, ending at opacity 160 before being set to 255.
					int step = -20;

					if (m_showQuickAccessMenu)
					{
						step = Math.Abs(step);
					}

					m_pnlQuickAccess.Location = new Point(m_pnlQuickAccess.Location.X, m_pnlQuickAccess.Location.Y + step);

					if (!m_showQuickAccessMenu)
					{
						// While hiding, the support panel is dragged along once the quick-access
						// panel reaches it, so both leave the screen together.
						if (m_pnlQuickAccess.Location.Y <= m_pnlSupportAccess.Location.Y)
						{
							m_pnlSupportAccess.Location = m_pnlQuickAccess.Location;
						}
					}

					opacity += step / 2;

					m_pnlQuickAccess.SetOpacity(opacity);

					Application.DoEvents();

					if (m_showQuickAccessMenu)
					{
						// Stops at the vertically centred position, clamped to 0 for panels taller
						// than the screen. Example: (320 - 294) / 2 = 13.
						if (m_pnlQuickAccess.Location.Y >= Math.Max(Size.Height - m_pnlQuickAccess.Size.Height, 0) / 2)
						{
							m_timerQuickAccess.Stop();
							m_pnlQuickAccess.SetOpacity(255);
							m_pnlQuickAccess.Location = new Point(m_pnlQuickAccess.Location.X, Math.Max(Size.Height - m_pnlQuickAccess.Size.Height, 0) / 2);
							m_pbHideQuickMenu.Visible = true;
							// With no quick-access entries the support panel opens by itself, so
							// the menu never shows empty.
							if (ListOfQuickAccessButtons == null || ListOfQuickAccessButtons.Count == 0)
							{
								m_pbQuickAccessSupport_Click(m_pbQuickAccessSupport, new EventArgs());
							}
						}
					}
					else
					{
						if (m_pnlQuickAccess.Location.Y + m_pnlQuickAccess.Height < 0)
						{
							m_timerQuickAccess.Stop();
							m_pnlQuickAccess.Visible = false;
							m_pnlSupportAccess.Visible = false;
						}
					}
				}
			}
			finally
			{
				m_block = false;
			}
		}
		private void BaseScreen_Resize(object sender, EventArgs e)
		{
			// A hidden panel is kept just above the top edge after a resize so the next slide-in
			// starts from there.
			if (!m_showQuickAccessMenu)
			{
				m_pnlQuickAccess.Location = new Point(0, -m_pnlQuickAccess.Height);
			}
			m_pbCog.Refresh();
		}

		private void m_pbQuickAccessSupport_Click(object sender, EventArgs e)
		{
			LogButtonClicked("QuickAccess AccessSupport");
			m_pnlSupportAccess.Location = m_pnlQuickAccess.Location;
			m_pnlSupportAccess.Visible = true;
			m_pnlSupportAccess.BringToFront();
		}

		private void m_pbHideQuickMenu2_Click(object sender, EventArgs e)
		{
			m_pbHideQuickMenu_Click(sender, e);
		}

		private void m_pbCog_Click(object sender, EventArgs e)
		{
			// The image is picked from the state before the toggle: switching on shows the red
			// cog.
			m_pbCog.Image = CustomizeModeIsOn ? Properties.Resources.cog_grey : Properties.Resources.cog_red;
			CustomizeModeIsOn = !CustomizeModeIsOn;
		}

		private void BaseScreen_Enter(object sender, EventArgs e)
		{
			m_pbCog.Refresh();
		}

		public override void SetInitialErrorKey(string message)
		{
			// The text is shown as given, not looked up as a key, and synchronously, so this must
			// run on the screen's thread.
			NotifyInvalidInput(message);
		}
		public override void AfterCustomization()
		{
			// Unlike OnLoad, null, empty and whitespace-only keys are skipped.
			if (!string.IsNullOrWhiteSpace(m_initialErrorKey))
			{
				NotifyInvalidInput(GetMessage(m_initialErrorKey, m_initialErrorParams), m_showErrorAsync);
			}
		}
	}
}

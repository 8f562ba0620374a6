/*
 * Builds a 1024 by 768 touch screen with a title band, a ten-column bottom toolbar, on-screen
 * keyboards, a slide-down quick-access menu and modal message windows. The constructor creates the
 * controls and disables every toolbar button. OnCreateControl then hides buttons from start-up
 * customizations, and OnLoad shows any initial error, starts the screen time limit and sets up the
 * customize cog. Toolbar clicks and arrow keys go to logging actions such as BackWithLog.
 * PrepareToSendReply and ReenableScreen share m_controlsToReenable, NotifyInvalidInput shares
 * errorWindow with the time-limit tick, and IsGSSymbol keeps a five-key history across calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Extensions;
using Button = System.Windows.Forms.Button;

using Point = System.Drawing.Point;
using Panel = System.Windows.Forms.Panel;
using TextBox = System.Windows.Forms.TextBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Each instance owns its controls, key history and reply state; only the logger and the icon
    /// alias registration are static.
    /// </summary>
    public class BaseScreen : BaseScreenWithToolbar, ILocalizable
    {
        /// <summary>
        /// True by default, so an initial error is logged and shown in ErrorBackColor unless
        /// InitialErrorKeyIsError is set to false before the window opens.
        /// </summary>
        private bool m_initialErrorKeyIsError = true;
        /// <summary>
        /// Holds a value only while NotifyInvalidInput's modal dialog is open, so the time-limit
        /// tick can tell that window the time is up.
        /// </summary>
        private ErrorWindow errorWindow;
        /// <summary>
        /// Chooses how OnLoad and AfterCustomization show the initial error: true posts it through
        /// BeginInvoke and false blocks. It is protected so a derived screen can switch to blocking
        /// display.
        /// </summary>
        protected bool m_showErrorAsync = true;
        /// <summary>
        /// When false, IsGSSymbol returns false for every key, but its key history still advances.
        /// </summary>
        private bool m_allowGS1_128 = true;

        /// <summary>
        /// Runs once per AppDomain before the first BaseScreen is used, so the alias is registered
        /// before any screen loads.
        /// </summary>
        static BaseScreen()
        {
            ButtonIconCatalog.RegisterAlias("MSG_BUTTON_TIME_REGISTRATION_NUMBER_OF_HOURS", () => Properties.Resources.stopwatch);
        }

        /// <summary>
        /// Key history for IsGSSymbol: m_lastKey is the most recent value and m_lastKey4 the oldest
        /// of five.
        /// </summary>
        private int m_lastKey = 0;
        private int m_lastKey1 = 0;
        private int m_lastKey2 = 0;
        private int m_lastKey3 = 0;
        private int m_lastKey4 = 0;

        private string m_localizationKey;
        /// <summary>
        /// Holds the key given to TitleKey. OnCreateControl passes it to CreateKeyForHidingButtons
        /// when it checks ButtonsToHide.
        /// </summary>
        private string m_titleKey;

        /// <summary>
        /// Parameters of the error message shown at the initialization
        /// </summary>
        private object[] m_initialErrorParams;

        /// <summary>
        /// Max time a message screen stays open
        /// </summary>
        private int m_maxTimeForMessage;

        /// <summary>
        /// Time at which the message box should close
        /// </summary>
        private DateTime m_maxTime;

        //Type of the screen one single type work on all devices
        private ScreenType m_screenType;

        /// <summary>
        /// One logger for the class, resolved from the declaring type at type initialisation.
        /// IsGSSymbol writes key traces at debug level and NotifyInvalidInput writes error text.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// BarcodeController handles the parsing of incoming barcodes. If the screen contains textboxes with
        /// active barcode event handlers, they are only set when an object of IBarcodeController is assigned.
        /// </summary>
        protected IBarcodeController m_barcodeController;

        protected BarcodeContainer m_barcodeContainer;

        protected bool m_forceGS1_128;

        /// <summary>
        /// Controls disabled by PrepareToSendReply, to be re-enabled by ReenableScreen.
        /// </summary>
        private List<Control> m_controlsToReenable = new List<Control>();

        public bool ForceGS1_128
        {
            get { return m_forceGS1_128; }
            set { m_forceGS1_128 = value; }
        }

        /// <summary>
        /// Write-only. ShowTextBoxNotificationIconIfNeeded checks whether a controller is set to
        /// choose the barcode icon over the search icon.
        /// </summary>
        public IBarcodeController BarcodeController
        {
            set { m_barcodeController = value; }
        }

        /// <summary>
        /// Null until the keyboard button first asks for the NumericKeyPad style; after that it
        /// stays a child of this screen.
        /// </summary>
        private Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard m_numericKeyPad;

        /// <summary>
        /// Must be set before the screen loads for OnLoad to show it. The key is turned into text
        /// by GetMessage together with InitialErrorParams.
        /// </summary>
        public string InitialErrorKey
        {
            set { m_initialErrorKey = value; }
        }

        /// <summary>
        /// Passed with the key to GetMessage in OnLoad and AfterCustomization; it may stay null.
        /// </summary>
        public object[] InitialErrorParams
        {
            set { m_initialErrorParams = value; }
        }

        /// <summary>
        /// Read only in OnLoad, where Menu switches BackColor to ScreenMenuBackColor, so it has to
        /// be set before the screen loads.
        /// </summary>
        public ScreenType ScreenType
        {
            set { m_screenType = value; }
        }

        public bool InitialErrorKeyIsError
        {
            get { return m_initialErrorKeyIsError; }
            set { m_initialErrorKeyIsError = value; }
        }

        /// <summary>
        /// A number of seconds, read once in OnLoad. A change after load does not move the deadline
        /// or start the timer.
        /// </summary>
        public int MaxTimeForMessage
        {
            set
            {
                m_maxTimeForMessage = value;
            }
        }

        public bool AllowGS1_128
        {
            get { return m_allowGS1_128; }
            set { m_allowGS1_128 = value; }
        }

        #region Controls


        [ControlCustomization("btnBack", true)] 
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnBack;

        [ControlCustomization("btnStop", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnStop;

        [ControlCustomization("btnRefreshContent", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnRefreshContent;

        [ControlCustomization("btnForward", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnForward;

        /// <summary>
        /// Shown by PrepareToSendReply and hidden by ReenableScreen. The designer places it in
        /// column 4 of the bottom bar, the only column sized by percent.
        /// </summary>
        private Fensanix.Foundation.WinGui.ProgressBar m_progressBar;

        [ControlCustomization("btnSettings", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnSettings;

        [ControlCustomization("btnGroup", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnGroup;

        /// <summary>
        /// Protected so derived screens can reach it. Its click toggles the full keyboard or the
        /// numeric keypad.
        /// </summary>
        [ControlCustomization("btnKeyBoard", true)]
        protected Fensanix.Foundation.WinGui.TouchScreen.Button m_btnKeyBoard;

        /// <summary>
        /// Ticks every 1000 ms. OnLoad enables it only for a positive MaxTimeForMessage, and
        /// PrepareToSendReply or the first expired tick disables it.
        /// </summary>
        private System.Windows.Forms.Timer m_timerMaxScreenTime;

        #endregion Controls

        /// <summary>
        /// Set to CompleteKeyboard and TopLeft at the end of InitializeComponent. They seed the ref
        /// arguments of KeyboardWithLog, and the values it returns are never written back here.
        /// </summary>
        protected KeyboardStyle     m_keyboardStyle;
        protected ContentAlignment  m_keyboardAlignment;
        /// <summary>
        /// The full keyboard, 955 by 357 and hidden at start. Unlike the numeric keypad, it always
        /// exists.
        /// </summary>
        protected Fensanix.Foundation.WinGui.TouchScreen.AlphaNumericKeyboard m_keyboard;

        [ControlCustomization("btnDelete", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnDelete;

        [ControlCustomization("btnTime", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnTime;

        [ControlCustomization("lblTitle", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblTitle;

        /// <summary>
        /// Pull handle that is shown when the pointer presses or moves near the top centre of the
        /// title. A click on it opens the quick-access panel.
        /// </summary>
        private TransparentPictureBox m_pbShowQuickMenu;

        private System.Windows.Forms.Timer m_timerQuickAccess;
        /// <summary>
        /// Direction of the quick-access animation: true while opening or open, false while closing
        /// or closed. While it is true, the pull handle stays hidden and Resize does not re-park
        /// the panel.
        /// </summary>
        private bool m_showQuickAccessMenu;
        /// <summary>
        /// Panel opacity driven by the tick. It starts at 0 when opening and at 255 when closing,
        /// and changes by 35 per step.
        /// </summary>
        private int opacity;
        private bool m_block = false;
        private Timer timer1;
        /// <summary>
        /// A 1024 by 705 panel parked at Y -705 while hidden. When opened, it slides down to the
        /// screen's vertical centre.
        /// </summary>
        private ExtendedPanel m_pnlQuickAccess;
        private TransparentPictureBox m_pbQuickAccessSupport;
        private TableLayoutPanel tlpButtons;

        [ControlCustomization("btn4QuickAccess", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn4QuickAccess;
        [ControlCustomization("btn1QuickAccess", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1QuickAccess;
        [ControlCustomization("btn2QuickAccess", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn2QuickAccess;
        [ControlCustomization("btn3QuickAccess", true)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn3QuickAccess;

        /// <summary>
        /// Number of quick-access slots filled by the last SetButtonVisibility, from 0 to 4.
        /// </summary>
        private int m_buttonCounter = 0;
        /// <summary>
        /// Slot i maps to row i of tlpButtons. LoadListOfButtons replaces this array once the
        /// designer buttons exist.
        /// </summary>
        private Button[] m_listOfButtons = new Button[4];
        private TransparentPictureBox m_pbHideQuickMenu;
        /// <summary>
        /// Same size as the quick panel. The support click places it over the quick panel, and the
        /// closing animation carries it upward with the quick panel.
        /// </summary>
        private ExtendedPanel m_pnlSupportAccess;
        private TableLayoutPanel m_tlpSupport;
        private TransparentPictureBox m_pbHideQuickMenu2;
        private TransparentPictureBox m_pbCog;

        public BaseScreen()
        {
            // Creates every control; the two calls below need those controls to exist.
            InitializeComponent();
            // Every toolbar button starts disabled; a screen must enable the buttons it needs
            // through the mask.
            EnableToolBarButtons(ToolBarButtons.None);
            LoadListOfButtons();
        }

        /// <summary>
        /// Utilities.ControlToFocus is a one-shot request. The first screen that becomes visible
        /// selects the control with that name, if it has one, and clears the request either way.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible && !string.IsNullOrEmpty(Fensanix.Foundation.WinGui.Utilities.ControlToFocus))
            {
                Control control = this.GetControlByName(Fensanix.Foundation.WinGui.Utilities.ControlToFocus);

                control?.Select();

                Fensanix.Foundation.WinGui.Utilities.ControlToFocus = null;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Display  error, if any.
            if (m_initialErrorKey != null)
            {
                NotifyInvalidInput(GetMessage(m_initialErrorKey, m_initialErrorParams), m_showErrorAsync);
            }

            // The limit is counted from load. Example: MaxTimeForMessage 30 sets m_maxTime to load
            // time plus 30 s. With a 1000 ms tick, the screen closes on the first tick after that,
            // up to about one second late. Zero or a negative value leaves the timer off.
            if (m_maxTimeForMessage > 0)
            {
                m_maxTime = DateTime.Now.AddSeconds(Convert.ToDouble(m_maxTimeForMessage));
                m_timerMaxScreenTime.Enabled = true;
            }

            if (m_screenType == ScreenType.Menu)
            {
                BackColor = ScreenMenuBackColor;
            }

            // The cog appears only on customizable screens that have both a WorkflowId and a
            // ScreenId. Customize mode always starts off on load.
            m_pbCog.Visible = IsCustomizable && !string.IsNullOrEmpty(WorkflowId) && !string.IsNullOrEmpty(ScreenId);
            // Controls added after InitializeComponent could cover the cog; BringToFront places it
            // above them.
            m_pbCog.BringToFront();
            m_pbCog.Customizable = false;
            CustomizeModeIsOn = false;
        }

        public override void ShowTextBoxNotificationIconIfNeeded()
        {
            // The barcode icon variant is used only when a barcode controller has been assigned.
            ShowTextBoxNotificationIcon(
                Properties.Resources.search128, 
                Properties.Resources.barcode128,
                m_barcodeController != null);
        }

        /// <summary>
        /// OnLoad sets the cog's visibility, so a call to this method only lasts if it comes after
        /// load.
        /// </summary>
        protected void HideCog()
        {
            m_pbCog.Visible = false;
        }

        /// <summary>
        /// Applies button visibility from the start-up customizations each time the control is
        /// created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Read once per call. The loop below checks both its Customizations list and its
            // ButtonsToHide set.
            var customizations = StartUpValues.GetStartUpValuesForClient();
            // Hide buttons defined to hide
            foreach (Control item in GetAll(this, typeof(Fensanix.Foundation.WinGui.TouchScreen.Button)))
            {
                var button = item as Fensanix.Foundation.WinGui.TouchScreen.Button;
                // The checks run in order and the first match decides: a customizable screen shows
                // the button, a per-user customization with Visible false hides it, and a hide key
                // match hides it. Otherwise the button keeps its current visibility, and with
                // DoNotUseCustomization true no check runs at all.
                if (DoNotUseCustomization == false)
                {
                    // On a customizable screen every button of this type is shown, whatever hiding
                    // rules exist.
                    if (DoNotUseCustomization || IsCustomizable)
                    {
                        button.Visible = true;
                        continue;
                    }

                    // If on the screen we are deploying we have any customizations related to this button and this button is set as not visible then hide the button
                    if (customizations.Customizations != null &&
                        customizations.Customizations.Any(x => x.WorkflowId == WorkflowId && x.ScreenId == ScreenId
                                                          && x.ControlId == this.GetCustomControlId(item) && !x.CustomizationItemForCurrentUser.Visible))
                    {
                        button.Visible = false;
                        continue;
                    }
                    

                    // A match in ButtonsToHide for the calling workflow, the title key and the
                    // button's HideKey also hides the button. Buttons without a HideKey are never
                    // hidden by this rule.
                    if (button.HideKey != null && customizations.ButtonsToHide != null && customizations.ButtonsToHide.Contains(customizations.CreateKeyForHidingButtons(CallingWorkflow,TitleKey, button.HideKey)))
                    {
                        button.Visible = false;

                        // In a one-row table the button's column is collapsed to width 0, and in a
                        // one-column table its row is collapsed to height 0, so the space is
                        // freed. Other layouts keep the gap.
                        TableLayoutPanel parent = button.Parent as TableLayoutPanel;
                        if (parent != null)
                        {
                            if (parent.RowStyles.Count == 1)
                            {
                                int column = parent.GetColumn(button);
                                parent.ColumnStyles[column].Width = 0f;
                            }
                            else if (parent.ColumnStyles.Count == 1)
                            {
                                int column2 = parent.GetRow(button);
                                parent.RowStyles[column2].Height = 0f;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base applies the colour first, and then the title label takes the same colour.
        /// </summary>
        public override void ChangeTitleBackColor(Color color)
        {
            base.ChangeTitleBackColor(color);
            this.m_lblTitle.BackColor = color;
        }

        /// <summary>
        /// Set directly or through TitleKey. The designer's placeholder text stays until one of
        /// them is used.
        /// </summary>
        public string Title
        {
            get { return m_lblTitle.Text; }
            set { m_lblTitle.Text = value; }
        }

        /// <summary>
        /// Example: title text "Stock" with suffix " (2)" gives the title "Stock (2)". A null
        /// suffix adds nothing.
        /// </summary>
        public string TitleKeySuffix { get; set; }

        public string TitleKey
        {
            get
            {
                return m_titleKey;
            }
            set
            {
                m_titleKey = value;
                // The suffix is read at this point, so TitleKeySuffix must be set before TitleKey.
                // An empty lookup leaves the current title in place.
                string text = GetMessage(value);

                if (!string.IsNullOrEmpty(text))
                {
                    Title = text + TitleKeySuffix;
                }
            }
        }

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

        /// <summary>
        /// Enables or disables buttons in the toolbar
        /// </summary>
        /// <param name="buttonsToEnable"></param>
        protected void EnableToolBarButtons(ToolBarButtons buttonsToEnable)
        {
            // Each button is enabled only when its flag is in the mask; None disables all of them,
            // as the constructor does. m_btnGroup is not covered here.
            m_btnBack.Enabled           = ((ToolBarButtons.Back                 & buttonsToEnable) == ToolBarButtons.Back);
            // Example: passing Back | Stop leaves only m_btnBack and m_btnStop enabled. This line
            // and each later one clear their button because its flag is missing from the mask.
            m_btnForward.Enabled        = ((ToolBarButtons.Forward              & buttonsToEnable) == ToolBarButtons.Forward);
            m_btnRefreshContent.Enabled = ((ToolBarButtons.RefreshContent       & buttonsToEnable) == ToolBarButtons.RefreshContent);
            m_btnStop.Enabled           = ((ToolBarButtons.Stop                 & buttonsToEnable) == ToolBarButtons.Stop);
            m_btnSettings.Enabled       = ((ToolBarButtons.Settings             & buttonsToEnable) == ToolBarButtons.Settings);
            m_btnKeyBoard.Enabled       = ((ToolBarButtons.Keyboard             & buttonsToEnable) == ToolBarButtons.Keyboard);
            m_btnDelete.Enabled         = ((ToolBarButtons.DeleteContent        & buttonsToEnable) == ToolBarButtons.DeleteContent);
            m_btnTime.Enabled           = ((ToolBarButtons.TimeRegistration     & buttonsToEnable) == ToolBarButtons.TimeRegistration);
        }

        /// <summary>
        /// The settings and group buttons share column 6 of the toolbar, so one is hidden when the
        /// other is shown. The highlight colour marks grouped mode.
        /// </summary>
        protected void ChangeSettingButtonToGrouping(bool m_showPackingDataGrouped)
        {
            m_btnSettings.Visible = false;
            m_btnGroup.Visible    = true;
            // Enabled is set here because EnableToolBarButtons never touches m_btnGroup.
            m_btnGroup.Enabled    = true;
            if (!m_showPackingDataGrouped)
            {
                //Default color because the setting is in the middle.
                m_btnGroup.BackColor = m_tblBottomBar.BackColor;
            }
            else
            {
                m_btnGroup.BackColor = ColorTranslator.FromHtml("#FBCFAD");
            }
        }

        #region Button actions

        private void m_btnBack_Click(object sender, EventArgs e)
        {
            // The flag is set before BackWithLog runs, so the back action can already see it.
            BackWasPressed = true;
            BackWithLog();
        }

        /// <summary>
        /// This also decides whether the Left arrow acts as Back, since InterceptKeyUp checks
        /// m_btnBack.Enabled.
        /// </summary>
        protected void EnableBackButton(bool enable)
        {
            m_btnBack.Enabled = enable;
        }

        /// <summary>
        /// This handler and the toolbar handlers below only pass the click to their matching
        /// logging action.
        /// </summary>
        private void m_btnStop_Click(object sender, EventArgs e)
        {
            StopWithLog();
        }

        private void m_btnTime_Click(object sender, EventArgs e)
        {
            TimeWithLog();
        }

        private void m_btnSettings_Click(object sender, EventArgs e)
        {
            SettingsWithLog();
        }

        private void m_btnGroup_Click(object sender, EventArgs e)
        {
            GroupWithLog();
        }

        private void m_btnRefreshContent_Click(object sender, EventArgs e)
        {
            RefreshContentWithLog();
        }

        private void m_btnForward_Click(object sender, EventArgs e)
        {
            ForwardWithLog();
        }

        private void m_btnKeyBoard_Click(object sender, EventArgs e)
        {
            // The button toggles: if either keyboard is showing, the click only hides it.
            if (m_keyboard.Visible)
            {
                m_keyboard.Visible = false;
                return;
            }
            else if ((m_numericKeyPad != null) && (m_numericKeyPad.Visible))
            {
                m_numericKeyPad.Visible = false;
                return;
            }

            // KeyboardWithLog may change the style, alignment and location through the ref
            // parameters. The location it returns is the anchor point that the alignment refers
            // to.
            KeyboardStyle newKeyboardStyle           = m_keyboardStyle;
            ContentAlignment newKeyboardAlignment    = m_keyboardAlignment;
            // The anchor starts from the full keyboard's current location, even when the numeric
            // keypad ends up shown, unless KeyboardWithLog returns another point.
            Point newLocation                        = m_keyboard.Location;

            KeyboardWithLog(ref newKeyboardStyle, ref newKeyboardAlignment, ref newLocation);

            // The full keyboard is shown by default; only the NumericKeyPad style swaps in the
            // keypad.
            Keyboard keyboardToShow = m_keyboard;

            if (newKeyboardStyle == KeyboardStyle.NumericKeyPad)
            {
                // The numeric keypad is created on first use and then kept as a child for later
                // clicks.
                if (m_numericKeyPad == null)
                {
                    m_numericKeyPad = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
                    // As a child in Controls, it is drawn on this screen and disposed together
                    // with it.
                    Controls.Add(m_numericKeyPad);
                }
                keyboardToShow = m_numericKeyPad;
            }

            // Shifts the anchor so the keyboard lies on the chosen side of it. Example: TopCenter
            // with anchor X 512 and the 955-wide keyboard gives X = 512 - 955 / 2 = 512 - 477 =
            // 35. Left and Top alignments leave the anchor unchanged.
            switch (newKeyboardAlignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    newLocation.X -= keyboardToShow.Width / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    newLocation.X -= keyboardToShow.Width;
                    break;
            }
            // The vertical shift works the same way: Middle lifts the keyboard by half its height
            // and Bottom by its full height. Example: BottomLeft with anchor Y 659 and the
            // 357-high keyboard gives Y = 302.
            switch (newKeyboardAlignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    newLocation.Y -= keyboardToShow.Height / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    newLocation.Y -= keyboardToShow.Height;
                    break;
            }

            // Showing it and then bringing it to the front places it above the panels and toolbar
            // that sit earlier in the z-order.
            keyboardToShow.Location = newLocation;
            keyboardToShow.Show();
            keyboardToShow.BringToFront();
        }

        private void m_btnDelete_Click(object sender, EventArgs e)
        {
            DeleteContentWithLog();
        }

        #endregion Button actions

        #region Barcode scanner

        /// <summary>
        /// Checks whether the current key completes a GS symbol, by comparing it with the previous
        /// five key values. Returns false whenever AllowGS1_128 is off.
        /// </summary>
        protected bool IsGSSymbol(int keyValue, Keys keyCode)
        {
            try
            {
                s_log.DebugFormat("Barcode investigation: LastKey4: {0}; LastKey3: {1}; LastKey2: {2}; LastKey1: {3}; LastKey: {4}; KeyValue = {5}, KeyCode = {6}", m_lastKey4, m_lastKey3, m_lastKey2, m_lastKey1, m_lastKey, keyValue, keyCode);

                if (!m_allowGS1_128)
                {
                    return false;
                }
                else if (
                    (UseBarcodeAltMode && 
                        ((m_lastKey == 17 && keyValue == 231) ||
                        (m_lastKey == 17 && keyValue == 219) ||
                        (m_lastKey == 17 && keyValue == 221) ||
                        (m_lastKey == 17 && keyValue == 186) ||
                        (keyValue == 18 || keyCode == Keys.F1) ||
                        (m_lastKey3 == 18 && m_lastKey2 == 96 && m_lastKey1 == 96 && m_lastKey == 98 && keyValue == 105) ||
                        (m_lastKey4 == 18 && m_lastKey3 == 96 && m_lastKey2 == 96 && m_lastKey1 == 96 && m_lastKey == 98 && keyValue == 105)))
                        || 
                    (!UseBarcodeAltMode && 
                        ((m_lastKey == 17 && keyValue == 231) ||
                        (m_lastKey == 17 && keyValue == 219) ||
                        (m_lastKey == 17 && keyValue == 221) ||
                        (m_lastKey == 17 && keyValue == 186) ||
                        (keyCode == Keys.F1) ||
                        (m_lastKey3 == 18 && m_lastKey2 == 96 && m_lastKey1 == 96 && m_lastKey == 98 && keyValue == 105) ||
                        (m_lastKey4 == 18 && m_lastKey3 == 96 && m_lastKey2 == 96 && m_lastKey1 == 96 && m_lastKey == 98 && keyValue == 105)))
                    )
                {
                    // The two branches differ in one case only: with UseBarcodeAltMode a key value
                    // of 18 also matches on its own, and without it only the F1 key code does. The
                    // remaining cases need a given previous key, or a run of four or five earlier
                    // keys, such as 18, 96, 96, 98 followed by 105.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                // This runs on every return, including when GS1-128 is off, so the history always
                // holds the real last five keys. The shifts must run from oldest to newest, or an
                // entry is dropped or duplicated.
                m_lastKey4 = m_lastKey3;
                m_lastKey3 = m_lastKey2;
                m_lastKey2 = m_lastKey1;
                m_lastKey1 = m_lastKey;
                // Example: a history of 10, 20, 30, 40, 50 (m_lastKey4 to m_lastKey) with key 60
                // becomes 20, 30, 40, 50, 60.
                m_lastKey = keyValue;
            }
        }

        #endregion Barcode scanner

        #region Invalid input display

        /// <summary>
        /// Matches the one-argument NotifyInvalidInput, so BeginInvoke can post that call to the
        /// control's message queue.
        /// </summary>
        delegate void NotifyInvalidInputDelegate(String errorText);

        /// <summary>
        /// With async true, the dialog is posted through BeginInvoke and shown after the current
        /// message handler, such as OnLoad, has returned. With async false, the call blocks until
        /// the dialog closes.
        /// </summary>
        protected override void NotifyInvalidInput(String errorText, bool async)
        {

            if (async)
            {
                NotifyInvalidInputDelegate d = new NotifyInvalidInputDelegate(this.NotifyInvalidInput);
                this.BeginInvoke(d, new object[] { errorText });
            }
            else
            {
                NotifyInvalidInput(errorText);
            }
        }
        /// <summary>
        /// Shows the modal error window. The screen is disabled meanwhile and re-enabled in
        /// finally, even if the dialog throws.
        /// </summary>
        protected void NotifyInvalidInput(string errorText)
        {
            Enabled = false;

            try
            {
                // A new window is made for each call, sized to this screen and given its workflow
                // and screen ids.
                errorWindow = new ErrorWindow(WorkflowId, ScreenId, Size)
                {
                    ErrorText = errorText
                };

                // The same flag decides both whether the text is logged as an error and whether
                // ErrorBackColor is used instead of MessageBackColor.
                if (m_initialErrorKeyIsError)
                {
                    s_log.Error(errorText);
                }

                SetMessageWindowLocation(errorWindow);

                errorWindow.BackColor = m_initialErrorKeyIsError ? ErrorBackColor : MessageBackColor;

                // Without a localizer, the window keeps the texts it was created with.
                if (ScreenLocalizer != null)
                {
                    errorWindow.ScreenLocalizer = ScreenLocalizer;
                    ScreenLocalizer.LocalizeControl(errorWindow);
                }
                
                // ParentControl, when set, owns the dialog instead of this screen.
                if (ParentControl != null)
                {
                    // The return still passes through the finally block, so the screen is
                    // re-enabled here too.
                    errorWindow.ShowDialog(ParentControl);
                    return;
                }

                errorWindow.ShowDialog(this);
            }
            finally
            {
                Enabled = true;
                // Cleared so the max-time tick does not signal a window that has already closed.
                errorWindow = null;
                // Focus comes after Enabled is restored, because a disabled control cannot take
                // focus.
                Focus();
            }
        }

        /// <summary>
        /// Returns the result of the modal confirm window. The screen is disabled only while the
        /// window is open.
        /// </summary>
        protected DialogResult AskYesNoQuestion(string question)
        {
            Enabled = false;

            try
            {
                // Unlike the error window, this window is always owned by this screen and no
                // reference to it is kept, so the time-limit tick cannot reach it.
                ConfirmWindow confirmWindow = new ConfirmWindow(WorkflowId, ScreenId, Size)
                                                  {
                                                      Question = question
                                                  };

                SetMessageWindowLocation(confirmWindow);

                if (ScreenLocalizer != null)
                {
                    confirmWindow.ScreenLocalizer = ScreenLocalizer;
                    ScreenLocalizer.LocalizeControl(confirmWindow);
                }

                // The dialog result is returned from inside the try, and finally re-enables the
                // screen before the caller receives it.
                return confirmWindow.ShowDialog(this);
            }
            finally
            {
                Enabled = true;
            }
        }
        
        #endregion Invalid input display

        #region PrepareToSendReply
        
        /// <summary>
        /// Stops the time limit from firing while a reply is in progress. Only controls that were
        /// enabled are recorded, so ReenableScreen leaves alone the controls that were already
        /// disabled.
        /// </summary>
        protected override void PrepareToSendReply()
        {
            m_timerMaxScreenTime.Enabled = false;

            base.PrepareToSendReply();
            List<Control> list = new List<Control>();
            list.Add(m_progressBar);

            // Only direct children are visited. A disabled child also leaves every control inside
            // it unusable.
            foreach (Control control in Controls)
            {
                if (control.Enabled)
                {
                    m_controlsToReenable.Add(control);
                }
                // A control stays enabled only if it is in the list, and the progress bar is the
                // list's single entry.
                control.Enabled = list.Contains(control);
            }

            m_progressBar.Visible = true;
        }

        protected override void ReenableScreen()
        {
             List<Control> list = new List<Control>();
            list.Add(m_progressBar);

            // Restores exactly the controls recorded by PrepareToSendReply, then empties the list
            // so the next reply starts fresh.
            foreach (Control control in m_controlsToReenable)
            {
                // Every recorded control is enabled again, even if it was disabled by other means
                // during the reply.
                control.Enabled = true;
            }
            m_controlsToReenable.Clear();
            m_progressBar.Visible = false;

            base.ReenableScreen();
        }

        #endregion

        #region Max screen time

        private void m_timerMaxScreenTime_Tick(object sender, EventArgs e)
        {
            // Fires only strictly after m_maxTime. The timer is then disabled, so MaxTimeExceeded
            // runs once.
            if (DateTime.Now.CompareTo(m_maxTime) > 0)
            {
                // MaxTimeExceeded runs before any open error window is notified.
                MaxTimeExceeded();

                //If there's an error displayed over the screen, let it know screen should be closed
                  if (errorWindow != null)
                  {
                      errorWindow.MaxTimeExceeded();
                      errorWindow = null;
                }

                m_timerMaxScreenTime.Enabled = false;
            }
        }

        #endregion Max screen time

        /// <summary>
        /// Toolbar children take the bar's colour, not the screen's.
        /// </summary>
        private void BaseScreen_BackColorChanged(object sender, EventArgs e)
        {
            foreach (Control control in m_tblBottomBar.Controls)
            {
                control.BackColor = m_tblBottomBar.BackColor;
            }
        }

        /// <summary>
        /// Right and Left arrows act as Forward and Back, except while the focused control is a
        /// TextBox that contains text; there the keys are left to the text box. If the matching
        /// button is disabled, the key passes on to base.
        /// </summary>
        public override void InterceptKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right)
            {
                // Example: with focus in an empty TextBox, Right acts as Forward. Once the box
                // holds text, the key goes to base instead.
                if (RealActiveControl == null || (!(RealActiveControl is TextBox)) || string.IsNullOrEmpty(((TextBox) RealActiveControl).Text))
                {
                    if (m_btnForward.Enabled)
                    {
                        Forward();
                        return;
                    }
                }
            }
            else if (e.KeyCode == Keys.Left)
            {
                if (RealActiveControl == null || (!(RealActiveControl is TextBox)) || string.IsNullOrEmpty(((TextBox) RealActiveControl).Text))
                {
                    if (m_btnBack.Enabled)
                    {
                        Back();
                        return;
                    }
                }
            }

            base.InterceptKeyUp(e);
        }

        /// <summary>
        /// Follows ActiveControl through nested UserControls down to the innermost focused control.
        /// It stops at a control that is not a UserControl or at one with no active child.
        /// </summary>
        public Control RealActiveControl
        {
            get
            {
                Control activeControl = ActiveControl;

                // Example: screen, then UserControl A, then UserControl B, then a TextBox gives
                // the TextBox. If B has no active control, B itself is returned.
                while (activeControl is UserControl && ((UserControl)activeControl).ActiveControl != null)
                {
                    activeControl = ((UserControl)activeControl).ActiveControl;
                }
                return activeControl;
            }
        }

        /// <summary>
        /// Exposes the toolbar button as a plain Forms Button, so callers can change it directly.
        /// </summary>
        public Button BackButton
        {
            get
            {
                return m_btnBack;
            }
        }

        public Button ForwardButton
        {
            get
            {
                return m_btnForward;
            }
        }

        /// <summary>
        /// The separator line under the title is hidden with it. Because the title is docked to the
        /// top, hiding it frees its 80-pixel band in the dock layout.
        /// </summary>
        public void HideTitle(bool hide)
        {
            m_lblTitle.Visible           = (!hide);
            m_pnlSeparatorTop.Visible    = (!hide);
        }

        /// <summary>
        /// The separator above the toolbar is hidden with it. The bar is docked to the bottom, so
        /// hiding it frees its 60-pixel band.
        /// </summary>
        public void HideToolbar(bool hide)
        {
            m_tblBottomBar.Visible       = (!hide);
            m_pnlSeparatorBottom.Visible = (!hide);
        }

        /// <summary>
        /// Fills the four quick-access buttons in the dictionary's key order, skipping empty names
        /// without using a slot. ListOfQuickAccessButtons must hold at most four non-empty keys,
        /// the number of slots in m_listOfButtons. Each Tag holds the matching value, which is read
        /// back as string[] on click.
        /// </summary>
        private void SetButtonVisibility()
        {
            // The counter and slot index restart at zero on every call, so a new dictionary fully
            // replaces the previous layout.
            m_buttonCounter = 0;
            int i = 0;
            if (ListOfQuickAccessButtons != null)
            {
                foreach (string buttonName in ListOfQuickAccessButtons.Keys)
                {
                    if (!String.IsNullOrEmpty(buttonName))
                    {
                        // Example: the keys "A", "", "B" fill slots 0 and 1 with the texts
                        // GetMessage returns for A and B. Slots 2 and 3 are hidden with height 0,
                        // and m_buttonCounter ends at 2.
                        m_listOfButtons[i].Visible = true;
                        m_listOfButtons[i].Tag = ListOfQuickAccessButtons[buttonName];
                        m_listOfButtons[i].Text = GetMessage(buttonName);
                        // Used rows get a 25 percent height and unused rows height 0, so the
                        // visible buttons share the table's height.
                        tlpButtons.RowStyles[i].Height = 25f;
                        i++;
                        m_buttonCounter++;
                    }
                }
            }

            while (i < 4)
            {
                m_listOfButtons[i].Visible = false;
                tlpButtons.RowStyles[i].Height = 0;
                i++;
            }
        }

        /// <summary>
        /// This replaces the array from the field initializer with one holding the designer
        /// buttons. It must run after InitializeComponent, or every slot would be null.
        /// </summary>
        private void LoadListOfButtons()
        {
            m_listOfButtons = new Button[4];
            m_listOfButtons[0] = m_btn1QuickAccess;
            m_listOfButtons[1] = m_btn2QuickAccess;
            m_listOfButtons[2] = m_btn3QuickAccess;
            m_listOfButtons[3] = m_btn4QuickAccess;
        }

        private void m_pbShowQuickMenu_Click(object sender, EventArgs e)
        {
            m_showQuickAccessMenu = true;
            // The panel starts just above the top edge so the animation slides it into view.
            // Opacity starts at 0 and rises each tick.
            m_pnlQuickAccess.Location = new Point(0, -m_pnlQuickAccess.Height);
            m_pnlQuickAccess.Visible = true;
            m_pnlQuickAccess.BringToFront();
            // The handle is hidden so it cannot start a second opening while the panel slides.
            m_pbShowQuickMenu.Visible = false;
            opacity = 0;
            m_pbHideQuickMenu.Visible = false;
            m_timerQuickAccess.Start();
        }

        /// <summary>
        /// Slides the quick-access panel 70 px per 10 ms tick, down when opening and up when
        /// closing, and changes its opacity by 35 per tick.
        /// </summary>
        private void m_timerQuickAccess_Tick(object sender, EventArgs e)
        {
            try
            {
                // Application.DoEvents below can run another Tick before this one ends; the flag
                // makes that nested tick skip its move.
                if (!m_block)
                {
                    m_block = true;
                    // The step is -70, which moves the panel up when closing; Math.Abs turns it
                    // into +70 when opening.
                    var value = -70;
                    if (m_showQuickAccessMenu)
                        value = Math.Abs(value);
                    m_pnlQuickAccess.Location = new Point(m_pnlQuickAccess.Location.X, m_pnlQuickAccess.Location.Y + value);
                    if (!m_showQuickAccessMenu)
                    {
                        // While closing, the support panel is carried upward with the quick panel
                        // once the quick panel reaches it.
                        if (m_pnlQuickAccess.Location.Y <= m_pnlSupportAccess.Location.Y)
                        {
                            m_pnlSupportAccess.Location = m_pnlQuickAccess.Location;
                        }
                    }

                    // Half the step, so opacity runs 0, 35, 70 and so on when opening, and 255,
                    // 220, 185 and so on when closing.
                    opacity += (value / 2);

                    m_pnlQuickAccess.SetOpacity(opacity);
                    Application.DoEvents();
                    if (m_showQuickAccessMenu)
                    {
                        // Opening ends at the vertically centred position, clamped to 0 when the
                        // panel is taller than the screen. Example: a 768-high screen and a
                        // 705-high panel give (768 - 705) / 2 = 31. Starting from -705 it takes 11
                        // ticks to reach 65, and then the panel is snapped back to 31 with opacity
                        // 255.
                        if (m_pnlQuickAccess.Location.Y >= Math.Max(Size.Height - m_pnlQuickAccess.Size.Height, 0) / 2)
                        {
                            m_timerQuickAccess.Stop();
                            m_pnlQuickAccess.SetOpacity(255);
                            m_pnlQuickAccess.Location = new Point(m_pnlQuickAccess.Location.X, Math.Max(Size.Height - m_pnlQuickAccess.Size.Height, 0) / 2);
                            m_pbHideQuickMenu.Visible = true;
                            // With no quick-access buttons configured, the support panel opens
                            // straight away.
                            if (ListOfQuickAccessButtons == null || (ListOfQuickAccessButtons != null && ListOfQuickAccessButtons.Count == 0))
                            {
                                // Called directly, with the support picture box as sender, just as
                                // if it had been clicked.
                                m_pbQuickAccessSupport_Click(m_pbQuickAccessSupport, new EventArgs());
                            }
                        }
                    }
                    else
                    {
                        // Closing ends only when the whole panel is above the top edge.
                        if (m_pnlQuickAccess.Location.Y + m_pnlQuickAccess.Height < 0)
                        {
                            // Example: from the centred Y of 31, eleven steps of 70 bring Y to
                            // -739, and -739 + 705 = -34 is below 0. After ten steps the sum is
                            // still 36.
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

        /// <summary>
        /// Keeps the hidden menu parked just above the top edge as the height changes.
        /// </summary>
        private void BaseScreen_Resize(object sender, EventArgs e)
        {
            if (!m_showQuickAccessMenu)
            {
                m_pnlQuickAccess.Location = new Point(0, -m_pnlQuickAccess.Height);
            }
            m_pbCog.Refresh();
        }

        private void m_pbHideQuickMenu_Click(object sender, EventArgs e)
        {
            m_showQuickAccessMenu = false;
            m_pbHideQuickMenu.Visible = false;
            // Starts fully opaque and fades while sliding up.
            opacity = 255;
            m_timerQuickAccess.Start();
        }

        private void m_btnQuickAccess_Click(object sender, EventArgs e)
        {
            // A null Tag still sends the reply, only without logging any entries.
            string[] buttons = (string[])((Button)sender).Tag;
            if (buttons != null)
            {
                foreach (string button in buttons)
                {
                    // One log entry for each element of the Tag array, each with the "QuickAccess
                    // " prefix.
                    LogButtonClicked("QuickAccess " + button); 
                }
            }
            // Disables the screen and stops the time limit before the reply is sent.
            PrepareToSendReply();
            // The Tag array is passed on unchanged, null included.
            BaseReplyChannel.QuickAccessMenuButtonClicked(buttons);
        }

        private void m_lblTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (!m_showQuickAccessMenu)
            {
                // Shows the handle only when the pointer is within 20 px of the title's horizontal
                // centre and in its top 30 px. This handler is also wired to MouseMove. Example: a
                // 1024-wide title accepts X from 493 to 531.
                if (e.X > m_lblTitle.Width / 2 - 20 && e.X < m_lblTitle.Width / 2 + 20 && e.Y < 30 )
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

        /// <summary>
        /// The support panel is put exactly over the quick panel, so the closing tick can carry
        /// both upward together.
        /// </summary>
        private void m_pbQuickAccessSupport_Click(object sender, EventArgs e)
        {
            LogButtonClicked("QuickAccess AccessSupport");
            m_pnlSupportAccess.Location = m_pnlQuickAccess.Location;
            m_pnlSupportAccess.Visible = true;
            m_pnlSupportAccess.BringToFront();
        }

        /// <summary>
        /// The image is chosen from the state before the flip: grey when turning the mode off, red
        /// when turning it on.
        /// </summary>
        private void m_pbCog_Click(object sender, EventArgs e)
        {
            this.m_pbCog.Image = CustomizeModeIsOn ? Properties.Resources.cog_grey : Properties.Resources.cog_red;
            CustomizeModeIsOn = !CustomizeModeIsOn;
        }
        

        private void BaseScreen_Enter(object sender, EventArgs e)
        {
            // The cog is repainted each time the screen gains focus, as it is on every resize.
            m_pbCog.Refresh();
        }

        /// <summary>
        /// Shows the given text as it is and synchronously, without a message lookup.
        /// </summary>
        public override void SetInitialErrorKey(string message)
        {
            // Unlike InitialErrorKey, nothing is stored here, so AfterCustomization will not show
            // this text again.
            NotifyInvalidInput(message);
        }

        /// <summary>
        /// Shows the initial error again after customization. Unlike OnLoad, this skips a key that
        /// is empty or whitespace.
        /// </summary>
        public override void AfterCustomization()
        {
            if (!string.IsNullOrWhiteSpace(m_initialErrorKey))
            {
                NotifyInvalidInput(GetMessage(m_initialErrorKey, m_initialErrorParams), m_showErrorAsync);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One-pixel separator lines at Y 708 and Y 80, bordering the toolbar and the 80-pixel
        /// title band.
        /// </summary>
        private Panel m_pnlSeparatorBottom;
        private Panel m_pnlSeparatorTop;
        /// <summary>
        /// Ten columns: columns 0 to 3 and 5 to 9 are 75 pixels wide and column 4 takes the
        /// remaining width. BaseScreen_BackColorChanged copies this bar's colour to every child,
        /// and ChangeSettingButtonToGrouping uses it as the group button's default colour.
        /// </summary>
        private TableLayoutPanel m_tblBottomBar;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The three timers were created with components as their container, so disposing it
            // disposes them. Child controls are disposed by the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_pnlSeparatorBottom = new Panel();
            m_pnlSeparatorTop = new Panel();
            m_tblBottomBar = new TableLayoutPanel();
            m_btnSettings = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btnGroup = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btnForward = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btnRefreshContent = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btnStop = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_progressBar = new Fensanix.Foundation.WinGui.ProgressBar();
            m_btnBack = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btnKeyBoard = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btnDelete = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btnTime = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_lblTitle = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            m_keyboard = new Fensanix.Foundation.WinGui.TouchScreen.AlphaNumericKeyboard();
            m_timerMaxScreenTime = new Timer(components);
            m_timerQuickAccess = new Timer(components);
            timer1 = new Timer(components);
            m_pnlQuickAccess = new ExtendedPanel();
            m_pbQuickAccessSupport = new TransparentPictureBox();
            tlpButtons = new TableLayoutPanel();
            m_btn4QuickAccess = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btn1QuickAccess = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btn2QuickAccess = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_btn3QuickAccess = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            m_pbHideQuickMenu = new TransparentPictureBox();
            m_pnlSupportAccess = new ExtendedPanel();
            m_tlpSupport = new TableLayoutPanel();
            m_pbHideQuickMenu2 = new TransparentPictureBox();
            m_pbCog = new TransparentPictureBox();
            m_pbShowQuickMenu = new TransparentPictureBox();
            m_tblBottomBar.SuspendLayout();
            m_pnlQuickAccess.SuspendLayout();
            ((ISupportInitialize)(m_pbQuickAccessSupport)).BeginInit();
            tlpButtons.SuspendLayout();
            ((ISupportInitialize)(m_pbHideQuickMenu)).BeginInit();
            m_pnlSupportAccess.SuspendLayout();
            m_tlpSupport.SuspendLayout();
            ((ISupportInitialize)(m_pbHideQuickMenu2)).BeginInit();
            ((ISupportInitialize)(m_pbCog)).BeginInit();
            ((ISupportInitialize)(m_pbShowQuickMenu)).BeginInit();
            SuspendLayout();
            // 
            // m_pnlSeparatorBottom
            // 
            m_pnlSeparatorBottom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_pnlSeparatorBottom.BackColor = ColorTranslator.FromHtml("#BCC3CA");
            m_pnlSeparatorBottom.Location = new Point(0, 708);
            m_pnlSeparatorBottom.Name = "m_pnlSeparatorBottom";
            m_pnlSeparatorBottom.Size = new Size(1024, 1);
            m_pnlSeparatorBottom.TabIndex = 24;
            // 
            // m_pnlSeparatorTop
            // 
            m_pnlSeparatorTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_pnlSeparatorTop.BackColor = ColorTranslator.FromHtml("#BCC3CA");
            m_pnlSeparatorTop.Location = new Point(0, 80);
            m_pnlSeparatorTop.Name = "m_pnlSeparatorTop";
            m_pnlSeparatorTop.Size = new Size(1024, 1);
            m_pnlSeparatorTop.TabIndex = 25;
            // 
            // m_tblBottomBar
            // 
            m_tblBottomBar.BackColor = ColorTranslator.FromHtml("#FFFFFF");
            m_tblBottomBar.ColumnCount = 10;
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            m_tblBottomBar.Controls.Add(m_btnSettings, 6, 0);
            m_tblBottomBar.Controls.Add(m_btnGroup, 6, 0);
            m_tblBottomBar.Controls.Add(m_btnForward, 8, 0);
            m_tblBottomBar.Controls.Add(m_btnRefreshContent, 7, 0);
            m_tblBottomBar.Controls.Add(m_btnStop, 1, 0);
            m_tblBottomBar.Controls.Add(m_progressBar, 4, 0);
            m_tblBottomBar.Controls.Add(m_btnBack, 0, 0);
            m_tblBottomBar.Controls.Add(m_btnKeyBoard, 2, 0);
            m_tblBottomBar.Controls.Add(m_btnDelete, 5, 0);
            m_tblBottomBar.Controls.Add(m_btnTime, 3, 0);
            m_tblBottomBar.Dock = DockStyle.Bottom;
            m_tblBottomBar.Location = new Point(0, 708);
            m_tblBottomBar.Name = "m_tblBottomBar";
            m_tblBottomBar.RowCount = 1;
            m_tblBottomBar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_tblBottomBar.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            m_tblBottomBar.Size = new Size(1024, 60);
            m_tblBottomBar.TabIndex = 26;
            // 
            // m_btnSettings
            // 
            m_btnSettings.AllowResizeOfFont = false;
            m_btnSettings.Anchor = AnchorStyles.None;
            m_btnSettings.FlatAppearance.BorderSize = 0;
            m_btnSettings.FlatStyle = FlatStyle.Flat;
            m_btnSettings.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnSettings.HideKey = null;
            m_btnSettings.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.preferences;
            m_btnSettings.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.preferences_disabled;
            m_btnSettings.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnSettings.LocalizationKey = null;
            m_btnSettings.Location = new Point(806, 3);
            m_btnSettings.MaximumSize = new Size(60, 54);
            m_btnSettings.MinimumFontSize = 8F;
            m_btnSettings.MinimumSize = new Size(60, 54);
            m_btnSettings.Name = "m_btnSettings";
            m_btnSettings.Size = new Size(60, 54);
            m_btnSettings.TabIndex = 28;
            m_btnSettings.UseVisualStyleBackColor = false;
            m_btnSettings.TabStop = false;
            m_btnSettings.Click += m_btnSettings_Click;
            // 
            // m_btnGroup
            // 
            m_btnGroup.AllowResizeOfFont = false;
            m_btnGroup.Anchor = AnchorStyles.None;
            m_btnGroup.FlatAppearance.BorderSize = 0;
            m_btnGroup.FlatStyle = FlatStyle.Flat;
            m_btnGroup.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnGroup.HideKey = null;
            m_btnGroup.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.text_align_justified;
            m_btnGroup.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.text_align_justified_DISABLED;
            m_btnGroup.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnGroup.LocalizationKey = null;
            m_btnGroup.Location = new Point(806, 3);
            m_btnGroup.MaximumSize = new Size(60, 54);
            m_btnGroup.MinimumFontSize = 8F;
            m_btnGroup.MinimumSize = new Size(60, 54);
            m_btnGroup.Name = "m_btnGroup";
            m_btnGroup.Size = new Size(60, 54);
            m_btnGroup.TabIndex = 28;
            m_btnGroup.UseVisualStyleBackColor = false;
            m_btnGroup.Visible = false;
            m_btnGroup.TabStop = false;
            m_btnGroup.Click += m_btnGroup_Click;
            // 
            // m_btnForward
            // 
            m_btnForward.AllowResizeOfFont = false;
            m_btnForward.Anchor = AnchorStyles.Right;
            m_btnForward.FlatAppearance.BorderSize = 0;
            m_btnForward.FlatStyle = FlatStyle.Flat;
            m_btnForward.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnForward.HideKey = null;
            m_btnForward.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.nav_right_blue;
            m_btnForward.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.nav_right_blue_disabled;
            m_btnForward.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnForward.LocalizationKey = null;
            m_btnForward.Location = new Point(961, 3);
            m_btnForward.MaximumSize = new Size(60, 54);
            m_btnForward.MinimumFontSize = 8F;
            m_btnForward.MinimumSize = new Size(60, 54);
            m_btnForward.Name = "m_btnForward";
            m_btnForward.Size = new Size(60, 54);
            m_btnForward.TabIndex = 0;
            m_btnForward.TabStop = false;
            m_btnForward.UseVisualStyleBackColor = false;
            m_btnForward.Click += m_btnForward_Click;
            // 
            // m_btnRefreshContent
            // 
            m_btnRefreshContent.AllowResizeOfFont = false;
            m_btnRefreshContent.Anchor = AnchorStyles.None;
            m_btnRefreshContent.FlatAppearance.BorderSize = 0;
            m_btnRefreshContent.FlatStyle = FlatStyle.Flat;
            m_btnRefreshContent.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnRefreshContent.HideKey = null;
            m_btnRefreshContent.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.refresh;
            m_btnRefreshContent.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.refresh_disabled;
            m_btnRefreshContent.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnRefreshContent.LocalizationKey = null;
            m_btnRefreshContent.Location = new Point(881, 3);
            m_btnRefreshContent.MaximumSize = new Size(60, 54);
            m_btnRefreshContent.MinimumFontSize = 8F;
            m_btnRefreshContent.MinimumSize = new Size(60, 54);
            m_btnRefreshContent.Name = "m_btnRefreshContent";
            m_btnRefreshContent.Size = new Size(60, 54);
            m_btnRefreshContent.TabIndex = 3;
            m_btnRefreshContent.TabStop = false;
            m_btnRefreshContent.UseVisualStyleBackColor = false;
            m_btnRefreshContent.Click += m_btnRefreshContent_Click;
            // 
            // m_btnStop
            // 
            m_btnStop.AllowResizeOfFont = false;
            m_btnStop.Anchor = AnchorStyles.None;
            m_btnStop.FlatAppearance.BorderSize = 0;
            m_btnStop.FlatStyle = FlatStyle.Flat;
            m_btnStop.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnStop.HideKey = null;
            m_btnStop.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.stop;
            m_btnStop.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.stop_disabled;
            m_btnStop.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnStop.LocalizationKey = null;
            m_btnStop.Location = new Point(82, 3);
            m_btnStop.MaximumSize = new Size(60, 54);
            m_btnStop.MinimumFontSize = 8F;
            m_btnStop.MinimumSize = new Size(60, 54);
            m_btnStop.Name = "m_btnStop";
            m_btnStop.Size = new Size(60, 54);
            m_btnStop.TabStop = false;
            m_btnStop.UseVisualStyleBackColor = false;
            m_btnStop.Click += m_btnStop_Click;
            // 
            // m_progressBar
            // 
            m_progressBar.Dock = DockStyle.Fill;
            m_progressBar.Enabled = false;
            m_progressBar.ForeColor = ColorTranslator.FromHtml("#0AA85F");
            m_progressBar.Location = new Point(303, 3);
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Size = new Size(418, 54);
            m_progressBar.TabIndex = 27;
            m_progressBar.Visible = false;
            // 
            // m_btnBack
            // 
            m_btnBack.AllowResizeOfFont = false;
            m_btnBack.Anchor = AnchorStyles.Left;
            m_btnBack.FlatAppearance.BorderSize = 0;
            m_btnBack.FlatStyle = FlatStyle.Flat;
            m_btnBack.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnBack.HideKey = null;
            m_btnBack.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.nav_left_blue;
            m_btnBack.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.nav_left_blue_disabled;
            m_btnBack.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnBack.LocalizationKey = null;
            m_btnBack.Location = new Point(3, 3);
            m_btnBack.MaximumSize = new Size(60, 54);
            m_btnBack.MinimumFontSize = 8F;
            m_btnBack.MinimumSize = new Size(60, 54);
            m_btnBack.Name = "m_btnBack";
            m_btnBack.Size = new Size(60, 54);
            m_btnBack.TabIndex = 1;
            m_btnBack.TabStop = false;
            m_btnBack.UseVisualStyleBackColor = false;
            m_btnBack.Click += m_btnBack_Click;
            // 
            // m_btnKeyBoard
            // 
            m_btnKeyBoard.AllowResizeOfFont = false;
            m_btnKeyBoard.Anchor = AnchorStyles.None;
            m_btnKeyBoard.FlatAppearance.BorderSize = 0;
            m_btnKeyBoard.FlatStyle = FlatStyle.Flat;
            m_btnKeyBoard.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnKeyBoard.HideKey = null;
            m_btnKeyBoard.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.keyboard;
            m_btnKeyBoard.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.keyboard_DISABLED;
            m_btnKeyBoard.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnKeyBoard.LocalizationKey = null;
            m_btnKeyBoard.Location = new Point(157, 3);
            m_btnKeyBoard.MaximumSize = new Size(60, 54);
            m_btnKeyBoard.MinimumFontSize = 8F;
            m_btnKeyBoard.MinimumSize = new Size(60, 54);
            m_btnKeyBoard.Name = "m_btnKeyBoard";
            m_btnKeyBoard.Size = new Size(60, 54);
            m_btnKeyBoard.TabIndex = 28;
            m_btnKeyBoard.UseVisualStyleBackColor = false;
            m_btnKeyBoard.TabStop = false;
            m_btnKeyBoard.Click += m_btnKeyBoard_Click;
            // 
            // m_btnDelete
            // 
            m_btnDelete.AllowResizeOfFont = false;
            m_btnDelete.Anchor = AnchorStyles.None;
            m_btnDelete.FlatAppearance.BorderSize = 0;
            m_btnDelete.FlatStyle = FlatStyle.Flat;
            m_btnDelete.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnDelete.HideKey = null;
            m_btnDelete.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.delete;
            m_btnDelete.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.delete_disabled;
            m_btnDelete.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnDelete.LocalizationKey = null;
            m_btnDelete.Location = new Point(731, 3);
            m_btnDelete.MaximumSize = new Size(60, 54);
            m_btnDelete.MinimumFontSize = 8F;
            m_btnDelete.MinimumSize = new Size(60, 54);
            m_btnDelete.Name = "m_btnDelete";
            m_btnDelete.Size = new Size(60, 54);
            m_btnDelete.TabIndex = 28;
            m_btnDelete.TabStop = false;
            m_btnDelete.UseVisualStyleBackColor = false;
            m_btnDelete.Click += m_btnDelete_Click;
            // 
            // m_btnTime
            // 
            m_btnTime.AllowResizeOfFont = false;
            m_btnTime.Anchor = AnchorStyles.None;
            m_btnTime.FlatAppearance.BorderSize = 0;
            m_btnTime.FlatStyle = FlatStyle.Flat;
            m_btnTime.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnTime.HideKey = null;
            m_btnTime.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.stopwatch;
            m_btnTime.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.stopwatch_DISABLED;
            m_btnTime.BackgroundImageLayout = ImageLayout.Zoom;
            m_btnTime.LocalizationKey = null;
            m_btnTime.Location = new Point(232, 3);
            m_btnTime.MaximumSize = new Size(60, 54);
            m_btnTime.MinimumFontSize = 8F;
            m_btnTime.MinimumSize = new Size(60, 54);
            m_btnTime.Name = "m_btnTime";
            m_btnTime.Size = new Size(60, 54);
            m_btnTime.TabIndex = 28;
            m_btnTime.TabStop = false;
            m_btnTime.UseVisualStyleBackColor = false;
            m_btnTime.Click += m_btnTime_Click;
            // 
            // m_lblTitle
            // 
            m_lblTitle.Dock = DockStyle.Top;
            m_lblTitle.LocalizationKey = null;
            m_lblTitle.Location = new Point(0, 0);
            m_lblTitle.Margin = new Padding(0);
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size(1024, 80);
            m_lblTitle.Style = Fensanix.Foundation.WinGui.LabelStyle.Header;
            m_lblTitle.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lblTitle.TabIndex = 8;
            m_lblTitle.Text = "Screen Title Comes Here";
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.UseMnemonic = false;
            m_lblTitle.MouseDown += m_lblTitle_MouseDown;
            m_lblTitle.MouseMove += m_lblTitle_MouseDown;
            // 
            // m_keyboard
            // 
            m_keyboard.Anchor = AnchorStyles.Bottom;
            m_keyboard.BackColor = Color.Transparent;
            m_keyboard.Location = new Point(35, 302);
            m_keyboard.Name = "m_keyboard";
            m_keyboard.Size = new Size(955, 357);
            m_keyboard.TabIndex = 27;
            m_keyboard.Visible = false;
            // 
            // m_timerMaxScreenTime
            // 
            m_timerMaxScreenTime.Interval = 1000;
            m_timerMaxScreenTime.Tick += m_timerMaxScreenTime_Tick;
            // 
            // m_timerQuickAccess
            // 
            m_timerQuickAccess.Interval = 10;
            m_timerQuickAccess.Tick += m_timerQuickAccess_Tick;
            // 
            // m_pnlQuickAccess
            // 
            m_pnlQuickAccess.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_pnlQuickAccess.BackColor = Color.FromArgb(64, 64, 64);
            m_pnlQuickAccess.Controls.Add(m_pbQuickAccessSupport);
            m_pnlQuickAccess.Controls.Add(tlpButtons);
            m_pnlQuickAccess.Controls.Add(m_pbHideQuickMenu);
            m_pnlQuickAccess.CornerSize = 21;
            m_pnlQuickAccess.Location = new Point(0, -705);
            m_pnlQuickAccess.Name = "m_pnlQuickAccess";
            m_pnlQuickAccess.Size = new Size(1024, 705);
            m_pnlQuickAccess.TabIndex = 29;
            m_pnlQuickAccess.Visible = false;
            // 
            // m_pbQuickAccessSupport
            // 
            m_pbQuickAccessSupport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_pbQuickAccessSupport.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.help2;
            m_pbQuickAccessSupport.LocalizationKey = null;
            m_pbQuickAccessSupport.Location = new Point(944, 653);
            m_pbQuickAccessSupport.Name = "m_pbQuickAccessSupport";
            m_pbQuickAccessSupport.Size = new Size(49, 46);
            m_pbQuickAccessSupport.TabIndex = 27;
            m_pbQuickAccessSupport.TabStop = false;
            m_pbQuickAccessSupport.Click += m_pbQuickAccessSupport_Click;
            // 
            // tlpButtons
            // 
            tlpButtons.Anchor = AnchorStyles.None;
            tlpButtons.ColumnCount = 1;
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpButtons.Controls.Add(m_btn4QuickAccess, 0, 3);
            tlpButtons.Controls.Add(m_btn1QuickAccess, 0, 0);
            tlpButtons.Controls.Add(m_btn2QuickAccess, 0, 1);
            tlpButtons.Controls.Add(m_btn3QuickAccess, 0, 2);
            tlpButtons.Location = new Point(202, 50);
            tlpButtons.Name = "tlpButtons";
            tlpButtons.RowCount = 4;
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpButtons.Size = new Size(615, 588);
            tlpButtons.TabIndex = 26;
            // 
            // m_btn4QuickAccess
            // 
            m_btn4QuickAccess.AllowResizeOfFont = false;
            m_btn4QuickAccess.Anchor = AnchorStyles.None;
            m_btn4QuickAccess.FlatStyle = FlatStyle.Flat;
            m_btn4QuickAccess.Font = new System.Drawing.Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_btn4QuickAccess.HideKey = null;
            m_btn4QuickAccess.LocalizationKey = null;
            m_btn4QuickAccess.Location = new Point(80, 462);
            m_btn4QuickAccess.MinimumFontSize = 8F;
            m_btn4QuickAccess.Name = "m_btn4QuickAccess";
            m_btn4QuickAccess.Size = new Size(454, 105);
            m_btn4QuickAccess.TabIndex = 3;
            m_btn4QuickAccess.TabStop = false;
            m_btn4QuickAccess.Text = "button4";
            m_btn4QuickAccess.TextAlign = ContentAlignment.MiddleCenter;
            m_btn4QuickAccess.UseMnemonic = false;
            m_btn4QuickAccess.UseVisualStyleBackColor = false;
            m_btn4QuickAccess.Click += m_btnQuickAccess_Click;
            // 
            // m_btn1QuickAccess
            // 
            m_btn1QuickAccess.AllowResizeOfFont = false;
            m_btn1QuickAccess.Anchor = AnchorStyles.None;
            m_btn1QuickAccess.FlatStyle = FlatStyle.Flat;
            m_btn1QuickAccess.Font = new System.Drawing.Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_btn1QuickAccess.HideKey = null;
            m_btn1QuickAccess.LocalizationKey = null;
            m_btn1QuickAccess.Location = new Point(80, 21);
            m_btn1QuickAccess.MinimumFontSize = 8F;
            m_btn1QuickAccess.Name = "m_btn1QuickAccess";
            m_btn1QuickAccess.Size = new Size(454, 104);
            m_btn1QuickAccess.TabIndex = 0;
            m_btn1QuickAccess.TabStop = false;
            m_btn1QuickAccess.Text = "button1";
            m_btn1QuickAccess.TextAlign = ContentAlignment.MiddleCenter;
            m_btn1QuickAccess.UseMnemonic = false;
            m_btn1QuickAccess.UseVisualStyleBackColor = false;
            m_btn1QuickAccess.Click += m_btnQuickAccess_Click;
            // 
            // m_btn2QuickAccess
            // 
            m_btn2QuickAccess.AllowResizeOfFont = false;
            m_btn2QuickAccess.Anchor = AnchorStyles.None;
            m_btn2QuickAccess.FlatStyle = FlatStyle.Flat;
            m_btn2QuickAccess.Font = new System.Drawing.Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_btn2QuickAccess.HideKey = null;
            m_btn2QuickAccess.LocalizationKey = null;
            m_btn2QuickAccess.Location = new Point(80, 168);
            m_btn2QuickAccess.MinimumFontSize = 8F;
            m_btn2QuickAccess.Name = "m_btn2QuickAccess";
            m_btn2QuickAccess.Size = new Size(454, 104);
            m_btn2QuickAccess.TabIndex = 1;
            m_btn2QuickAccess.TabStop = false;
            m_btn2QuickAccess.Text = "button2";
            m_btn2QuickAccess.TextAlign = ContentAlignment.MiddleCenter;
            m_btn2QuickAccess.UseMnemonic = false;
            m_btn2QuickAccess.UseVisualStyleBackColor = false;
            m_btn2QuickAccess.Click += m_btnQuickAccess_Click;
            // 
            // m_btn3QuickAccess
            // 
            m_btn3QuickAccess.AllowResizeOfFont = false;
            m_btn3QuickAccess.Anchor = AnchorStyles.None;
            m_btn3QuickAccess.FlatStyle = FlatStyle.Flat;
            m_btn3QuickAccess.Font = new System.Drawing.Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_btn3QuickAccess.HideKey = null;
            m_btn3QuickAccess.LocalizationKey = null;
            m_btn3QuickAccess.Location = new Point(80, 315);
            m_btn3QuickAccess.MinimumFontSize = 8F;
            m_btn3QuickAccess.Name = "m_btn3QuickAccess";
            m_btn3QuickAccess.Size = new Size(454, 104);
            m_btn3QuickAccess.TabIndex = 2;
            m_btn3QuickAccess.TabStop = false;
            m_btn3QuickAccess.Text = "button3";
            m_btn3QuickAccess.TextAlign = ContentAlignment.MiddleCenter;
            m_btn3QuickAccess.UseMnemonic = false;
            m_btn3QuickAccess.UseVisualStyleBackColor = false;
            m_btn3QuickAccess.Click += m_btnQuickAccess_Click;
            // 
            // m_pbHideQuickMenu
            // 
            m_pbHideQuickMenu.Anchor = AnchorStyles.Bottom;
            m_pbHideQuickMenu.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.navigate_open_48;
            m_pbHideQuickMenu.LocalizationKey = null;
            m_pbHideQuickMenu.Location = new Point(489, 659);
            m_pbHideQuickMenu.Name = "m_pbHideQuickMenu";
            m_pbHideQuickMenu.Size = new Size(47, 43);
            m_pbHideQuickMenu.TabIndex = 26;
            m_pbHideQuickMenu.TabStop = false;
            m_pbHideQuickMenu.Click += m_pbHideQuickMenu_Click;
            // 
            // m_pnlSupportAccess
            // 
            m_pnlSupportAccess.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_pnlSupportAccess.BackColor = Color.FromArgb(64, 64, 64);
            m_pnlSupportAccess.Controls.Add(m_tlpSupport);
            m_pnlSupportAccess.Controls.Add(m_pbHideQuickMenu2);
            m_pnlSupportAccess.CornerSize = 21;
            m_pnlSupportAccess.Location = new Point(0, -705);
            m_pnlSupportAccess.Name = "m_pnlSupportAccess";
            m_pnlSupportAccess.Size = new Size(1024, 705);
            m_pnlSupportAccess.TabIndex = 30;
            m_pnlSupportAccess.Visible = false;
            // 
            // m_tlpSupport
            // 
            m_tlpSupport.Anchor = AnchorStyles.None;
            m_tlpSupport.ColumnCount = 1;
            m_tlpSupport.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlpSupport.Location = new Point(202, 50);
            m_tlpSupport.Name = "m_tlpSupport";
            m_tlpSupport.RowCount = 4;
            m_tlpSupport.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            m_tlpSupport.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            m_tlpSupport.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            m_tlpSupport.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            m_tlpSupport.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            m_tlpSupport.Size = new Size(615, 588);
            m_tlpSupport.TabIndex = 26;
            // 
            // m_pbHideQuickMenu2
            // 
            m_pbHideQuickMenu2.Anchor = AnchorStyles.Bottom;
            m_pbHideQuickMenu2.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.navigate_open_48;
            m_pbHideQuickMenu2.LocalizationKey = null;
            m_pbHideQuickMenu2.Location = new Point(489, 666);
            m_pbHideQuickMenu2.Name = "m_pbHideQuickMenu2";
            m_pbHideQuickMenu2.Size = new Size(47, 43);
            m_pbHideQuickMenu2.TabIndex = 26;
            m_pbHideQuickMenu2.TabStop = false;
            m_pbHideQuickMenu2.Click += m_pbHideQuickMenu_Click;
            // 
            // m_pbCog
            // 
            m_pbCog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_pbCog.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cog_grey;
            m_pbCog.LocalizationKey = null;
            m_pbCog.Location = new Point(968, 13);
            m_pbCog.Name = "m_pbCog";
            m_pbCog.Size = new Size(48, 48);
            m_pbCog.TabIndex = 31;
            m_pbCog.TabStop = false;
            m_pbCog.Click += m_pbCog_Click;
            // 
            // m_pbShowQuickMenu
            // 
            m_pbShowQuickMenu.Anchor = AnchorStyles.Top;
            m_pbShowQuickMenu.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.navigate_close48;
            m_pbShowQuickMenu.LocalizationKey = null;
            m_pbShowQuickMenu.Location = new Point(489, -9);
            m_pbShowQuickMenu.Name = "m_pbShowQuickMenu";
            m_pbShowQuickMenu.Size = new Size(47, 40);
            m_pbShowQuickMenu.TabIndex = 28;
            m_pbShowQuickMenu.TabStop = false;
            m_pbShowQuickMenu.Visible = false;
            m_pbShowQuickMenu.Click += m_pbShowQuickMenu_Click;
            // 
            // BaseScreen
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = ColorTranslator.FromHtml("#ECECEE");
            Controls.Add(m_pbCog);
            Controls.Add(m_pbShowQuickMenu);
            Controls.Add(m_keyboard);
            Controls.Add(m_pnlSeparatorBottom);
            Controls.Add(m_tblBottomBar);
            Controls.Add(m_pnlSeparatorTop);
            Controls.Add(m_lblTitle);
            Controls.Add(m_pnlSupportAccess);
            Controls.Add(m_pnlQuickAccess);
            Name = "BaseScreen";
            Size = new Size(1024, 768);
            BackColorChanged += BaseScreen_BackColorChanged;
            Enter += BaseScreen_Enter;
            Resize += BaseScreen_Resize;
            m_tblBottomBar.ResumeLayout(false);
            m_pnlQuickAccess.ResumeLayout(false);
            ((ISupportInitialize)(m_pbQuickAccessSupport)).EndInit();
            tlpButtons.ResumeLayout(false);
            ((ISupportInitialize)(m_pbHideQuickMenu)).EndInit();
            m_pnlSupportAccess.ResumeLayout(false);
            m_tlpSupport.ResumeLayout(false);
            m_keyboardStyle = KeyboardStyle.CompleteKeyboard;
            m_keyboardAlignment = ContentAlignment.TopLeft;
            ((ISupportInitialize)(m_pbHideQuickMenu2)).EndInit();
            ((ISupportInitialize)(m_pbCog)).EndInit();
            ((ISupportInitialize)(m_pbShowQuickMenu)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}

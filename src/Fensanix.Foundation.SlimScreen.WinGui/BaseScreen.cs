/*
 * Base WinForms control for workflow screens. The constructor reads back colours and barcode mode
 * from app settings. ScreenInitBegin records the workflow and screen ids that later steps use.
 * When customization is active at runtime, SetComponentValues writes customized text into named
 * controls, and HandleDefaultButtonClick starts a one-shot timer that clicks configured default
 * buttons. The static customization flags and ParentControl are shared by every screen instance.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.WinGui.Providers;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
	public class BaseScreen : UserControl, ILocalizableScreen, IScreenInitialize
	{
		/// <summary>
		/// Holds the message text that SetComponentValues writes when a customization value count
		/// does not match its controls. While it is non-null, HandleDefaultButtonClick does not
		/// load default buttons from the provider.
		/// </summary>
		protected string m_initialErrorKey;

		/// <summary>
		/// Static, so setting it on one screen affects all screens.
		/// </summary>
		private static bool s_doNotUseCustomization;
		private static bool s_isCustomizable;
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private bool m_useBarcodeAltMode;

		private Timer m_clickTimer;
		private List<Button> m_buttonsToClick;
		private CustomizationProvider m_customizationProvider = new CustomizationProvider();
		public int DefaultButtonClickTimeout;
		private IContainer components;

		public virtual void ShowTextBoxNotificationIconIfNeeded()
		{ }

		public bool HasInitialErrorKey => !string.IsNullOrWhiteSpace(m_initialErrorKey);
		public string WorkflowId { get; private set; }
		public string ScreenId { get; private set; }
		public static bool BackWasPressed { get; set; }

		/// <summary>
		/// The returned object which is filled during run of screen.
		/// </summary>
		public IBaseScreenReply BaseReplyChannel { get; set; }
		public static bool DoNotUseCustomization
		{
			// True when the flag was set or the client start-up values have a null or empty
			// Customizations list. The setter stores only the flag.
			get => s_doNotUseCustomization || (Foundation.Data.Sbo.DataObjects.StartUpValues.GetStartUpValuesForClient().Customizations?.Count ?? 0) == 0;
			set
			{
				s_doNotUseCustomization = value;
			}
		}
		public static bool IsCustomizable
		{
			// Requires the flag unset, s_isCustomizable set and a non-null Customizations list; an
			// empty list still counts.
			get => !s_doNotUseCustomization && s_isCustomizable && Foundation.Data.Sbo.DataObjects.StartUpValues.GetStartUpValuesForClient().Customizations != null;
			set
			{
				s_isCustomizable = value;
			}
		}

		protected bool CustomizeModeIsOn
		{
			get => m_customizationProvider.GetCustomizeModeIsOn();
			// Passes Clicked as the handler, so while customize mode is on a control click opens
			// the customization window for that control.
			set => m_customizationProvider.SetCustomizeModeIsOn(value, this, Clicked);
		}

		[DefaultValue(true)]
		public bool AllowKeyInterception { get; set; } = true;

		public Color ErrorBackColor { get; set; } = ColorTranslator.FromHtml("#FBCFAD");
		public Color MessageBackColor { get; set; } = ColorTranslator.FromHtml("#ECECEE");
		public Color ScreenMenuBackColor { get; set; } = ColorTranslator.FromHtml("#ECECEE");
		public TordeniaDictionary<string, string[]> ListOfQuickAccessButtons { get; set; }
		public List<string> DefaultButtonIdsToClick = new List<string>();

		public string CallingWorkflow { get; set; }

		public BaseScreen()
		{
			InitializeComponent();
			try
			{
				// Each setting overrides its default colour only when present. If FromHtml throws
				// on a malformed value, the error is logged and colours after the failing one keep
				// their defaults.
				var webViewErrorBackColorInHtml = ConfigurationManager.AppSettings["Fensanix.Error.BackColorHtml"];
				var webViewMessageBackColorInHtml = ConfigurationManager.AppSettings["Fensanix.Message.BackColorHtml"];
				var webViewScreenMenuBackColorInHtml = ConfigurationManager.AppSettings["Fensanix.Screen.Menu.BackColorHtml"];
				if (!string.IsNullOrEmpty(webViewErrorBackColorInHtml))
				{
					ErrorBackColor = ColorTranslator.FromHtml(webViewErrorBackColorInHtml);
				}
				if (!string.IsNullOrEmpty(webViewMessageBackColorInHtml))
				{
					MessageBackColor = ColorTranslator.FromHtml(webViewMessageBackColorInHtml);
				}
				if (!string.IsNullOrEmpty(webViewScreenMenuBackColorInHtml))
				{
					ScreenMenuBackColor = ColorTranslator.FromHtml(webViewScreenMenuBackColorInHtml);
				}
			}
			catch (Exception e)
			{
				s_log.Error("BackColor", e);
			}
			// A missing or unparsable setting leaves alt mode off.
			if (!bool.TryParse(ConfigurationManager.AppSettings["Fensanix.Barcode.UseAltModeForBarcode"], out m_useBarcodeAltMode))
			{
				m_useBarcodeAltMode = false;
			}
		}

		/// <summary>
		/// Recursively collects descendants whose exact runtime type equals type; subclasses do not
		/// match and the starting control is excluded. The result is deferred, so the tree is
		/// walked again each time it is enumerated.
		/// </summary>
		protected IEnumerable<Control> GetAll(Control control, System.Type type)
		{
			var controls = control.Controls.Cast<Control>();

			return controls.SelectMany(ctrl => GetAll(ctrl, type))
									  .Concat(controls)
									  .Where(c => c.GetType() == type);
		}

		protected void SetMessageWindowLocation(Form messageWindow)
		{
			// Centres on the shared ParentControl when one is set, otherwise on this screen. For
			// example, Width 800 and window width 400 give X = origin + 200; a window wider than
			// the panel gets a negative offset.
			Point screenPoint = ParentControl != null ? ParentControl.PointToScreen(new Point(0, 0)) : PointToScreen(new Point(0, 0));
			// There might be case that the messageWindow has bigger width/height than the panel.
			// In that case the location must be updated to prevent window start to be off the screen.
			_ = messageWindow.AccessibilityObject;

			int locationX = screenPoint.X + (Width - messageWindow.Width) / 2;
			int locationY = screenPoint.Y + (Height - messageWindow.Height) / 2;
			messageWindow.Location = new Point(locationX, locationY);
		}

		[DefaultValue(false)]
		protected bool UseBarcodeAltMode => m_useBarcodeAltMode;

		public virtual void InterceptKeyDown(KeyEventArgs e) { }
		public virtual void InterceptKeyPress(KeyPressEventArgs e) { }
		public virtual void InterceptKeyUp(KeyEventArgs e) { }

		public Localizer ScreenLocalizer { get; set; }

		/// <summary>
		/// Gets the message from localizer for a given resource key.
		/// </summary>
		/// <param name="localizationKey">The resource key of the message.</param>
		/// <returns>The message.</returns>
		public string GetMessage(string localizationKey)
		{
			return LocalizerHelper.GetMessage(ScreenLocalizer, localizationKey);
		}

		/// <summary>
		/// Gets the message from localizer for a given resource key, formated using <paramref name="args"/>.
		/// </summary>
		/// <param name="localizationKey">The resource key of the message format string.</param>
		/// <param name="args">The arguments used to format the message.</param>
		/// <returns>The formatted string.</returns>
		public string GetMessage(string localizationKey, params object[] args)
		{
			return LocalizerHelper.GetMessage(ScreenLocalizer, localizationKey, args);
		}

		public ScreenInitializeReason ActiveScreenInitialize { get; private set; }

		public static Panel ParentControl { get; internal set; }

		/// <summary>
		/// Overrides should call base so that ScreenId and WorkflowId are set before customization
		/// lookups use them.
		/// </summary>
		public virtual void ScreenInitBegin(ScreenInitializeReason reason, string workflowId, string screenId)
		{
			ActiveScreenInitialize = reason;
			ScreenId = screenId;
			WorkflowId = workflowId;
		}
		protected delegate void ScreenInitDelegate(ScreenInitializeReason reason);

		public virtual void ScreenInitEnd(ScreenInitializeReason reason)
		{
			ActiveScreenInitialize = ScreenInitializeReason.None;
		}

		public virtual void ScreenShown()
		{ }

		private void Clicked(object sender, EventArgs e)
		{
			// Resolves the clicked control's custom id from this screen and opens the
			// customization dialog for it.
			NotifyCustomizationScreen(WorkflowId, ScreenId, this.GetCustomControlId(sender as Control), sender as Control);
		}
		protected virtual void NotifyCustomizationScreen(string workflowId, string screenId, string customControlId, Control sender)
		{
			CustomizationWindow window = new CustomizationWindow(workflowId, screenId, customControlId, sender);
			ScreenLocalizer?.LocalizeControl(window);
			window.ShowDialog();
		}

		/// <summary>
		/// Linear search over the provider's control list; returns the first id match, or null.
		/// </summary>
		public Control GetControlWithId(string id)
		{
			var list = m_customizationProvider.GetAllControls(this);
			foreach (Control control in list)
			{
				if (this.GetCustomControlId(control) == id)
				{
					return control;
				}
			}
		
			return null;
		}

		/// <summary>
		/// Runs only when customization is active at runtime (neither flag set). Ids already set by
		/// SetComponentValues take precedence over the provider. The timer starts only when at
		/// least one button resolves and the timeout is positive; seconds become milliseconds, so 5
		/// gives 5000.
		/// </summary>
		public void HandleDefaultButtonClick()
		{
			if (!DoNotUseCustomization && !IsCustomizable)
			{
				if (m_initialErrorKey == null && DefaultButtonIdsToClick.Count == 0)
				{
					// The out argument writes the DefaultButtonClickTimeout field directly.
					CustomizationProvider.TryGetDefaultButtonWithNonZeroTime(WorkflowId, ScreenId, out string buttonsToClick, out DefaultButtonClickTimeout);
					SetDefaultButtonIds(buttonsToClick);
				}
				if (DefaultButtonIdsToClick.Count > 0)
				{
					m_buttonsToClick = new List<Button>();
					m_buttonsToClick = GetButtonsFromIds(DefaultButtonIdsToClick);
					if (m_buttonsToClick.Count > 0 && DefaultButtonClickTimeout > 0)
					{
						m_clickTimer = new Timer();
						m_clickTimer.Tick += ClickTimer_Tick;
						m_clickTimer.Interval = DefaultButtonClickTimeout * 1000;
						m_clickTimer.Start();
					}
				}
			}
		}

		/// <summary>
		/// Keeps the order of the ids. Ids that resolve to nothing, or to a control that is not a
		/// Button, are logged and skipped.
		/// </summary>
		public List<Button> GetButtonsFromIds(List<string> buttonIdsToClick)
		{
			List<Button> buttonsList = new List<Button>();
			for (int i = 0; i < buttonIdsToClick.Count; i++)
			{
				Button b = GetControlWithId(buttonIdsToClick[i]) as Button;
				if (b != null)
				{
					buttonsList.Add(b);
				}
				else
				{
					s_log.Debug($"Not found button with Id {buttonIdsToClick[i]} on screen {ScreenId} in the {WorkflowId} flow");
				}
			}
			return buttonsList;
		}

		protected void StopTimer()
		{
			m_clickTimer?.Stop();
		}

		/// <summary>
		/// One-shot: the timer is stopped and dropped before the buttons are clicked in list order.
		/// </summary>
		private void ClickTimer_Tick(object sender, EventArgs e)
		{
			m_clickTimer.Stop();
			m_clickTimer = null;
			foreach (var button in m_buttonsToClick)
			{
				button.PerformClick();
			}
		}

		private void SetValue(string controlName, string value)
		{
			Control control = this.GetControlByName(controlName);
			control.Text = value;
		}

		/// <summary>
		/// Reads the DefaultButton and DefaultButtonClickTimeout entries first. Each entry whose
		/// key names controls is then split on '|', and part i goes to control i, so "A|B" fills
		/// two controls. Keys with no matching controls are ignored.
		/// </summary>
		public void SetComponentValues(TordeniaDictionary<string, string> customizedValues)
		{
			if (customizedValues == null)
			{
				return;
			}
			customizedValues.TryGetValue("DefaultButton", out string buttonsToClick);
			customizedValues.TryGetValue("DefaultButtonClickTimeout", out string timeout);
			SetDefaultButtonIds(buttonsToClick);
			if (DefaultButtonIdsToClick.Count > 0)
			{
				// On failure TryParse sets the timeout to 0, so HandleDefaultButtonClick will not
				// start the timer.
				if(!int.TryParse(timeout, out DefaultButtonClickTimeout))
				{
					s_log.Debug($"{timeout} is not a valid timeout for default button(s) {buttonsToClick}");
				}
			}
			TordeniaDictionary<string, List<Control>> controlsForFlags = this.GetControlsByNameForValueUpdate();
			foreach (var kvp in customizedValues)
			{
				string[] valuesForVariables = kvp.Value.Split(new[] { '|' });
				List<Control> controlsListForCustomization;
				if (controlsForFlags.TryGetValue(kvp.Key, out controlsListForCustomization))
				{
					if (valuesForVariables.Length != controlsListForCustomization.Count)
					{
						// Returns at the first mismatch; entries applied earlier stay applied.
						m_initialErrorKey = $"Customization {kvp.Value} can not be added to {kvp.Key}. It needs {valuesForVariables.Length} instances but has only {controlsListForCustomization.Count}";
						return;
					}
					for (int i = 0; i < valuesForVariables.Length; i++)
					{
						controlsListForCustomization[i].Text = valuesForVariables[i];
					}
				}
			}
		}

		/// <summary>
		/// Splits on commas and trims, so " ok , cancel" gives ["ok", "cancel"]. A null argument
		/// leaves the current list unchanged.
		/// </summary>
		private void SetDefaultButtonIds(string buttonsToClick)
		{
			if (buttonsToClick != null)
			{
				DefaultButtonIdsToClick = buttonsToClick.Split(',').ToList();
				DefaultButtonIdsToClick = DefaultButtonIdsToClick.Select(x => x.Trim()).ToList();
			}
		}
		/// <summary>
		/// Current control values by name, which ForwardValidation passes to the customization
		/// provider.
		/// </summary>
		internal TordeniaDictionary<string, string> GetCustomizationValues()
		{
			return this.GetComponentValuesByName();
		}
		internal List<string> GetSingleCustomizationValues()
		{
			return this.GetSingleCustomizationComponents();
		}
		public virtual void SetInitialErrorKey(String message)
		{ }
		public virtual void AfterCustomization()
		{ }
		public virtual void ChangeTitleBackColor(Color color)
		{ }

		/// <summary>
		/// Disposes the designer container, then the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleMode = AutoScaleMode.None;
			Name = "BaseScreen";
			ResumeLayout(false);
		}
	}
}

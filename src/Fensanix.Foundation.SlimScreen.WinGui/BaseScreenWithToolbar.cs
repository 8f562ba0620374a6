/*
 * Adds toolbar actions to BaseScreen. Each XxxWithLog method logs the button name, then calls an
 * empty virtual hook that subclasses override. ForwardValidation runs customization validation
 * before moving forward. PrepareToSendReply and ReenableScreen bracket reply sending so a second
 * reply throws. ShowTextBoxNotificationIcon decorates text-box fields that it finds by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.WinGui.Providers;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using DataGrid = Fensanix.Foundation.WinGui.DataGrid;
using TextBox = Fensanix.Foundation.WinGui.TextBox;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
	public class BaseScreenWithToolbar : BaseScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private const string BARCODE_HINT_TEXT = "--> BarCode <--";
		private IContainer components;

		public BaseScreenWithToolbar()
		{
			InitializeComponent();
		}
		#region Log helper
		protected void LogButtonClicked(string buttonName)
		{
			if (s_log.IsInfoEnabled)
			{
				// Logs only when info logging is enabled; a null name is logged as empty.
				s_log.Info($"Button clicked: {buttonName?.ToUpper()} - {GetType()} - {CallingWorkflow}");
			}
		}

		protected void ShowTextBoxNotificationIcon(Image searchIcon, Image barcodeIcon, bool hasBarcodeController)
		{
			// Collects non-null TextBox fields of the runtime type via reflection; controls held
			// only in the Controls collection are not seen.
			IList<TextBox> textBoxList = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Where(f => typeof(TextBox).IsAssignableFrom(f.FieldType)).Select(f => f.GetValue(this) as TextBox).Where(textBox => textBox != null).ToList();
			if (textBoxList.Count == 0)
			{
				return;
			}

			// True when any DataGrid field is non-null and visible.
			bool hasGridWithSearch = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Where(f => typeof(DataGrid).IsAssignableFrom(f.FieldType)).Select(f => f.GetValue(this) as DataGrid).Where(dataGrid => dataGrid != null && dataGrid.Visible).Any();
			foreach (var textBox in textBoxList)
			{
				// The search icon is used only when there is a visible grid and exactly one text
				// box. Otherwise the barcode icon is used when a barcode controller exists or the
				// text equals the hint, ignoring case. Other text boxes are left unchanged.
				if (hasGridWithSearch && textBoxList.Count == 1)
				{
					textBox.SecondaryNotificationImage = searchIcon;
					textBox.ShowSecondaryNotification = true;
				}
				else if (hasBarcodeController || string.Equals(textBox.Text, BARCODE_HINT_TEXT, StringComparison.OrdinalIgnoreCase))
				{
					textBox.SecondaryNotificationImage = barcodeIcon;
					textBox.ShowSecondaryNotification = true;
				}
			}
		}
		#endregion
		#region Workflow handling
		protected void BackWithLog()
		{
			LogButtonClicked("Back");
			Back();
		}
		protected virtual void Back() { }

		protected void StopWithLog()
		{
			LogButtonClicked("Stop");
			Stop();
		}
		protected virtual void Stop() { }

		protected void TimeWithLog()
		{
			LogButtonClicked("Time");
			Time();
		}
		protected virtual void Time() { }

		protected void KeyboardWithLog(ref KeyboardStyle style, ref ContentAlignment align, ref Point location)
		{
			LogButtonClicked("Keyboard");
			Keyboard(ref style, ref align, ref location);
		}
		protected virtual void Keyboard(ref KeyboardStyle style, ref ContentAlignment align, ref Point location) { }

		protected void RefreshContentWithLog()
		{
			LogButtonClicked("RefreshContent");
			RefreshContent();
		}
		protected virtual void RefreshContent() { }

		protected void DeleteContentWithLog()
		{
			LogButtonClicked("DeleteContent");
			DeleteContent();
		}
		protected virtual void DeleteContent() { }

		protected void ForwardWithLog()
		{
			LogButtonClicked("Forward");
			Forward();
		}
		/// <summary>
		/// With customization active, the current values are sent to the provider and the
		/// ValidationNext result is read for a ValidationError entry. Returned values are applied
		/// even when an error occurs. Returns true when the error text is blank; otherwise it
		/// notifies asynchronously and returns false.
		/// </summary>
		protected bool ForwardValidation()
		{
			TordeniaDictionary<string, string> customizedValues = new TordeniaDictionary<string, string>();
			string errorText = "";
			if (!DoNotUseCustomization && !IsCustomizable)
			{
				var dict = GetCustomizationValues();
				CustomizationProvider.UpdateCustomizationParameters(dict);
				customizedValues = CustomizationProvider.GetCustomizationResult(WorkflowId, ScreenId, CustomizationProvider.ValidationOnNextEvent, CustomizationProvider.GetCustomizationParameters());
				customizedValues?.TryGetValue("ValidationError", out errorText);
			}
			try
			{
				// When customization is inactive this receives an empty dictionary, so nothing
				// changes. Exceptions are swallowed so that validation still returns a result.
				SetComponentValues(customizedValues);
			}
			catch { }
			if (String.IsNullOrWhiteSpace(errorText))
			{
				return true;
			}
			NotifyInvalidInput(errorText, async: true);
			return false;
		}
		protected virtual void NotifyInvalidInput(string errorText, bool async) { }
		protected virtual void Forward() { }

		protected void SettingsWithLog()
		{
			LogButtonClicked("Settings");
			Settings();
		}
		protected virtual void Settings() { }

		protected void GroupWithLog()
		{
			LogButtonClicked("Group");
			Group();
		}
		protected virtual void Group() { }

		protected virtual void MaxTimeExceeded()
		{
		}

		private bool m_sendingReply;

		/// <summary>
		/// Stops the default-click timer so it cannot click during a reply. A second call before
		/// ReenableScreen throws, and key interception is switched off.
		/// </summary>
		protected virtual void PrepareToSendReply()
		{
			StopTimer();
			if(m_sendingReply)
			{
				throw new FensanixException(FensanixErrors.PrepareToSendReplyCalledTwice(s_log));
			}
			m_sendingReply = true;
			AllowKeyInterception = false;
		}
		/// <summary>
		/// Clears the reply guard and restores key interception, so PrepareToSendReply can run
		/// again.
		/// </summary>
		protected virtual void ReenableScreen()
		{
			m_sendingReply = false;
			AllowKeyInterception = true;
		}
		#endregion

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
			Name = "BaseScreenWithToolbar";
			ResumeLayout(false);
		}

		/// <summary>
		/// Passed by ref to Keyboard so that an override can change the style.
		/// </summary>
		protected enum KeyboardStyle
		{
			CompleteKeyboard,
			NumericKeyPad
		}
	}
}

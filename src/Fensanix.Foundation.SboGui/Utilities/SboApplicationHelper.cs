using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SAPbouiCOM;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Resources;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Globalization;

namespace Fensanix.Foundation.SboGui.Utilities
{
	/// <summary>
	/// Helper class for the basic SBO Application class
	/// </summary>
	[CLSCompliant(false)]
    public static class SboApplicationHelper
	{
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Set text on the provided SBO application's status bar
		/// </summary>
		/// <param name="owner">The SBO Application that contains the status bar</param>
		/// <param name="message">The message to display in the status bar</param>
		/// <param name="time">The time of a message in seconds</param>
		/// <param name="type">The type of the message</param>
		[CLSCompliant(false)]
		public static void SetStatusBarMessage(SAPbouiCOM.Application owner, string message, SboStatusBarMessageTime time, SboStatusBarMessageType type)
		{
			owner.StatusBar.SetText(message, (BoMessageTime)time, (BoStatusBarMessageType)type);
		}

		/// <summary>
		/// Display a message box depending on the given MessageBoxButtons parameter
		/// </summary>
		/// <param name="owner">The SBO Application that will display a message box</param>
		/// <param name="message">The message to display</param>
		/// <param name="buttons">The type and the number of buttons on a message box</param>
		/// <returns></returns>
		[CLSCompliant(false)]
		public static System.Windows.Forms.DialogResult ShowMessageBox(
			SAPbouiCOM.Application owner,
			string message,
			System.Windows.Forms.MessageBoxButtons buttons)
		{
			const int FIRST_BUTTON = 1;
			const int SECOND_BUTTON = 2;
			const int THIRD_BUTTON = 3;

			Validate.IsNotNull(owner, "Sbo Application");

			System.Windows.Forms.DialogResult resultDlg = System.Windows.Forms.DialogResult.None;
			switch (buttons)
			{
				case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
				{
					// The second argument makes the first button the default one.
					int buttonPressed = owner.MessageBox(message, FIRST_BUTTON, "&Abort", "&Retry", "&Ignore");

					switch (buttonPressed)
					{
						case FIRST_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Abort;
							break;
						case SECOND_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Retry;
							break;
						case THIRD_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Ignore;
							break;
					}

					break;
				}
				case System.Windows.Forms.MessageBoxButtons.OK:
				{
					int buttonPressed = owner.MessageBox(message, FIRST_BUTTON, "&OK", "", "");

					switch (buttonPressed)
					{
						case FIRST_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.OK;
							break;
						// Only one button is shown, so any other return value gives None.
						case SECOND_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.None;
							break;
						case THIRD_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.None;
							break;
					}
					break;
				}
				case System.Windows.Forms.MessageBoxButtons.OKCancel:
				{
					int buttonPressed = owner.MessageBox(message, FIRST_BUTTON, "&OK", "&Cancel", "");
					switch (buttonPressed)
					{
						case FIRST_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.OK;
							break;
						case SECOND_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Cancel;
							break;
						case THIRD_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.None;
							break;
					}
					break;
				}
				case System.Windows.Forms.MessageBoxButtons.RetryCancel:
				{
					int buttonPressed = owner.MessageBox(message, FIRST_BUTTON, "&Retry", "&Cancel", "");

					switch (buttonPressed)
					{
						case FIRST_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Retry;
							break;
						case SECOND_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Cancel;
							break;
						case THIRD_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.None;
							break;
					}
					break;
				}
				case System.Windows.Forms.MessageBoxButtons.YesNo:
				{
					int buttonPressed = owner.MessageBox(message, FIRST_BUTTON, "&Yes", "&No", "");

					switch (buttonPressed)
					{
						case FIRST_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Yes;
							break;
						case SECOND_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.No;
							break;
						case THIRD_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.None;
							break;
					}
					break;
				}
				case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
				{
					int buttonPressed = owner.MessageBox(message, FIRST_BUTTON, "&Yes", "&No", "&Cancel");

					switch (buttonPressed)
					{
						case FIRST_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Yes;
							break;
						case SECOND_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.No;
							break;
						case THIRD_BUTTON:
							resultDlg = System.Windows.Forms.DialogResult.Cancel;
							break;
					}
					break;
				}
				// Button sets with no mapping show nothing and return None.
				default:
				{
					resultDlg = System.Windows.Forms.DialogResult.None;
					break;
				}
			}

			return resultDlg;
		}

		/// <summary>
		/// Adds the specified form to the given SBO Application and unique id. Localizes UI.
		/// </summary>
		/// <param name="owner">The SBO application.</param>
		/// <param name="sboForm">The SBO Form.</param>
		/// <param name="localizer">The resource store to use for localization. Type of this resource store type must be in sync with the type 
		/// parameter in the SboLocalizer&lt;T&gt; generic class.</param>
		/// <exception cref="FensanixException">on failure</exception>
		public static SAPbouiCOM.Form AddForm(SAPbouiCOM.Application owner, SboForm sboForm, string uniqueID, string typeID, SboLocalizer localizer)
		{
			return AddForm(owner, sboForm, uniqueID, typeID, localizer, false);
		}

		/// <summary>
		/// Adds the specified form to the given SBO Application and unique id. Localizes UI.
		/// </summary>
		/// <param name="owner">The SBO application.</param>
		/// <param name="sboForm">The SBO Form.</param>
		/// <param name="localizer">The resource store to use for localization. Type of this resource store type must be in sync with the type 
		/// parameter in the SboLocalizer&lt;T&gt; generic class.</param>
		/// <exception cref="FensanixException">on failure</exception>
		public static SAPbouiCOM.Form AddForm(SAPbouiCOM.Application owner, SboForm sboForm, string uniqueID, string typeID, SboLocalizer localizer, bool isModal)
		{
			Validate.IsNotNull(owner, "Application");
			Validate.IsNotNull(sboForm, "SboForm");
            Type formType = sboForm.GetType();
			try
			{
                // If the form type lacks the attribute this is null and the next access throws,
                // which surfaces as the wrapped exception below.
                var sboFormAttr = SboAttributeHelper.GetSboFormAttribute(formType);
                FormCreationParams creationParams = (FormCreationParams)owner.CreateObject(BoCreatableObjectType.cot_FormCreationParams);
                if (isModal)
                {
                    creationParams.Modality = BoFormModality.fm_Modal;
                }
				if (sboFormAttr.LoadType == SboFormLoadType.XmlFile)
				{
				    string xmlString = ResourceHelper.ReadResourceContentAsString(sboForm.GetType().Assembly,
				        sboFormAttr.SBOResourceFileName);
				    var xmlProcessor = sboForm as IFormXmlProcessor;
				    if (xmlProcessor != null)
				    {
				        xmlString = xmlProcessor.ProcessFormXml(xmlString);
				    }

                    creationParams.XmlData = LocalizeString(localizer, xmlString, '§');
				}
				else
				{
				    // Forms not loaded from a file can still supply the whole XML through the
				    // processor, which then receives null as input.
				    var xmlProcessor = sboForm as IFormXmlProcessor;
				    if (xmlProcessor != null)
				    {
				        string xmlString = xmlProcessor.ProcessFormXml(null);
                        creationParams.XmlData = LocalizeString(localizer, xmlString, '§');
				    }
				}

				creationParams.UniqueID = uniqueID;
				// An explicit type id overrides the attribute's form type; an empty string counts
				// as not given.
				creationParams.FormType = string.IsNullOrEmpty(typeID) ? sboFormAttr.FormType : typeID;

				return owner.Forms.AddEx(creationParams);
			}
			catch (Exception ex)
			{
				// Any failure, including from the UI API, is rethrown with the form type for the
				// log and the original as inner exception.
				throw new FensanixException(FensanixErrors.FormCreationFailed(s_log, SboAttributeHelper.GetFormType(formType)), ex);
			}
		}

		/// <summary>
		/// Localizes a string based on the following syntax: §{res.key}§
		/// </summary>
		/// <param name="localizer"></param>
		/// <param name="str"></param>
		/// <param name="prefixSuffixChar"></param>
		/// <returns></returns>
		public static string LocalizeString(SboLocalizer localizer, string str, char prefixSuffixChar)
		{
			return Regex.Replace(str,
				prefixSuffixChar + @"(?<localization>[^" + prefixSuffixChar + @"]+)" + prefixSuffixChar,
				delegate(Match match)
				{
					string value = match.Groups["localization"].Value;
                    if (localizer?.ResourceStore != null)
						return (localizer.ResourceStore.GetValue(value) as string) ?? value;
					else
						return value;
				});
		}

        /// <summary>
        /// Sets the position of the form to the middle of the screen.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public static void SetFormPosition(SAPbouiCOM.Application owner, System.Xml.XmlDocument document)
        {
            int height = int.Parse(document.SelectSingleNode("/Application/forms/action/form/@height").Value);
            int width = int.Parse(document.SelectSingleNode("/Application/forms/action/form/@width").Value);
            if (((owner.Desktop.Height / 2) - height * 3 / 4) < 0)
            {
                document.SelectSingleNode("/Application/forms/action/form/@top").Value = "30";
            }
            else
            {
                document.SelectSingleNode("/Application/forms/action/form/@top").Value =
                  ((owner.Desktop.Height / 2) - height * 3 / 4).ToString();
            }
            document.SelectSingleNode("/Application/forms/action/form/@left").Value =
                  ((owner.Desktop.Width - width) / 2).ToString();
        }

		/// <summary>
		/// Gets an constant "TORDENIA_" and timestamp to provide an unique ID for creation of menu
		/// </summary>
		/// <returns>unique ID</returns>
		public static string GetUniqueID()
		{
			return "TORDENIA_" + DateTime.Now.Ticks.ToString() + "_" + SboForm.Count.ToString();
		}

		/// <summary>
		/// Adds a menu item to the provided menu item as parent.
		/// If a menu item already exist, which has the same unique id, it'll remove it and add the new one.
		/// </summary>
		/// <param name="owner">SAP Application</param>
		/// <param name="parent">Parent menu item</param>
		/// <param name="uniqueID">The uniqueID of the menu item to add</param>
		/// <param name="text">The text of the menu item</param>
		/// <param name="type">Type of the menu item</param>
		/// <returns>The created menu item</returns>
		public static SAPbouiCOM.MenuItem AddMenuItem(SAPbouiCOM.Application owner, SAPbouiCOM.MenuItem parent, string uniqueID, string text,	BoMenuType type)
		{
			return AddMenuItem(owner, parent, uniqueID, text, type, true);
		}

        /// <summary>
        /// With recreate set, an existing item of the same id is removed and added again at the
        /// end; otherwise the existing item is returned unchanged and text and type are ignored.
        /// </summary>
        public static SAPbouiCOM.MenuItem AddMenuItem(SAPbouiCOM.Application owner, SAPbouiCOM.MenuItem parent, string uniqueID, string text, BoMenuType type, bool recreateMenuItemIfExist)
        {
            Validate.IsNotNull(parent, "Parent menu item");
            Validate.IsNotNullOrEmpty(uniqueID, "Unique ID");
            Validate.IsNotNullOrEmpty(text, "Text");
            Validate.IsNotNull(type, "Menu type");

            try
            {
                if (parent.SubMenus.Exists(uniqueID))
                {
                    if (recreateMenuItemIfExist)
                    {
                        parent.SubMenus.RemoveEx(uniqueID);
                    }
                    else
                    {
                        return parent.SubMenus.Item(uniqueID);
                    }
                }

                MenuCreationParams creationParams = (MenuCreationParams)owner.CreateObject(BoCreatableObjectType.cot_MenuCreationParams);

                creationParams.Type = type;
                creationParams.UniqueID = uniqueID;
                creationParams.String = text;
                creationParams.Enabled = true;
                // Positions are one-based, so this appends after the last submenu.
                creationParams.Position = parent.SubMenus.Count + 1;

                return parent.SubMenus.AddEx(creationParams);
            }
            catch (Exception ex)
            {
                // Logged at debug level only and rethrown unchanged for the caller to handle.
                s_log.Debug("Error creating menu", ex);
                throw;
            }
        }

        public static void FreezeMenu(SAPbouiCOM.Application owner, bool value)
        {
            // Form type "169" is taken as the main menu form; unfreezing also calls Update so
            // changes made while frozen are drawn.
            SAPbouiCOM.Form menuForm = owner.Forms.GetForm("169", 1);
            if (value)
            {
                menuForm.Freeze(true);
            }
            else
            {
                menuForm.Freeze(false);
                menuForm.Update();
            }
        }
	}
}

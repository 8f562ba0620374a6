/*
 * Sets up the fat client component in two named steps: copying program files into the install
 * directory, then configuring them. The copy step installs the component's standard files and then
 * the custom files listed in the work info, so a custom file replaces a standard one at the same
 * relative path. The configuration step has the base class update connection strings and then
 * makes sure every client config file under the install directory has three background colour
 * settings. Removal deletes the installed files, and configuration has no remove callback.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using System.ServiceProcess;
using System.Xml;
using Microsoft.Win32;
using System.Linq;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
	[FensanixComponent("Fensanix.Sbo.Logex.FatClient")]
	public class FatClientSetupProvider : BaseSetupProvider
	{
        /// <summary>
        /// Default colours, each written only when its key is missing. A value already present in a
        /// config file is never overwritten, so a colour someone changed survives a reinstall.
        /// </summary>
        private const string ERROR_BACK_COLOR = "#FBCFAD";
        private const string MESSAGE_BACK_COLOR = "#ECECEE";
        private const string SCREEN_MENU_BACK_COLOR = "#ECECEE";
        /// <summary>
        /// appSettings key names, each paired with the default colour declared just above it.
        /// </summary>
        private const string ERROR_BACK_COLOR_HTML = "Fensanix.Error.BackColorHtml";
        private const string MESSAGE_BACK_COLOR_HTML = "Fensanix.Message.BackColorHtml";
        private const string SCREEN_MENU_BACK_COLOR_HTML = "Fensanix.Screen.Menu.BackColorHtml";
		#region Implemented abstract members of BaseSetupProvider

		/// <summary>
		/// The Configuration step passes null as its remove callback, so only the Program Files
		/// step has anything to undo.
		/// </summary>
		public override IList<SetupTaskProvider> GetSetupTasks()
		{
			return new List<SetupTaskProvider>
			{
				new SetupTaskProvider(
					this,
					"Program Files",
					CopyFiles_Install,
					CopyFiles_Remove,
					CopyFiles_Verify
				),
				new SetupTaskProvider(
					this,
					"Configuration",
					Configuration_Install,
					null,
					Configuration_Verify
				)
			};
		}

		#endregion

		private void Configuration_Install(SetupTaskResult result)
		{
			this.UpdateConnectionStrings(null, true, null);
			// UpdateColors only edits config files it finds under the install directory, so until
			// the Program Files step has copied them it changes nothing.
			this.UpdateColors();

			result.State = SetupTaskState.InstallSuccess;
		}

		private void Configuration_Verify(SetupTaskResult result)
		{
		}

		#region Actions

		private void CopyFiles_Install(SetupTaskResult result)
		{
            // workInfo may be null or list no custom files, and then only the standard files are
            // installed.
            var workInfo = this.Configuration.Parent.GetWorkInfo();
            // Standard files are copied before the custom ones, so a custom file with the same
            // relative path ends up replacing the standard copy.
            this.InstallFiles(this.Configuration.AvailableComponent.SourceDirectory, this.Configuration.InstallDirectory);
            if (workInfo != null && workInfo.CustomLogexFiles.RelativeFilePaths != null)
            {
                foreach (var file in workInfo.CustomLogexFiles.RelativeFilePaths)
                {
                    // For example, a relative path of "Reports\x.rpt" gives the folder
                    // InstallDirectory\Reports, which is created if it is missing because
                    // File.Copy does not create folders.
                    var dirPath = Path.GetDirectoryName(Path.Combine(Configuration.InstallDirectory, file));
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }

                    // The overwrite flag is true, so existing files, including ones installed a
                    // moment ago, are replaced.
                    File.Copy(Path.Combine(workInfo.CustomLogexFiles.RootPath, file), Path.Combine(this.Configuration.InstallDirectory, file), true);
                }
            }

            result.State = SetupTaskState.InstallSuccess;
		}

		private void CopyFiles_Remove(SetupTaskResult result)
		{
			this.RemoveFiles(this.Configuration.InstallDirectory, null);
			result.State = SetupTaskState.RemoveSuccess;
		}
		
		private void CopyFiles_Verify(SetupTaskResult result)
		{
		}

		#endregion
        /// <summary>
        /// Finds every client config file under the install directory, including those in
        /// subfolders. For each file it scans the appSettings add elements, notes which of the
        /// three colour keys are present, and adds only the missing ones with their defaults. A
        /// file is saved only if at least one key was added.
        /// </summary>
        public void UpdateColors()
        {
            var generalConfig = Configuration.Parent.Parent.GeneralConfiguration;
            var configFiles = Directory.GetFiles(Configuration.InstallDirectory, "Fensanix.Sbo.Logex.Execute.FatClient.exe.config", SearchOption.AllDirectories).ToList();
            foreach (var configFilePath in configFiles)
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(configFilePath);

                var save = false;

                var appSettingsNode = xmlDoc.SelectSingleNode("configuration/appSettings");

                var errorBgColor = false;
                var messageBgColor = false;
                var screenMenuBgColor = false;

                if (appSettingsNode != null)
                {
                    foreach (XmlNode key in appSettingsNode.SelectNodes("add"))
                    {
                        // Every add element must carry a key attribute; one without it makes
                        // Attributes["key"] null and this line throws.
                        var keyVal = key.Attributes["key"].Value;
                        if (keyVal == ERROR_BACK_COLOR_HTML)
                        {
                            errorBgColor = true;
                        }
                        else if (keyVal == MESSAGE_BACK_COLOR_HTML)
                        {
                            messageBgColor = true;
                        }
                        else if (keyVal == SCREEN_MENU_BACK_COLOR_HTML)
                        {
                            screenMenuBgColor = true;
                        }
                    }
                }

                if (!errorBgColor)
                {
                    AddNode(generalConfig, xmlDoc, appSettingsNode, ERROR_BACK_COLOR_HTML, ERROR_BACK_COLOR);
                    save = true;
                }
                if (!messageBgColor)
                {
                    AddNode(generalConfig, xmlDoc, appSettingsNode, MESSAGE_BACK_COLOR_HTML, MESSAGE_BACK_COLOR);
                    save = true;
                }
                if (!screenMenuBgColor)
                {
                    AddNode(generalConfig, xmlDoc, appSettingsNode, SCREEN_MENU_BACK_COLOR_HTML, SCREEN_MENU_BACK_COLOR);
                    save = true;
                }
                // If all three keys were already present, the file is left exactly as it was.
                if (save)
                {
                    xmlDoc.Save(configFilePath);
                }
            }
        }
	}
}

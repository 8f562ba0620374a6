/*
 * Runs during setup to write the SBO connection string into the installed tool's exe config file.
 * Install patches the config before handing off to the base installer, so the file must already
 * exist in the folder given by the InstallDir context parameter. The value is built from the
 * installer context by InstallerHelper.
 */
using Fensanix.Sbo.Logex.Data.Utilities;
using System.Configuration;
using System.Configuration.Install;
using System.IO;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    /// <summary>
    /// Custom installer
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public partial class CustomInstaller : Installer
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomInstaller"/> class.
        /// </summary>
        public CustomInstaller()
        {
            this.InitializeComponent();
        }

        #endregion

        #region INSTALLER METHODS

        /// <summary>
        /// Install.
        /// </summary>
        /// <param name="stateSaver">The state saver.</param>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The config is edited before base.Install runs, so if the edit throws, the base
            // install step is never reached.
            this.ModifyConfigFile();
            base.Install(stateSaver);
        }

        #endregion

        #region MODIFY CONFIG FILE METHOD

        /// <summary>
        /// Modify config file.
        /// </summary>
        private void ModifyConfigFile()
        {
            string configPath = Path.Combine(this.Context.Parameters["InstallDir"], "Fensanix.Sbo.Logex.Tools.ImportTool.exe.config");

            ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
            configMap.ExeConfigFilename = configPath;
            Configuration hmConfig = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

            // The config file must already define a connection string named SboConnectionString;
            // only its value is replaced.
            hmConfig.ConnectionStrings.ConnectionStrings["SboConnectionString"].ConnectionString = InstallerHelper.GetConnectionString(this.Context);

            hmConfig.Save();
        }

        #endregion
    }
}

/*
 * Installer step that, before the normal install, writes a connection string into the tool's
 * .config file under the chosen install folder.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;
using System.IO;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool {
    [RunInstaller(true)]
    public partial class CustomInstaller : Installer {

        public CustomInstaller() {
            InitializeComponent();
        }

        /// <summary>
        /// The config file is rewritten before base.Install runs, so a failure there stops the
        /// install.
        /// </summary>
        public override void Install(IDictionary stateSaver) {
            ModifyConfigFile();

            base.Install(stateSaver);
        }

        private void ModifyConfigFile()
        {
            // InstallDir must be passed as an installer parameter; the config file name must match
            // the tool's executable.
            string pathToConfigFile = Path.Combine(Context.Parameters["InstallDir"], "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe.config");
            ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap { ExeConfigFilename = pathToConfigFile };
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            
            var conn = InstallerHelper.GetConnectionStringWithExtraDB(Context);

            // The entry named SboConnectionString must already exist in the config file; it is
            // overwritten, not added.
            config.ConnectionStrings.ConnectionStrings["SboConnectionString"].ConnectionString = conn;
            config.Save();
        }
    }
}

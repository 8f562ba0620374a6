/*
 * During setup, writes the chosen SAP Business One connection string into the robot's installed
 * config file, then runs the standard install steps. Because of the RunInstaller(true) attribute,
 * installation tooling can find the class by reflection.
 */
using Fensanix.Sbo.Logex.Data.Utilities;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;
using System.IO;
using System.Security.AccessControl;
using System.Security.Permissions;

namespace Fensanix.Sbo.Logex.Tools.Robot {
    [RunInstaller(true)]
    public class CustomInstaller : System.Configuration.Install.Installer {
        public CustomInstaller()
            : base() {            
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver) {
            ModifyConfigFile();
            base.Install(stateSaver);
        }

        void ModifyConfigFile() {
            // Context.Parameters must carry InstallDir. Without it Path.Combine throws and the
            // install stops before base.Install runs.
            var filePath = Path.Combine(Context.Parameters["InstallDir"], "Fensanix.Sbo.Logex.Tools.Robot.exe.config");
            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = filePath };
            var config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            string newConnectionString = InstallerHelper.GetConnectionString(Context);
            // The config file must already hold an entry named SboConnectionString. Otherwise this
            // lookup returns null and the assignment throws.
            config.ConnectionStrings.ConnectionStrings["SboConnectionString"].ConnectionString = newConnectionString;
            //Save config
            config.Save();
        }

        #region Installer Component Code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
        }

        #endregion
    }    
}

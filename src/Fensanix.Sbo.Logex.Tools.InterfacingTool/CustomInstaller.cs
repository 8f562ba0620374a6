using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;
using System.IO;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
    [RunInstaller(true)]
    public class CustomInstaller : Installer
    {
        private System.ComponentModel.IContainer components;

        public CustomInstaller()
        {
            this.InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            // Runs first, so a failed config write stops the install before the base installer
            // runs.
            this.ModifyConfigFile();
            base.Install(stateSaver);
        }

        private void ModifyConfigFile()
        {
            // InstallDir must be supplied to the custom action; if it is absent the value is null
            // and Path.Combine throws.
            string path = Path.Combine(Context.Parameters["InstallDir"], "Fensanix.Sbo.Logex.Tools.InterfacingTool.exe.config");

            ExeConfigurationFileMap map = new ExeConfigurationFileMap() { ExeConfigFilename = path };
            // Mapped because this runs in the installer's process, whose own config is not the
            // tool's.
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            // Setting the connection string
            config.ConnectionStrings.ConnectionStrings["SboConnectionString"].ConnectionString = InstallerHelper.GetConnectionString(this.Context);
            // SboConnectionString must already exist in the file, or the lookup above is null and
            // throws.
            config.Save();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion

    }
}

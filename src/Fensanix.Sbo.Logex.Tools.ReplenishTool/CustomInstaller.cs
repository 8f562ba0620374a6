/*
 * At install time, points the installed tool's configuration file at a database by rewriting one
 * connection string. The installer runs ModifyConfigFile first and then the base install steps.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using System.Configuration;
using System.IO;

namespace Fensanix.Sbo.Logex.Tools.ReplenishTool
{
    [System.ComponentModel.RunInstaller(true)]
    public class CustomInstaller : Installer
    {
        private System.ComponentModel.IContainer components = null;

        public CustomInstaller() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The config file is rewritten before base.Install runs. If the rewrite throws, the base
        /// install steps never run.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            ModifyConfigFile();
            base.Install(stateSaver);
        }

        private void ModifyConfigFile()
        {
            // The installer context must supply an InstallDir parameter. If it doesn't, the null
            // path makes Path.Combine throw.
            string configFilePath = Path.Combine(Context.Parameters["InstallDir"], "Fensanix.Sbo.Logex.Tools.ReplenishTool.exe.config");
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = configFilePath };
            System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            // The file must already contain a connection string named SboConnectionString. Only
            // that entry's value is replaced with the helper's result.
            config.ConnectionStrings.ConnectionStrings["SboConnectionString"].ConnectionString = Data.Utilities.InstallerHelper.GetConnectionString(Context);
            config.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}

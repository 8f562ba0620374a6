/*
 * Rewrites the SboConnectionString entry of the tool's exe.config in the chosen install directory
 * during setup, then lets the base installer carry on. The new value comes from InstallerHelper
 * using the installer context, so the installing process must pass an InstallDir parameter.
 */
using System.Collections;
using System.Collections.Generic;

using System.ComponentModel;
using System.Configuration.Install;
using System.IO;

using Fensanix.Sbo.Logex.Data.Utilities;
using System.Configuration;

namespace Fensanix.Sbo.Logex.Tools.SalesDeliveryTool 
{
    [RunInstaller(true)]
    public class CustomInstaller : Installer 
    {
        private IContainer components;

        public CustomInstaller() 
        {
            InitializeComponent();
        }
        
        public override void Install(IDictionary stateSaver)
        {
            // The config is written before base.Install runs, so an exception here stops the
            // install before the base step.
            this.ModifyConfigFile();
            base.Install(stateSaver);
        }

        /// <summary>
        /// Will update the connection strings of the config file
        /// </summary>
        private void ModifyConfigFile()
        {
            string configFile = Path.Combine(Context.Parameters["InstallDir"], "Fensanix.Sbo.Logex.Tools.SalesDeliveryTool.exe.config");

            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap() { ExeConfigFilename = configFile }, ConfigurationUserLevel.None);

            // The config file must already hold an entry named SboConnectionString; only its
            // ConnectionString value is replaced.
            config.ConnectionStrings.ConnectionStrings["SboConnectionString"].ConnectionString = InstallerHelper.GetConnectionString(this.Context);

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
        
        private void InitializeComponent() {}
    }
}

#region Using

using Fensanix.Sbo.Logex.Data.Utilities;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;
using System.IO;

#endregion

namespace Fensanix.Sbo.Logex.Tools.GenerateDocs
{
    /// <summary>
    /// Provides custom handling of the connection string in the installer.
    /// </summary>
    [RunInstaller(true)]
    public class CustomInstaller : Installer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomInstaller"/> class.
        /// </summary>
        public CustomInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Custom install which modifies the connection string.
        /// </summary>
        /// <param name="stateSaver">The state saver.</param>
        public override void Install(IDictionary stateSaver)
        {
            // The configuration file is rewritten before the base installers run, so an exception
            // here stops the installation before any of them runs.
            ModifyConfigFile();
            base.Install(stateSaver);
        }

        /// <summary>
        /// Replaces the connection string in the installed application's configuration file.
        /// </summary>
        private void ModifyConfigFile()
        {
            //optain file path. The path to the config file is stored in the CustomActionData
            string fileName = Path.Combine(this.Context.Parameters["InstallDir"], "Fensanix.Sbo.Logex.Tools.GenerateDocs.exe.config");

            //open config file
            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = fileName };
            // None selects the application-wide configuration file, not a per-user one.
            ConfigurationUserLevel userLevel = ConfigurationUserLevel.None;
            Configuration config;
            // The file must already contain a "SboConnectionString" entry, because the collection
            // indexer returns null for an unknown name and the assignment below would then throw.
            config = ConfigurationManager.OpenMappedExeConfiguration(map, userLevel);

            //modify and save
            config.ConnectionStrings.ConnectionStrings["SboConnectionString"].ConnectionString = InstallerHelper.GetConnectionString(Context);
            // This writes back to the mapped file in the install directory, so the installed
            // program reads the new connection string on its next start.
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

        #region Designer generated code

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

/*
 * Sets up installation of the Windows service: the constructor adds a process installer for the
 * LocalSystem account and a service installer with automatic start to Installers.
 */
namespace Fensanix.Sbo.Logex.ScaleComm.Service {
    /// <summary>
    /// RunInstaller(true) makes installation tools such as InstallUtil find and run this installer.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer {
        private System.ComponentModel.IContainer components;

        public ProjectInstaller() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Runs under LocalSystem, so no username or password is set, and starts automatically.
        /// Changing ServiceName installs it as a separate service.
        /// </summary>
        private void InitializeComponent() {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.DisplayName = "Fensanix Garratec ScaleComm";
            this.serviceInstaller1.ServiceName = "TordeniaGarratecScaleComm";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});

        }
        internal System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        internal System.ServiceProcess.ServiceInstaller serviceInstaller1;
        #endregion
    }
}

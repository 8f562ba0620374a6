/*
 * Lets the user run the listener component's own executable in one of two modes, "/actions" or
 * "/config", and keeps the form disabled until that child process ends. Each click handler builds
 * the executable path from the component's install directory and base assembly, starts the
 * process, disables the form and starts the timer. On each tick the timer checks the shared
 * process field and re-enables the form once the process has exited. In test mode " /silent" is
 * added to the arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms
{
    /// <summary>
    /// Configuration form of component
    /// </summary>
    public partial class FensanixSboNotificationListenerConfigForm: Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Set by the public constructor; both click handlers read its install directory and
        /// component to find the executable.
        /// </summary>
        private FensanixComponentConfiguration m_fensanixSboNotificationListenerComponent;
        /// <summary>
        /// Process started by the most recent click, polled by the timer tick.
        /// </summary>
        private Process m_subProcess;

        /// <summary>
        /// Constructor
        /// </summary>
        public FensanixSboNotificationListenerConfigForm(FensanixComponentConfiguration fensanixSboNotificationListenerComponent)
        {
            InitializeComponent();

            m_fensanixSboNotificationListenerComponent = fensanixSboNotificationListenerComponent;
        }

        private FensanixSboNotificationListenerConfigForm()
        {
            InitializeComponent();
        }


        private void btnListActions_Click(object sender, EventArgs e)
        {
            string file = Path.Combine(this.m_fensanixSboNotificationListenerComponent.InstallDirectory, this.m_fensanixSboNotificationListenerComponent.GetComponent().BaseAssembly);
            string args = "/actions";

            if (MainForm.IsTest)
                args += " /silent";

            m_subProcess = Process.Start(file, args);
            // Disabling the whole form keeps either button from starting another process and
            // overwriting m_subProcess until the tick handler sees this one exit.
            this.Enabled = false;

            this.timSubProcess.Start();
        }

        private void btnRunUpdateDatabase_Click(object sender, EventArgs e)
        {
            string file = Path.Combine(this.m_fensanixSboNotificationListenerComponent.InstallDirectory, this.m_fensanixSboNotificationListenerComponent.GetComponent().BaseAssembly);

            string args = "/config";
            if (MainForm.IsTest)
                args += " /silent";

            m_subProcess = Process.Start(file, args);
            this.Enabled = false;

            this.timSubProcess.Start();
        }

        private void timSubProcess_Tick(object sender, EventArgs e)
        {
            // No exit event is hooked, so exit is detected only by polling here.
            if (m_subProcess.HasExited)
            {
                this.timSubProcess.Stop();
                this.Enabled = true;
            }
        }

        protected override void OnShown(EventArgs e)
        {

        }
    }
}

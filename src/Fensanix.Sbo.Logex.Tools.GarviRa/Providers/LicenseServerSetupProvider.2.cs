/*
 * Installs, configures and removes the license server component in three steps: program files,
 * configuration and the Windows service. Installing program files copies the component and adds a
 * shortcut to the licensing configurator. The configuration step rewrites connection strings, then
 * writes license-server and installation-number app settings into two known config files found
 * anywhere below the install directory. The service step runs the service executable with /install
 * or /uninstall. On removal, WindowsService_Remove first stops the service and records its
 * executable's folder in servicePath. CopyFiles_Remove uses that folder only if this ran earlier
 * on the same instance.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Xml;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Common;

#endregion

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    [FensanixComponent("Fensanix.Sbo.Logex.LicenseServer")]
    public class LicenseServerSetupProvider : BaseSetupProvider
    {
        #region Private Classes

        /// <summary>
        /// Service name and timeout shared by the polling loops and the process waits below.
        /// </summary>
        private class Defs
        {
            #region Constants 
            public const int ServiceActionTimeout = 30000; // 30 seconds
            public const string ServiceName = "TordeniaLicenseServer";
            #endregion
        }
        /// <summary>
        /// Written as the value of the ElderixLicenseServer app setting in each licensing config
        /// file.
        /// </summary>
        protected internal string ElderixLicenseServer = "http://license.vendor.example/";
        #endregion

        #region Constants 

        /// <summary>
        /// App-setting keys matched case-sensitively by the switch in UpdateLicensing and used when
        /// adding entries.
        /// </summary>
        private const string ELDERIX_LICENSE_SERVER = "ElderixLicenseServer";
        private const string SAP_LICENSE_SERVER = "SapLicenseServer";
        private const string INSTALLATION_NUMBER = "InstallationNumber";

        #endregion

        #region Private Fields
        /// <summary>
        /// Null until WindowsService_Remove reads the registered service path.
        /// </summary>
        private string servicePath;
        #endregion

        #region Overrides

        /// <summary>
        /// Steps are listed in the order program files, configuration, Windows service.
        /// </summary>
        public override IList<SetupTaskProvider> GetSetupTasks() {
            return new List<SetupTaskProvider> {
                new SetupTaskProvider(this, "Program Files", CopyFiles_Install, CopyFiles_Remove, CopyFiles_Verify),
                new SetupTaskProvider(this, "Configuration", Configuration_Install, null, Configuration_Verify),
                new SetupTaskProvider(this, "Windows Service", WindowsService_Install, WindowsService_Remove, WindowsService_Verify),
            };
        }

        #endregion

        #region Task - Configuration

        private void Configuration_Install(SetupTaskResult result) {
            UpdateConnectionStrings();
            UpdateLicensing();
            result.State = SetupTaskState.InstallSuccess;
        }

        /// <summary>
        /// Searches the whole install tree for both config file names, so every copy in any
        /// subfolder is edited. In each file, every appSettings add element whose key matches one
        /// of the three constants gets its value replaced. The SAP server value comes from
        /// GetSAPLicenseServer, the Elderix value from the field and the installation number from
        /// the general configuration.
        /// </summary>
        public void UpdateLicensing() {
            GeneralConfiguration generalConfig = Configuration.Parent.Parent.GeneralConfiguration;
            
            var xmlFilePaths = new List<string>(Directory.GetFiles(Configuration.InstallDirectory, "Fensanix.Foundation.Licensing.Sbo.ServiceHost.exe.config", SearchOption.AllDirectories));
            xmlFilePaths.AddRange(new List<string>(Directory.GetFiles(Configuration.InstallDirectory, "Fensanix.Sbo.Logex.Licensing.Configurator.exe.config", SearchOption.AllDirectories)));
            foreach (var filePath in xmlFilePaths) {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(filePath);

                bool saveChanges = false;
                // Files without a configuration/appSettings element are neither edited nor saved.
                var settingsNode = xmlDoc.SelectSingleNode("configuration/appSettings");
                if (settingsNode != null) {
                    bool hasSAPLicenseServer = false;
                    bool hasElderixLicenseServer = false;
                    bool hasInstallationNumber = false;
                    foreach (XmlNode addNode in settingsNode.SelectNodes("add")) {
                        var key = addNode.Attributes["key"].Value;
                        switch (key)
                        {
                            case SAP_LICENSE_SERVER:
                                hasSAPLicenseServer = true;
                                UpdateNode(generalConfig, xmlDoc, addNode, GetSAPLicenseServer(generalConfig));
                                break;
                            case ELDERIX_LICENSE_SERVER:
                                hasElderixLicenseServer = true;
                                UpdateNode(generalConfig, xmlDoc, addNode, ElderixLicenseServer);
                                break;
                            case INSTALLATION_NUMBER:
                                hasInstallationNumber = true;
                                UpdateNode(generalConfig, xmlDoc, addNode, generalConfig.InstallationNumber);
                                break;
                        }
                    }
                    if (!hasSAPLicenseServer)
                        AddNode(generalConfig, xmlDoc, settingsNode, SAP_LICENSE_SERVER,
                            GetSAPLicenseServer(generalConfig));
                    else if (!hasElderixLicenseServer)
                        AddNode(generalConfig, xmlDoc, settingsNode, ELDERIX_LICENSE_SERVER, ElderixLicenseServer);
                    else if (!hasInstallationNumber)
                        AddNode(generalConfig, xmlDoc, settingsNode, INSTALLATION_NUMBER, generalConfig.InstallationNumber);

                    // Set whenever appSettings exists, so such a file is saved back even if no
                    // value changed.
                    saveChanges = true;
                }

                if (saveChanges)
                    xmlDoc.Save(filePath);
            }
        }

        /// <summary>
        /// Appends a new &lt;add key=… value=…/&gt; element as the last child of the given settings
        /// node.
        /// </summary>
        private static void AddNode(GeneralConfiguration generalConfig, XmlDocument xmlDoc, XmlNode csNode, string nodeName, string nodeValue)
        {
            var addNode = xmlDoc.CreateElement("add");

            addNode.Attributes.Append(xmlDoc.CreateAttribute("key")).Value = nodeName;
            addNode.Attributes.Append(xmlDoc.CreateAttribute("value")).Value = nodeValue;

            csNode.AppendChild(addNode);
        }

        /// <summary>
        /// Creates the value attribute when the element lacks one, otherwise overwrites it.
        /// </summary>
        private static void UpdateNode(GeneralConfiguration generalConfig, XmlDocument xmlDoc, XmlNode addNode, string nodeValue)
        {
            if (addNode.Attributes["value"] == null)
                addNode.Attributes.Append(xmlDoc.CreateAttribute("value")).Value = nodeValue;
            else
                addNode.Attributes["value"].Value = nodeValue;
        }

        /// <summary>
        /// Keeps the text before the first colon and forces port 40000. For example "srv01:30000"
        /// gives "srv01:40000", and "srv01" with no port also gives "srv01:40000".
        /// </summary>
        private static string GetSAPLicenseServer(GeneralConfiguration generalConfig)
        {
            return generalConfig.SAPLicenseServerAddress.Split(':')[0] + ":40000";
        }

        private void Configuration_Verify(SetupTaskResult result) { }

        #endregion

        #region Task - Program Files

        /// <summary>
        /// The shortcut points at the component's ConfigAssembly inside the install directory.
        /// </summary>
        private void CopyFiles_Install(SetupTaskResult result) {
            InstallFiles(Configuration.AvailableComponent.SourceDirectory, Configuration.InstallDirectory);
            Manager.CreateShortcut("Licensing Configurator",
                Path.Combine(Configuration.InstallDirectory, Configuration.AvailableComponent.ConfigAssembly),
                "Fensanix Suite for SB1 - Licensing Configurator");
            result.State = SetupTaskState.InstallSuccess;
        }

        private void CopyFiles_Remove(SetupTaskResult result) {
            Manager.DeleteShortcut("Licensing Configurator");
            // Prefers the folder of the registered service executable, so files are removed from
            // where the service was installed; otherwise falls back to the configured install
            // directory.
            RemoveFiles(servicePath ?? Configuration.InstallDirectory, "TordeniaLicenseData.xml", "TordeniaLicenseConfigData.xml");

            result.State = SetupTaskState.RemoveSuccess;
        }

        private void CopyFiles_Verify(SetupTaskResult result) {}

        #endregion

        #region Task - Windows Service

        /// <summary>
        /// Looks up the service by name among all installed services. If it is not found, the step
        /// fails with a message. If it is already running, the result is AlreadyInstalled.
        /// Otherwise it starts the service, unless a start is pending, and polls every 100 ms for
        /// up to 30 s until the service reports Running.
        /// </summary>
        private void StartStopService_Install(SetupTaskResult result) {
            ServiceController serviceController = null;
            foreach (var sc in ServiceController.GetServices()) {
                if (sc.ServiceName == Defs.ServiceName) {
                    serviceController = sc;
                    break;
                }
            }

            if (serviceController == null) {
                result.Messages.Append("Fensanix License Server service not found");
                result.State = SetupTaskState.InstallFailed;
                return;
            }

            if (serviceController.Status == ServiceControllerStatus.Running) {
                result.State = SetupTaskState.AlreadyInstalled;
                return;
            }

            try {
                if (serviceController.Status != ServiceControllerStatus.StartPending)
                    serviceController.Start();

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                while (serviceController.Status != ServiceControllerStatus.Running && stopwatch.ElapsedMilliseconds <= Defs.ServiceActionTimeout) {
                    // ServiceController caches Status, so without Refresh the loop would never see
                    // the change and would run until the timeout.
                    serviceController.Refresh();
                    System.Threading.Thread.CurrentThread.Join(100);
                }

                if (serviceController.Status == ServiceControllerStatus.Running) {
                    result.State = SetupTaskState.InstallSuccess;
                    return;
                }
            }
            catch (Exception e) {
                result.Messages.Append(e.ToString());
                result.State = SetupTaskState.InstallFailed;
                return;
            }

            // Reached when the timeout expires before the service reports Running.
            result.State = SetupTaskState.InstallFailed;
        }

        /// <summary>
        /// Mirror of the start logic: a missing or already stopped service gives AlreadyRemoved.
        /// Otherwise it stops the service, unless a stop is pending, and waits up to 30 s for
        /// Stopped.
        /// </summary>
        private void StartStopService_Remove(SetupTaskResult result) {
            ServiceController serviceController = null;
            foreach (var sc in ServiceController.GetServices()) {
                if (sc.ServiceName == Defs.ServiceName) {
                    serviceController = sc;
                    break;
                }
            }

            if (serviceController == null || serviceController.Status == ServiceControllerStatus.Stopped) {
                result.State = SetupTaskState.AlreadyRemoved;
                return;
            }

            try {
                if (serviceController.Status != ServiceControllerStatus.StopPending)
                    serviceController.Stop();

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                while (serviceController.Status != ServiceControllerStatus.Stopped && stopwatch.ElapsedMilliseconds <= Defs.ServiceActionTimeout) {
                    serviceController.Refresh();
                    System.Threading.Thread.CurrentThread.Join(100);
                }

                if (serviceController.Status == ServiceControllerStatus.Stopped) {
                    result.State = SetupTaskState.RemoveSuccess;
                    return;
                }
            }
            catch (Exception e) {
                result.Messages.Append(e.ToString());
                result.State = SetupTaskState.RemoveFailed;
                return;
            }

            result.State = SetupTaskState.RemoveFailed;
        }

        private void StartStopService_Verify(SetupTaskResult result) {}

        /// <summary>
        /// Runs the service's base assembly with /install in a hidden window. Each stdout line is
        /// appended to the result as "[I] …" and each stderr line as "[E] …".
        /// </summary>
        private void WindowsService_Install(SetupTaskResult result) {
            var startInfo = new System.Diagnostics.ProcessStartInfo(
                Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly), "/install");
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.UseShellExecute = false;

            using (var p = System.Diagnostics.Process.Start(startInfo)) {
                p.OutputDataReceived += delegate(object sender, System.Diagnostics.DataReceivedEventArgs e) {
                    if (e.Data != null)
                        result.Messages.AppendLine("[I] " + e.Data);
                };
                p.ErrorDataReceived += delegate(object sender, System.Diagnostics.DataReceivedEventArgs e) {
                    if (e.Data != null)
                        result.Messages.AppendLine("[E] " + e.Data);
                };
                // The handlers only fire once asynchronous reading begins, and reading both pipes
                // as they fill keeps the child from blocking on full output buffers.
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();

                // The mask clears only the lowest bit, so exit codes 0 and 1 both count as
                // success. A code of 2 leaves 2 and fails. A timeout also fails.
                if (p.WaitForExit(Defs.ServiceActionTimeout) && ((p.ExitCode & 0xFFFFFFFE) == 0)) {
                    result.State = SetupTaskState.InstallSuccess;
                    return;
                }
            }

            result.State = SetupTaskState.InstallFailed;
        }

        /// <summary>
        /// Stops the service through StartStopService_Remove on the same result object. Any outcome
        /// other than RemoveSuccess or AlreadyRemoved ends the step with that state.
        /// </summary>
        private void WindowsService_Remove(SetupTaskResult result) {
            var response = result;
            StartStopService_Remove(response);
            if ((response.State != SetupTaskState.RemoveSuccess) &&
                (response.State != SetupTaskState.AlreadyRemoved)) {
                result = response;
                return;
            }

            // The registered image path may be quoted, so quotes are trimmed;
            // "\"D:\\Svc\\host.exe\"" becomes D:\Svc\host.exe, and servicePath becomes D:\Svc.
            var path =
                ExtendedServiceController.GetImagePath(new ServiceController("TordeniaLicenseServer"))
                    .Trim(new[] {'\"'});

            servicePath = Path.GetDirectoryName(path);

            var startInfo = new System.Diagnostics.ProcessStartInfo(path, "/uninstall");
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.UseShellExecute = false;
            try {
                using (var p = System.Diagnostics.Process.Start(startInfo)) {
                    p.OutputDataReceived += delegate(object sender, System.Diagnostics.DataReceivedEventArgs e) {
                        if (e.Data != null)
                            result.Messages.AppendLine("[I] " + e.Data);
                    };
                    p.ErrorDataReceived += delegate(object sender, System.Diagnostics.DataReceivedEventArgs e) {
                        if (e.Data != null)
                            result.Messages.AppendLine("[E] " + e.Data);
                    };
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();

                    if (p.WaitForExit(Defs.ServiceActionTimeout) && ((p.ExitCode & 0xFFFFFFFE) == 0)) {
                        result.State = SetupTaskState.RemoveSuccess;
                        return;
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception e) {
                // A missing executable counts as successful removal. Any other Win32Exception is
                // logged and ends as RemoveFailed, while other exception types are not caught
                // here.
                if (e.NativeErrorCode == 2) //the file system could not find the file specified
                {
                    result.State = SetupTaskState.RemoveSuccess;
                    return;
                }
                result.Messages.AppendLine("[E] " + e.Message);
            }

            result.State = SetupTaskState.RemoveFailed;
        }

        private void WindowsService_Verify(SetupTaskResult result) {}

        #endregion
    }
}

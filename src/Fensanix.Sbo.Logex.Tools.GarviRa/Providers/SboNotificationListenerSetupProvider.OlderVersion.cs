/*
 * Installs and removes the notification listener as three setup tasks: program files,
 * configuration and Windows service, listed in that order by GetSetupTasks. Every step reads the
 * shared Configuration for the install directory, the component's base assembly and the SBO
 * connection alias. The configuration step writes the alias into the service nameSuffix, and the
 * service removal step finds the running service by the same alias with a fixed prefix. Service
 * install and uninstall run the component's own executable with a switch, collect its output into
 * the task result, and judge success from its exit code within a timeout.
 */
#region

using System.IO;
using System.ServiceProcess;
using System.Xml;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Common;

#endregion

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    /// <summary>
    /// Setup provider for the notification listener, installed once per SBO connection alias as a
    /// separately named Windows service.
    /// </summary>
    [FensanixComponent("Fensanix.Sbo.Logex.SboNotificationListener")]
    public class SboNotificationListenerSetupProvider : BaseSetupProvider
    {
        #region Private Classes

        private class Defs
        {
            #region Constants 
            /// <summary>
            /// Used both as the WaitForExit limit for the executable runs and as the polling limit
            /// while waiting for the service to stop.
            /// </summary>
            public const int ServiceActionTimeout = 30000; // 30 seconds
            /// <summary>
            /// Combined with the connection alias, this must match the service name that the
            /// listener registers from its configured nameSuffix.
            /// </summary>
            public const string ServiceNamePrefix = "TordeniaSboNotificationListener_";
            #endregion
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Each task pairs install, remove and verify callbacks; the configuration task passes null
        /// for remove, so nothing undoes the config edits, and each verify callback has an empty
        /// body.
        /// </summary>
        public override System.Collections.Generic.IList<SetupTaskProvider> GetSetupTasks()
        {
            return new System.Collections.Generic.List<SetupTaskProvider> {
                new SetupTaskProvider(this, "Program Files", CopyFiles_Install, CopyFiles_Remove, CopyFiles_Verify),
                new SetupTaskProvider(this, "Configuration", Configuration_Install, null, Configuration_Verify),
                new SetupTaskProvider(this, "Windows Service", WindowsService_Install, WindowsService_Remove, WindowsService_Verify)
            };
        }

        #endregion

        #region Task - Configuration

        private void Configuration_Install(SetupTaskResult result)
        {
            // Along with the connection strings, the service nameSuffix is set to the alias, so
            // the installed service name matches the name built in StartStopService_Remove.
            UpdateConnectionStrings(Configuration.SboConnectionAlias, true, (string configFilePath, XmlDocument xmlDoc, ref bool save) => {
                // If the config has no service element, the callback changes nothing and no
                // nameSuffix is written.
                System.Xml.XmlNode node = xmlDoc.SelectSingleNode("configuration/sboNotificationSettings/service");
                if (node != null)
                {
                    // A missing nameSuffix attribute is created first, so the alias ends up in the
                    // file in both cases.
                    if (node.Attributes["nameSuffix"] == null)
                        node.Attributes.Append(xmlDoc.CreateAttribute("nameSuffix")).Value = Configuration.SboConnectionAlias;
                    else
                        node.Attributes["nameSuffix"].Value = Configuration.SboConnectionAlias;
                }
            });

            // Success is set once UpdateConnectionStrings returns; an exception from it leaves
            // this line unreached.
            result.State = SetupTaskState.InstallSuccess;
        }

        private void Configuration_Verify(SetupTaskResult result) { }

        #endregion

        #region Task - Program Files

        private void CopyFiles_Install(SetupTaskResult result)
        {
            // Work info may be null, in which case only the component's own files are installed.
            var workInfo = Configuration.Parent.GetWorkInfo();
            
            // Component files are copied first so the custom files below can replace any of them.
            InstallFiles(Configuration.AvailableComponent.SourceDirectory, Configuration.InstallDirectory);
            
            // A null RelativeFilePaths skips the custom-file step; an empty list also copies
            // nothing.
            if(workInfo != null && workInfo.CustomLogexFiles.RelativeFilePaths != null)
            {
                foreach (var filePath in workInfo.CustomLogexFiles.RelativeFilePaths)
                {
                    // Each relative path is resolved against the custom root on the source side
                    // and against the install directory on the target side, keeping the same
                    // subfolder layout.
                    var sourceFile = Path.Combine(workInfo.CustomLogexFiles.RootPath, filePath);

                    // As in the fat client provider, target subfolders are created when the
                    // component lacks them.
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Configuration.InstallDirectory, filePath)));
                    // Overwrite is true, so a custom file with the same relative path as a
                    // component file replaces it.
                    File.Copy(sourceFile, Path.Combine(Configuration.InstallDirectory, filePath), true);
                }
            }

            result.State = SetupTaskState.InstallSuccess;
        }

        private void CopyFiles_Remove(SetupTaskResult result)
        {
            // Deletion of the install directory is left to the base RemoveFiles, and success is
            // reported once it returns without throwing.
            RemoveFiles(Configuration.InstallDirectory, null);

            result.State = SetupTaskState.RemoveSuccess;
        }

        private void CopyFiles_Verify(SetupTaskResult result) { }

        #endregion

        #region Task - Windows Service

        /// <summary>
        /// Starts the service through its own binary with "/start"; exit codes 0 and 1 count as
        /// success within 30 seconds.
        /// </summary>
        private void StartStopService_Install(SetupTaskResult result)
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly), "/start");
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            // UseShellExecute must be false for stdout and stderr redirection to work.
            startInfo.UseShellExecute = false;

            using (var p = System.Diagnostics.Process.Start(startInfo))
            {
                // A null Data marks the end of a stream, so only real lines are recorded, tagged
                // [I] for stdout and [E] for stderr.
                p.OutputDataReceived += delegate (object sender, System.Diagnostics.DataReceivedEventArgs e)
                {
                    if (e.Data != null)
                        result.Messages.AppendLine("[I] " + e.Data);
                };
                p.ErrorDataReceived += delegate (object sender, System.Diagnostics.DataReceivedEventArgs e)
                {
                    if (e.Data != null)
                        result.Messages.AppendLine("[E] " + e.Data);
                };
                // Asynchronous reading starts only after both handlers are attached, so no early
                // output lines are lost.
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();

                // On timeout the process is not terminated here; control falls through and the
                // task reports InstallFailed.
                if (p.WaitForExit(Defs.ServiceActionTimeout) && ((p.ExitCode & 0xFFFFFFFE) == 0))
                {
                    result.State = SetupTaskState.InstallSuccess;
                    return;
                }
            }

            result.State = SetupTaskState.InstallFailed;
        }

        private void StartStopService_Remove(SetupTaskResult result)
        {
            // Service name is the prefix plus the connection alias, for example
            // "TordeniaSboNotificationListener_" plus "PROD" gives
            // "TordeniaSboNotificationListener_PROD".
            var serviceName = Defs.ServiceNamePrefix + Configuration.SboConnectionAlias;

            ServiceController serviceController = null;
            // Services are matched by exact, case-sensitive name.
            foreach (var sc in ServiceController.GetServices())
            {
                if (sc.ServiceName == serviceName)
                {
                    serviceController = sc;
                    break;
                }
            }

            // Missing or already stopped services count as removed, so the uninstall step still
            // runs.
            if (serviceController == null || serviceController.Status == ServiceControllerStatus.Stopped)
            {
                result.State = SetupTaskState.AlreadyRemoved;
                return;
            }

            try
            {
                // Stop is not sent again when a stop is already pending; the loop below then only
                // waits.
                if (serviceController.Status != ServiceControllerStatus.StopPending)
                    serviceController.Stop();

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                // Polls about every 100 ms for up to 30000 ms; Refresh is needed because Status
                // keeps the last value read and does not update on its own.
                while (serviceController.Status != ServiceControllerStatus.Stopped && stopwatch.ElapsedMilliseconds <= Defs.ServiceActionTimeout)
                {
                    serviceController.Refresh();
                    // Joining the current thread with a timeout acts as a 100 ms pause.
                    System.Threading.Thread.CurrentThread.Join(100);
                }

                // A service still StopPending after the timeout falls through to RemoveFailed
                // below.
                if (serviceController.Status == ServiceControllerStatus.Stopped)
                {
                    result.State = SetupTaskState.RemoveSuccess;
                    return;
                }
            }
            catch (System.Exception e)
            {
                // The exception text is appended without a trailing newline.
                result.Messages.Append(e.ToString());
                result.State = SetupTaskState.RemoveFailed;
                return;
            }

            result.State = SetupTaskState.RemoveFailed;
        }

        private void StartStopService_Verify(SetupTaskResult result) { }

        /// <summary>
        /// Registers the service by running the executable with "/install"; the nameSuffix written
        /// in Configuration_Install is what ties the service name to the alias.
        /// </summary>
        private void WindowsService_Install(SetupTaskResult result)
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly), "/install");
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.UseShellExecute = false;

            using (var p = System.Diagnostics.Process.Start(startInfo))
            {
                p.OutputDataReceived += delegate (object sender, System.Diagnostics.DataReceivedEventArgs e)
                {
                    if (e.Data != null)
                        result.Messages.AppendLine("[I] " + e.Data);
                };
                p.ErrorDataReceived += delegate (object sender, System.Diagnostics.DataReceivedEventArgs e)
                {
                    if (e.Data != null)
                        result.Messages.AppendLine("[E] " + e.Data);
                };
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();

                // Masking with 0xFFFFFFFE clears only the lowest bit, so exit code 0 or 1 gives 0
                // and passes, 2 gives 2 and fails, and -1 keeps high bits and fails.
                if (p.WaitForExit(Defs.ServiceActionTimeout) && ((p.ExitCode & 0xFFFFFFFE) == 0))
                {
                    result.State = SetupTaskState.InstallSuccess;
                    return;
                }
            }

            result.State = SetupTaskState.InstallFailed;
        }

        /// <summary>
        /// Stops the alias-specific service first; only a successful or unneeded stop lets the
        /// uninstall run.
        /// </summary>
        private void WindowsService_Remove(SetupTaskResult result)
        {
            // response and result are the same object, so the stop step's messages and state land
            // directly in this task's result.
            var response = result;
            StartStopService_Remove(response);
            // Only RemoveSuccess or AlreadyRemoved from the stop step lets the uninstall run; any
            // other state is returned unchanged.
            if ((response.State != SetupTaskState.RemoveSuccess) && (response.State != SetupTaskState.AlreadyRemoved))
            {
                result.State = response.State;
                return;
            }

            // Unlike the license server, the binary is taken from the configured install
            // directory, not from the registered service path.
            var startInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly), "/uninstall");
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.UseShellExecute = false;

            // The try covers Process.Start, which throws Win32Exception when the executable cannot
            // be started.
            try
            {
                using (var p = System.Diagnostics.Process.Start(startInfo))
                {
                    p.OutputDataReceived += delegate (object sender, System.Diagnostics.DataReceivedEventArgs e)
                    {
                        if (e.Data != null)
                            result.Messages.AppendLine("[I] " + e.Data);
                    };
                    p.ErrorDataReceived += delegate (object sender, System.Diagnostics.DataReceivedEventArgs e)
                    {
                        if (e.Data != null)
                            result.Messages.AppendLine("[E] " + e.Data);
                    };
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();

                    // A timeout or an exit code of 2 or more leaves the loop and reports
                    // RemoveFailed.
                    if (p.WaitForExit(Defs.ServiceActionTimeout) && ((p.ExitCode & 0xFFFFFFFE) == 0))
                    {
                        result.State = SetupTaskState.RemoveSuccess;
                        return;
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                // A missing binary is treated as the service already being uninstalled.
                if (e.NativeErrorCode == 2)  //the file system could not find the file specified
                {
                    result.State = SetupTaskState.RemoveSuccess;
                    return;
                }
                // Other start errors are recorded as an [E] line and end as RemoveFailed.
                result.Messages.AppendLine("[E] " + e.Message);
            }

            result.State = SetupTaskState.RemoveFailed;
        }

        private void WindowsService_Verify(SetupTaskResult result) { }

        #endregion
    }
}

/*
 * Installs and removes a Windows service component through three setup tasks: copying program
 * files, writing connection strings into config files, and registering the service. Install copies
 * the component and any custom files into the install directory, rewrites the config connection
 * strings, then runs the service executable with /install. Remove first stops the service by
 * polling, then stops it again if it is running, kills matching processes, runs the registered
 * executable with /uninstall and records its folder in servicePath. CopyFiles_Remove deletes from
 * servicePath when that step ran earlier on the same instance, and from the install directory
 * otherwise. Outcomes are reported through the State and Messages of the SetupTaskResult passed
 * in.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using System.Diagnostics;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    [Business.FensanixComponentAttribute("Fensanix.Sbo.Logex.ScaleComm.Service")]
    public class ScaleCommServiceSetupProvider : BaseSetupProvider
    {
        /// <summary>
        /// Fixed values shared by the service steps; 30000 ms (30 seconds) bounds each install or
        /// uninstall process wait and the stop-polling loop.
        /// </summary>
        private class Defs
        {
            public const int ServiceActionTimeout = 30000;
            public const string ServiceName = "TordeniaLogexScaleComm";
        }

        /// <summary>
        /// Folder of the registered service executable, set by WindowsService_Remove and read by
        /// CopyFiles_Remove; null until a removal reaches the image-path lookup.
        /// </summary>
        private string servicePath;

        /// <summary>
        /// Tasks are listed in install order; Configuration has no remove action, and the verify
        /// actions here leave each result unchanged.
        /// </summary>
        public override IList<SetupTaskProvider> GetSetupTasks()
        {
            return new List<SetupTaskProvider>
            {
                new SetupTaskProvider(this, "Program Files", CopyFiles_Install, CopyFiles_Remove, CopyFiles_Verify),
                new SetupTaskProvider(this, "Configuration", Configuration_Install, null, Configuration_Verify),
                new SetupTaskProvider(this, "Windows Service", WindowsService_Install, WindowsService_Remove,
                    WindowsService_Verify)
            };
        }

        private void Configuration_Install(SetupTaskResult result)
        {
            // A null alias writes every connection of the component's environment; true adds
            // database credentials or trusted mode; no hook runs before saving.
            UpdateConnectionStrings(null, true, null);
            result.State = SetupTaskState.InstallSuccess;
        }

        private void Configuration_Verify(SetupTaskResult result)
        {
        }

        private void CopyFiles_Install(SetupTaskResult result)
        {
            // Work info may be null, in which case only the component's own files are installed.
            var workInfo = Configuration.Parent.GetWorkInfo();
            // install component 
            InstallFiles(Configuration.AvailableComponent.SourceDirectory, Configuration.InstallDirectory);
            // install custom files
            if (workInfo != null && workInfo.CustomLogexFiles.RelativeFilePaths != null)
                foreach (string relativeFilePath in workInfo.CustomLogexFiles.RelativeFilePaths)
                {
                    // File.Copy does not create folders, so each relative path's target folder is
                    // made first; custom files are copied after the component files with
                    // overwrite, so a custom file replaces a component file of the same name.
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.Combine(Configuration.InstallDirectory, relativeFilePath)));
                    System.IO.File.Copy(
                        System.IO.Path.Combine(workInfo.CustomLogexFiles.RootPath, relativeFilePath),
                        System.IO.Path.Combine(Configuration.InstallDirectory, relativeFilePath), true);
                }
            result.State = SetupTaskState.InstallSuccess;
        }

        private void CopyFiles_Remove(SetupTaskResult result)
        {
            if (servicePath == null)
                RemoveFiles(Configuration.InstallDirectory, null);
            else
                RemoveFiles(servicePath, null);
            result.State = SetupTaskState.RemoveSuccess;
        }

        private void CopyFiles_Verify(SetupTaskResult result)
        {
        }

        private void WindowsService_Install(SetupTaskResult result)
        {
            // Runs the component's base assembly from the install directory with /install; shell
            // execution is off because output redirection requires that.
            var psi = new ProcessStartInfo(
                System.IO.Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly),
                "/install")
            {
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            using (var process = Process.Start(psi))
            {
                // Handlers are attached before BeginOutputReadLine and BeginErrorReadLine start
                // the asynchronous reads; a null Data marks the end of a stream and is skipped,
                // while other lines go into Messages tagged [I] for stdout and [E] for stderr.
                process.OutputDataReceived += (sender, e) =>
                {
                    if (e.Data != null)
                        result.Messages.AppendLine("[I] " + e.Data);
                };
                process.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data != null)
                        result.Messages.AppendLine("[E] " + e.Data);
                };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Success needs the process to exit within 30 seconds with exit code 0 or 1. The
                // mask clears the lowest bit, so 1 & 0xFFFFFFFE is 0 and passes, while 2 stays 2
                // and fails. A timeout also falls through to InstallFailed.
                if (process.WaitForExit(Defs.ServiceActionTimeout) && (process.ExitCode & 0xFFFFFFFE) == 0)
                {
                    result.State = SetupTaskState.InstallSuccess;
                    return;
                }
            }
            result.State = SetupTaskState.InstallFailed;
        }

        private void WindowsService_Remove(SetupTaskResult result)
        {
            SetupTaskResult localResult = result;
            // The polling stop runs first; any state other than RemoveSuccess or AlreadyRemoved
            // ends removal with that state left in result.
            StartStopService_Remove(localResult);
            if (localResult.State != SetupTaskState.RemoveSuccess && localResult.State != SetupTaskState.AlreadyRemoved)
            {
                result = localResult;
                return;
            }
            var sc = new ServiceController(Defs.ServiceName);
            ServiceControllerStatus status;
            try
            {
                // Reading Status throws InvalidOperationException when no service with this name
                // exists, which is treated as already removed.
                status = sc.Status;
            }
            catch (InvalidOperationException)
            {
                // The service is not installed, so there is nothing to uninstall.
                result.State = SetupTaskState.AlreadyRemoved;
                return;
            }
            // Stop errors are only logged; the process kill below still runs.
            if (status == ServiceControllerStatus.Running)
                try
                {
                    sc.Stop();
                }
                catch (Exception e)
                {
                    s_log.DebugFormat("Exception: {0}", e.ToString());
                }
            // Matches by process name without extension; a kill that throws, for example because
            // the process has already exited, is logged and skipped.
            Process[] processes = Process.GetProcessesByName("Fensanix.Sbo.Logex.ScaleComm.Service");
            if (processes.Length > 0)
            {
                foreach (Process process in processes)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception e)
                    {
                        s_log.DebugFormat("Exception: {0}", e.ToString());
                    }
                }
            }
            // Quote characters at both ends of the registry ImagePath are trimmed so it can be
            // started as an executable path, and its folder becomes servicePath for
            // CopyFiles_Remove.
            string imgPath = sc.GetImagePath().Trim(new[] {'\"'});
            servicePath = System.IO.Path.GetDirectoryName(imgPath);
            var psi = new ProcessStartInfo(imgPath, "/uninstall")
            {
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            try
            {
                using (var process = Process.Start(psi))
                {
                    process.OutputDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                            result.Messages.AppendLine("[I] " + e.Data);
                    };
                    process.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                            result.Messages.AppendLine("[E] " + e.Data);
                    };
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    // Same exit-code rule as install: 0 or 1 within 30 seconds is success.
                    if (process.WaitForExit(Defs.ServiceActionTimeout) && (process.ExitCode & 0xFFFFFFFE) == 0)
                    {
                        result.State = SetupTaskState.RemoveSuccess;
                        return;
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                // Native error 2 means the executable file was not found; with nothing left to
                // run, removal counts as successful. Other Win32 errors are recorded and end as
                // RemoveFailed.
                if (e.NativeErrorCode == 2) // cannot find file service executable
                {
                    result.State = SetupTaskState.RemoveSuccess;
                    return;
                }
                result.Messages.AppendLine("[E] " + e.Message);
            }
            result.State = SetupTaskState.RemoveFailed;
        }

        private void WindowsService_Verify(SetupTaskResult result)
        {
        }

        /// <summary>
        /// Stops the service and waits for it to stop; a missing or already stopped service yields
        /// AlreadyRemoved, which WindowsService_Remove accepts like success.
        /// </summary>
        private void StartStopService_Remove(SetupTaskResult result)
        {
            ServiceController service = null;
            // Scans the installed services by name instead of constructing a controller, so a
            // missing service leaves service null instead of throwing.
            foreach (ServiceController svc in ServiceController.GetServices())
            {
                if (svc.ServiceName == Defs.ServiceName)
                {
                    service = svc;
                    break;
                }
            }

            if (service == null || service.Status == ServiceControllerStatus.Stopped)
            {
                result.State = SetupTaskState.AlreadyRemoved;
                return;
            }

            try
            {
                // When a stop is already pending, no new request is sent and only the wait below
                // runs.
                if (service.Status != ServiceControllerStatus.StopPending)
                    service.Stop();

                var stopWatch = Stopwatch.StartNew();
                // ServiceController caches Status, so Refresh is needed on each round; polling
                // every 100 ms for up to 30 seconds gives about 300 checks.
                while (service.Status != ServiceControllerStatus.Stopped &&
                       stopWatch.ElapsedMilliseconds <= Defs.ServiceActionTimeout)
                {
                    service.Refresh();
                    // Joining the current thread with a timeout just blocks it for 100 ms.
                    System.Threading.Thread.CurrentThread.Join(100);
                }

                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    result.State = SetupTaskState.RemoveSuccess;
                    return;
                }
            }
            catch (Exception e)
            {
                // An exception from stopping or refreshing adds its full text to Messages and ends
                // as RemoveFailed.
                result.Messages.Append(e.ToString());
                result.State = SetupTaskState.RemoveFailed;
                return;
            }
            // Reached when the wait expired before the service reported Stopped.
            result.State = SetupTaskState.RemoveFailed;
        }
    }
}

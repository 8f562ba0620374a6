using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Win32
{
    /// <summary>
    /// What a service program does for its /install, /uninstall, /start and /stop switches. Each
    /// call reports on the console and returns the program's exit code: 0 when done, 1 when there
    /// was nothing to do (the service already runs or is already stopped), 2 when it failed; a
    /// setup tool therefore takes 0 and 1 as success.
    /// </summary>
    public class ServiceProgramManager
    {
        private const int ExitCodeDone = 0;
        private const int ExitCodeNothingToDo = 1;
        private const int ExitCodeFailed = 2;

        /// <summary>
        /// How long a start or stop may take; below the 30 seconds a setup tool waits for the
        /// program.
        /// </summary>
        private static readonly TimeSpan s_statusTimeout = TimeSpan.FromSeconds(20);

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs the installers of serviceAssembly (its [RunInstaller] classes). args[0] is the
        /// program's path as started; the other arguments go to the installers (e.g.
        /// /LogFile= or settings the installers read from their context).
        /// </summary>
        public int Install(Assembly serviceAssembly, string[] args)
        {
            return RunInstallers(serviceAssembly, args, false);
        }

        /// <summary>
        /// Runs the uninstall of the installers of serviceAssembly; args as for Install.
        /// </summary>
        public int Uninstall(Assembly serviceAssembly, string[] args)
        {
            return RunInstallers(serviceAssembly, args, true);
        }

        public int StartService(string serviceName)
        {
            return ChangeStatus(serviceName, ServiceControllerStatus.Running);
        }

        public int StopService(string serviceName)
        {
            return ChangeStatus(serviceName, ServiceControllerStatus.Stopped);
        }

        private static int RunInstallers(Assembly serviceAssembly, string[] args, bool uninstall)
        {
            Validate.IsNotNull(serviceAssembly, "serviceAssembly");
            Validate.IsNotNull(args, "args");

            // The installer is given the location of the service assembly rather than args[0],
            // which may be a relative path.
            List<string> installerArgs = new List<string>();
            if (uninstall)
            {
                installerArgs.Add("/u");
            }
            for (int i = 1; i < args.Length; i++)
            {
                installerArgs.Add(args[i]);
            }
            installerArgs.Add(serviceAssembly.Location);

            try
            {
                ManagedInstallerClass.InstallHelper(installerArgs.ToArray());
                return ExitCodeDone;
            }
            catch (Exception exc)
            {
                s_log.Error(uninstall ? "Uninstall failed" : "Install failed", exc);
                Console.Error.WriteLine(exc.Message);
                return ExitCodeFailed;
            }
        }

        private static int ChangeStatus(string serviceName, ServiceControllerStatus wanted)
        {
            Validate.IsNotNullOrEmpty(serviceName, "serviceName");

            try
            {
                using (ServiceController controller = new ServiceController(serviceName))
                {
                    if (controller.Status == wanted)
                    {
                        Console.WriteLine("Service '{0}' is already {1}.", serviceName, wanted);
                        return ExitCodeNothingToDo;
                    }

                    if (wanted == ServiceControllerStatus.Running)
                    {
                        controller.Start();
                    }
                    else
                    {
                        controller.Stop();
                    }
                    controller.WaitForStatus(wanted, s_statusTimeout);
                    Console.WriteLine("Service '{0}' is {1}.", serviceName, wanted);
                    return ExitCodeDone;
                }
            }
            catch (Exception exc)
            {
                s_log.Error("Changing the status of service '" + serviceName + "' to " + wanted + " failed", exc);
                Console.Error.WriteLine(exc.Message);
                return ExitCodeFailed;
            }
        }
    }
}

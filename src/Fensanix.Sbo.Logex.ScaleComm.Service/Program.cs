/*
 * Chooses how the process runs from its first command-line argument. With no argument it runs as a
 * Windows service. With /console it builds the scale environment selected by the Mode setting and
 * keeps it alive until Enter is pressed. The /install, /start, /stop and /uninstall switches are
 * handed to a ServiceProgramManager, and its result becomes the exit code. The console path reads
 * the same settings as ScaleCommService.DoStartActions, so the environment can be run and watched
 * interactively.
 */
using System;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using Fensanix.Foundation.Win32;
using System.Configuration;
using Fensanix.Foundation.HWInterfacing;

namespace Fensanix.Sbo.Logex.ScaleComm.Service
{
  static class Program
  {
    /// <summary>
    /// Odstranìní závislosti na !System.Configuration.Install. Pro instalace služby nìkdy vyvolá exception pøi nahrávání sestavy.
    /// </summary>
    static int Main()
    {
      // GetCommandLineArgs puts the executable path at index 0, so a length below 2 means the user
      // gave no arguments and the process was started by the service control manager.
      string[] args = System.Environment.GetCommandLineArgs();
      if (args.Length < 2)
      {
        ServiceBase.Run(new ServiceBase[] { new ScaleCommService() });
      }
      else
      {
        if (args[1] == "/console")
        {
          string instanceId = ConfigurationManager.AppSettings["InstanceID"];
          string mode = ConfigurationManager.AppSettings["Mode"];
          try
          {
            Console.WriteLine(":: Fensanix.Sbo.Logex.ScaleComm.Service ::");
            Console.WriteLine();
            Console.WriteLine("Starting service...");
            // Stays null for any Mode other than SBO, Local or WSBO; the program still waits for
            // Enter but then has nothing to terminate.
            Fensanix.Foundation.HWInterfacing.Environment scaleEnvironment = null;
            if (mode == "SBO")
            {
              scaleEnvironment = new ScaleCommEnvironmentSbo(instanceId);
            }
            else if (mode == "Local")
            {
              scaleEnvironment = new ScaleCommEnvironmentAppConfig(instanceId);
            }
            else if(mode == "WSBO")
            {
              //Loading scales from config: {CODE_1},{CODE_2},...,{CODE_3}
              string scales = ConfigurationManager.AppSettings["Scales"];
              if (string.IsNullOrWhiteSpace(scales))
              {
                Console.WriteLine("Scales setting is empty");
                Console.ReadLine();
                return 0;
              }

              int pollingInterval;
              // A missing or non-numeric PollingInterval falls back to 1000 ms, the same default
              // DoStartActions uses.
              if (!int.TryParse(ConfigurationManager.AppSettings["PollingInterval"], out pollingInterval))
              {
                pollingInterval = 1000;
              }

              bool skipPolling;
              // A missing or unparsable SkipPolling falls back to true, which makes
              // ScaleCommEnvironmentWeighWithSbo read weights without writing them to the
              // database.
              if (!bool.TryParse(ConfigurationManager.AppSettings["SkipPolling"], out skipPolling))
              {
                skipPolling = true;
              }

              scaleEnvironment = new ScaleCommEnvironmentWeighWithSbo(instanceId, scales, skipPolling, pollingInterval);
            }
            
            Console.WriteLine("Press <Enter> to stop");
            Console.ReadLine();
            Console.WriteLine("Terminating...");

            if (scaleEnvironment != null)
            {
              scaleEnvironment.Terminate(true);
            }
          }
          catch (Exception ex)
          {
            // Any exception from building the environment, including a missing connection string
            // or scale lookup failure, is printed, and after Enter the process exits with 0.
            Console.WriteLine("Failed to start service:");
            Console.WriteLine(ex);
            Console.WriteLine();
            Console.WriteLine("Press <Enter> to exit");
            Console.ReadLine();
          }
        }
        else if (args[1] == "/install")
        {
          // Drops the switch but keeps the executable path before passing the rest to the
          // installer, e.g. [exe, /install, /a, /b] becomes [exe, /a, /b].
          string[] args2 = new string[args.Length - 1];
          args2[0] = args[0];
          Array.Copy(args, 2, args2, 1, args.Length - 2);

          ServiceProgramManager serviceProgramManager = new ServiceProgramManager();
          return serviceProgramManager.Install(Assembly.GetExecutingAssembly(), args2);
        }
        else if (args[1] == "/start")
        {
          ServiceProgramManager serviceProgramManager = new ServiceProgramManager();
          return serviceProgramManager.StartService(new ProjectInstaller().serviceInstaller1.ServiceName);
        }
        else if (args[1] == "/stop")
        {
          ServiceProgramManager serviceProgramManager = new ServiceProgramManager();
          return serviceProgramManager.StopService(new ProjectInstaller().serviceInstaller1.ServiceName);
        }
        else if (args[1] == "/uninstall")
        {
          string[] args2 = new string[args.Length - 1];
          args2[0] = args[0];
          Array.Copy(args, 2, args2, 1, args.Length - 2);

          ServiceProgramManager serviceProgramManager = new ServiceProgramManager();
          return serviceProgramManager.Uninstall(Assembly.GetExecutingAssembly(), args2);
        }
      }
      // Reached after the service host returns, after console mode ends and for any unrecognised
      // first argument, all with exit code 0.
      return 0;
    }
  }
}

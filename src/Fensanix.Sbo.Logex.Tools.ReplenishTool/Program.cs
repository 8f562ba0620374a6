/*
 * Console entry point. It parses the command-line settings and looks up a named connection string
 * from the application config. It registers that string with TordeniaDbConnectionMgr.GI and then
 * hands it to ReplenishTool to create replenishment orders. Either failed step ends the run early
 * without starting any database work.
 */
using System;
using Fensanix.Foundation.CommandLine;
using System.Configuration;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Tools.ReplenishTool
{
    class Program
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            CommandLineSettings settings = new CommandLineSettings();
            // On a parse failure the run only logs and returns. Main returns void, so the process
            // still ends normally.
            if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, settings))
            {
                s_log.Error("There were errors when parsing the command line parameters of the application!");
                return;
            }

            // The name comes from the command line, so one config file can hold several targets. A
            // name that isn't present gives null rather than an exception.
            ConnectionStringSettings conSettings = ConfigurationManager.ConnectionStrings[settings.ConnectionStringName];
            if (conSettings == null)
            {
                ShowError(settings.ConnectionStringName + " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
                return;
            }

            string connectionString = conSettings.ConnectionString;
            // The source is registered before ReplenishTool is built, so it is already set when
            // that object opens its connections.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(connectionString);

            ReplenishTool replenishTool = new ReplenishTool(connectionString);
            replenishTool.CreateReplenismentOrders();
        }

        /// <summary>
        /// Writes to both the log and the console, so someone running the tool by hand sees the
        /// reason.
        /// </summary>
        private static void ShowError(string message)
        {
            s_log.Error(message);
            Console.WriteLine("ERROR: " + message);
        }
    }
}

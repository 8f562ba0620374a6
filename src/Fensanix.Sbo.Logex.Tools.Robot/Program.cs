/*
 * Command-line entry point that picks one robot by name and runs it. Main parses the arguments and
 * turns an empty Argument1 or Argument2 into null. It looks up the named connection string in the
 * application config. It then creates the robot named by RobotType and calls its perform method
 * with the raw connection string. A parse error, a missing connection string or an unknown robot
 * type is reported and ends the run.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Data.SqlClient;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Common;

using Fensanix.Foundation.CommandLine;


using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.Robot
{
    /// <summary>
    /// The accepted RobotType values. The switch in Main compares them exactly, so case and
    /// spelling must match.
    /// </summary>
    public static class RobotDefinitions
    {
        public const string PICKLIST = "picklist";
        public const string CYCLECOUNT = "cyclecount";
        public const string CS_SCRIPT = "csscript";
        public const string MIN_STOCK_LEVEL = "customerminimumstock";
    }

    /// <summary>
    /// The main program of the robot tool.
    /// </summary>
    class Program
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The entry point function of the robot tool.
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args) {
            RobotToolCommandLineSettings arguments = new RobotToolCommandLineSettings();
            if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, arguments)) {
                s_log.Error("There were errors when parsing the command line parameters of the application!");
                return;
            }
            string robotType = arguments.RobotType;
            // Empty strings become null, so the robots see one value for "not given". For
            // csscript, a null argument2 becomes an empty argument array for the script.
            string argument1 = string.IsNullOrEmpty(arguments.Argument1) ? null : arguments.Argument1;
            string argument2 = string.IsNullOrEmpty(arguments.Argument2) ? null : arguments.Argument2;

            // Looked up by name in the ConnectionStrings section of the application config, with
            // the name taken from the command line.
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[arguments.ConnectionStringName];
            if (cs == null) {
                ShowError(arguments.ConnectionStringName + " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
                return;
            }
            string connectionString = cs.ConnectionString;

            switch (robotType) {
                case RobotDefinitions.PICKLIST:
                    PickListRobot pickListRobot = new PickListRobot(connectionString);
                    pickListRobot.PerformPickListRobot(argument1, argument2);
                    break;
                case RobotDefinitions.CYCLECOUNT:
                    CycleCountRobot cycleCountRobot = new CycleCountRobot(connectionString);
                    cycleCountRobot.PerformCycleCountRobot();
                    break;
                case RobotDefinitions.CS_SCRIPT:
                    CSScriptRobot csScriptRobot = new CSScriptRobot(connectionString);
                    // argument1 is the script file path, and argument2 is the single value passed
                    // to the script's Main.
                    csScriptRobot.PerformCSScript(argument1, argument2);
                    break;
                case RobotDefinitions.MIN_STOCK_LEVEL:
                    MinimumCustomerStockLevelRobot customerMinimumStockLevelRobot = new MinimumCustomerStockLevelRobot(connectionString);
                    customerMinimumStockLevelRobot.PerformMinimumCustomerStockLevel();
                    break;
                default:
                    ShowError(string.Format("The robotType {0} is not allowed.", robotType));
                    break;
                    
            }
        }
        /// <summary>
        /// Reports the error both to the log and to the console, with an ERROR: prefix.
        /// </summary>
        private static void ShowError(string message) {
            s_log.Error(message);
            Console.WriteLine("ERROR: {0}", message);
        }
    }
}

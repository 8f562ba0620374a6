/*
 * Console entry point for the exchange-rate price update. It parses the arguments into
 * CommandLineSettings, looks up the named connection string in the application configuration, and
 * passes it to UpdatePricesTool. A parse failure or a missing connection string entry logs an
 * error and returns before any database work is done.
 */
using System;
using System.Configuration;
using System.Reflection;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Diagnostics;


namespace Fensanix.Sbo.Logex.SELNERIO.UpdatePricesWithExchangeRate
{
    class Program
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            // Parse the command line parameters
            CommandLineSettings settings = new CommandLineSettings();
            // A false result ends the run; only the log receives this message, not the console.
            if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, settings))
            {
                s_log.Error("There were errors when parsing the command line parameters of the application!");
                return;
            }

            // Look up the connection string that will be used for connecting to the DBMS instance
            ConnectionStringSettings connStrings;
            connStrings = ConfigurationManager.ConnectionStrings[settings.ConnectionStringName];
            // The ConnectionStrings indexer yields null for an unknown name, so a typo in the cs
            // argument ends here.
            if (connStrings == null)
            {
                ShowError(settings.ConnectionStringName + " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
                return;
            }

            string connectionString = connStrings.ConnectionString;

            var updatePricesTool = new UpdatePricesTool(connectionString);
            updatePricesTool.UpdatePricesWithExchangeRate();
        }

        /// <summary>
        /// Writes the message to both the log and the console.
        /// </summary>
        static private void ShowError(string message)
        {
            s_log.Error(message);
            Console.WriteLine("ERROR: {0}", message);
        }
    }
}

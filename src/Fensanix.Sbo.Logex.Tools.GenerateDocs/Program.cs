/*
 * Starts a Windows Forms tool. It parses command-line arguments into settings, looks up the named
 * connection string in the application configuration, and passes its text to the main form. A
 * parse failure or a missing configuration entry ends the program before any window opens.
 */
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Configuration;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.GenerateDocs
{
    static class Program
    {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            var commandLineSettings = new CommandLineSettings();
            // A false result stops startup, and only a log entry is written here.
            if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, commandLineSettings))
            {
                s_log.Error("There were errors when parsing the command line parameters of the application!");
                return;
            }

            var connectionStringSettings = ConfigurationManager.ConnectionStrings[commandLineSettings.ConnectionStringName];
            // The ConnectionStrings indexer returns null for an unknown name, so this check keeps
            // the next lines from dereferencing null.
            if (connectionStringSettings == null)
            {
                ShowError(commandLineSettings.ConnectionStringName + " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
                return;
            }
            var connectionString = connectionStringSettings.ConnectionString;

            // These settings must be applied before the first form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(connectionString));
        }

        private static void ShowError(string message)
        {
            s_log.Error(message);
            MessageBox.Show(string.Format("ERROR: {0}", message));
        }
    }
}

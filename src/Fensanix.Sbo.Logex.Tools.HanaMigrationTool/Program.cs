/*
 * Entry point that turns on visual styles and runs MainForm on an STA thread. The raw command-line
 * arguments go to the form, which parses them itself.
 */
using System;
using System.Data.Common;
using System.Text;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.CommandLine;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Utilities;
using System.Windows.Forms;
using Fensanix.Foundation.Data.HanaClient;
using Encoding = System.Text.Encoding;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.HanaMigrationTool
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the main form closes.
            Application.Run(new MainForm(args));
        }

    }

}

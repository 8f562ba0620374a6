using System;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    static class Program
    {
        /// <summary>
        /// Starts the import tool with its form on the connection entry SboConnectionString, which
        /// the installer (CustomInstaller) writes into this exe's config.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ImportForm("SboConnectionString"));
        }
    }
}

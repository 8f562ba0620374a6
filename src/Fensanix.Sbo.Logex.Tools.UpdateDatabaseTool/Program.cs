using System;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool
{
    static class Program
    {
        /// <summary>
        /// Starts the database update tool with its main form. The setup tool writes the entry
        /// SboConnectionString into this exe's config and starts it, with /Silent in its test mode;
        /// the form parses both from the arguments.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }
    }
}

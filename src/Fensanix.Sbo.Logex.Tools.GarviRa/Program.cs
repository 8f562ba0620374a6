using System;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI;

namespace Fensanix.Sbo.Logex.Tools.GarviRa
{
    /// <summary>
    /// Starts the setup tool with its main form. The switch /test sets MainForm.IsTest before the
    /// form is created: the add-system button is shown and the configuration forms start their
    /// programs silently.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            MainForm.IsTest = args.Any(arg => string.Equals(arg, "/test", StringComparison.OrdinalIgnoreCase));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}

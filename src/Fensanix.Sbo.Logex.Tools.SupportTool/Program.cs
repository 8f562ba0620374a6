using System;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool
{
    /// <summary>
    /// Starts the support tool with its main form, which asks for the database logon first.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}

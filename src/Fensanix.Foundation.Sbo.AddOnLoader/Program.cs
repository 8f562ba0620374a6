namespace Fensanix.Foundation.Sbo.AddOnLoader
{
    using System;
    using System.Windows.Forms;
    using log4net;
    
    /// <summary>
    /// AddOns Startup class.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// initialized to receive log4net information
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// <param name="args"> The command line arguments. </param>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles and the text rendering default must be set before the first window or
            // control is created; calling SetCompatibleTextRenderingDefault later throws
            // InvalidOperationException.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                using (AddOnLoader addOnLoader = new AddOnLoader(args))
                {
                    // Application.Run with no form keeps a message loop alive until Exit or
                    // ExitThread is called; RunAddOn decides whether another round starts.
                    while (addOnLoader.RunAddOn())
                    {
                        Application.Run();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any startup exception is logged before the user sees it.
                s_log.Error("Exception in AddOnloader", ex);
                MessageBox.Show("Exception occurred in AddOnLoader:\r\n\r\n" + ex.ToString(),
                    "Fensanix AddOnLoader", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Starts the add-on, either as its own process through Main or from a host that calls ExecuteAddOn
 * or ExecuteAddOn2 with an existing UI application and company. ExecuteAddOn2 hooks the
 * process-wide exception handlers and builds a TordeniaAddOn, with IsAddOnStartingMode set only
 * while the constructor runs. If a direct-connection string exists but the connection fails, it
 * shows a credentials form modal over the active SBO form. It then runs a message loop with no
 * main form until Application.Exit. Errors are logged and shown, and they are rethrown only when a
 * host application was passed in.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.AddOn.Forms;
using SAPbobsCOM;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace Fensanix.Sbo.Logex.AddOn
{
    /// <summary>
    /// Main program class.
    /// </summary>
    static class Program
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the credentials form while it is open. It is set to null once the user confirms,
        /// so later close events for that form do nothing.
        /// </summary>
        private static TordeniaDbCredentialsForm m_dbCredentialsForm = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            // With a null application, neither catch block rethrows, so a standalone run ends
            // after the error is shown.
            ExecuteAddOn(args, null);
        }

        public static void ExecuteAddOn(string[] args, SAPbouiCOM.Application application)
        {
            ExecuteAddOn2(args, application, null);
        }

        public static void ExecuteAddOn2(string[] args, SAPbouiCOM.Application application, Company company)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            try
            {
                // The flag is true only while the TordeniaAddOn constructor runs and is cleared
                // right after it returns. The else branch sets it back to true.
                TordeniaDbConnectionMgr.GI.IsAddOnStartingMode = true;
                using (var addOn = new TordeniaAddOn("Fensanix Logex", application, company))
                {
                    TordeniaDbConnectionMgr.GI.IsAddOnStartingMode = false;
                    // A null string means no direct connection is configured, so the else branch
                    // runs the loop without checking credentials.
                    if (TordeniaDbConnectionMgr.GI.GetSboConnectionStringForDirectConnection(null) != null)
                    {
                        if (!TordeniaDbConnectionMgr.GI.IsDirectConnectionWorking())
                        {
                            // vytvoreni okna pro prihlaseni pres DI API
                            var parentForm = addOn.GetSboFormByUID(addOn.GetUniqueIDActiveForm());   // najde aktualni SBO form
                            m_dbCredentialsForm = new TordeniaDbCredentialsForm(addOn, "TORDENIA_0067", parentForm);
                            m_dbCredentialsForm.FormClose += DbCredentialsFormClose;
                            // The credentials form is made modal over the SBO form that was active
                            // at startup.
                            m_dbCredentialsForm.SetModalForParentForm(parentForm);
                            addOn.AddUserForm(m_dbCredentialsForm);
                        }

                        // Run() without a form returns only after Application.Exit, for example
                        // from DbCredentialsFormClose on Cancel. The using block then disposes the
                        // add-on.
                        Application.Run();
                    }
                    else
                    {
                        TordeniaDbConnectionMgr.GI.IsAddOnStartingMode = true;
                        Application.Run();
                    }
                }
            }
            catch (FensanixException ex)
            {
                // Error codes 52000 to 52999 inclusive are neither logged nor shown. For example,
                // 52500 is skipped and 51999 is reported. Both are still rethrown when a host
                // application is present.
                if (ex.Error.ErrorCode < 52000 || ex.Error.ErrorCode > 52999)
                {
                    s_log.Error("Error in Logex AddOn.", ex);
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                if (application != null)
                    throw;
            }
            catch (Exception ex)
            {
                // Exceptions whose message contains "Cef.Shutdown" are only logged as warnings and
                // are never rethrown, even when hosted.
                if (!ex.Message.Contains("Cef.Shutdown"))
                {
                    s_log.Error("Error in Logex AddOn.", ex);
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    if (application != null)
                        throw;
                }
                else
                {
                    s_log.Warn(ex);
                }
            }
        }

        /// <summary>
        /// OK drops the form reference and Cancel ends the message loop. Any other DialogResult
        /// leaves the reference and the loop as they are.
        /// </summary>
        private static void DbCredentialsFormClose(object o, CancelEventArgs cea)
        {
            if (m_dbCredentialsForm != null)
            {
                if (m_dbCredentialsForm.DialogResult == DialogResult.OK)
                {
                    m_dbCredentialsForm = null;
                }
                else if (m_dbCredentialsForm.DialogResult == DialogResult.Cancel)
                {
                    Application.Exit();
                }
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception. In that case the log call gets null, and
            // no message box is shown.
            s_log.Error("Error in Logex AddOn.", e.ExceptionObject as Exception);

            if (e.ExceptionObject is Exception)
            {
                MessageBox.Show((e.ExceptionObject as Exception).ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Catches exceptions raised on the Windows Forms UI thread that no code handled, logging
        /// them and showing them to the user.
        /// </summary>
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            s_log.Error("Error in Logex AddOn.", e.Exception);
            MessageBox.Show(e.Exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}

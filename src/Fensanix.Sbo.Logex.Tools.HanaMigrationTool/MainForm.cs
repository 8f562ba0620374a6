/*
 * Window that runs the post-migration database update against one configured SAP Business One
 * connection. The constructor parses the command line, builds the controls and lists the
 * connection names. Start disables the inputs and starts a worker thread, which opens the
 * connection and runs TordeniaHanaMigrationProvider; the provider's progress events come back
 * through ConsoleWrite and ConsoleWriteLine. The worker reaches controls only through the
 * *_ThreadSafe helpers, which call themselves again on the UI thread through Invoke. When the
 * worker ends, it sets the status text and posts the re-enabling of the inputs back to the UI
 * thread.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Data;
using System.Data.Common;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Utilities;
using System.Threading;
using System.Globalization;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Tools.HanaMigrationTool
{
    public partial class MainForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Created before parsing even starts, so FillComboBoxValues can read it even when parsing
        /// fails.
        /// </summary>
        private CommandLineSettings_HanaMigrationTool m_settings;
        /// <summary>
        /// Stays false when parsing fails, because ParseArgs returns before copying Silent.
        /// </summary>
        private bool m_isSilent;
        /// <summary>
        /// Worker running PerformDatabaseUpdate; FormClosed reads it to abort a run still in
        /// progress.
        /// </summary>
        private Thread m_mainThread;
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private static string customLocalizationFolderName = "Custom.Localizations";
        /// <summary>
        /// Resolved once, when the type is initialized, as a folder next to the executable.
        /// </summary>
        private static string localizationDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), customLocalizationFolderName);

        /// <summary>
        /// Question text that the parameterless AskYesNoQuestion asks again.
        /// </summary>
        private string m_lastQuestionAsked;
        /// <summary>
        /// Set when a written piece ended in "\r"; the next ConsoleWrite then blanks the last
        /// output line before writing, so progress text can overwrite itself.
        /// </summary>
        private bool m_mustDeleteNextLine;

        /// <summary>
        /// ParseArgs runs before InitializeComponent, so during parsing m_txtStatusBar is still
        /// null and the status call in its error branch is stopped by the null check.
        /// FillComboBoxValues needs both m_settings and the combo box, so it comes last.
        /// </summary>
        public MainForm(string[] args)
        {
            this.ParseArgs(args);
            this.InitializeComponent();
            this.FillComboBoxValues();
        }

        private void ParseArgs(string[] args)
        {
            m_settings = new CommandLineSettings_HanaMigrationTool();
            if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, m_settings))
            {
                s_log.Error("There were errors when parsing the command line parameters of the application!");
                this.SetStatusBarText_ThreadSafe("Errors");
                return;
            }

            this.m_isSilent = m_settings.Silent;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        private void FillComboBoxValues()
        {
            m_cmbConnection.Items.Clear();
            // Selecting an item below raises SelectedValueChanged, which fills the database label.
            foreach (System.Configuration.ConnectionStringSettings connectionStringSetting in InstallerHelper.GetConnectionStrings())
            {
                m_cmbConnection.Items.Add(connectionStringSetting.Name);
            }

            // A connection name given on the command line is preselected only if it is among the
            // listed names; otherwise nothing is selected.
            if (!string.IsNullOrEmpty(m_settings.ConnectionStringName) && m_cmbConnection.Items.Contains(m_settings.ConnectionStringName))
            {
                m_cmbConnection.SelectedItem = m_settings.ConnectionStringName;
            }
        }

        private void m_btnStart_Click(object sender, EventArgs e)
        {
            // Inputs stay disabled until the worker's finally block posts
            // SetControlsEnabled(true), so a second run cannot start while one is in progress.
            this.SetControlsEnabled(false);
            this.m_txtMainOutput.Clear();
            this.m_txtStatusBar.Clear();
            // Thread creation is posted to the message queue, so it starts only after this click
            // handler returns.
            this.BeginInvoke(new MethodInvoker(PerformDatabaseMigrate_Thread));
        }

        private void SetControlsEnabled(bool enabled)
        {
            this.m_btnStart.Enabled = enabled;
            this.m_cmbConnection.Enabled = enabled;
        }

        private void PerformDatabaseMigrate_Thread()
        {
            ThreadStart threadStart = new ThreadStart(this.PerformDatabaseUpdate);
            this.m_mainThread = new Thread(threadStart);
            this.m_mainThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread. When it ends, every path has written a status and posted the
        /// re-enabling of the controls, unless the window is already gone.
        /// </summary>
        private void PerformDatabaseUpdate()
        {
            bool success = false;
            this.ConsoleWriteLine("Start HanaMigrationTool");
            s_log.Info("Start HanaMigrationTool");
            try
            {
                // The combo box belongs to the UI thread, so its text is read through Invoke.
                string connectionStringName = this.GetSelectedConnectionString_ThreadSafe();
                var connStringObj = System.Configuration.ConfigurationManager.ConnectionStrings[connectionStringName];
                if (connStringObj == null)
                {
                    ShowError(connectionStringName + " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
                    // The return still runs the finally block, which sets the status to "Hana
                    // migration process failed." right after this text.
                    SetStatusBarText_ThreadSafe("Errors");
                    return;
                }
                string connString = connStringObj.ConnectionString;
                // The connection manager receives the same string before the connection opens.
                Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.SetConnectionSource(connString);
                using (SboConnection conn = new SboConnection(connString))
                {
                    conn.Open();
                    this.ConsoleWriteLine();
                    TordeniaHanaMigrationProvider prov = new TordeniaHanaMigrationProvider(conn);
                    // The provider raises these events on this worker thread; the handlers route
                    // them into the thread-safe output helpers.
                    prov.ConsoleWriteLineEvent += new EventHandler<StringFormatEventArgs>(this.migrationProv_ConsoleWriteLine);
                    prov.ConsoleWriteEvent += new EventHandler<StringFormatEventArgs>(this.migrationProv_ConsoleWrite);
                    // The using block disposes the connection, even when the update throws.
                    prov.UpdateDatabaseAfterMigration();
                }

                success = true;
            }
            catch (Exception exc)
            {
                s_log.Error("Exception when running Hana migration tools ", exc);
                // Only the message reaches the window; the full exception is in the log.
                // The window may already be closed; then there is no output to write to.
                try
                {
                    this.ConsoleWriteLine(string.Format("Error: {0}", ExceptionHelper.Format(ExceptionHelper.Content.Message, exc, CultureInfo.InvariantCulture)));
                }
                catch (InvalidOperationException)
                {
                }
                success = false;
            }
            finally
            {
                // The window may already be closed; then there is no output to write to and
                // there are no controls to re-enable.
                try
                {
                    if (success)
                    {
                        this.ConsoleWriteLine("Hana migration process finished. You can close this window.");
                        this.SetStatusBarText_ThreadSafe("Hana migration process completed successfully!");
                    }
                    else
                    {
                        SetStatusBarText_ThreadSafe("Hana migration process failed.");
                    }

                    // Posted rather than invoked, so the worker does not wait for the UI thread to
                    // re-enable the controls.
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        this.SetControlsEnabled(true);
                    }));
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        private void migrationProv_ConsoleWriteLine(object sender, StringFormatEventArgs e)
        {
            this.ConsoleWriteLine(e.Format, e.Arg);
        }

        private void migrationProv_ConsoleWrite(object sender, StringFormatEventArgs e)
        {
            this.ConsoleWrite(e.Format, e.Arg);
        }

        private void ShowError(string message)
        {
            s_log.Error(message);
            this.ConsoleWriteLine("ERROR: {0}", message);
        }

        private delegate string GetSelectedConnectionStringCallback();
        private string GetSelectedConnectionString_ThreadSafe()
        {
            if (this.m_cmbConnection.InvokeRequired)
            {
                GetSelectedConnectionStringCallback d = new GetSelectedConnectionStringCallback(this.GetSelectedConnectionString_ThreadSafe);
                // Invoke blocks this thread until the UI thread has run the same method and
                // returned the text.
                return (string)this.Invoke(d);
            }
            else
            {
                // Returns null when the combo box has been disposed, for example after the window
                // closed.
                if (this.m_cmbConnection != null && !this.m_cmbConnection.IsDisposed)
                {
                    return this.m_cmbConnection.Text;
                }
                else
                {
                    return null;
                }
            }
        }

        private delegate void SetStatusBarTextCallback(string text);
        private void SetStatusBarText_ThreadSafe(string text)
        {
            // The null check comes first, because this can run from ParseArgs before the controls
            // exist.
            if (this.m_txtStatusBar != null && this.m_txtStatusBar.InvokeRequired)
            {
                SetStatusBarTextCallback d = new SetStatusBarTextCallback(this.SetStatusBarText_ThreadSafe);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                if (this.m_txtStatusBar != null && !this.m_txtStatusBar.IsDisposed)
                {
                    this.m_txtStatusBar.Text = text;
                }
            }
        }

        private delegate void MainOutputAppendTextCallback(string text);
        /// <summary>
        /// Appends raw text with no formatting; every console-style output in the form ends here.
        /// </summary>
        private void MainOutputAppendText_ThreadSafe(string text)
        {
            if (this.m_txtMainOutput.InvokeRequired)
            {
                MainOutputAppendTextCallback d = new MainOutputAppendTextCallback(this.MainOutputAppendText_ThreadSafe);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                if (this.m_txtMainOutput != null && !this.m_txtMainOutput.IsDisposed)
                {
                    this.m_txtMainOutput.AppendText(text);
                }
            }
        }
        private delegate void MainOutputClearLastLineCallback();
        private void MainOutputClearLastLine_ThreadSafe()
        {
            if (this.m_txtMainOutput.InvokeRequired)
            {
                MainOutputClearLastLineCallback d = new MainOutputClearLastLineCallback(this.MainOutputClearLastLine_ThreadSafe);
                this.Invoke(d);

            }
            else
            {
                if (this.m_txtMainOutput != null && !this.m_txtMainOutput.IsDisposed)
                {
                    // Replaces only the text of the last line with an empty string, which leaves
                    // an empty last line for the next append.
                    string[] lines = this.m_txtMainOutput.Lines;
                    lines[lines.Length - 1] = "";
                    this.m_txtMainOutput.Lines = lines;
                }
            }
        }

        private void ConsoleWriteLine()
        {
            this.MainOutputAppendText_ThreadSafe(System.Environment.NewLine);
        }

        /// <summary>
        /// Formats and writes first, then appends the newline as its own piece.
        /// </summary>
        private void ConsoleWriteLine(string format, params object[] arg)
        {
            this.ConsoleWrite(format, arg);

            this.MainOutputAppendText_ThreadSafe(System.Environment.NewLine);
        }

        /// <summary>
        /// A leading "\r" blanks the last output line before this text is written. A trailing "\r"
        /// is removed and makes the next call blank the line. Example: "Copying 10%\r" then
        /// "Copying 20%\r" leaves only "Copying 20%" on screen.
        /// </summary>
        private void ConsoleWrite(string format, params object[] arg)
        {
            try
            {
                if (format.StartsWith("\r") || m_mustDeleteNextLine)
                {
                    m_mustDeleteNextLine = false;
                    if (format.StartsWith("\r"))
                    {
                        format = format.Substring(1);
                    }

                    this.MainOutputClearLastLine_ThreadSafe();
                }

                if (format.EndsWith("\r"))
                {
                    format = format.Substring(0, format.Length - 1);
                    m_mustDeleteNextLine = true;
                }

                // With params, arg is an empty array and not null, so the format always goes
                // through string.Format. Braces without matching arguments then throw
                // FormatException, and the catch below handles it.
                string toWrite = arg != null ? string.Format(format, arg) : format;
                this.MainOutputAppendText_ThreadSafe(toWrite);
            }
            catch (Exception ex)
            {
                // Writes the exception text and then the raw format, so the output still shows
                // what was meant to be printed.
                s_log.Error("", ex);
                this.MainOutputAppendText_ThreadSafe(ex.ToString());
                this.MainOutputAppendText_ThreadSafe(format);
                if (arg != null)
                {
                    this.MainOutputAppendText_ThreadSafe(SqlCommandHelper.FormatAndEscapeColumnValue(arg, CultureInfo.InvariantCulture));
                }
            }
        }

        private string AskYesNoQuestion()
        {
            return this.AskYesNoQuestion(this.m_lastQuestionAsked);
        }

        /// <summary>
        /// The Y(es)/N(o) hint is removed because the dialog has its own Yes and No buttons. The
        /// method returns "Y" or "N".
        /// </summary>
        private string AskYesNoQuestion(string questionText)
        {
            questionText = questionText.Replace(" Y(es)/N(o)", "");
            questionText = questionText.Replace("Y(es)/N(o)", "");

            this.ConsoleWriteLine(questionText);

            // In silent mode, the answer is logged to the output and no dialog is shown.
            if (this.m_isSilent)
            {
                this.ConsoleWriteLine("Silent mode - default answer is Yes.");
                return "Y";
            }

            if (System.Windows.Forms.MessageBox.Show(questionText, "Question", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                return "Y";
            }
            else
            {
                return "N";
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only a thread whose state is exactly Running is aborted; a thread in any other
            // state, such as waiting, is left alone.
            if (this.m_mainThread != null && this.m_mainThread.ThreadState == System.Threading.ThreadState.Running)
            {
                this.m_mainThread.Abort();
            }
        }

        private void m_cmbConnection_SelectedValueChanged(object sender, EventArgs e)
        {
            // Finds the configured connection that has the selected name. If no name matches, the
            // label keeps its earlier text.
            foreach (System.Configuration.ConnectionStringSettings connSetting in System.Configuration.ConfigurationManager.ConnectionStrings)
            {
                if (this.m_cmbConnection.Text == connSetting.Name)
                {
                    try
                    {
                        // Any failure to parse the connection string shows "<unknown>" instead of
                        // a database name.
                        var cnString = SboConnectionString.ParseStringToObject(connSetting.ConnectionString, true);
                        this.m_lblDatabaseName.Text = "Database: " + cnString.CompanyDB;
                    }
                    catch (Exception)
                    {
                        this.m_lblDatabaseName.Text = "Database: <unknown>";
                    }
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
        }
    }
}

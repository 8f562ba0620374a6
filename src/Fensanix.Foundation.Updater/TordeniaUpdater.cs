/*
 * Checks an XML manifest for a newer release of the host assembly, asks the user, then downloads,
 * unpacks and installs it. DoUpdate starts a BackgroundWorker whose DoWork probes and parses the
 * manifest, and the completion handler picks the matching entries and shows the ask dialog. On
 * Yes, DownloadUpdate fills the shared temp and install path fields that ExtractUpdatePackage and
 * UpdateApplication read, so those three must run in that order. The last step hands copying and
 * restarting to a hidden, elevated cmd.exe, and then the application exits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Updater.Forms;

namespace Fensanix.Foundation.Updater
{
    public class TordeniaUpdater
    {
        private Form m_parentForm;
        private Assembly m_parentAssembly;
        private string m_parentPath;
        private Version m_currentVersion;

        private string m_tempFile;
        private string m_tempFilePath;
        private string m_currentPath;
        private string m_currentAssembly;

        private BackgroundWorker m_bgWorker;
        private bool m_isSilentMode;
        private Uri m_updateXmlLocation;

        /// <summary>
        /// currentVersion must parse as a System.Version, such as "1.2.3", and XMLOnServer must be
        /// an absolute URI, or the constructor throws. owner is used only as the parent of message
        /// boxes.
        /// </summary>
        public TordeniaUpdater(Assembly a, string currentVersion, Form owner, string XMLOnServer)
        {
            m_parentForm = owner;
            m_parentAssembly = a;
            m_parentPath = a.Location;
            m_currentVersion = Version.Parse(currentVersion);
            m_updateXmlLocation = new Uri(XMLOnServer);

            // Initialize the background worker.
            m_bgWorker = new BackgroundWorker();
            m_bgWorker.DoWork += new DoWorkEventHandler(BgWorker_DoWork);
            m_bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BgWorker_RunWorkerCompleted);
        }
        public void DoUpdate(bool runInSilentMode = false)
        {
            // The flag is overwritten even when a check is already running, so that running check
            // reports using the newer setting.
            m_isSilentMode = runInSilentMode;

            if (!m_bgWorker.IsBusy)
                m_bgWorker.RunWorkerAsync();
        }
        private void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A missing manifest is signalled through Cancel, which the completion handler turns
            // into the "No update information found" message. Parse returns null on any failure,
            // and that arrives as the "file is empty" case.
            if (!TordeniaXmlUpdateInfo.ExistsOnServer(m_updateXmlLocation))
            {
                e.Cancel = true;
                return;
            }

            e.Result = TordeniaXmlUpdateInfo.Parse(m_updateXmlLocation);
        }
        private void BgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                TordeniaXmlUpdateInfo[] updates = (TordeniaXmlUpdateInfo[])e.Result;
                if (updates != null && updates.Length > 0)
                {
                    // Both indexes keep the last matching entry in file order. An entry is tested
                    // as "possible" first, so it never counts as both. With current 1.5, an entry
                    // 1.0–2.0 is possible and an entry 2.0–3.0 is higher.
                    int possible = -1;
                    int higher = -1;

                    for (int i = 0; i < updates.Length; i++)
                    {
                        if (updates[i].IsPossibleUpdate(m_currentVersion))
                            possible = i;
                        else if (updates[i].IsHigherUpdate(m_currentVersion))
                            higher = i;
                    }

                    if (possible >= 0 || higher >= 0)
                    {
                        // Null is passed for whichever kind of entry was not found.
                        TordeniaUpdaterAskForm form = new TordeniaUpdaterAskForm(m_parentAssembly.GetName().Name,
                                                                       (possible >= 0) ? updates[possible] : null,
                                                                       (higher >= 0) ? updates[higher] : null,
                                                                       m_isSilentMode);

                        if (form.ShowDialog() == DialogResult.Yes)
                        {
                            // Any exception from the three steps, including a cancelled or failed
                            // download, is shown in a message box and the application keeps
                            // running. Exit is reached only after the install command has been
                            // started.
                            try
                            {
                                DownloadUpdate(updates[possible]);
                                ExtractUpdatePackage();
                                UpdateApplication();

                                Application.Exit();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(m_parentForm, ex.Message);
                            }
                        }
                    }
                    else if (!m_isSilentMode)
                    {
                        MessageBox.Show(m_parentForm, "You have the latest version!");
                    }
                }
                else if (!m_isSilentMode)
                {
                    MessageBox.Show(m_parentForm, "The update info file is empty!");
                }
            }
            else if (!m_isSilentMode)
            {
                MessageBox.Show(m_parentForm, "No update information found!");
            }
        }
        private void DownloadUpdate(TordeniaXmlUpdateInfo update)
        {
            // The form receives the package URL and the expected MD5. OK means it produced a temp
            // file at TempFilePath.
            TordeniaUpdateProcessForm form = new TordeniaUpdateProcessForm(new Uri(update.Url), update.MD5);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                m_tempFile = form.TempFilePath;
                // The staging folder sits next to the downloaded file. It is wiped and recreated
                // so that files left from an earlier run are not copied into the install folder.
                m_tempFilePath = Path.Combine(Path.GetDirectoryName(m_tempFile), "TordeniaSupportTool");
                if (Directory.Exists(m_tempFilePath))
                    Directory.Delete(m_tempFilePath, true);

                Directory.CreateDirectory(m_tempFilePath);

                m_currentPath = Path.GetDirectoryName(m_parentAssembly.Location);
                m_currentAssembly = Path.GetFileName(m_parentAssembly.Location);
            }
            else if (result == DialogResult.Abort)
                throw new Exception("The update download was cancelled.\nThis program has not been modified.");
            else
                throw new Exception("There was a problem downloading the update.\nPlease try again later.");
        }

        private void ExtractUpdatePackage()
        {
            // ExtractToDirectory throws if a target file already exists, which is why the staging
            // folder was emptied first.
            ZipFile.ExtractToDirectory(m_tempFile, m_tempFilePath);
        }
        private void UpdateApplication()
        {
            // choice with a 4-second default answer works as a sleep, so the copy starts after
            // this process has had time to exit. xcopy /E includes subfolders, /R overwrites
            // read-only files and /Y suppresses prompts.
            string sleepCmd = "choice /C Y /N /D Y /T 4";
            string updateCmd = "xcopy /E /R /Y \"" + m_tempFilePath + "\" \"" + m_currentPath + "\"";
            string deleteCmd = "del /F /Q \"" + m_tempFile + "\" & del /S /F /Q \"" + m_tempFilePath + "\" & rd /S /Q \"" + m_tempFilePath + "\"";
            string restartCmd = "start \"\" /D \"" + m_currentPath + "\" \"" + m_currentAssembly + "\"";

            // The commands are joined with a single &, so each one runs whether or not the
            // previous one succeeded.
            string arguments = "/C " + sleepCmd + " & " + updateCmd + " & " + deleteCmd + " & " + restartCmd;
            Console.WriteLine("Update and run main app: " + arguments);

            var startInfo = new ProcessStartInfo();
            startInfo.Arguments = arguments;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.CreateNoWindow = true;
            // "runas" requests elevation for the cmd process that copies into the install folder.
            startInfo.Verb = "runas";
            startInfo.FileName = "cmd.exe";
            Process.Start(startInfo);
        }
    }
}

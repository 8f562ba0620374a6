using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace Fensanix.Foundation.Sbo.AddOnInstaller
{
    public abstract partial class BaseInstallerForm : Form
    {
        protected class AddOnInfo
        {
            public string InternalName;
            public string DisplayName;
            public string EmbeddedZipFile;
            /// <summary>
            /// Defaults to true, so a restart is requested unless GetAddOnInfo sets this to false.
            /// </summary>
            public bool IsRestartRequired = true;
        }

        private static class Definitions
        {
            public const string InstallDataDir = @"C:\Fensanix\AddOn\";
            public const string InstallDataExtension = ".InstallData.xml";

            public const string ZipLibAssemblyName = "ICSharpCode.SharpZipLib";
            public const string ZipLibFileName = "ICSharpCode.SharpZipLib.dll";
        }

        public class AddOnInstallData
        {
            public string InstallDir;
            public string SboApiDllDir;

            public static AddOnInstallData ReadXml(string xmlString)
            {
                var stream = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(xmlString));
                var serializer = new XmlSerializer(typeof(AddOnInstallData));
                return (AddOnInstallData)serializer.Deserialize(stream);
            }

            public string WriteXml()
            {
                var dictSerializerNamespaces = new XmlSerializerNamespaces();
                // An empty prefix and namespace stop the serializer from adding xsi/xsd
                // declarations to the root element.
                dictSerializerNamespaces.Add("", "");

                var stream = new MemoryStream();
                var serializer = new XmlSerializer(typeof(AddOnInstallData));
                serializer.Serialize(stream, this, dictSerializerNamespaces);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        #region Dll Import Functions

        //used for the API calls
        [DllImport("AddOnInstallAPI_x64.dll", SetLastError = true)]
        public static extern int SetAddOnFolder(string strPath);

        [DllImport("AddOnInstallAPI_x64.dll", SetLastError = true)]
        public static extern int RestartNeeded();

        [DllImport("AddOnInstallAPI_x64.dll", SetLastError = true)]
        public static extern int EndInstallEx(string strPath, bool isSucceed);

        [DllImport("AddOnInstallAPI_x64.dll", SetLastError = true)]
        public static extern int EndUninstall(string strPath, bool isSucceed);

        [DllImport("AddOnInstallAPI_x64.dll", SetLastError = true)]
        public static extern int B1Info(string strB1Info, int maxLen);

        #endregion

        #region Private Properties

        private AddOnInfo m_addOnInfo;
        private AddOnInstallData m_addOnInstallData;

        #endregion

        #region Abstract Methods/Properties

        /// <summary>
        /// This is called from the base constructor, before the derived constructor body runs. It
        /// must not rely on fields that body assigns.
        /// </summary>
        protected abstract AddOnInfo GetAddOnInfo();

        #endregion


        #region Properties

        public string ApiDllPath
        {
            get
            {
                return m_addOnInstallData.SboApiDllDir;
            }
            set
            {
                m_addOnInstallData.SboApiDllDir = value;
            }
        }

        public string InstallFolder
        {
            get
            {
                return m_addOnInstallData.InstallDir;
            }
            set
            {
                m_addOnInstallData.InstallDir = value;
            }
        }

        #endregion

        public BaseInstallerForm()
        {
            InitializeComponent();

            m_addOnInfo = GetAddOnInfo();

            m_addOnInstallData = new AddOnInstallData();

            // SharpZipLib ships as an embedded resource. The handler must be hooked before any
            // method that uses its types runs, which here means before UnZip is first called.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        public void SetInstallMode()
        {
            // The caller must set both paths before calling this. Otherwise the form shows only an
            // error, with just Finish enabled.
            if (string.IsNullOrEmpty(ApiDllPath) || string.IsNullOrEmpty(InstallFolder))
            {
                m_lblTitle.Text = "Error installing " + m_addOnInfo.DisplayName;
                m_pnlProgress.Visible = true;
                m_btnFinish.Enabled = true;
                m_txtProgressLog.Text = "Command-line parameters incorrect!" + "\r\n" + "Installation failed...";
                return;
            }

            m_lblTitle.Text = "Confirm installation settings for " + m_addOnInfo.DisplayName;
            m_pnlInstall.Visible = true;
            m_pnlUnInstall.Visible = false;

            m_txtInstallFolder.Text = InstallFolder;

            m_btnNext.Enabled = true;
        }

        public void SetUnInstallMode()
        {
            try
            {
                // For an InternalName of "Foo", this reads C:\Fensanix\AddOn\Foo.InstallData.xml.
                // The whole data object is replaced, so InstallFolder and ApiDllPath come from
                // what was saved at install time.
                var xmlString = File.ReadAllText(Definitions.InstallDataDir + m_addOnInfo.InternalName + Definitions.InstallDataExtension);
                m_addOnInstallData = AddOnInstallData.ReadXml(xmlString);
            }
            catch(Exception ex)
            {
                m_lblTitle.Text = "Error un-installing " + m_addOnInfo.DisplayName;
                m_pnlProgress.Visible = true;
                m_btnFinish.Enabled = true;
                m_txtProgressLog.Text = "File with installation data about this add-on not found!" + "\r\n" + "Un-installation failed..." + "\r\n\r\n" + ex.Message;
                return;
            }

            m_lblTitle.Text = "Confirm un-install folder for " + m_addOnInfo.DisplayName;
            m_pnlInstall.Visible = false;
            m_pnlUnInstall.Visible = true;

            m_txtUnInstallFolder.Text = InstallFolder;

            m_btnNext.Enabled = true;
        }

        public void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message + "\r\n" + "Source:" + ex.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void m_btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at whatever folder is currently typed.
            m_folderBrowserDialog.SelectedPath = m_txtInstallFolder.Text;
            
            if (m_folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                m_txtInstallFolder.Text = m_folderBrowserDialog.SelectedPath;
            }
        }
        
        private void Install()
        {
            Directory.CreateDirectory(InstallFolder);
            Environment.CurrentDirectory = InstallFolder;

            // The data file is written before extraction, so uninstall can still find it if
            // extraction fails partway.
            Directory.CreateDirectory(Definitions.InstallDataDir);
            var xmlString = m_addOnInstallData.WriteXml();
            File.WriteAllText(Definitions.InstallDataDir + m_addOnInfo.InternalName + Definitions.InstallDataExtension, xmlString);


            var assembly = Assembly.GetExecutingAssembly();
            // The resource name is the concrete form's namespace plus the file name. For example,
            // namespace "A.B" and "x.zip" give "A.B.x.zip".
            Stream stream = assembly.GetManifestResourceStream(this.GetType().Namespace + "." + m_addOnInfo.EmbeddedZipFile);

            List<string> failedFiles = new List<string>();
            UnZip(stream, InstallFolder, true, failedFiles);
            if (failedFiles.Count > 0)
                throw new Exception("Extracting " + failedFiles.Count + " file(s) failed:" + "\r\n" + string.Join("\r\n", failedFiles));
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name.StartsWith(Definitions.ZipLibAssemblyName))
            {
                var manifestResources = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                foreach (var item in manifestResources)
                {
                    // Manifest resource names carry the default namespace and folder as prefixes,
                    // so only the file-name suffix is matched.
                    if (item.EndsWith("." + Definitions.ZipLibFileName))
                    {
                        Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(item);
                        Byte[] buffer = new Byte[stream.Length];
                        stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
                        return Assembly.Load(buffer);
                    }
                }
            }
            // Any other assembly that fails to resolve ends here with an error.
            throw new NotImplementedException("Loading of assembly failed:\r\n\r\n" + args.Name);
        }

        private void UnZip(Stream zipStream, string dstDir, bool install, List<string> failedFiles)
        {
            // Uninstall replays the same archive listing, so only paths named in the archive are
            // deleted.
            m_txtProgressLog.AppendText(install ? "Extracting files..." + "\r\n" : "Removing files..." + "\r\n");

            SortedList<string, bool> preservedDirectories = new SortedList<string, bool>();
            ZipInputStream zipInputStream = new ZipInputStream(zipStream);
            ZipEntry entry = null;
            while ((entry = zipInputStream.GetNextEntry()) != null)
            {
                // Zip entry names use '/' separators, and every entry is placed under
                // InstallFolder.
                string filePath = Path.Combine(InstallFolder, entry.Name.Replace('/', '\\'));
                if (entry.IsDirectory)
                {
                    try
                    {
                        if (install)
                        {
                            m_txtProgressLog.AppendText(string.Format("{0}  ...directory...", filePath));
                            Directory.CreateDirectory(filePath);
                            m_txtProgressLog.AppendText("OK" + "\r\n");
                        }
                        else
                        {
                            // Folders are only recorded during uninstall and removed after all
                            // files are gone. The indexer is used instead of Add so a path seen
                            // twice does not throw.
                            preservedDirectories[filePath] = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (install)
                        {
                            m_txtProgressLog.AppendText("failed : " + ex.Message + "\r\n");
                        }
                    }
                }
                else if (entry.IsFile)
                {
                    m_txtProgressLog.AppendText(string.Format("{0}  ...", (filePath)));
                    string dirPath = Path.GetDirectoryName(filePath);
                    try
                    {
                        if (install)
                        {
                            Directory.CreateDirectory(dirPath);

                            FileStream dstFile = null;
                            try
                            {
                                dstFile = File.Create(filePath);
                            }
                            catch (Exception ex1)
                            {
                                try
                                {
                                    // If the target cannot be created, for example because the
                                    // file is in use, the old file is renamed with a
                                    // "_yyyyMMdd_HHmmss" suffix and creation is retried. If the
                                    // rename fails too, the first error is the one reported.
                                    File.Move(filePath, (filePath + DateTime.Now.ToString("_yyyyMMdd_HHmmss")));
                                    dstFile = File.Create(filePath);
                                }
                                catch
                                {
                                    throw ex1;
                                }
                            }

                            byte[] buf = new byte[4096];
                            int count;
                            while ((count = zipInputStream.Read(buf, 0, buf.Length)) > 0)
                            {
                                dstFile.Write(buf, 0, count);
                            }
                            dstFile.Close();

                            // Set file modification time
                            File.SetLastWriteTime(filePath, entry.DateTime);
                        }
                        else
                        {
                            preservedDirectories[dirPath] = true;

                            try
                            {
                                File.Delete(filePath);
                            }
                            catch (Exception ex2)
                            {
                                try
                                {
                                    // When delete fails, renaming still frees the original name.
                                    // The renamed file stays on disk and its folder is then left
                                    // by the cleanup below.
                                    File.Move(filePath, (filePath + DateTime.Now.ToString("_yyyyMMdd_HHmmss")));
                                }
                                catch
                                {
                                    throw ex2;
                                }
                            }
                        }

                        m_txtProgressLog.AppendText("OK" + "\r\n");
                    }
                    catch (Exception ex)
                    {
                        m_txtProgressLog.AppendText("failed : " + ex.Message + "\r\n");

                        // The list is null during uninstall.
                        if (failedFiles != null)
                        {
                            failedFiles.Add(filePath);
                        }
                    }
                }
            }
            zipInputStream.Close();

            if (!install)
            {
                // Walk the sorted paths from last to first. A parent path is a prefix of its
                // children, so it sorts before them, and this order deletes subfolders before
                // their parents. Directory.Delete without recursion fails on a folder that still
                // holds anything, and the empty catch keeps such folders in place, including ones
                // holding files the archive never listed.
                for (int i = preservedDirectories.Keys.Count - 1; i >= 0; --i)
                {
                    try
                    {
                        Directory.Delete(preservedDirectories.Keys[i]);
                    }
                    catch
                    {
                    }
                }
            }

            if (failedFiles != null)
            {
                if (failedFiles.Count == 0)
                {
                    m_txtProgressLog.AppendText("No errors.");
                }
                else
                {
                    m_txtProgressLog.AppendText("Done with " + failedFiles.Count + " failures.");
                }
            }
            else
            {
                m_txtProgressLog.AppendText("Done.");
            }
        }

        private void UnInstall()
        {
            var assembly = Assembly.GetExecutingAssembly();
            Stream stream = assembly.GetManifestResourceStream(this.GetType().Namespace + "." + m_addOnInfo.EmbeddedZipFile);

            // With a null list, failures are still logged per file, but the summary reads "Done."
            // without a count.
            UnZip(stream, InstallFolder, false, null);
        }

        private void Commit()
        {
            // The host API DLL is imported by bare file name, so it is looked up through the DLL
            // search path, which includes the current directory. Install() has just moved the
            // current directory to the install folder, so it must point back at the API folder
            // before the first call.
            Environment.CurrentDirectory = ApiDllPath;

            int iResult = SetAddOnFolder(InstallFolder);
            if (iResult != 0)
                MessageBox.Show("Error (" + iResult.ToString() + ") at SetAddOnFolder function call: " + InstallFolder);

            // IsRestartRequired defaults to true, so the host is asked for a restart unless the
            // add-on turns it off.
            if (m_addOnInfo.IsRestartRequired)
            {
                iResult = RestartNeeded();
                if (iResult != 0)
                    MessageBox.Show("Error (" + iResult.ToString() + ") at RestartNeeded function call");
            }

            iResult = EndInstallEx(InstallFolder, true);
            if (iResult != 0)
                MessageBox.Show("Error (" + iResult.ToString() + ") at EndInstallEx(True) call at the end of the AddOn installation: " + InstallFolder);
        }

        private void Rollback()
        {
            Environment.CurrentDirectory = ApiDllPath;

            int iResult = EndInstallEx("", false);
            if (iResult != -1 && iResult != 0) //-1 = commit file doesn't exist, because install was not finished
                MessageBox.Show("Error (" + iResult.ToString() + ") at EndInstallEx(False) at the rollback of the AddOn installation");
        }

        private void m_btnFinish_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void m_btnNext_Click(object sender, EventArgs e)
        {
            // Next is disabled first so the chosen action runs at most once. Finish closes the
            // form afterwards.
            m_btnNext.Enabled = false;
            m_btnFinish.Enabled = true;
            
            // The visible panel, set by SetInstallMode or SetUnInstallMode, decides which action
            // runs.
            if (m_pnlInstall.Visible)
            {
                m_lblTitle.Text = "Installing...";

                m_pnlInstall.Visible = false;
                m_pnlProgress.Visible = true;

                // The work below runs on the UI thread, so the form is repainted first to show the
                // progress panel.
                Refresh();

                try
                {
                    // The folder from the text box replaces the preset one, so the data file and
                    // the host both receive the folder the user confirmed.
                    InstallFolder = m_txtInstallFolder.Text;

                    Install();

                    // Commit runs only if Install returns. An exception from either step leads to
                    // Rollback.
                    Commit();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error during AddOn installation:" + "\r\n" + ex.Message);

                    Rollback();
                }
            }
            else if (m_pnlUnInstall.Visible)
            {
                m_lblTitle.Text = "Removing...";

                m_pnlUnInstall.Visible = false;
                m_pnlProgress.Visible = true;

                Refresh();

                // The host is told of the uninstall outcome in both cases, success or failure.
                bool isSuccess = false;
                try
                {
                    UnInstall();

                    isSuccess = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error during AddOn un-installation:" + "\r\n" + ex.Message);
                }

                try
                {
                    Environment.CurrentDirectory = ApiDllPath;

                    int iResult = EndUninstall("", isSuccess);
                    if (iResult != 0)
                        MessageBox.Show("Error (" + iResult.ToString() + ") at EndUninstall(" + isSuccess.ToString() + ") call at the end of the AddOn un-installation: " + InstallFolder);
                }
                catch (Exception ex)
                {
                    if(isSuccess)
                        MessageBox.Show("Un-installation was successful." + "\r\n\r\n" + "Error notifying SBO of AddOn un-installation:" + "\r\n" + ex.Message);
                    else
                        MessageBox.Show("Un-installation failed !" + "\r\n\r\n" + "Error notifying SBO of AddOn un-installation:" + "\r\n" + ex.Message);
                }
            }

            m_lblTitle.Text = "Finished";
        }
    }
}

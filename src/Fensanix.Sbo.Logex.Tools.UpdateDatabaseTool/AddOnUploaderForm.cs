/*
 * Lets the user pick add-on build folders and uploads their files into the TORDENIA_FILES table as
 * a new add-on version. On load it shows the company database and the add-on version stored there,
 * seeds the scan with the executable's folder and starts a timer that walks directories in short
 * slices, adding a grid row for a folder holding an add-on executable or an .AddOnPlugin.dll.
 * Browse queues more root folders and restarts the timer, and Stop scan empties both queues so the
 * next tick ends the scan. Upload stages the files of ticked rows under a '+'-prefixed version in
 * one transaction, then in a second one deletes every other AppId 1 row and renames the staged
 * rows to the final version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;

using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool
{
    public partial class AddOnUploaderForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        #region Properties & Fields - Non-Public

        string m_ConnStr = null;
        /// <summary>
        /// Parsed once in the constructor and used to open every database connection the form
        /// makes.
        /// </summary>
        SboConnectionString m_ConnStrSbo = null;

        /// <summary>
        /// Root folders waiting to be scanned; a root is moved into m_CurrentDirs only when that
        /// list is empty, so roots are walked one at a time.
        /// </summary>
        readonly List<string> m_PendingDirs = new List<string>();
        /// <summary>
        /// Work list of the root being walked: each tick takes the first entry and appends its
        /// subfolders, so the list drains only when the whole tree has been visited.
        /// </summary>
        readonly List<string> m_CurrentDirs = new List<string>();

        /// <summary>
        /// Set by the tool's /Silent: when the scan is done every source found is uploaded and the
        /// form closes without asking.
        /// </summary>
        internal bool Silent;

        #endregion
        #region Constructors & Destructors

        public AddOnUploaderForm (string connStr) {
            InitializeComponent();

            m_ConnStr = connStr;
            m_ConnStrSbo = SboConnectionString.ParseStringToObject(m_ConnStr, true);
        }

        /// <summary>
        /// Runs on load; the database is queried before the timer starts, so a failed connection or
        /// query ends the handler before any scan begins.
        /// </summary>
        private void AddOnUploaderForm_Load(object sender, EventArgs e) {

            using (var conn = TordeniaDbConnectionMgr.GetDirectConnection(m_ConnStrSbo)) {
                conn.Open();

                m_lblDatabase.Text = "Company DB: " + conn.ConnectionStringObject.CompanyDB;

                var qb = BuildQuery.GetAddOnInfo(Defs.AddOnExeNames, conn.DbTool);
                using (var reader = conn.CreateCommand(qb).ExecuteReader()) {

                    // Only the first returned row is shown; staged rows ('+' prefix) are excluded
                    // by the query, so this is the last completed upload.
                    if (reader.Read()) {
                        m_lblAddOnVersionInDb.Text = "AddOn in DB: v" + Convert.ToString(reader["AppVersion"]);
                    }
                }
            }

            m_PendingDirs.Add(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath));

            timWork.Enabled = true;

            BringToFront();
        }


        #endregion

        #region Event Handlers

        /// <summary>
        /// Each tick works for about 10 ms and then returns, so the UI stays responsive while large
        /// trees are scanned; the timer fires again 10 ms later.
        /// </summary>
        void timWork_Tick(object sender, EventArgs e) {

            DateTime limit = DateTime.Now.AddMilliseconds(10);

            while (DateTime.Now < limit) {

                if (m_CurrentDirs.Count > 0) {

                    var cd = m_CurrentDirs[0];
                    m_CurrentDirs.RemoveAt(0);

                    m_lblStatus.Text = "Scanning " + cd;

                    if (Directory.Exists(cd)) {

                        foreach (var pd in Directory.GetDirectories(cd)) {
                            // Subfolders whose name is lib are never descended into. The list is
                            // re-sorted after each add, so the walk order follows path order, not
                            // depth.
                            if (!pd.EndsWith(Path.DirectorySeparatorChar + "lib", StringComparison.OrdinalIgnoreCase)) m_CurrentDirs.Add(pd);
                        }
                        m_CurrentDirs.Sort();

                        bool found = false;

                        var ff = Directory.GetFiles(cd);

                        // At most one executable row per folder: the first file matching any name
                        // in Defs.AddOnExeNames wins, and files under obj\Debug or obj\Release are
                        // ignored.
                        foreach (var f in ff) {
                            foreach (var an in Defs.AddOnExeNames) {
                                if (f.EndsWith(Path.DirectorySeparatorChar + an, StringComparison.OrdinalIgnoreCase) && !f.Contains("\\obj\\Debug\\") && !f.Contains("\\obj\\Release\\")) {

                                    var fvi = FileVersionInfo.GetVersionInfo(f);
                                    // Columns are Upload (unticked), Version, Directory, FileName,
                                    // matching the order declared for tblAddOnSources.
                                    tblAddOnSources.Rows.Add(new object[] { false, fvi.ProductVersion, cd, Path.GetFileName(f) });

                                    found = true;
                                    break;
                                }
                            }
                            if (found) break;
                        }

                        // Independently of the executable check, the folder can also get one
                        // plugin row; it has a null Version, which later marks it for the second
                        // upload pass.
                        foreach (var f in ff) {
                            if (f.EndsWith(".AddOnPlugin.dll", StringComparison.OrdinalIgnoreCase) && !f.Contains("\\obj\\Debug\\") && !f.Contains("\\obj\\Release\\")) {
                                tblAddOnSources.Rows.Add(new object[] { false, null, cd, Path.GetFileName(f) });
                                break;
                            }
                        }
                    }
                }
                else if (m_PendingDirs.Count > 0) {

                    m_CurrentDirs.Add(m_PendingDirs[0]);
                    m_PendingDirs.RemoveAt(0);
                }
                else {
                    m_lblStatus.Text = "Done.";
                    timWork.Enabled = false;
                    m_btnStopScan.Enabled = false;
                    m_btnBrowse.Enabled = true;
                    m_btnUpload.Enabled = true;
                    m_btnSelectAll.Enabled = true;
                    if (Silent) {
                        m_btnSelectAll_Click(this, e);
                        OnBtnUploadClicked();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// The button is disabled while uploading so a second click can't start a parallel upload,
        /// and re-enabled even if the upload throws.
        /// </summary>
        void m_btnUpload_Click(object sender, EventArgs e) {
            m_btnUpload.Enabled = false;
            try {
                OnBtnUploadClicked();
            }
            finally {
                m_btnUpload.Enabled = true;
            }
        }

        #endregion

        #region Private methods

        void OnBtnUploadClicked() {

            // Only rows whose Upload checkbox is ticked are uploaded.
            var rows = dsAddOnSources.Tables[0].Select("Upload = 1");

            // The version comes from the first ticked row that has one, which means an executable
            // row; plugin rows alone can't be uploaded.
            string addOnVersion = null;
            foreach (var r in rows) {
                addOnVersion = Convert.ToString(r[tblAddOnSources_Version]);
                if (!string.IsNullOrEmpty(addOnVersion)) break;
            }
            if (string.IsNullOrEmpty(addOnVersion)) {
                if (Silent) { Close(); return; }
                System.Windows.Forms.MessageBox.Show(this, "Select an add-on to upload!", "Produmx AddOnLoader", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            using (var conn = TordeniaDbConnectionMgr.GetDirectConnection(m_ConnStrSbo)) {
                conn.Open();

                // Upload

                string pendingAddOnVersion;

                using (var transact = TordeniaDbConnection.GetNewTransactionScope()) {
                    conn.EnlistTransaction(Transaction.Current);
                    var command = conn.CreateCommand();
                    // Staged rows left by an earlier unfinished upload are removed before new ones
                    // are written.
                    command.CommandText = "DELETE FROM TORDENIA_FILES WHERE \"AppId\" = 1 AND \"AppVersion\" LIKE '+%'";
                    command.ExecuteNonQuery();

                    int nextFreeInd = 1;
                    command.CommandText = "SELECT \"AppVersion\"  FROM TORDENIA_FILES WHERE \"AppId\" = 1";
                    using (var reader = command.ExecuteReader()) {
                        while (reader.Read()) {
                            var pav = Convert.ToString(reader[0]);
                            var pi = pav.LastIndexOf('+');
                            // The number after the last '+' of each stored version is parsed;
                            // nextFreeInd ends one above the highest. Example: stored "1.2.0+3"
                            // gives 4, so the new version is "1.5.0+4" when the selected version
                            // is "1.5.0".
                            var pn = pi >= 0 ? Convert.ToInt32(pav.Substring(pi)) : 0;
                            if (pn >= nextFreeInd) nextFreeInd = pn + 1;
                        }
                    }

                    pendingAddOnVersion = addOnVersion + "+" + nextFreeInd;

                    var qb = conn.DbTool.GetQueryBuilder(false);
                    var pFileName = command.CreateParameter();
                    pFileName.DbType = DbType.String;
                    pFileName.ParameterName = "@FileName";
                    command.Parameters.Add(pFileName);
                    var pFileData = command.CreateParameter();
                    pFileData.DbType = DbType.Binary;
                    pFileData.ParameterName = "@FileData";
                    command.Parameters.Add(pFileData);
                    // The insert command is reused for every file; only the two parameter values
                    // change between executions.
                    qb.Append(
                        "INSERT INTO TORDENIA_FILES ( \"AppId\", \"AppVersion\", \"FileName\", \"Data\" )",
                        " VALUES ( 1", 
                        ", ", qb.AsString("+" + pendingAddOnVersion),
                        ", ", qb.ParamToken(pFileName.ParameterName),
                        ", ", qb.ParamToken(pFileData.ParameterName),
                        " )");
                    command.CommandText = qb;

                    var uploaded = new TordeniaSortedDictionary<string, string>();
                    // Pass 0 uploads folders with a version (executables), pass 1 folders without
                    // (plugins). Since a relative path is uploaded only once, an executable
                    // folder's file wins over a plugin file with the same path.
                    for (int pass = 0; pass < 2; pass++) {

                        foreach (var rw in rows) {

                            var d = (string)rw[tblAddOnSources_Directory];

                            var ff = Directory.GetFiles(d, "*", SearchOption.AllDirectories);
                            foreach (var f in ff) {

                                if ((string.IsNullOrEmpty(Convert.ToString(rw[tblAddOnSources_Version])) ? (pass == 1) : (pass == 0))) {

                                    // Path relative to the selected folder, e.g. d = C:\A and f =
                                    // C:\A\Sub\x.dll gives Sub\x.dll.
                                    var fr = f.Substring(d.Length + 1);
                                    // Paths are compared upper-cased, so names differing only in
                                    // case count as one file; anything under a Log folder is
                                    // skipped.
                                    if (!uploaded.ContainsKey(fr.ToUpper()) && !fr.StartsWith("Log\\", StringComparison.InvariantCultureIgnoreCase)) {

                                        m_lblStatus.Text = "Uploading " + f;
                                        // Lets the status label repaint between files while the
                                        // upload blocks the UI thread.
                                        System.Windows.Forms.Application.DoEvents();

                                        pFileName.Value = fr;
                                        pFileData.Value = File.ReadAllBytes(f);
                                        command.ExecuteNonQuery();
                                        uploaded.Add(fr.ToUpper(), null);
                                    }
                                }
                            }
                        }

                    }

                    // Only after all files are written are the staged rows committed; an exception
                    // before this rolls back every insert.
                    transact.Complete();
                }

                m_lblStatus.Text = "Uploading complete, updating versions";
                System.Windows.Forms.Application.DoEvents();

                // Resolve version

                using (var transact = TordeniaDbConnection.GetNewTransactionScope()) {
                    conn.EnlistTransaction(Transaction.Current);
                    var command = conn.CreateCommand();

                    var qb = conn.DbTool.GetQueryBuilder(false);

                    // Removes every AppId 1 row except the freshly staged ones, including the
                    // previously published version.
                    qb.Append(
                        "DELETE FROM ", qb.AsIdentifier("TORDENIA_FILES"),
                        " WHERE ", qb.AsIdentifier("AppId"), " = 1",
                        " AND ", qb.AsIdentifier("AppVersion"), " NOT LIKE ", qb.AsString("+" + pendingAddOnVersion)
                        );

                    command.CommandText = qb;
                    command.ExecuteNonQuery();

                    qb.Clear();
                    // Publishes the staged rows by dropping their '+' prefix, which makes them
                    // visible to the load query and to the next upload's numbering.
                    qb.Append(
                        " UPDATE ", qb.AsIdentifier("TORDENIA_FILES"),
                        " SET ", qb.AsIdentifier("AppVersion"), " = ", qb.AsString(pendingAddOnVersion),
                        " WHERE ", qb.AsIdentifier("AppId"), " = 1", 
                        " AND ", qb.AsIdentifier("AppVersion"), " = ", qb.AsString("+" + pendingAddOnVersion)
                        );
                    command.CommandText = qb;
                    command.ExecuteNonQuery();

                    transact.Complete();
                }
                m_lblStatus.Text = "Upload completed";
            }

            if (!Silent) System.Windows.Forms.MessageBox.Show(m_lblStatus.Text);

            // The form closes after any upload that gets this far, in Silent mode too.
            this.Close();
        }

        private void m_btnStopScan_Click(object sender, EventArgs e) {

            // Clearing both queues makes the next tick take the finished branch, which stops the
            // timer and enables the other buttons.
            m_PendingDirs.Clear();
            m_CurrentDirs.Clear();
        }

        private void m_btnBrowse_Click(object sender, EventArgs e) {

            SendToBack();

            // FolderBrowserDialog needs an STA thread; Join blocks until the dialog closes, so the
            // folder is queued before the count check below.
            var thr = new Thread(() => {

                var fbd = new FolderBrowserDialog();
                fbd.Description = "Select folder with add-on executable or plugin";

                if (fbd.ShowDialog() == DialogResult.OK) {
                    m_PendingDirs.Add(fbd.SelectedPath);
                }
            });
            thr.SetApartmentState(ApartmentState.STA);
            thr.Start();
            thr.Join();

            BringToFront();

            // The timer is restarted only if some root is still queued.
            if (m_PendingDirs.Count > 0) {
                timWork.Enabled = true;
            }
        }

        private void m_btnSelectAll_Click(object sender, EventArgs e) {

            // Ticks every row, including plugin rows.
            for (int i = 0; i < dsAddOnSources.Tables[0].Rows.Count; i++) dsAddOnSources.Tables[0].Rows[i][tblAddOnSources_Upload] = true;
        }

        #endregion

        static class Defs {
            /// <summary>
            /// File names of add-on executables; used both for the scan and for the database query
            /// on load.
            /// </summary>
            public readonly static string[] AddOnExeNames = new string[] { "Fensanix.Foundation.Sbo.AddOnMaster.exe", "Fensanix.Sbo.Logex.AddOn.exe" };
        }

        static class BuildQuery {
            internal static DbQueryBuilder GetAddOnInfo(string[] addOnExeNames, DbTool dbTool) {
                var qb = dbTool.GetQueryBuilder(false);
                // Selects published add-on executable rows: AppId 1, a version without the staging
                // '+' prefix and a file name in the given list.
                qb.Append("SELECT ", qb.AsIdentifier("AppVersion"), ", ", qb.AsIdentifier("FileName"),
                    " FROM ", qb.AsIdentifier("TORDENIA_FILES"),
                    " WHERE ", qb.AsIdentifier("AppId"), " = 1"
                    , " AND ", qb.AsIdentifier("AppVersion"), " NOT LIKE '+%'"
                    , " AND ", qb.AsIdentifier("FileName"), " IN ( ", qb.AsOwnType(addOnExeNames), " )"
                );
                return qb;
            }
        }
    }

}

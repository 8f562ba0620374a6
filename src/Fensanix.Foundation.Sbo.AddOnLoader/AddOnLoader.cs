using System;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using SAPbobsCOM;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Fensanix.Foundation.Collections;
using log4net;
using Fensanix.Foundation.Sbo.AddOnLoader.DataObjects;
using Application=System.Windows.Forms.Application;
using Marshal=System.Runtime.InteropServices.Marshal;

namespace Fensanix.Foundation.Sbo.AddOnLoader
{
    /// <summary>
    /// Acts as the loader process for the add-on. It joins the running client session, checks that
    /// the database tables holding credentials and add-on files have usable columns, and copies the
    /// current add-on build from the database into a folder named after the company. It then loads
    /// that build's assembly and calls its static entry point on this thread. The manager form is
    /// shown through a separate path, either on its own thread or by the timer, when the tables are
    /// not ready or the menu entry is chosen.
    /// </summary>
    public class AddOnLoader : IDisposable
    {
        private static readonly ILog s_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static class Defs
        {
            /// <summary>
            /// Passed to SboGuiApi.Connect only when the loader is started without a command-line
            /// argument.
            /// </summary>
            public const string DEVELOPERS_CONNECTION_STRING = "0030002C0030002C00530041005000420044005F00440061007400650076002C0050004C006F006D0056004900490056";
            public const int MINIMUM_POOL_SIZE = 2;
            public const int MAXIMUM_POOL_SIZE = 10;

            /// <summary>
            /// Menu under which the entry is added; the constructor adds the entry there and
            /// Dispose removes it from the same menu.
            /// </summary>
            public const string SBO_ADMIN_ADDONS_MENU_ID = "43523";
            /// <summary>
            /// UID of the added entry; MenuEvent compares against it to decide when to open the
            /// manager form.
            /// </summary>
            public const string TORDENIA_ADDON_MENU_ID = "TORDENIA_F001";

            public const string PluginNameFilter = "*.AddOnPlugin.dll";
            /// <summary>
            /// Passed to SboCommands.GetAddOnInfo to look up the add-on row, and exposed as
            /// AddOnLoader.AddOnExeNames.
            /// </summary>
            public static readonly string[] AddOnExeNames =
            {
                "Fensanix.Foundation.Sbo.AddOnMaster.exe",
                "Fensanix.Sbo.Logex.AddOn.exe"
            };

             /// <summary>
             /// Key and IV for ConvertToColumnValue and ConvertFromColumnValue; both are 32 bytes,
             /// matching a 256-bit key and the 256-bit block size those methods set.
             /// </summary>
             public static readonly byte[] EncryptionKey = new byte[32];
             public static readonly byte[] EncryptionIv = new byte[32];
        }

        /// <summary>
        /// Kept so RunAddOn can hand the same arguments to the add-on's entry point.
        /// </summary>
        private readonly string[] m_cmdLineArgs;
        private readonly SAPbouiCOM.Application m_application;

        public Company Company { get; }

        /// <summary>
        /// Expected columns, rebuilt on every CheckDbState call and keyed as upper-case
        /// "TABLE.COLUMN", for example "TORDENIA_FILES.APPID".
        /// </summary>
        public SortedDictionary<string, TableColumnInfo> ReferenceTableColumnInfos { get; private set; }
        /// <summary>
        /// Columns read from the database under the same key format. The dictionary is not cleared
        /// between CheckDbState calls, so a row already present keeps its first-read info and only
        /// logs a warning; only new keys are added.
        /// </summary>
        public SortedDictionary<string, TableColumnInfo> TableColumnInfos { get; }
        private bool m_tordeniaAddOnTableOk;
        private bool m_tordeniaFilesTableOk;

        /// <summary>
        /// True only when both required tables passed the column check; the optional credentials
        /// table is not part of this.
        /// </summary>
        public bool DatabaseUpToDate { get { return m_tordeniaAddOnTableOk && m_tordeniaFilesTableOk; } }

        /// <summary>
        /// Set by CheckDbState when both credential columns of TORDENIA_OSCO are usable;
        /// GetDirectConnectionString only falls back to that table when this is true.
        /// </summary>
        public bool TordeniaLogexCompanyTableAvailable { get; private set; }

        public static string[] AddOnExeNames { get { return Defs.AddOnExeNames; } }

        public string PluginNameFilter { get { return Defs.PluginNameFilter; } }

        /// <summary>
        /// Set by DownloadAddOn to a folder beside the loader, named CompanyDB plus an optional
        /// "+n" suffix.
        /// </summary>
        public string AddOnDir { get; set; }

        /// <summary>
        /// Holds the bare file name from the add-on query at first, and the full path inside
        /// AddOnDir after DownloadAddOn.
        /// </summary>
        public string AddOnExe { get; set; }

        /// <summary>
        /// Folders matching CompanyDB + "+*" beside the loader; after the add-on returns, RunAddOn
        /// deletes each one that is not AddOnDir.
        /// </summary>
        public string[] OldAddOnDirs { get; set; }

        /// <summary>
        /// Set by a shutdown-type AppEvent or after the add-on's entry point returns; it makes
        /// RunAddOn return false at once.
        /// </summary>
        private bool m_terminating;
        private Thread m_managerFormThread;

        /// <summary>
        /// Written by the static MenuEvent handler and read by the timer tick, which creates the
        /// form and resets the field to null.
        /// </summary>
        private static Type s_formToShow;
        /// <summary>
        /// Static copy of AddOnDir, because the static AssemblyResolve handler has no instance to
        /// read from.
        /// </summary>
        private static string s_addOnDir;
        private readonly System.Windows.Forms.Timer m_tmrWork;

        /// <summary>
        /// Connects to the client given by the first argument (the developers' connection without one)
        /// and to its company, adds the add-on manager's menu entry under the add-ons menu and checks
        /// the database, showing the manager where its tables are not usable.
        /// </summary>
        public AddOnLoader(string[] args)
        {
            m_cmdLineArgs = args;
            TableColumnInfos = new SortedDictionary<string, TableColumnInfo>();

            var sboGuiApi = new SAPbouiCOM.SboGuiApi();
            sboGuiApi.Connect(args != null && args.Length > 0 ? args[0] : Defs.DEVELOPERS_CONNECTION_STRING);
            m_application = sboGuiApi.GetApplication();
            // Handlers are attached before anything else can fail, so a shutdown during startup
            // still sets m_terminating.
            m_application.AppEvent += m_application_AppEvent;
            m_application.MenuEvent += m_application_MenuEvent;

            Company = new CompanyClass();
            // The company object takes the connection context of the client that is already logged
            // in, so Connect needs no separate user name or password.
            Company.SetSboLoginContext(m_application.Company.GetConnectionContext(Company.GetContextCookie()));
            // Connect returns 0 on success; any other code aborts construction, with the company's
            // last error text in the exception.
            if (Company.Connect() != 0)
            {
                throw new InvalidOperationException("Could not connect to the company: " + Company.GetLastErrorDescription());
            }

            SAPbouiCOM.Menus addOnMenus = m_application.Menus.Item(Defs.SBO_ADMIN_ADDONS_MENU_ID).SubMenus;
            // Adding a UID that already exists would fail, so the entry is added only when
            // missing. Passing addOnMenus.Count as the position places it after the existing
            // entries.
            if (!addOnMenus.Exists(Defs.TORDENIA_ADDON_MENU_ID))
            {
                addOnMenus.Add(Defs.TORDENIA_ADDON_MENU_ID, "Fensanix AddOn Manager", SAPbouiCOM.BoMenuType.mt_STRING, addOnMenus.Count);
            }

            // The menu event comes on the client's thread; the manager form is opened by this timer
            // on the loader's own message loop.
            m_tmrWork = new System.Windows.Forms.Timer { Interval = 500 };
            m_tmrWork.Tick += tmrWork_Tick;
            m_tmrWork.Start();

            // Passing true means missing or unusable tables start the manager form on its own
            // thread before the constructor returns.
            CheckDbState(true);
        }

        /// <summary>
        /// Runs every 500 ms on the thread that created the timer. It creates the requested form
        /// type through its constructor that takes this loader.
        /// </summary>
        private void tmrWork_Tick(object sender, EventArgs e)
        {
            if (s_formToShow != null)
            {
                try
                {
                    ((Form) Activator.CreateInstance(s_formToShow, new object[] {this})).Show();
                }
                finally
                {
                    // Clearing in finally means a form whose constructor throws is not retried on
                    // every tick; the exception still leaves the handler.
                    s_formToShow = null;
                }
            }
        }

        /// <summary>
        /// Resets all three flags and lists the eight expected columns. It then reads the actual
        /// columns and counts, per table, how many of the expected ones are present and usable. The
        /// flags are true only when a table's count is complete.
        /// </summary>
        private void CheckDbState(bool showManagerFormOnError)
        {
            m_tordeniaAddOnTableOk = false;
            m_tordeniaFilesTableOk = false;
            TordeniaLogexCompanyTableAvailable = false;

            ReferenceTableColumnInfos = new SortedDictionary<string, TableColumnInfo>();
            // A MaxCharLength of 0 means no length (int), and -1 stands for an unlimited length;
            // UpdateDatabase turns -1 into "(max)".
            ReferenceTableColumnInfos.Add("TORDENIA_ADDON.DbUserName".ToUpper(CultureInfo.InvariantCulture), new TableColumnInfo("TORDENIA_ADDON", "DbUserName", "nvarchar", 100));
            ReferenceTableColumnInfos.Add("TORDENIA_ADDON.DbPassword".ToUpper(CultureInfo.InvariantCulture), new TableColumnInfo("TORDENIA_ADDON", "DbPassword", "nvarchar", 200));
            ReferenceTableColumnInfos.Add("TORDENIA_FILES.AppId".ToUpper(CultureInfo.InvariantCulture), new TableColumnInfo("TORDENIA_FILES", "AppId", "int", 0));
            ReferenceTableColumnInfos.Add("TORDENIA_FILES.AppVersion".ToUpper(CultureInfo.InvariantCulture), new TableColumnInfo("TORDENIA_FILES", "AppVersion", "varchar", 20));
            ReferenceTableColumnInfos.Add("TORDENIA_FILES.FileName".ToUpper(CultureInfo.InvariantCulture), new TableColumnInfo("TORDENIA_FILES", "FileName", "varchar", 240));
            ReferenceTableColumnInfos.Add("TORDENIA_FILES.Data".ToUpper(CultureInfo.InvariantCulture), new TableColumnInfo("TORDENIA_FILES", "Data", "varbinary", -1));
            ReferenceTableColumnInfos.Add("TORDENIA_OSCO.DbUserName".ToUpper(CultureInfo.InvariantCulture), new TableColumnInfo("TORDENIA_OSCO", "DbUserName", "nvarchar", -1));
            ReferenceTableColumnInfos.Add("TORDENIA_OSCO.DbPassword".ToUpper(CultureInfo.InvariantCulture), new TableColumnInfo("TORDENIA_OSCO", "DbPassword", "nvarchar", -1));

            // The COM recordset is released in finally even when the query or a conversion throws.
            IRecordset rs = (IRecordset) Company.GetBusinessObject(BoObjectTypes.BoRecordset);
            try
            {
                var sql = SboCommands.GetTableColumns();
                rs.DoQuery(sql);
                while (!rs.EoF)
                {
                    // Names are upper-cased with the invariant culture so they match the reference
                    // keys exactly, whatever case the database reports.
                    string tableName = Convert.ToString(rs.Fields.Item("table_name").Value).ToUpper(CultureInfo.InvariantCulture);
                    string columnName = Convert.ToString(rs.Fields.Item("column_name").Value).ToUpper(CultureInfo.InvariantCulture);
                    string key = string.Format("{0}.{1}", tableName, columnName);
                    if (!TableColumnInfos.ContainsKey(key))
                    {
                        TableColumnInfos.Add(key, new TableColumnInfo(tableName, columnName, Convert.ToString(rs.Fields.Item("data_type").Value).ToUpper(CultureInfo.InvariantCulture), Convert.ToInt32(rs.Fields.Item("character_maximum_length").Value)));
                    }
                    else
                    {
                        s_log.WarnFormat("Tried to add table '{0}' and column '{1}' to m_tableColumnInfos, but it already exists", tableName, columnName);
                    }
                    rs.MoveNext();
                }
            }
            finally
            {
                Marshal.ReleaseComObject(rs);
            }
            int countTordeniaAddOn = 0;
            int countTordeniaFiles = 0;
            int countOsco = 0;

            // A reference column counts only when the database has the same key and CanBeUsedFor
            // accepts it. The continue skips the error log, so each missing or unusable column is
            // logged once.
            foreach (var pair in ReferenceTableColumnInfos)
            {
                TableColumnInfo tableColumnInfoFromDb;
                if (TableColumnInfos.TryGetValue(pair.Key, out tableColumnInfoFromDb))
                {
                    if (tableColumnInfoFromDb.CanBeUsedFor(pair.Value))
                    {
                        switch (pair.Value.TableName)
                        {
                            case "TORDENIA_ADDON":
                                ++countTordeniaAddOn;
                                break;
                            case "TORDENIA_FILES":
                                ++countTordeniaFiles;
                                break;
                            case "TORDENIA_OSCO":
                                ++countOsco;
                                break;
                        }
                        continue;
                    }
                }
                s_log.Error(string.Format("Could not find key {0} for Table {1}, column {2} with type {3}", pair.Key, pair.Value.TableName, pair.Value.ColumnName, pair.Value.DataType));
            }

            // The counts must be exact. For example, a TORDENIA_FILES table with usable AppId,
            // AppVersion and FileName columns but no Data column counts 3, so
            // m_tordeniaFilesTableOk stays false.
            m_tordeniaAddOnTableOk = (countTordeniaAddOn == 2);
            m_tordeniaFilesTableOk =  (countTordeniaFiles == 4);
            TordeniaLogexCompanyTableAvailable = (countOsco == 2);

            // The optional credentials table never triggers the form; only the two required tables
            // do, and only when the caller asks for it.
            if ((!m_tordeniaAddOnTableOk || !m_tordeniaFilesTableOk) && showManagerFormOnError)
            {
                // The form runs its own message loop via Application.Run on this new thread,
                // independent of the loader's thread.
                m_managerFormThread = new Thread(ManagerFormThreadExecute);
                m_managerFormThread.Start();
            }
        }

        /// <summary>
        /// Updates the add on if needed and returns true if the add-on was successfully downloaded of the database credentials were given by the user
        /// </summary>
        public bool DownloadAddOn()
        {
            // namePlusAssmVersion is the version stored in the database, and filePlusFileVersion
            // is the version of the local copy. Both carry the folder suffix so they compare
            // directly, for example "1.4.0+2" against ProductVersion "1.4.0" plus "+2".
            string namePlusAssmVersion = null;
            string oldDirPostFix = String.Empty;
            string filePlusFileVersion = null;
            string dbUserName = null;
            string dbPassword = null;
            string sqlConnectionString = null;
            // Disposing the collection releases the recordset, which is also reused by
            // GetDirectConnectionString inside this block.
            using (var toRelease = new CollectionWithCOMRelease())
            {
                IRecordset rs = (IRecordset) Company.GetBusinessObject(BoObjectTypes.BoRecordset);
                toRelease.Push(rs);
                string sql = SboCommands.GetAddOnInfo(Defs.AddOnExeNames);
                rs.DoQuery(sql);
                if (!rs.EoF)
                {
                    namePlusAssmVersion = Convert.ToString(rs.Fields.Item(0).Value);
                    int pos = namePlusAssmVersion.LastIndexOf('+');
                    // The text from the last '+' becomes the folder suffix, for example "1.4.0+2"
                    // gives "+2". Without a '+' the suffix is null, and it is worked out from
                    // existing folders below.
                    oldDirPostFix = pos >= 0 ? namePlusAssmVersion.Substring(pos) : null;
                    AddOnExe = Convert.ToString(rs.Fields.Item(1).Value);
                }
                if (!string.IsNullOrEmpty(AddOnExe))
                {
                    OldAddOnDirs = Directory.GetDirectories(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Company.CompanyDB + "+*");
                    // Picks the highest numeric suffix among existing folders; Convert.ToInt32
                    // parses "+3" as 3. Folders "SBODEMO+1" and "SBODEMO+3" give "+3", and no
                    // folders leave "+0".
                    if (string.IsNullOrEmpty(oldDirPostFix))
                    {
                        oldDirPostFix = "+0";
                        foreach (string oldAddOnDir in OldAddOnDirs)
                        {
                            int pos = oldAddOnDir.LastIndexOf('+');
                            string postFix = pos >= 0 ? oldAddOnDir.Substring(pos) : "+0";
                            if (Convert.ToInt32(postFix) > Convert.ToInt32(oldDirPostFix))
                            {
                                oldDirPostFix = postFix;
                            }
                        }
                    }
                    // A suffix of "+0" maps to the plain CompanyDB folder name with no suffix.
                    if (oldDirPostFix == "+0")
                    {
                        oldDirPostFix = string.Empty;
                    }
                    AddOnDir = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Company.CompanyDB + oldDirPostFix);
                    // CreateDirectory does nothing when the folder already exists, so the folder
                    // is present before any file is written or checked.
                    Directory.CreateDirectory(AddOnDir);
                    AddOnExe = Path.Combine(AddOnDir, AddOnExe);

                    try
                    {
                        // Any error while reading the file version leaves filePlusFileVersion
                        // null, which counts as a mismatch and leads to a download.
                        if (File.Exists(AddOnExe))
                        {
                            filePlusFileVersion = FileVersionInfo.GetVersionInfo(AddOnExe).ProductVersion + oldDirPostFix;
                        }
                    }
                    catch
                    {
                    }
                    // Credentials are read only when an update is needed, and while the recordset
                    // is still alive inside the using block.
                    if (!string.IsNullOrEmpty(namePlusAssmVersion) && string.Compare(namePlusAssmVersion, filePlusFileVersion, StringComparison.Ordinal) != 0)
                    {
                        sqlConnectionString = GetDirectConnectionString(rs, ref dbUserName, ref dbPassword);
                    }
                }
            }
            // With no add-on row in the database and no local copy, there is nothing to run.
            if (string.IsNullOrEmpty(namePlusAssmVersion) && string.IsNullOrEmpty(filePlusFileVersion))
            {
                return false;
            }
            // Equal versions skip the download entirely and fall through to return true with the
            // existing local files.
            if (!string.IsNullOrEmpty(namePlusAssmVersion) && string.Compare(namePlusAssmVersion, filePlusFileVersion, StringComparison.Ordinal) != 0)
            {
                StatusForm form = new StatusForm();
                form.Title = "Updating Fensanix AddOn to v" + namePlusAssmVersion;
                form.Show();
                // The loop repeats only after a login failure for which the user entered new
                // credentials and confirmed the dialog.
                bool askForUsernameAndPassword = true;
                while (askForUsernameAndPassword)
                {
                    askForUsernameAndPassword = false;
                    using (SqlConnection connection = new SqlConnection(sqlConnectionString))
                    {
                        try
                        {
                            connection.Open();
                            DbCommand cmd = connection.CreateCommand();
                            // AppId 1 selects this add-on's files, and the version is passed as a
                            // parameter rather than pasted into the SQL text.
                            cmd.CommandText = "SELECT \"FileName\", \"Data\"" +
                                              " FROM TORDENIA_FILES" +
                                              " WHERE \"AppId\" = 1 AND \"AppVersion\" = @appVersion";
                            DbParameter appVersionParameter = cmd.CreateParameter();
                            appVersionParameter.ParameterName = "@appVersion";
                            appVersionParameter.Value = namePlusAssmVersion;
                            cmd.Parameters.Add(appVersionParameter);
                            using (DbDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    string fileName = Convert.ToString(reader[0]);
                                    form.AppendText(fileName);
                                    form.AppendText("\r\n");
                                    // Lets the status form repaint, since the download runs on the
                                    // same thread as the form.
                                    Application.DoEvents();
                                    // GetFullPath resolves ".." segments, so a stored name such as
                                    // "..\x.dll" ends up outside AddOnDir and is skipped.
                                    string tempFileName = Path.GetFullPath(Path.Combine(AddOnDir, fileName));
                                    if (!IsInsideDirectory(AddOnDir, tempFileName))
                                    {
                                        s_log.WarnFormat("Skipped file '{0}' because it lies outside the add-on folder", fileName);
                                        continue;
                                    }

                                    // File names may contain subfolders, and those are created
                                    // before the write; an existing file is overwritten.
                                    Directory.CreateDirectory(Path.GetDirectoryName(tempFileName));
                                    File.WriteAllBytes(tempFileName, (byte[]) reader[1]);
                                }
                            }
                        }
                        catch (DbException ex)
                        {
                            s_log.Warn("", ex);
                            form.AppendText(ex.ToString());
                            // A non-SQL Server DbException, or SQL Server error 18456 (login
                            // failed), prompts for new credentials. Any other SQL error ends the
                            // update with false.
                            if (!(ex is SqlException) || ((SqlException)ex).Number == 18456)
                            {
                                //https://support.microsoft.com/en-us/kb/555375
                                DbCredentialsForm credForm = new DbCredentialsForm();
                                credForm.UserName = dbUserName;
                                credForm.Password = dbPassword;
                                // Cancelling the dialog returns false; confirming it stores the
                                // entered values and rebuilds the connection string for the next
                                // pass.
                                askForUsernameAndPassword = credForm.ShowUsing(form, ex.Message) == DialogResult.OK;
                                if (!askForUsernameAndPassword)
                                {
                                    return false;
                                }
                                dbUserName = credForm.UserName;
                                dbPassword = credForm.Password;
                                // Passing a null recordset makes GetDirectConnectionString use
                                // exactly the credentials the user typed.
                                sqlConnectionString = GetDirectConnectionString(null, ref dbUserName, ref dbPassword);
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                form.Close();
            }
            return true;
        }

        /// <summary>
        /// Appending the separator prevents a prefix match on a sibling folder. For example, root
        /// "C:\A\Dir\" does not match "C:\A\DirX\f.dll", which a bare "C:\A\Dir" would. The
        /// comparison ignores case.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string fullPath)
        {
            string root = Path.GetFullPath(baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// With a recordset, it reads the first row's encrypted credentials from TORDENIA_ADDON, or
        /// from TORDENIA_OSCO when that table is empty and available, and returns them through the
        /// ref parameters. Without a recordset, the ref values are used unchanged. It builds a SQL
        /// Server login to the company's server and database.
        /// </summary>
        public string GetDirectConnectionString(IRecordset rs, ref string dbUserName, ref string dbPassword)
        {
            if (rs != null)
            {
                rs.DoQuery("SELECT \"DbUserName\", \"DbPassword\" FROM TORDENIA_ADDON");
                if (rs.EoF && TordeniaLogexCompanyTableAvailable)
                {
                    rs.DoQuery("SELECT \"DbUserName\", \"DbPassword\" FROM TORDENIA_OSCO");
                }

                // The stored values are Base64 ciphertext; ConvertFromColumnValue turns them back
                // into plain strings.
                dbUserName = ConvertFromColumnValue(rs.Fields.Item(0).Value);
                dbPassword = ConvertFromColumnValue(rs.Fields.Item(1).Value);
            }
            var connBuilder = new SqlConnectionStringBuilder
            {
                DataSource = Company.Server,
                InitialCatalog = Company.CompanyDB,
                ApplicationName = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location),
                Pooling = true,
                IntegratedSecurity = false,
                UserID = dbUserName,
                Password = dbPassword
            };
            return connBuilder.ConnectionString;
        }

        /// <summary>
        /// Creates either required table if it is missing, adds missing reference columns to tables
        /// that already existed, and then refreshes the flags without opening the manager form.
        /// </summary>
        public void UpdateDatabase()
        {
            IRecordset rs = (IRecordset) Company.GetBusinessObject(BoObjectTypes.BoRecordset);
            try
            {
                SortedDictionary<string, string> tablesOnDb = new SortedDictionary<string, string>();
                string sql = SboCommands.GetTables();
                rs.DoQuery(sql);
                while (!rs.EoF)
                {
                    // The table list is read before any table is created, so tables created below
                    // are not in tablesOnDb and their columns are not checked in the loop.
                    tablesOnDb.Add(Convert.ToString(rs.Fields.Item("table_name").Value).ToUpper(), null);
                    rs.MoveNext();
                }
                if (!tablesOnDb.ContainsKey("TORDENIA_ADDON"))
                {
                    sql = SboCommands.CreateTordeniaAddOnTable();
                    rs.DoQuery(sql);
                }
                if (!tablesOnDb.ContainsKey("TORDENIA_FILES"))
                {
                    sql = SboCommands.CreateTordeniaFilesTable();
                    rs.DoQuery(sql);
                }

                foreach (KeyValuePair<string, TableColumnInfo> pair in ReferenceTableColumnInfos)
                {
                    if (tablesOnDb.ContainsKey(pair.Value.TableName))
                    {
                        TableColumnInfo tableColumnInfoFromDB;
                        if (!TableColumnInfos.TryGetValue(pair.Key, out tableColumnInfoFromDB))
                        {
                            // The length suffix comes from MaxCharLength. Data (varbinary, -1)
                            // gives "ALTER TABLE [TORDENIA_FILES] ADD [Data][varbinary](max)".
                            // AppVersion (20) gives "(20)", and AppId (0) gets no suffix.
                            sql = string.Format("ALTER TABLE [{0}] ADD [{1}][{2}]{3}", pair.Value.TableName, pair.Value.ColumnName, pair.Value.DataType, (pair.Value.MaxCharLength > 0) ? "(" + pair.Value.MaxCharLength + ")" : (pair.Value.MaxCharLength < 0) ? "(max)" : "");
                            try
                            {
                                rs.DoQuery(string.Format("CREATE TABLE [{0}] ( COLUMN [{1}][{2}]{3} )", pair.Value.TableName, pair.Value.ColumnName, pair.Value.DataType, (pair.Value.MaxCharLength > 0) ? "(" + pair.Value.MaxCharLength + ")" : ""));
                            }
                            catch
                            {
                                rs.DoQuery(sql);
                            }
                        }
                        else if (!tableColumnInfoFromDB.CanBeUsedFor(pair.Value))
                        {
                            Thread.Sleep(0);
                        }
                    }
                }

                // Passing false refreshes TableColumnInfos and the flags without starting another
                // manager form thread.
                CheckDbState(false);
            }
            finally
            {
                Marshal.ReleaseComObject(rs);
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (s_addOnDir != null)
            {
                string path = Path.Combine(s_addOnDir, args.Name.Split(',')[0]);
                if (File.Exists(path + ".dll"))
                {
                    return Assembly.LoadFile(path + ".dll");
                }
                if (File.Exists(path + ".exe"))
                {
                    return Assembly.LoadFile(path + ".exe");
                }
            }
            return null;
        }

        /// <summary>
        /// Shutdown, company change and server termination all set m_terminating, so RunAddOn
        /// returns false. They then call Application.Exit, which asks every thread's message loop
        /// to end.
        /// </summary>
        private void m_application_AppEvent(SAPbouiCOM.BoAppEventTypes eventType)
        {
            s_log.WarnFormat("AppEvent {0}", eventType);
            switch (eventType)
            {
                case SAPbouiCOM.BoAppEventTypes.aet_ShutDown:
                case SAPbouiCOM.BoAppEventTypes.aet_CompanyChanged:
                case SAPbouiCOM.BoAppEventTypes.aet_ServerTerminition:
                    m_terminating = true;
                    Application.Exit();
                    break;
            }
        }

        /// <summary>
        /// Blocks this thread in the form's message loop until the form closes.
        /// </summary>
        private void ManagerFormThreadExecute()
        {
            Application.Run(new AddOnManagerForm(this));
        }

        /// <summary>
        /// Before-action events always pass through. After the action, only the loader's own menu
        /// entry is handled: it stops bubbling and leaves the form for the timer to open.
        /// </summary>
        private static void m_application_MenuEvent(ref SAPbouiCOM.MenuEvent pVal, out bool bubbleEvent)
        {
            if (pVal.BeforeAction)
            {
                bubbleEvent = true;
            }
            else
            {
                var menuID = pVal.MenuUID;
                if (menuID == Defs.TORDENIA_ADDON_MENU_ID)
                {
                    s_formToShow = typeof(AddOnManagerForm);
                    bubbleEvent = false;
                }
                else
                {
                    bubbleEvent = true;
                }
            }
        }

        /// <summary>
        /// Stores both values encrypted. The UPDATE has no WHERE clause, so it changes every row;
        /// when it changes none, a single row is inserted instead.
        /// </summary>
        internal void SetDbCredentials(string userName, string password)
        {
            using (var toRelease = new CollectionWithCOMRelease())
            {
                IRecordset rs = (IRecordset)Company.GetBusinessObject(BoObjectTypes.BoRecordset);
                toRelease.Push(rs);
                // Quotes are doubled once for the inner string literal and again when the
                // statement is wrapped in EXECUTE('...'). For example, a'b becomes a''b, and then
                // a''''b.
                string sql = String.Format("UPDATE [TORDENIA_ADDON] SET DbUserName = {0}, DbPassword = {1}",
                                                      "'" + ConvertToColumnValue(userName).Replace("'", "''") + "'",
                                                      "'" + ConvertToColumnValue(password).Replace("'", "''") +
                                                      "'");
                // The appended SELECT @@ROWCOUNT makes the recordset return how many rows the
                // UPDATE changed, which decides whether to insert.
                sql = "EXECUTE('" + sql.Replace("'", "''") + "; SELECT @@ROWCOUNT')";
                rs.DoQuery(sql);
                if (rs.EoF || Convert.ToInt32(rs.Fields.Item(0).Value) < 1)
                {
                    sql =
                        string.Format("INSERT INTO [TORDENIA_ADDON] ( DbUserName, DbPassword ) VALUES ( {0}, {1} )",
                                      "'" + ConvertToColumnValue(userName).Replace("'", "''") + "'",
                                      "'" + ConvertToColumnValue(password).Replace("'", "''") + "'");
                    sql = "EXECUTE('" + sql.Replace("'", "''") + "')";
                    rs.DoQuery(sql);
                }
            }
        }

        /// <summary>
        /// Returns false when the loader is terminating or the add-on's entry point has returned.
        /// It returns true when the tables are not ready, nothing was downloaded, or loading or
        /// running failed.
        /// </summary>
        internal bool RunAddOn()
        {
            if (m_terminating)
            {
                return false;
            }
            if (!m_tordeniaAddOnTableOk || !m_tordeniaFilesTableOk)
            {
                return true;
            }
            try
            {
                if (!DownloadAddOn())
                {
                    return true;
                }
                // The resolver is set up before LoadFile so dependencies that sit in the add-on
                // folder can be found while the assembly loads and runs.
                s_addOnDir = AddOnDir;
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                s_log.InfoFormat("EntryAssembly: {0}", AddOnExe);

                Assembly addOnAssm = Assembly.LoadFile(AddOnExe);
                Type type = addOnAssm.GetType("Fensanix.Foundation.Sbo.AddOnMaster.Program");
                if (type == null)
                {
                    type = addOnAssm.GetType("Fensanix.Sbo.Logex.AddOn.Program");
                }

                // ExecuteAddOn2 is preferred over ExecuteAddOn. The entry point must be public
                // static and take either (args, application) or (args, application, company).
                MethodInfo executeAddOnMethod = type.GetMethod("ExecuteAddOn2", BindingFlags.Public | BindingFlags.Static);
                if (executeAddOnMethod == null)
                {
                    executeAddOnMethod = type.GetMethod("ExecuteAddOn", BindingFlags.Public | BindingFlags.Static);
                }
                if (executeAddOnMethod == null)
                {
                    throw new EntryPointNotFoundException("Incompatible Fensanix AddOn found, please upload the latest version for your system!");
                }

                int numParams = executeAddOnMethod.GetParameters().Length;
                if (numParams < 2 || numParams > 3)
                {
                    throw new EntryPointNotFoundException("Incompatible Fensanix AddOn found, please upload the latest version for your system!");
                }

                try
                {
                    if (numParams == 2)
                    {
                        // Invoke blocks until the add-on's entry point returns; any exception it
                        // throws arrives wrapped in a TargetInvocationException.
                        executeAddOnMethod.Invoke(null, new object[] { m_cmdLineArgs, m_application });
                    }
                    else if (numParams == 3)
                    {
                        executeAddOnMethod.Invoke(null, new object[] { m_cmdLineArgs, m_application, Company });
                    }
                    // After the add-on has run, the loader is treated as finished, and other
                    // suffix folders are removed. A failed delete is only logged.
                    m_terminating = true;
                    foreach (string oldAddOnDir in OldAddOnDirs)
                    {
                        if (oldAddOnDir != AddOnDir)
                        {
                            try
                            {
                                Directory.Delete(oldAddOnDir, true);
                            }
                            catch (Exception ex)
                            {
                                s_log.Warn("Error deleting old Add on dir", ex);
                            }
                        }
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    s_log.Error("Exception in AddOn", ex);
                    MessageBox.Show("Exception in AddOn:\r\n\r\n" + ex, "Fensanix AddOnLoader", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Exception loading AddOn", ex);
                MessageBox.Show("Exception loading AddOn:\r\n\r\n" + ex, "Fensanix AddOnLoader", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return true;
        }

        /// <summary>
        /// Removes the menu entry added by the constructor; any error is ignored, so Dispose does
        /// not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                m_application.Menus.Item(Defs.SBO_ADMIN_ADDONS_MENU_ID).SubMenus.RemoveEx(Defs.TORDENIA_ADDON_MENU_ID);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Encodes the string as UTF-16 and encrypts it with Rijndael using a 256-bit block, then
        /// returns Base64 text. Null or empty input is returned unchanged. For example, "abc" gives
        /// 6 bytes, padded to one 32-byte block, which becomes 44 Base64 characters.
        /// </summary>
        public static string ConvertToColumnValue(string strValue)
        {
            if (string.IsNullOrEmpty(strValue))
            {
                return strValue;
            }
            byte[] unicodeBytes = Encoding.Unicode.GetBytes(strValue);

            RijndaelManaged myRijndael = new RijndaelManaged { BlockSize = 256 };
            ICryptoTransform encryptor = myRijndael.CreateEncryptor(Defs.EncryptionKey, Defs.EncryptionIv);
            byte[] encrypted;

            using (MemoryStream outputStream = new MemoryStream())
            {
                using (CryptoStream outputFile = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
                {
                    outputFile.Write(unicodeBytes, 0, unicodeBytes.Length);
                    // FlushFinalBlock writes the padded last block; without it, ToArray would miss
                    // the final block.
                    outputFile.FlushFinalBlock();
                    encrypted = outputStream.ToArray();
                }
            }
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Reverses ConvertToColumnValue. DBNull or empty values come back as an empty string. The
        /// output buffer is as long as the ciphertext because the plaintext is never longer, and
        /// only bytesRead bytes are decoded. For example, a 32-byte block that holds "abc" yields 6
        /// bytes.
        /// </summary>
        public static string ConvertFromColumnValue(object columnValue)
        {
            string strValue = Convert.ToString(columnValue);
            if (string.IsNullOrEmpty(strValue))
            {
                return strValue;
            }
            byte[] encrypted = Convert.FromBase64String(strValue);
            byte[] decrypted = new byte[encrypted.Length];

            RijndaelManaged myRijndael = new RijndaelManaged { BlockSize = 256 };
            ICryptoTransform decryptor = myRijndael.CreateDecryptor(Defs.EncryptionKey, Defs.EncryptionIv);

            using (MemoryStream inputStream = new MemoryStream(encrypted))
            {
                using (CryptoStream outputFile = new CryptoStream(inputStream, decryptor, CryptoStreamMode.Read))
                {
                    int bytesRead = outputFile.Read(decrypted, 0, decrypted.Length);
                    return Encoding.Unicode.GetString(decrypted, 0, bytesRead);
                }
            }
        }
    }
}

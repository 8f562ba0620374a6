/*
 * Builds the main window's tree and supplies the grid data and context-menu actions for its nodes.
 * BuildTree combines the stored per-user node settings (Nodes) with the databases the open
 * connection reports and, in developer mode, the folders under DevRoot. The collector methods each
 * return a DataTable for one kind of node, and the grid rework methods adjust the grid after it is
 * filled. The menu actions change Nodes or CustomQueries in memory and save them at once; a true
 * result tells the caller to rebuild the tree. Nodes, the two query lists, SboDbs, SboAndWmsDbs
 * and QueryTitles are shared by all of these, and InitializeForBuildTree must run before BuildTree
 * when stored settings and database lists should be read again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using DataGridView = Fensanix.Foundation.WinGui.Sbo.DataGridView;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    /// <summary>
    /// The tree of the main window: how it is built from the server and this machine, what each
    /// node shows in the grid and what its context-menu actions do.
    /// </summary>
    public partial class MainFormProvider
    {
        private const string STANDARD_QUERIES_FILE = "Queries.xml";

        /// <summary>
        /// The groups, folders and tables the user added to the tree, stored per user.
        /// </summary>
        public XmlNodes Nodes { get; private set; }

        /// <summary>
        /// The custom queries of the user; the standard ones come with the program.
        /// </summary>
        public XmlQueries CustomQueries { get; private set; }

        /// <summary>
        /// Only LoadQueries assigns this. SaveQueries writes only CustomQueries, so nothing here
        /// writes the standard list back.
        /// </summary>
        public XmlQueries StandardQueries { get; private set; }

        /// <summary>
        /// BuildServerNode sets this from the server's database list. Without a server name,
        /// BuildServerNode is not called and the previous value stays.
        /// </summary>
        public bool DoesRegistryExist { get; private set; }

        /// <summary>
        /// The licence services installed on this machine, or null when there are none.
        /// </summary>
        public List<string> LicenceServices { get; private set; }

        /// <summary>
        /// The program registered for .rpt files; null when there is none.
        /// </summary>
        public string CrystalReportsDesignerApp { get; set; }

        /// <summary>
        /// This is evaluated on every read and not cached. Any exception while reading the current
        /// Windows identity counts as not an administrator.
        /// </summary>
        public static bool IsUserAdministrator
        {
            get
            {
                try
                {
                    return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        #region Tree

        /// <summary>
        /// Forgets the loaded settings and lists, so the next BuildTree reads them again.
        /// </summary>
        public void InitializeForBuildTree()
        {
            // A null Nodes makes BuildTree load the stored file again. The two lists must be
            // cleared because BuildServerNode only appends, so without clearing a rebuild would
            // list every database twice.
            this.Nodes = null;
            SboDbs.Clear();
            SboAndWmsDbs.Clear();
        }

        /// <summary>
        /// Builds the tree: the database server with its databases when one is logged on to, then
        /// the installed components, the watched folders and, in developer mode, the sources.
        /// </summary>
        public void BuildTree(TreeView tv, ProgressBar pb)
        {
            // Nodes is loaded only when it is null, so edits made in memory by the menu actions
            // survive a rebuild. With no stored file the tree starts from an empty XmlNodes.
            if (this.Nodes == null)
                this.Nodes = new XMLStorage<XmlNodes>(true).Load() ?? new XmlNodes();
            // Queries are loaded on every build, and QueryTitles is refilled from both lists.
            this.LoadQueries();
            // The progress bar moves in two fixed steps: 50 after the server part and 100 at the
            // end.
            pb.Visible = true;
            pb.Value = 0;
            // The tree is not redrawn between BeginUpdate and EndUpdate, so it appears in one step
            // after all roots are added.
            tv.BeginUpdate();
            tv.Nodes.Clear();

            // Without a logged-on server the tree starts with the installed-components root.
            if (!string.IsNullOrEmpty(DbConn.ServerName))
                tv.Nodes.Add(this.BuildServerNode());
            pb.Value = 50;

            // One group node per stored component group, each holding one node per stored path,
            // kept in stored order.
            var compRoot = new InstalledComponentRootNodeType();
            foreach (CGroup cg in this.Nodes.ComponentGroups)
            {
                var groupNode = new InstalledComponentGroupNodeType(cg);
                foreach (CPathName p in cg.PathNames)
                    groupNode.TreeNode.Nodes.Add(new InstalledComponentNodeType(p).TreeNode);
                compRoot.TreeNode.Nodes.Add(groupNode.TreeNode);
            }
            tv.Nodes.Add(compRoot.TreeNode);

            var dirRoot = new WatchedDirRootNodeType();
            foreach (CGroup cg in this.Nodes.WatchedDirGroups)
            {
                var groupNode = new WatchedDirGroupNodeType(cg);
                foreach (CPathName p in cg.PathNames)
                    groupNode.TreeNode.Nodes.Add(new WatchedDirNodeType(p).TreeNode);
                dirRoot.TreeNode.Nodes.Add(groupNode.TreeNode);
            }
            tv.Nodes.Add(dirRoot.TreeNode);

            // All three conditions must hold: developer mode, a non-empty DevRoot, and an existing
            // folder for it.
            if (this.IsDevMode && !string.IsNullOrEmpty(this.DevRoot) && Directory.Exists(this.DevRoot))
                tv.Nodes.Add(this.BuildDevSourceNode());

            tv.EndUpdate();
            pb.Value = 100;
            pb.Visible = false;
        }

        private TreeNode BuildServerNode()
        {
            // Child order under the server is: the registry database (when present), SBO-COMMON
            // (always added, with a flag telling whether it exists), the B1 group, the WMS group
            // when it is non-empty, and the other group.
            var serverNode = new DbServerNodeType(DbConn.ServerName);
            List<string> dbs = DbConn.GetDatabases();
            // This is an exact, case-sensitive match against the list the connection returned.
            this.DoesRegistryExist = dbs.Contains("TORDENIA_REG_DB");
            if (this.DoesRegistryExist)
            {
                var regNode = new RegistryDbNodeType();
                regNode.TreeNode.Nodes.Add(new RegistryTableNodeType().TreeNode);
                serverNode.TreeNode.Nodes.Add(regNode.TreeNode);
            }
            serverNode.TreeNode.Nodes.Add(new SboCommonDbNodeType(dbs.Contains("SBO-COMMON")).TreeNode);

            var sboGroup = new SboDbGroupNodeType(false);
            var wmsGroup = new WmsDbGroupNodeType();
            var otherGroup = new OtherDbGroupNodeType();
            foreach (string db in dbs)
            {
                // Both names already have their own nodes above, so they are skipped here and
                // never appear in a group.
                if (db == "TORDENIA_REG_DB" || db == "SBO-COMMON")
                    continue;
                // The B1 test comes first, so a B1 database whose name starts with TORDENIA_EXTRA
                // still lands in the B1 group.
                if (DbConn.IsSboDatabase(db))
                {
                    SboDbs.Add(db);
                    bool isWms = DbConn.IsWmsDatabase(db);
                    if (isWms)
                        SboAndWmsDbs.Add(db);
                    // The third argument is the database's own name when it is a WMS database and
                    // empty otherwise.
                    var sboNode = new SboDbNodeType(db, DbConn.GetSboVersion(db), isWms ? db : string.Empty);
                    // Stored tables are added before the query group, so the query group is always
                    // the last child of a B1 database node.
                    this.AddTablesOfDb(sboNode.TreeNode, db);
                    sboNode.TreeNode.Nodes.Add(new SboQueryGroupNodeType(db).TreeNode);
                    sboGroup.TreeNode.Nodes.Add(sboNode.TreeNode);
                }
                else if (db.StartsWith("TORDENIA_EXTRA", StringComparison.OrdinalIgnoreCase))
                    wmsGroup.TreeNode.Nodes.Add(new WmsExtraDbNodeType(db, null).TreeNode);
                else
                {
                    var otherNode = new OtherDbNodeType(db);
                    this.AddTablesOfDb(otherNode.TreeNode, db);
                    otherGroup.TreeNode.Nodes.Add(otherNode.TreeNode);
                }
            }
            serverNode.TreeNode.Nodes.Add(sboGroup.TreeNode);
            // Only the WMS group is dropped when empty. The B1 and other groups are added even
            // with no children.
            if (wmsGroup.TreeNode.Nodes.Count > 0)
                serverNode.TreeNode.Nodes.Add(wmsGroup.TreeNode);
            serverNode.TreeNode.Nodes.Add(otherGroup.TreeNode);
            return serverNode.TreeNode;
        }

        private void AddTablesOfDb(TreeNode dbNode, string db)
        {
            // The stored entry is matched by exact database name. A database with no stored entry
            // gets no table nodes.
            DbTableGroups dbData = this.Nodes.Databases.Find(d => d.DbName == db);
            if (dbData == null)
                return;
            // Table groups come first with their tables, then the tables stored directly under the
            // database.
            foreach (TableGroup tg in dbData.TableGroups)
            {
                var tgNode = new SboTableGroupNodeType(db, tg);
                foreach (DbTable t in tg.Tables)
                    tgNode.TreeNode.Nodes.Add(new TableNodeType(db, t).TreeNode);
                dbNode.Nodes.Add(tgNode.TreeNode);
            }
            foreach (DbTable t in dbData.Tables)
                dbNode.Nodes.Add(new TableNodeType(db, t).TreeNode);
        }

        private TreeNode BuildDevSourceNode()
        {
            var root = new DevSourceRootNodeType(this.DevRoot);
            // Only three fixed locations are looked at: PNG\trunk, the subfolders of PNG\branches,
            // and the subfolders of projects, all under DevRoot. Each of them is skipped when it
            // does not exist.
            string trunk = Path.Combine(this.DevRoot, @"PNG\trunk");
            if (Directory.Exists(trunk))
                root.TreeNode.Nodes.Add(new DevSourceNodeType(trunk, DevSourceTypes.DevTrunk).TreeNode);
            string branches = Path.Combine(this.DevRoot, @"PNG\branches");
            if (Directory.Exists(branches))
            {
                var group = new DevSourceGroupNodeType("Branches", branches);
                // Subfolders are added in the order GetDirectories returns them, with no sorting.
                // An existing but empty branches folder still gets its group node.
                foreach (string b in Directory.GetDirectories(branches))
                    group.TreeNode.Nodes.Add(new DevSourceNodeType(b, DevSourceTypes.DevBranch).TreeNode);
                root.TreeNode.Nodes.Add(group.TreeNode);
            }
            string projects = Path.Combine(this.DevRoot, "projects");
            if (Directory.Exists(projects))
            {
                var group = new DevSourceGroupNodeType("Projects", projects);
                foreach (string p in Directory.GetDirectories(projects))
                    group.TreeNode.Nodes.Add(new DevSourceNodeType(p, DevSourceTypes.DevCustomProject).TreeNode);
                root.TreeNode.Nodes.Add(group.TreeNode);
            }
            return root.TreeNode;
        }

        /// <summary>
        /// The last part of a path, e.g. "Tool.exe" of "C:\Prog\Tool.exe" or "Logs" of "C:\Logs\".
        /// </summary>
        public static string PathNameToNode(string pathName)
        {
            // Trailing separators are trimmed first, so "C:\Logs\" becomes "C:\Logs". The last
            // separator is at index 2, which gives "Logs". A string with no separator is returned
            // whole, and "C:\" gives "C:".
            string path = pathName.TrimEnd('\\', '/');
            int idx = path.LastIndexOfAny(new[] { '\\', '/' });
            return idx < 0 ? path : path.Substring(idx + 1);
        }

        /// <summary>
        /// "OITM - Items" with a description, the bare table name without one.
        /// </summary>
        public static string TableNameWithDesc(string tableName, string description)
        {
            return string.IsNullOrEmpty(description) ? tableName : tableName + " - " + description;
        }

        #endregion

        #region Data collectors

        /// <summary>
        /// Both columns are added without a type, so they hold strings.
        /// </summary>
        private static DataTable NameValueTable(string nameHeader, string valueHeader)
        {
            var dt = new DataTable();
            dt.Columns.Add(nameHeader);
            dt.Columns.Add(valueHeader);
            return dt;
        }

        /// <summary>
        /// The names of the node's children, one a row.
        /// </summary>
        public DataTable CollectFolderData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            // Each child node gives one row: its Text as the name and its ToolTipText as the path.
            var dt = NameValueTable("Name", "Path");
            foreach (TreeNode child in node.TreeNode.Nodes)
                dt.Rows.Add(child.Text, child.ToolTipText);
            return dt;
        }

        public DataTable CollectProjectGroupNodeData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            return this.CollectFolderData(node, columnToolTips, highlightedCells);
        }

        /// <summary>
        /// The version and file data of an assembly.
        /// </summary>
        public static DataTable CollectComponentData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            // No row list is passed, so nothing is highlighted. Each name and value pair of the
            // file becomes one row, in the order it was added.
            var dt = NameValueTable("Property", "Value");
            foreach (KeyValuePair<string, string> info in CollectComponentData(node.TreeNode.ToolTipText, (List<int>)null))
                dt.Rows.Add(info.Key, info.Value);
            return dt;
        }

        /// <summary>
        /// The file and version data of an assembly as name and value; for a missing file only
        /// that it is missing. highlightedRows, when given, gets the rows worth a look.
        /// </summary>
        public static Dictionary<string, string> CollectComponentData(string file, List<int> highlightedRows)
        {
            var info = new Dictionary<string, string>();
            // For a missing file the result holds a single row, and that row (index 0) is marked
            // when a list is given.
            if (!File.Exists(file))
            {
                info.Add("File", file + " (not found)");
                highlightedRows?.Add(0);
                return info;
            }
            var fi = new FileInfo(file);
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(file);
            info.Add("File", fi.FullName);
            // "N0" formats with the current culture's group separators and no decimals.
            info.Add("Size", fi.Length.ToString("N0"));
            info.Add("Modified", fi.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // Version resources can be absent, and those fields become empty strings instead of
            // null.
            info.Add("File version", fvi.FileVersion ?? string.Empty);
            info.Add("Product version", fvi.ProductVersion ?? string.Empty);
            info.Add("Product", fvi.ProductName ?? string.Empty);
            info.Add("Company", fvi.CompanyName ?? string.Empty);
            // GetAssemblyName throws for a file that is not a .NET assembly, such as a native DLL.
            // Any exception here is shown as such a file.
            try
            {
                info.Add("Assembly", AssemblyName.GetAssemblyName(file).FullName);
            }
            catch (Exception)
            {
                info.Add("Assembly", "(no .NET assembly)");
            }
            // The config row is added only when the file beside the executable exists.
            if (File.Exists(file + ".config"))
                info.Add("Config file", file + ".config");
            return info;
        }

        /// <summary>
        /// The folders and files of the folder a watched folder node shows, folders first.
        /// </summary>
        public static DataTable CollectDirectoryList(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            // The cast assumes the caller passes a watched-folder node; any other node type throws
            // here.
            var wdNode = (WatchedDirNodeType)node;
            var dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Size");
            dt.Columns.Add("Modified");
            // For a missing folder the table holds one row with the path, and cell (0,0) is marked
            // red.
            if (!Directory.Exists(wdNode.DefPath))
            {
                dt.Rows.Add(wdNode.DefPath, "not found", string.Empty);
                highlightedCells[new Point(0, 0)] = HighLightMode.Red;
                return dt;
            }
            // A ".." row appears only when the shown folder lies below the watched one. For
            // example, DefPath "C:\Logs\Old" (11 characters) is longer than PathName "C:\Logs"
            // (7), so the row is added.
            if (wdNode.DefPath.TrimEnd('\\', '/').Length > wdNode.PathName.TrimEnd('\\', '/').Length)
                dt.Rows.Add("..", "<DIR>", string.Empty);
            // Folders and files are each sorted by full path, folders first. Folders show "<DIR>"
            // in the size column.
            foreach (string d in Directory.GetDirectories(wdNode.DefPath).OrderBy(d => d))
                dt.Rows.Add(Path.GetFileName(d), "<DIR>", Directory.GetLastWriteTime(d).ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (string f in Directory.GetFiles(wdNode.DefPath).OrderBy(f => f))
            {
                var fi = new FileInfo(f);
                dt.Rows.Add(fi.Name, fi.Length.ToString("N0"), fi.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            return dt;
        }

        /// <summary>
        /// The folders and solution files of a source tree.
        /// </summary>
        public static DataTable CollectSourceStructData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            var dt = NameValueTable("Name", "Path");
            // Only the top level is listed: subfolders and *.sln files directly in the folder. A
            // missing folder gives an empty table with its headers.
            string path = ((DevSourceNodeType)node).PathName;
            if (Directory.Exists(path))
            {
                foreach (string d in Directory.GetDirectories(path))
                    dt.Rows.Add(Path.GetFileName(d), d);
                foreach (string f in Directory.GetFiles(path, "*.sln"))
                    dt.Rows.Add(Path.GetFileName(f), f);
            }
            return dt;
        }

        public static DataTable CollectProjectDetailsData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            return CollectSourceStructData(node, columnToolTips, highlightedCells);
        }

        /// <summary>
        /// The server's databases with their kind.
        /// </summary>
        public DataTable CollectDbServerData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            var dt = NameValueTable("Database", "Kind");
            // Two levels below the server node are read. A direct child that is itself a database
            // node uses its tool tip as its kind, and a database inside a group uses the group's
            // text as its kind.
            foreach (TreeNode group in node.TreeNode.Nodes)
            {
                if (group.Tag is DbNodeType)
                    dt.Rows.Add(group.Text, group.ToolTipText);
                foreach (TreeNode db in group.Nodes)
                    if (db.Tag is DbNodeType)
                        dt.Rows.Add(db.Text, group.Text);
            }
            return dt;
        }

        /// <summary>
        /// The databases of a group node with their tool tip (version, linked database).
        /// </summary>
        public DataTable CollectSboDbGroupData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            var dt = NameValueTable("Database", "Version");
            // Rows follow the child order of the group node in the tree.
            foreach (TreeNode db in node.TreeNode.Nodes)
                dt.Rows.Add(db.Text, db.ToolTipText);
            return dt;
        }

        public DataTable CollectOtherDbGroupData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            return this.CollectSboDbGroupData(node, columnToolTips, highlightedCells);
        }

        /// <summary>
        /// The tables and views of a database.
        /// </summary>
        public DataTable CollectGeneralDbData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            return DbConn.GetTablesAndViewsOfDatabase(((DbNodeType)node).DbName);
        }

        /// <summary>
        /// The company of a B1 database: its name, version and the add-ons registered in it.
        /// </summary>
        public DataTable CollectSboDbData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            return DbConn.GetAddOns(((DbNodeType)node).DbName);
        }

        public DataTable CollectRegistryTableData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            // This always reads the REG_DBS table of the registry database, passing no field list
            // and no table settings.
            return DbConn.GetTableData("TORDENIA_REG_DB", "REG_DBS", null, null);
        }

        /// <summary>
        /// The tables of a table group with their row counts.
        /// </summary>
        public DataTable CollectSboTableGroupData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            // Each table costs its own count query, so the time grows with the number of tables in
            // the group.
            var tgNode = (SboTableGroupNodeType)node;
            var dt = NameValueTable("Table", "Rows");
            foreach (DbTable t in tgNode.TableGroupNode.Tables)
                dt.Rows.Add(TableNameWithDesc(t.TableName, t.TableDescription), DbConn.GetCountOfRecords(tgNode.DbName, t.TableName, null));
            return dt;
        }

        /// <summary>
        /// The rows of a table, with its row limit, filter and order.
        /// </summary>
        public static DataTable CollectTableData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            var tNode = (TableOrQueryParentType)node;
            // Stored field names become field objects. With no stored field list this stays null,
            // and null is what goes to GetTableData.
            List<DbTableField> fields = tNode.TableDetails.Fields?.Select(f => new DbTableField { FieldName = f }).ToList();
            return DbConn.GetTableData(tNode.DbName, tNode.TableDetails.TableName, fields, tNode.TableDetails);
        }

        /// <summary>
        /// The result of a query: its SQL command, or the command in its file.
        /// </summary>
        public static DataTable CollectQueryData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            var qNode = (SboQueryNodeType)node;
            // A stored SQL command wins. The file is read only when the command is empty and a
            // file name is set; if both are empty, the empty command is passed on as it is.
            string sql = qNode.QueryDetails.SqlCommand;
            if (string.IsNullOrEmpty(sql) && !string.IsNullOrEmpty(qNode.QueryDetails.FileName))
                sql = File.ReadAllText(qNode.QueryDetails.FileName);
            return DbConn.RunQuery(qNode.DbName, sql, qNode.TableDetails);
        }

        /// <summary>
        /// The queries: name, description, and for custom queries "custom" in the third column.
        /// </summary>
        public DataTable CollectQueryGroupData(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            var dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Description");
            dt.Columns.Add("Custom");
            // Standard queries are listed before custom ones. A name present in both lists shows
            // up twice.
            foreach (Query q in this.StandardQueries.Queries)
                dt.Rows.Add(q.Name, q.Description, string.Empty);
            foreach (Query q in this.CustomQueries.Queries)
                dt.Rows.Add(q.Name, q.Description, "custom");
            return dt;
        }

        #endregion

        #region Grid rework

        public static void MakeSboDbGridReWork(DataGridView dgv)
        {
            // AllCells sizes every column to fit all its rows, the header included.
            dgv.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public static void MakeWatchedDirGridReWork(DataGridView dgv)
        {
            // The second column is the size column of a directory listing, so its numbers are
            // right-aligned.
            if (dgv.Columns.Count > 1)
                dgv.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        public void MakeRegistryTableGridReWork(DataGridView dgv)
        {
            // The registry table grid is the one grid this class makes editable.
            dgv.ReadOnly = false;
        }

        /// <summary>
        /// True when the grid shows one row turned into name and value rows.
        /// </summary>
        public static bool IsOneRowTable(DataGridView dgv)
        {
            // This is recognised purely by shape: two columns, with the first header being
            // "Field".
            return dgv.Columns.Count == 2 && dgv.Columns[0].HeaderText == "Field";
        }

        #endregion

        #region Menu actions

        /// <summary>
        /// Returns null on Cancel and the trimmed text on OK, which may be empty. Most callers
        /// treat empty like Cancel, but Table_MenuAction accepts an empty description.
        /// </summary>
        private static string AskValue(string prompt, string label, string[] values = null, string value = "")
        {
            var form = new PopUpForm();
            form.SetFormControls(prompt, label, values, value);
            return form.ShowDialog() == DialogResult.OK ? form.GetEnteredValue() : null;
        }

        private void SaveNodes()
        {
            // The whole node structure is written on every change, not only the part that changed.
            new XMLStorage<XmlNodes>(true).Save(this.Nodes);
        }

        /// <summary>
        /// Returns true only when a group was added. The duplicate check compares names exactly and
        /// is case-sensitive.
        /// </summary>
        private bool AddGroup(List<CGroup> groups)
        {
            string name = AskValue("Name of the new group", "Group");
            if (string.IsNullOrEmpty(name))
                return false;
            if (groups.Any(g => g.GroupName == name))
            {
                MessageBox.Show("The group already exists.");
                return false;
            }
            groups.Add(new CGroup { GroupName = name });
            this.SaveNodes();
            return true;
        }

        /// <summary>
        /// The roots only support adding. The hide action (isAdd false) returns false, so no
        /// rebuild happens.
        /// </summary>
        public bool ComponentRoot_MenuAction(bool isAdd, TreeNode node)
        {
            return isAdd && this.AddGroup(this.Nodes.ComponentGroups);
        }

        public bool WatchedDirRoot_MenuAction(bool isAdd, TreeNode node)
        {
            return isAdd && this.AddGroup(this.Nodes.WatchedDirGroups);
        }

        public bool ComponentGroup_MenuAction(bool isAdd, TreeNode node)
        {
            // Hiding a group removes it with all its paths and saves at once, with no
            // confirmation.
            CGroup cg = ((InstalledComponentGroupNodeType)node.Tag).ComponentGroup;
            if (!isAdd)
            {
                this.Nodes.ComponentGroups.Remove(cg);
                this.SaveNodes();
                return true;
            }
            // Both .exe and .dll files can be picked, and the chosen full path is stored as it is.
            var dialog = new OpenFileDialog { Filter = "Assemblies (*.exe;*.dll)|*.exe;*.dll", Title = "Add an assembly" };
            if (dialog.ShowDialog() != DialogResult.OK)
                return false;
            cg.PathNames.Add(new CPathName { PathName = dialog.FileName });
            this.SaveNodes();
            return true;
        }

        public bool WatchedDirGroup_MenuAction(bool isAdd, TreeNode node)
        {
            CGroup cg = ((WatchedDirGroupNodeType)node.Tag).ComponentGroup;
            if (!isAdd)
            {
                this.Nodes.WatchedDirGroups.Remove(cg);
                this.SaveNodes();
                return true;
            }
            // The folder must exist when it is added. An empty input or Cancel adds nothing.
            string path = AskValue("Folder to watch", "Folder");
            if (string.IsNullOrEmpty(path))
                return false;
            if (!Directory.Exists(path))
            {
                MessageBox.Show("The folder does not exist: " + path);
                return false;
            }
            cg.PathNames.Add(new CPathName { PathName = path });
            this.SaveNodes();
            return true;
        }

        private bool RemovePath(TreeNode node)
        {
            // The parent node's type decides which kind of group holds the path. Any parent that
            // is not a component group is cast as a watched-folder group.
            CGroup cg = node.Parent.Tag is InstalledComponentGroupNodeType
                ? ((InstalledComponentGroupNodeType)node.Parent.Tag).ComponentGroup
                : ((WatchedDirGroupNodeType)node.Parent.Tag).ComponentGroup;
            // Entries are matched by the node's tool tip, which holds the full path, and every
            // equal entry is removed. The method returns true even when none matched.
            cg.PathNames.RemoveAll(p => p.PathName == node.ToolTipText);
            this.SaveNodes();
            return true;
        }

        public bool Component_MenuAction(bool isAdd, TreeNode node)
        {
            if (!isAdd)
                return this.RemovePath(node);
            // For a component, "add or edit" opens its config file in the text editor. It returns
            // false because the tree has not changed.
            this.StartNotepad(node.ToolTipText + ".config", null);
            return false;
        }

        public bool WatchedDir_MenuAction(bool isAdd, TreeNode node)
        {
            // Watched folders only support removal.
            return !isAdd && this.RemovePath(node);
        }

        /// <summary>
        /// Adds a table, picked from the database's tables, straight to a database node.
        /// </summary>
        private bool AddTableToDb(TreeNode node, List<DbTable> tables)
        {
            string db = ((DbNodeType)node.Tag).DbName;
            // The choices are taken from the first column of the database's table and view list,
            // and the dialog offers them as a fixed pick list.
            string[] names = DbConn.GetTablesAndViewsOfDatabase(db).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            string table = AskValue("Add a table of " + db, "Table", names);
            if (string.IsNullOrEmpty(table))
                return false;
            if (tables.Any(t => t.TableName == table))
            {
                MessageBox.Show("The table is already in the tree.");
                return false;
            }
            tables.Add(new DbTable { TableName = table });
            this.SaveNodes();
            return true;
        }

        public bool SboCommonDb_MenuAction(bool isAdd, TreeNode node)
        {
            // The table is stored directly under the database, not in a table group.
            return isAdd && this.AddTableToDb(node, this.Nodes.GetDatabase(((DbNodeType)node.Tag).DbName).Tables);
        }

        public bool OtherDb_MenuAction(bool isAdd, TreeNode node)
        {
            return isAdd && this.AddTableToDb(node, this.Nodes.GetDatabase(((DbNodeType)node.Tag).DbName).Tables);
        }

        public bool SboTableGroup_MenuAction(bool isAdd, TreeNode node)
        {
            // Here the table goes into the group's own list instead of the database's.
            var tgNode = (SboTableGroupNodeType)node.Tag;
            return isAdd && this.AddTableToDb(node, tgNode.TableGroupNode.Tables);
        }

        /// <summary>
        /// Adds a table group to a B1 database.
        /// </summary>
        public bool SboDb_MenuAction(bool isAdd, TreeNode node)
        {
            // Only adding is supported. The new name must not match an existing group of the same
            // database exactly.
            if (!isAdd)
                return false;
            string db = ((DbNodeType)node.Tag).DbName;
            string name = AskValue("Name of the new table group of " + db, "Table group");
            if (string.IsNullOrEmpty(name))
                return false;
            DbTableGroups dbData = this.Nodes.GetDatabase(db);
            if (dbData.TableGroups.Any(g => g.TableGroupName == name))
            {
                MessageBox.Show("The table group already exists.");
                return false;
            }
            dbData.TableGroups.Add(new TableGroup { TableGroupName = name });
            this.SaveNodes();
            return true;
        }

        /// <summary>
        /// Sets the description of a table, or hides the table.
        /// </summary>
        public bool Table_MenuAction(bool isAdd, TreeNode node)
        {
            var tNode = (TableNodeType)node.Tag;
            if (isAdd)
            {
                // The current description is the starting value. Cancel returns null and changes
                // nothing, while OK with an empty field clears the description.
                string desc = AskValue("Description of " + tNode.TableDetails.TableName, "Description", null, tNode.TableDetails.TableDescription ?? string.Empty);
                if (desc == null)
                    return false;
                tNode.TableDetails.TableDescription = desc;
            }
            else
            {
                DbTableGroups dbData = this.Nodes.GetDatabase(tNode.DbName);
                // A table is removed from whichever list holds it: its table group's list when the
                // parent node is a table group, otherwise the database's own list.
                if (node.Parent.Tag is SboTableGroupNodeType)
                    ((SboTableGroupNodeType)node.Parent.Tag).TableGroupNode.Tables.Remove(tNode.TableDetails);
                else
                    dbData.Tables.Remove(tNode.TableDetails);
            }
            this.SaveNodes();
            return true;
        }

        /// <summary>
        /// Offers the registration database when there is none; it is made by the setup, not here.
        /// </summary>
        public bool DbServer_MenuAction(bool isAdd, TreeNode node)
        {
            // Only a message is shown. The result is always false, so the tree is never rebuilt
            // from here.
            MessageBox.Show("The registration database TORDENIA_REG_DB is created by the setup of the add-on.");
            return false;
        }

        public bool SboQuery_MenuAction(bool isAdd, TreeNode node)
        {
            // Standard queries can only be viewed; isAdd is ignored.
            var qNode = (SboQueryNodeType)node.Tag;
            return this.QueryOperation(qNode.QueryDetails, Providers.QueryOperation.Show, null, qNode.DbName);
        }

        public bool SboCustomQuery_MenuAction(bool isAdd, TreeNode node)
        {
            var qNode = (SboQueryNodeType)node.Tag;
            // For custom queries, "add or edit" opens the query for editing and "hide" removes it.
            return this.QueryOperation(qNode.QueryDetails, isAdd ? Providers.QueryOperation.Manage : Providers.QueryOperation.Remove, null, qNode.DbName);
        }

        #endregion

        #region Queries

        private void LoadQueries()
        {
            // Each list is loaded once while it is null, and falls back to an empty list. The two
            // loads differ only in the flag passed to XMLStorage, since both use the file name
            // Queries.xml.
            if (this.StandardQueries == null)
                this.StandardQueries = new XMLStorage<XmlQueries>(false).Load() ?? new XmlQueries();
            if (this.CustomQueries == null)
                this.CustomQueries = new XMLStorage<XmlQueries>(true).Load() ?? new XmlQueries();
            // QueryTitles is rebuilt on each call, standard names first and then custom ones.
            QueryTitles.Clear();
            QueryTitles.AddRange(this.StandardQueries.Queries.Select(q => q.Name));
            QueryTitles.AddRange(this.CustomQueries.Queries.Select(q => q.Name));
        }

        public void SaveQueries()
        {
            // Only the custom list is ever written.
            if (this.CustomQueries != null)
                new XMLStorage<XmlQueries>(true).Save(this.CustomQueries);
        }

        /// <summary>
        /// The stored query of the given name, standard or custom; null when there is none.
        /// </summary>
        private Query FindQuery(string name)
        {
            // When a custom query and a standard query share a name, the custom one is returned.
            return this.CustomQueries.Queries.FirstOrDefault(q => q.Name == name) ?? this.StandardQueries.Queries.FirstOrDefault(q => q.Name == name);
        }

        /// <summary>
        /// Adds, shows, edits, duplicates or removes a query, given as a Query, by its name, or
        /// null to add one; true when the queries changed.
        /// </summary>
        public bool QueryOperation(object queryOrName, QueryOperation operation, TreeNode node, string dbName)
        {
            this.LoadQueries();
            // A Query is used as it is, and anything else is looked up by its ToString. A null
            // argument, or a name with no match, leaves query null, which is the case for Add.
            Query query = queryOrName as Query ?? (queryOrName == null ? null : this.FindQuery(queryOrName.ToString()));
            if (operation == Providers.QueryOperation.Remove)
            {
                // Removal only works on the custom list, so a standard query makes Remove return
                // false and nothing is saved.
                if (query == null || !this.CustomQueries.Queries.Remove(query))
                    return false;
                this.SaveQueries();
                return true;
            }

            var form = new ManageQueryForm { DbName = dbName, IsDevMode = this.IsDevMode };
            switch (operation)
            {
                case Providers.QueryOperation.Add:
                    form.Query = new Query();
                    form.IsNewQuery = true;
                    break;
                case Providers.QueryOperation.Duplicate:
                    // The copy gets the source name with " (copy)" appended, so "Stock" becomes
                    // "Stock (copy)". It is then treated as new and lands in the custom list.
                    form.Query = new Query
                    {
                        Name = query.Name + " (copy)", Description = query.Description, RequiredTables = query.RequiredTables, Fields = query.Fields,
                        Top = query.Top, Where = query.Where, OrderBy = query.OrderBy, FileName = query.FileName, SqlCommand = query.SqlCommand
                    };
                    form.IsNewQuery = true;
                    break;
                case Providers.QueryOperation.Show:
                    form.Query = query;
                    form.ShowOnly = true;
                    break;
                default:
                    form.Query = query;
                    break;
            }
            // Cancel or a view-only dialog means no change.
            if (form.ShowDialog() != DialogResult.OK || form.ShowOnly)
                return false;
            // A new or duplicated query is appended to the custom list. An edited one was changed
            // through the same object, so only the save is needed.
            if (form.IsNewQuery)
                this.CustomQueries.Queries.Add(form.Query);
            this.SaveQueries();
            return true;
        }

        #endregion

        #region Services, add-ons, programs

        /// <summary>
        /// The registry database keeps its data in the database itself: nothing to write here.
        /// </summary>
        public void SaveDbRegistryData()
        {
        }

        /// <summary>
        /// The Windows service whose name or display name is in the cell; null when none is.
        /// </summary>
        public string GetServiceName(string cell)
        {
            try
            {
                // The cell text must equal a service's name or display name exactly. Any error
                // while listing services gives null.
                ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == cell || s.DisplayName == cell);
                return sc?.ServiceName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The code of the add-on of the given name in the company; -1 when it is not there.
        /// </summary>
        public int GetAddOnId(string db, string name)
        {
            // This reads Code from SARI where AddOnName equals the given name. A DBNull result
            // maps to -1.
            object code = DbConn.GetFieldValue(db, "SARI", "Code", "AddOnName", name, OrderBy.No);
            return code == DBNull.Value ? -1 : Convert.ToInt32(code);
        }

        public void StartNotepad(string file, string arguments)
        {
            // The file name is quoted so paths with spaces pass as one argument, and extra
            // arguments follow after a space. Notepad is used on Windows NT, xdg-open elsewhere.
            Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT ? "notepad.exe" : "xdg-open", "\"" + file + "\"" + (arguments == null ? string.Empty : " " + arguments));
        }

        /// <summary>
        /// One menu item per .config file of the source tree's programs.
        /// </summary>
        public static void AddMenuItemsToEditAppConfigs(DevSourceNodeType node, ToolStripMenuItem menu, EventHandler onClick)
        {
            // Old items are cleared first, so a missing source folder leaves the menu empty.
            menu.DropDownItems.Clear();
            if (!Directory.Exists(node.PathName))
                return;
            // App.config files are searched in all subfolders. The item text is the path relative
            // to the source root, so "C:\Src\Tool\App.config" under "C:\Src" shows as
            // "Tool\App.config", and the full path goes in the tool tip.
            foreach (string config in Directory.GetFiles(node.PathName, "App.config", SearchOption.AllDirectories))
                menu.DropDownItems.Add(new ToolStripMenuItem(config.Substring(node.PathName.Length).TrimStart('\\', '/'), null, onClick) { ToolTipText = config });
        }

        #endregion
    }

    /// <summary>
    /// A list of queries: the standard ones beside the program, the custom ones per user.
    /// </summary>
    public class XmlQueries : IXMLStorage
    {
        /// <summary>
        /// This starts as an empty list, so a newly created instance can be iterated without a null
        /// check.
        /// </summary>
        public List<Query> Queries { get; set; } = new List<Query>();

        public string GetFilename()
        {
            // The standard and the custom query lists share this file name.
            return "Queries.xml";
        }
    }
}

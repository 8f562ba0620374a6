/*
 * Helpers for the main window and handlers for the grid's context menu, all working from the tag
 * of the selected tree node. Most handlers cast tvData.SelectedNode.Tag to the node type they
 * expect, act on it (a database update, a dialog, a service command) and then refresh the grid
 * through CollectDataForNode. CollectDataForNode fills dgvNodeData and hands the tool tips and
 * highlighted cells to SetGridColumnWidth, which applies them together with stored column widths.
 * The shared state is the form fields m_columnToolTips, m_highlightedCells and m_formSettings, and
 * MainFormProvider.Me.Nodes.NodeStats. Rebuilding the tree needs a fixed order: SaveNodeStats,
 * then BuildTree, ExpandTreeNodes and SetQueriesToSboDbs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Updater;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public partial class MainForm
    {
        #region Helpers

        /// <summary>
        /// Asks for the database server; true when the user logged on, false when cancelled.
        /// </summary>
        private bool Login()
        {
            // The using block disposes the login dialog once its result has been read.
            using (var loginForm = new LoginForm())
            {
                bool ok = loginForm.ShowDialog() == DialogResult.OK;
                // The title is refreshed whether or not the user logged on, so it always matches
                // DbConn.ServerName after the dialog closes.
                SetFormTitle();
                return ok;
            }
        }

        /// <summary>
        /// The tool runs inside the warehouse installation when the add-on program sits beside it;
        /// it is then updated with it and checks for no updates of its own.
        /// </summary>
        private bool IsIntegratedIntoWMS()
        {
            // Only checks that the add-on program exists in the application's base directory; it
            // is not started.
            return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fensanix.Sbo.Logex.AddOn.exe"));
        }

        /// <summary>
        /// Passes the running assembly, its version as a string, this form and the update XML
        /// address to the updater; runInSilentMode goes straight to DoUpdate.
        /// </summary>
        private void CheckForUpdate(bool runInSilentMode)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            new TordeniaUpdater(a, a.GetName().Version.ToString(), this, ConstDefinitions.URL_TO_UPDATE_XML).DoUpdate(runInSilentMode);
        }

        /// <summary>
        /// Holds the title as it was on the first SetFormTitle call, so later calls rebuild from it
        /// instead of appending the server and " [DEV]" again.
        /// </summary>
        private string m_title;

        /// <summary>
        /// The designer's title with the server logged on to and the developer mode.
        /// </summary>
        private void SetFormTitle()
        {
            if (m_title == null)
                m_title = this.Text;
            // Example: title "Support tool", server "SRV1" and developer mode on give "Support
            // tool - SRV1 [DEV]"; with no server name the " - " part is omitted.
            this.Text = m_title
                        + (string.IsNullOrEmpty(DbConn.ServerName) ? string.Empty : " - " + DbConn.ServerName)
                        + (MainFormProvider.Me.IsDevMode ? " [DEV]" : string.Empty);
        }

        /// <summary>
        /// Moves a stored position that lies on no screen back to the primary one.
        /// </summary>
        private void CheckFormPositions()
        {
            // FormSize is stored as a Point, with X as the width and Y as the height.
            var rect = new Rectangle(m_formSettings.FormLocation.X, m_formSettings.FormLocation.Y, m_formSettings.FormSize.X, m_formSettings.FormSize.Y);
            // The position is reset when the stored rectangle intersects no screen's working area
            // or is smaller than the minimum size. Example: a stored width of 200 with a minimum
            // width of 600 triggers the reset even when the window is on screen.
            if (!Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(rect)) || rect.Width < this.MinimumSize.Width || rect.Height < this.MinimumSize.Height)
            {
                m_formSettings.FormLocation = new Point(0, 0);
                // The new size is whichever is larger, the current size or the minimum, taken
                // separately for width and height.
                m_formSettings.FormSize = new Point(Math.Max(this.Size.Width, this.MinimumSize.Width), Math.Max(this.Size.Height, this.MinimumSize.Height));
            }
        }

        private void MoveWindowToTopLeftPosition()
        {
            // The main window goes to the top-left of the primary screen's working area, and each
            // child form's stored position is reset too.
            this.Location = Screen.PrimaryScreen.WorkingArea.Location;
            foreach (IFormSettingsBackup f in ListOfSaveableChildForms())
                f.ResetTopLeftPosition();
        }

        /// <summary>
        /// The child windows whose place and options are kept between runs.
        /// </summary>
        private List<IFormSettingsBackup> ListOfSaveableChildForms()
        {
            // Each call builds new instances of the four child forms; the callers use them only
            // for their settings methods.
            return new List<IFormSettingsBackup> { new ManageQueryForm(), new TreeViewerForm(), new VisualStudioStarterForm(), new LogViewerForm() };
        }

        private void ResetRightSideWindow()
        {
            // Unbinding the grid and emptying both lists keeps old tool tips and colours from
            // being applied to the next node's grid.
            dgvNodeData.DataSource = null;
            m_columnToolTips.Clear();
            m_highlightedCells.Clear();
        }

        /// <summary>
        /// Expands every node whose stored state says so, and selects the stored node.
        /// </summary>
        private void ExpandTreeNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // States are matched by FullPath, so a node finds its state by the text path of
                // itself and its parents.
                NodeState state = MainFormProvider.Me.Nodes.NodeStats.Find(s => s.FullPath == node.FullPath);
                if (state != null)
                {
                    if (state.Stat == NodeStat.Expanded || state.Stat == NodeStat.ExpandedAndSelected)
                        node.Expand();
                    // A stored selected state makes the node the tree's selection; if more than
                    // one matched, the last one reached in depth-first order would win.
                    if (state.Stat == NodeStat.CollapsedAndSelected || state.Stat == NodeStat.ExpandedAndSelected)
                        tvData.SelectedNode = node;
                }
                // Children are visited even when the parent has no stored state, so every level of
                // the tree is checked.
                ExpandTreeNodes(node.Nodes);
            }
        }

        /// <summary>
        /// Stores which nodes are expanded and which is selected.
        /// </summary>
        private void SaveNodeStats()
        {
            // Before the node data is loaded there is nothing to store the states in.
            if (MainFormProvider.Me.Nodes == null)
                return;
            // The list is cleared first, so states of nodes that have since been collapsed or
            // removed do not remain.
            MainFormProvider.Me.Nodes.NodeStats.Clear();
            SaveNodeStats(tvData.Nodes);
        }

        private void SaveNodeStats(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                bool selected = node == tvData.SelectedNode;
                // Only nodes that are expanded or selected get an entry; a node with no entry is
                // left untouched by ExpandTreeNodes.
                if (node.IsExpanded || selected)
                    MainFormProvider.Me.Nodes.NodeStats.Add(new NodeState
                    {
                        FullPath = node.FullPath,
                        Stat = node.IsExpanded ? (selected ? NodeStat.ExpandedAndSelected : NodeStat.Expanded) : NodeStat.CollapsedAndSelected
                    });
                SaveNodeStats(node.Nodes);
            }
        }

        /// <summary>
        /// Hangs the standard and custom queries under the query node of every B1 database.
        /// </summary>
        private void SetQueriesToSboDbs()
        {
            // ToList collects the group nodes first, because AllNodes walks the tree lazily and
            // the loop clears child collections while it runs.
            foreach (TreeNode node in AllNodes(tvData.Nodes).Where(n => n.Tag is SboQueryGroupNodeType).ToList())
            {
                string db = ((SboQueryGroupNodeType)node.Tag).DbName;
                // Clearing the old children means repeated calls replace the query nodes instead
                // of adding duplicates.
                node.Nodes.Clear();
                // Standard queries come first, then custom ones, and each node is built with the
                // group's database name.
                foreach (Query q in MainFormProvider.Me.StandardQueries.Queries)
                    node.Nodes.Add(new SboQueryNodeType(db, q).TreeNode);
                foreach (Query q in MainFormProvider.Me.CustomQueries.Queries)
                    node.Nodes.Add(new SboCustomQueryNodeType(db, q).TreeNode);
            }
        }

        /// <summary>
        /// Yields nodes lazily in depth-first pre-order: each node first, then all of its
        /// descendants, before its next sibling.
        /// </summary>
        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes))
                    yield return child;
            }
        }

        /// <summary>
        /// Fills the grid with the node's data; a failing collection shows its message in the grid.
        /// </summary>
        private void CollectDataForNode(BaseNodeType node, bool refresh)
        {
            // Both start as null; CollectDataForGrid may assign them through its ref parameters.
            List<string> toolTips = null;
            HighLightedCells highlighted = null;
            DataTable dt;
            // The wait cursor is shown while the data is collected; the finally block restores the
            // default cursor even if collection throws.
            Cursor = Cursors.WaitCursor;
            try
            {
                // As these are ref parameters, anything the call assigns before it throws is still
                // applied below.
                dt = node.CollectDataForGrid(node, ref toolTips, ref highlighted, refresh);
            }
            catch (Exception ex)
            {
                // On failure the node's data is cleared and the grid gets a one-column "Error"
                // table holding the exception message, in place of the node's data.
                node.ClearData();
                dt = new DataTable();
                dt.Columns.Add("Error");
                dt.Rows.Add(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // Both lists are replaced, not appended to, so only the current node's tool tips and
            // colours remain.
            m_columnToolTips.Clear();
            m_highlightedCells.Clear();
            if (toolTips != null)
                m_columnToolTips.AddRange(toolTips);
            if (highlighted != null)
                foreach (var cell in highlighted)
                    m_highlightedCells[cell.Key] = cell.Value;
            dgvNodeData.DataSource = dt;
            // The node adjusts the grid once it is bound; widths, tool tips and colours are
            // applied after that.
            node.MakeGridReWork(dgvNodeData);
            SetGridColumnWidth(node, m_columnToolTips, m_highlightedCells);
        }

        /// <summary>
        /// Sets the stored column widths of the node's grid, the column tool tips and the cell colours.
        /// </summary>
        private void SetGridColumnWidth(BaseNodeType node, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            // The flag is true only while this method runs, and the finally block clears it even
            // if a step throws.
            m_setGridColumnWidthInProgress = true;
            try
            {
                // One-row tables get a "*" appended to the id, so their widths are stored apart
                // from the same node's multi-row view. Example: node id "Orders" with a one-row
                // table is looked up as "Orders*".
                string nodeId = node.NodeIdForGrid() + (MainFormProvider.IsOneRowTable(dgvNodeData) ? "*" : string.Empty);
                // When the settings, the size list or a matching entry is missing, sizes is null
                // and the columns keep their current widths.
                GridColumnSizes sizes = m_formSettings?.GridSizes?.FirstOrDefault(g => g.NodeId == nodeId);
                for (int i = 0; i < dgvNodeData.ColumnCount; i++)
                {
                    DataGridViewColumn column = dgvNodeData.Columns[i];
                    // Stored widths are matched to columns by header text, not by position.
                    ColumnSize size = sizes?.ColumnSizes?.FirstOrDefault(c => c.ColId == column.HeaderText);
                    if (size != null)
                        column.Width = size.ColWidth;
                    // Tool tips are matched by column index; columns past the end of the list get
                    // no tool tip.
                    if (columnToolTips != null && i < columnToolTips.Count)
                        column.ToolTipText = columnToolTips[i];
                }
                // Key.X is the column and Key.Y the row; cells outside the current grid are
                // skipped. Red maps to LightCoral, Green to LightGreen, Yellow to LightYellow, and
                // any other mode to LightGray.
                if (highlightedCells != null)
                    foreach (var cell in highlightedCells)
                        if (cell.Key.X < dgvNodeData.ColumnCount && cell.Key.Y < dgvNodeData.RowCount)
                            dgvNodeData.Rows[cell.Key.Y].Cells[cell.Key.X].Style.BackColor =
                                cell.Value == HighLightMode.Red ? Color.LightCoral : cell.Value == HighLightMode.Green ? Color.LightGreen : cell.Value == HighLightMode.Yellow ? Color.LightYellow : Color.LightGray;
            }
            finally
            {
                m_setGridColumnWidthInProgress = false;
            }
        }

        private void StartExecutable(string file)
        {
            // The working directory is set to the file's own folder, so relative paths used by the
            // started program resolve there.
            Process.Start(new ProcessStartInfo(file) { WorkingDirectory = Path.GetDirectoryName(file) });
        }

        /// <summary>
        /// Shows what a support case needs of a B1 database: the company, its add-ons and the
        /// versions of this tool.
        /// </summary>
        private void ShowCollectedSupportData(BaseNodeType node)
        {
            // The node must be an SboDbNodeType; any other type makes the cast throw.
            var sboNode = (SboDbNodeType)node;
            var sb = new StringBuilder();
            // The tabs line the labels up into a two-column text.
            sb.AppendLine("Server\t\t" + DbConn.ServerName);
            sb.AppendLine("Database\t" + sboNode.DbName);
            sb.AppendLine("B1 version\t" + sboNode.DbVersion);
            sb.AppendLine("WMS database\t" + sboNode.ConnectedDbName);
            sb.AppendLine("Support tool\t" + Assembly.GetExecutingAssembly().GetName().Version);
            try
            {
                // Throwaway tool tip and highlight lists are passed; each add-on row is written as
                // its values joined with " | ".
                foreach (DataRow row in MainFormProvider.Me.CollectSboDbData(sboNode, new List<string>(), new HighLightedCells()).Rows)
                    sb.AppendLine("Add-on\t\t" + string.Join(" | ", row.ItemArray));
            }
            catch (Exception ex)
            {
                // A failure to read the add-ons is written into the text, so the rest of the
                // support data is still shown.
                sb.AppendLine("Add-ons\t\t" + ex.Message);
            }
            var tv = new TextViewerForm();
            tv.SetTextForView("Support data : " + sboNode.DbName, sb.ToString(), null);
            tv.ShowDialog();
        }

        private void StartWmsDevelopment(DevSourceNodeType node)
        {
            // DevCustomProject maps to WmsCustomProject, DevBranch to WmsBranch, and any other
            // source type to WmsTrunk.
            StartMode mode = node.DevSourceType == DevSourceTypes.DevCustomProject ? StartMode.WmsCustomProject
                : node.DevSourceType == DevSourceTypes.DevBranch ? StartMode.WmsBranch : StartMode.WmsTrunk;
            StartWmsDevelopment(mode, node.ProjectName, node.Branch);
        }

        private void StartWmsDevelopment(StartMode mode, string branchOrProject, string cpBranch)
        {
            // The development root settings are passed with the mode, so the starter form knows
            // where to look for sources.
            new VisualStudioStarterForm(mode, m_formSettings.ScanDevRoot, m_formSettings.DevRoot, branchOrProject, cpBranch).ShowDialog();
        }

        /// <summary>
        /// Removes the selected add-on from the company, or sets it to manual start.
        /// </summary>
        private void AddOnHandling(bool remove)
        {
            // The stored m_sboNode is used first; otherwise the selected tree node's tag must be
            // an SboDbNodeType.
            string db = m_sboNode?.DbName ?? ((SboDbNodeType)tvData.SelectedNode.Tag).DbName;
            // Any answer other than Yes leaves the database unchanged.
            if (MessageBox.Show((remove ? "Remove the add-on " : "Set to manual start the add-on ") + m_selectedAddOn + "?", string.Empty, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            // The SARI row is found by its Code column, which must equal the selected add-on's
            // code.
            if (remove)
                DbConn.DeleteFromTable(db, "SARI", "Code", m_selectedAddOn);
            else
                DbConn.UpdateTable(db, "SARI", new Dictionary<string, object> { { "AutoStart", "N" } }, "Code", m_selectedAddOn);
            // The grid is reloaded only when ShowDbUpdateResult returns true.
            if (MainFormProvider.ShowDbUpdateResult(null, true))
                CollectDataForNode((BaseNodeType)tvData.SelectedNode.Tag, true);
        }

        private DataGridViewRow SelectedGridRow()
        {
            // A row picked through the context menu takes precedence; a negative value falls back
            // to the row recorded for the main menu. A row outside the grid yields null.
            int row = m_selectedGridRow >= 0 ? m_selectedGridRow : m_selectedGridRowForMainMenu;
            return row >= 0 && row < dgvNodeData.Rows.Count ? dgvNodeData.Rows[row] : null;
        }

        #endregion

        #region Grid events

        private void cmiDgRefresh_Click(object sender, EventArgs e)
        {
            CollectDataForNode((BaseNodeType)tvData.SelectedNode.Tag, true);
        }

        private void cmiGvColumnAutoSize_Click(object sender, EventArgs e)
        {
            // AllCells sizes each column to fit its header and every cell's content.
            dgvNodeData.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void cmiGvSetFilter_Click(object sender, EventArgs e)
        {
            var node = (TableOrQueryParentType)tvData.SelectedNode.Tag;
            // The current column headers are offered to the filter dialog as the fields to choose
            // from.
            var fields = dgvNodeData.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
            var filterForm = new FilterSettingForm();
            filterForm.SetControlsContent(node.TableDetails, fields);
            if (filterForm.ShowDialog() != DialogResult.OK)
                return;
            // The dialog writes into TableDetails before the check, so a rejected expression stays
            // stored but both the filter and order flags are switched off.
            filterForm.GetControlsContent(node.TableDetails);
            if (SqlHelper.IsPossibleSqlInjection(node.TableDetails.FilterExpression) || SqlHelper.IsPossibleSqlInjection(node.TableDetails.OrderByExpression))
            {
                MessageBox.Show("The filter or the order may not hold statements or comments.");
                node.TableDetails.IsTableFiltered = node.TableDetails.IsTableOrdered = false;
                return;
            }
            // Queries are saved only after the expressions pass the check.
            MainFormProvider.Me.SaveQueries();
            CollectDataForNode(node, true);
        }

        private void cmiGvClearFilter_Click(object sender, EventArgs e)
        {
            var node = (TableOrQueryParentType)tvData.SelectedNode.Tag;
            node.TableDetails.IsTableFiltered = false;
            node.TableDetails.IsTableOrdered = false;
            // Clearing the top record number also removes any row limit, so the grid reloads
            // unfiltered, unordered and unlimited.
            node.TableDetails.TopRecordNum = null;
            CollectDataForNode(node, true);
        }

        private void cmiGvHideColumn_Click(object sender, EventArgs e)
        {
            var node = (TableNodeType)tvData.SelectedNode.Tag;
            // An empty or null Fields list means all columns are shown; the current headers then
            // serve as the starting list, minus the hidden one.
            List<string> fields = node.TableDetails.Fields != null && node.TableDetails.Fields.Count > 0
                ? node.TableDetails.Fields
                : dgvNodeData.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
            // When Fields already has entries, the column is removed from that same list in place.
            fields.Remove(dgvNodeData.Columns[m_selectedGridColumn].HeaderText);
            node.TableDetails.Fields = fields;
            CollectDataForNode(node, true);
        }

        private void cmiGvShowAllColumns_Click(object sender, EventArgs e)
        {
            var node = (TableNodeType)tvData.SelectedNode.Tag;
            // Null is the "all columns" value, as the check in cmiGvHideColumn_Click treats null
            // and empty the same way.
            node.TableDetails.Fields = null;
            CollectDataForNode(node, true);
        }

        private void cmiGvKeepSelectedColumns_Click(object sender, EventArgs e)
        {
            var node = (TableNodeType)tvData.SelectedNode.Tag;
            // The first cell of each selected row is taken as a field name, in the rows' grid
            // order.
            node.TableDetails.Fields = dgvNodeData.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => r.Cells[0].Value.ToString()).ToList();
            CollectDataForNode(node, true);
        }

        private void cmiGvCollectSupportData_Click(object sender, EventArgs e)
        {
            ShowCollectedSupportData((BaseNodeType)tvData.SelectedNode.Tag);
        }

        private void cmiGvOpenExplorer_Click(object sender, EventArgs e)
        {
            ((BaseNodeType)tvData.SelectedNode.Tag).StartExplorer();
        }

        private void cmiGvAddFolderToWatchedGroup_Click(object sender, EventArgs e)
        {
            var node = (WatchedDirNodeType)tvData.SelectedNode.Tag;
            // The selected node's parent must carry a WatchedDirGroupNodeType tag, whose group
            // receives the folder's path.
            CGroup cg = ((WatchedDirGroupNodeType)tvData.SelectedNode.Parent.Tag).ComponentGroup;
            cg.PathNames.Add(new CPathName { PathName = node.DefPath });
            // The node data is saved before the tree is rebuilt. Node states are stored before
            // BuildTree and restored after it, and the queries are hung back under their groups.
            new XMLStorage<XmlNodes>(true).Save(MainFormProvider.Me.Nodes);
            SaveNodeStats();
            MainFormProvider.Me.BuildTree(tvData, pbBuildTree);
            ExpandTreeNodes(tvData.Nodes);
            SetQueriesToSboDbs();
        }

        private void cmiGvServiceHandling_Click(object sender, EventArgs e)
        {
            // Either the one selected service or all licence services is handled; a null list does
            // nothing.
            List<string> services = m_selectedService != null ? new List<string> { m_selectedService } : MainFormProvider.Me.LicenceServices;
            if (services == null)
                return;
            foreach (string name in services)
            {
                // Each service gets its own controller, disposed after use, and its own question;
                // answering No skips just that service.
                using (var sc = new ServiceController(name))
                {
                    // Any status other than Running, including pending states, leads to the offer
                    // to start the service.
                    bool running = sc.Status == ServiceControllerStatus.Running;
                    if (MessageBox.Show((running ? "Stop" : "Start") + " the service " + name + "?", string.Empty, MessageBoxButtons.YesNo) != DialogResult.Yes)
                        continue;
                    // Stop and Start only send the request; the code does not wait for the status
                    // to change.
                    if (running)
                        sc.Stop();
                    else
                        sc.Start();
                }
            }
        }

        private void cmiGvSetAddOnToManualStart_Click(object sender, EventArgs e)
        {
            AddOnHandling(false);
        }

        private void cmiGvRemoveAddOn_Click(object sender, EventArgs e)
        {
            AddOnHandling(true);
        }

        private void cmiGvEditAppConfigFile_Click(object sender, EventArgs e)
        {
            // The file to open is taken from the clicked menu item's tool tip text.
            MainFormProvider.Me.StartNotepad(((ToolStripMenuItem)sender).ToolTipText, null);
        }

        private void cmiGvRelinkCustomProject_Click(object sender, EventArgs e)
        {
            var node = (DevSourceNodeType)tvData.SelectedNode.Tag;
            new CustomProjectRelinkForm(node.ProjectName, node.Branch, node.PathName).ShowDialog();
        }

        private void cmiGvChangeLogLevel_Click(object sender, EventArgs e)
        {
            // The config file path is the selected tree node's tool tip plus ".config".
            new ChangeLogLevelForm(tvData.SelectedNode.ToolTipText + ".config", MainFormProvider.Me.IsDevMode).ShowDialog();
        }

        private void cmiGvAddQuery_Click(object sender, EventArgs e)
        {
            // The query nodes are rebuilt only when QueryOperation returns true.
            if (MainFormProvider.Me.QueryOperation(null, QueryOperation.Add, null, ((SboQueryGroupNodeType)tvData.SelectedNode.Tag).DbName))
                SetQueriesToSboDbs();
        }

        private void cmiGvShowQueryDetails_Click(object sender, EventArgs e)
        {
            // The query name comes from the first cell of the row chosen through SelectedGridRow.
            MainFormProvider.Me.QueryOperation(SelectedGridRow().Cells[0].Value.ToString(), QueryOperation.Show, null, ((SboQueryGroupNodeType)tvData.SelectedNode.Tag).DbName);
        }

        private void cmiGvManageQuery_Click(object sender, EventArgs e)
        {
            if (MainFormProvider.Me.QueryOperation(SelectedGridRow().Cells[0].Value.ToString(), QueryOperation.Manage, null, ((SboQueryGroupNodeType)tvData.SelectedNode.Tag).DbName))
                SetQueriesToSboDbs();
        }

        private void cmiGvDuplicateQuery_Click(object sender, EventArgs e)
        {
            if (MainFormProvider.Me.QueryOperation(SelectedGridRow().Cells[0].Value.ToString(), QueryOperation.Duplicate, null, ((SboQueryGroupNodeType)tvData.SelectedNode.Tag).DbName))
                SetQueriesToSboDbs();
        }

        private void cmiGvRemoveQuery_Click(object sender, EventArgs e)
        {
            // The removal passes no database name, unlike the other query operations.
            string name = SelectedGridRow().Cells[0].Value.ToString();
            if (MessageBox.Show("Remove the query " + name + "?", string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes
                && MainFormProvider.Me.QueryOperation(name, QueryOperation.Remove, null, null))
            {
                SetQueriesToSboDbs();
                CollectDataForNode((BaseNodeType)tvData.SelectedNode.Tag, true);
            }
        }

        private SboDbNodeType SelectedSboNode()
        {
            return (SboDbNodeType)tvData.SelectedNode.Tag;
        }

        /// <summary>
        /// Sets the given fields of the company's users or company table, after asking.
        /// </summary>
        private void UpdateCompany(string question, string table, IDictionary<string, object> changes, string keyField, object keyValue)
        {
            // The database is the selected B1 company, and its name is appended to the question.
            string db = SelectedSboNode().DbName;
            if (MessageBox.Show(question + " (" + db + ")?", string.Empty, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            DbConn.UpdateTable(db, table, changes, keyField, keyValue);
            // The outcome is shown to the user, but its return value is not used here.
            MainFormProvider.ShowDbUpdateResult(null, true);
        }

        private void cmiGvResetManPwd_Click(object sender, EventArgs e)
        {
            var form = new PopUpForm();
            form.SetFormControls("New password of the manager user", "Password", null, string.Empty);
            // Cancelling or entering an empty value leaves the password unchanged.
            if (form.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(form.GetEnteredValue()))
                return;
            // The new password is encrypted with PasswordEncrypt before it is written to the OUSR
            // row whose USER_CODE is "manager".
            UpdateCompany("Reset the password of the manager user", "OUSR",
                new Dictionary<string, object> { { "PASSWORD", new TordeniaStringEncryptionConvertor().PasswordEncrypt(form.GetEnteredValue()) } }, "USER_CODE", "manager");
        }

        private void cmiGvSetLowPwdPolicy_Click(object sender, EventArgs e)
        {
            // No key field or value is passed to UpdateTable for this change.
            UpdateCompany("Set the low password policy", "OADM", new Dictionary<string, object> { { "PwdPolicy", "L" } }, null, null);
        }

        private void cmiGvSetLanguage_Click(object sender, EventArgs e)
        {
            UpdateCompany("Set the language of every user to English", "OUSR", new Dictionary<string, object> { { "Language", 3 } }, null, null);
        }

        private void cmiGvSwitchOffLicenseInfo_Click(object sender, EventArgs e)
        {
            UpdateCompany("Switch off the licence information", "OADM", new Dictionary<string, object> { { "LicInfo", "N" } }, null, null);
        }

        private void cmiGvGenerateConnectionString_Click(object sender, EventArgs e)
        {
            string db = SelectedSboNode().DbName;
            // The password part is left empty; the text is copied to the clipboard and also shown.
            string text = "Server=" + DbConn.ServerName + ";Database=" + db + ";UserId=SYSTEM;Password=";
            Clipboard.SetText(text);
            var tv = new TextViewerForm();
            tv.SetTextForView("Connection string : " + db, text, null);
            tv.ShowDialog();
        }

        private void cmiGvChangeWmsSettings_Click(object sender, EventArgs e)
        {
            SboDbNodeType node = SelectedSboNode();
            // All settings are read from the node's connected database, the one the support data
            // labels as the WMS database.
            string db = node.ConnectedDbName;
            // The form shows the database's values: the 'Logex' version row, the highest workflow
            // version and the company element's login (stored encrypted) and licence server.
            DataTable osco = DbConn.GetTableData(db, "TORDENIA_OSCO", null, null);
            var decryptor = new TordeniaStringEncryptionConvertor();
            // Each "as int? ?? 0" gives 0 when the value is missing or not an int. The user name,
            // password and licence server are read only when exactly one OSCO row exists; the row
            // counts are passed as they are.
            var form = new WMSSettingForm
            {
                Parameters = new WMSSettingParameters
                {
                    DatabaseName = db,
                    DbVersion = DbConn.GetFieldValue(db, "TORDENIA_DBVE", "DbVersion", "Code", "Logex", OrderBy.No) as int? ?? 0,
                    BranchVersion = DbConn.GetFieldValue(db, "TORDENIA_DBVE", "BranchVersion", "Code", "Logex", OrderBy.No) as int? ?? 0,
                    WfVersion = DbConn.GetFieldValue(db, "TORDENIA_WOFL", "Version", "Canceled", "N", OrderBy.Desc) as int? ?? 0,
                    DbUserName = osco.Rows.Count == 1 && osco.Rows[0]["DbUserName"] is string user ? decryptor.PasswordDecrypt(user) : null,
                    DbPassword = osco.Rows.Count == 1 && osco.Rows[0]["DbPassword"] is string password ? decryptor.PasswordDecrypt(password) : null,
                    SboLicServer = osco.Rows.Count == 1 ? osco.Rows[0]["SboLicenseServerAddress"] as string : null,
                    OscoCount = osco.Rows.Count,
                    DbveCount = DbConn.GetCountOfRecords(db, "TORDENIA_DBVE", "\"Code\" = 'Logex'")
                }
            };
            form.ShowDialog();
            // The grid is reloaded only when the form reports at least one updated table.
            if (form.Parameters.UpdatedTables.Count > 0)
                CollectDataForNode(node, true);
        }

        private void cmiGvCheckWorkflowScripts_Click(object sender, EventArgs e)
        {
            SboDbNodeType node = SelectedSboNode();
            // The tree's progress bar is passed on for the check to use.
            string result = WorkflowScriptProvider.CheckWorkflowScriptsInSboDb(node.ConnectedDbName, pbBuildTree);
            var tv = new TextViewerForm();
            tv.SetTextForView("Workflow scripts : " + node.ConnectedDbName, result, null);
            tv.ShowDialog();
        }

        private void cmiGvBuildWorkflowStruct_Click(object sender, EventArgs e)
        {
            SboDbNodeType node = SelectedSboNode();
            var form = new TreeViewerForm("Workflow structure : " + node.ConnectedDbName);
            // The form's tree is filled before the dialog is shown.
            WorkflowScriptProvider.BuildWorkflowStruct(node.ConnectedDbName, form.TreeViewData, pbBuildTree);
            form.ShowDialog();
        }

        private void cmiGvCheckWMSStoredProcedures_Click(object sender, EventArgs e)
        {
            SboDbNodeType node = SelectedSboNode();
            // The result is bound directly, bypassing CollectDataForNode, so stored widths, tool
            // tips and colours are not applied and the stored lists are not cleared.
            dgvNodeData.DataSource = StoredProcedureProvider.CheckStoredProcedures(node.ConnectedDbName);
        }

        private void dgvNodeData_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Entering any cell updates the main menu items for that column and row.
            ActivateMainMenuItems(tvData.SelectedNode, e.ColumnIndex, e.RowIndex);
        }

        /// <summary>
        /// Writes an edited cell of the registry table back to the database.
        /// </summary>
        private void dgvNodeData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Edits are written back only for the registry table node; in any other grid they stay
            // local.
            if (!(tvData.SelectedNode.Tag is RegistryTableNodeType))
                return;
            DataGridViewRow row = dgvNodeData.Rows[e.RowIndex];
            // The edited column's header is the field name, and the first column's header and
            // value form the key. Example: editing column "Server" in a row whose first cell is 7
            // updates "Server" in the REG_DBS row whose first-column value is 7.
            DbConn.UpdateTable("TORDENIA_REG_DB", "REG_DBS", new Dictionary<string, object> { { dgvNodeData.Columns[e.ColumnIndex].HeaderText, row.Cells[e.ColumnIndex].Value } },
                dgvNodeData.Columns[0].HeaderText, row.Cells[0].Value);
            MainFormProvider.ShowDbUpdateResult(null, false);
        }

        #endregion
    }
}

/*
 * Builds the support tool's tree from a Nodes.xml saved into a temporary per-user config folder,
 * then checks the nodes, the grids and the menu action that come from it. The constructor creates
 * a watched folder with one subfolder and one four-byte file, and redirects XDG_CONFIG_HOME. It
 * then saves one component group pointing at the support tool's own assembly and one watched
 * group, and resets the shared MainFormProvider.Me. Dispose resets the provider again and restores
 * the variable. Because the provider is a shared singleton, the class sits in the SupportTool
 * collection, so xUnit never runs it alongside other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool;
using Fensanix.Sbo.Logex.Tools.SupportTool.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using Xunit;

namespace Fensanix.Tests.SupportTool
{
    /// <summary>
    /// The support tool's tree of this machine as the main window builds it from the stored groups
    /// (the user's Nodes.xml): the installed components and the watched folders, and the grid a
    /// selected node fills. The per-user folder is pointed at a temporary one.
    /// </summary>
    [Collection("SupportTool")]
    public class SupportToolTreeTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, so the tests share no files; Dispose deletes it
        /// with everything in it.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "SupportToolTreeTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put the variable back; it is null when the variable was unset, and
        /// setting null removes the variable again.
        /// </summary>
        private readonly string m_oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public SupportToolTreeTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "watched", "sub"));
            // Four characters, so the watched listing shows app.log with a size of 4.
            File.WriteAllText(Path.Combine(m_dir, "watched", "app.log"), "line");
            // Set before the XMLStorage save, so the stored groups land under the temporary folder
            // and not in the real per-user config.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_dir, "config"));
            var nodes = new XmlNodes();
            // The component path is the support tool's own assembly, so the tree shows its file
            // name and the grid can read its assembly name.
            nodes.ComponentGroups.Add(new CGroup { GroupName = "Tools", PathNames = { new CPathName { PathName = typeof(MainFormProvider).Assembly.Location } } });
            nodes.WatchedDirGroups.Add(new CGroup { GroupName = "Logs", PathNames = { new CPathName { PathName = Path.Combine(m_dir, "watched") } } });
            new XMLStorage<XmlNodes>(true).Save(nodes);
            // no server logged on to, as after the logon's Cancel at the start
            DbConn.Set(null, null, null, null);
            // Clears what an earlier build left in the shared provider, so this test's BuildTree
            // starts from nothing.
            MainFormProvider.Me.InitializeForBuildTree();
        }

        public void Dispose()
        {
            // Reset again so none of this test's nodes stay in the singleton after the folder they
            // point into is deleted.
            MainFormProvider.Me.InitializeForBuildTree();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_oldConfigHome);
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Depth-first search that checks each node before its children; returns the first match,
        /// or null when nothing matches.
        /// </summary>
        private static TreeNode Find(TreeNodeCollection nodes, Func<TreeNode, bool> match)
        {
            foreach (TreeNode node in nodes)
            {
                if (match(node))
                    return node;
                TreeNode found = Find(node.Nodes, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void BuildTree_ListsTheStoredComponentsAndWatchedFolders_AndTheirGridsShowTheFileAndFolderData()
        {
            var tv = new TreeView();
            MainFormProvider.Me.BuildTree(tv, new ProgressBar());

            Assert.Equal(new[] { "Installed components", "Watched directories" }, tv.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode component = Find(tv.Nodes, n => n.Tag is InstalledComponentNodeType);
            Assert.Equal("Tools", component.Parent.Text);
            Assert.Equal("Fensanix.Sbo.Logex.Tools.SupportTool.exe", component.Text);

            List<string> toolTips = null;
            HighLightedCells highlighted = null;
            // The node to show is passed as its own argument; the two refs start null and the
            // method may fill them with tooltips and highlighted cells.
            DataTable info = ((BaseNodeType)component.Tag).CollectDataForGrid((BaseNodeType)component.Tag, ref toolTips, ref highlighted);
            Assert.Contains(info.Rows.Cast<DataRow>(), r => (string)r[0] == "Assembly" && ((string)r[1]).StartsWith("Fensanix.Sbo.Logex.Tools.SupportTool,"));

            var watched = (WatchedDirNodeType)Find(tv.Nodes, n => n.Tag is WatchedDirNodeType).Tag;
            DataTable listing = watched.CollectDataForGrid(watched, ref toolTips, ref highlighted);
            // Folders come before files, and a folder's size column reads <DIR>.
            Assert.Equal(new[] { "sub|<DIR>", "app.log|4" }, listing.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));

            // Opening the subfolder lists it with the way back up; a refresh stays in it.
            watched.AddDirToPath("sub");
            // The trailing true is the refresh flag; sub is empty, so only the row leading back up
            // remains.
            listing = watched.CollectDataForGrid(watched, ref toolTips, ref highlighted, true);
            Assert.Equal(new[] { "..|<DIR>" }, listing.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
        }

        [Fact]
        public void HidingAWatchedFolder_DropsItFromTheStoredGroups_AndTheRebuiltTree()
        {
            var tv = new TreeView();
            MainFormProvider.Me.BuildTree(tv, new ProgressBar());
            TreeNode watched = Find(tv.Nodes, n => n.Tag is WatchedDirNodeType);

            // The action must report true; after a reset the rebuild reads the stored groups
            // again, so the folder's absence shows it left storage and not just the view.
            Assert.True(((BaseNodeType)watched.Tag).RightClickMenu_Action(false, watched));
            MainFormProvider.Me.InitializeForBuildTree();
            MainFormProvider.Me.BuildTree(tv, new ProgressBar());

            Assert.Null(Find(tv.Nodes, n => n.Tag is WatchedDirNodeType));
            // The group node stays, now empty, after its only folder is dropped.
            Assert.Equal("Logs", Find(tv.Nodes, n => n.Tag is WatchedDirGroupNodeType).Text);
        }

        [Fact]
        public void MainForm_SelectingATreeNode_FillsTheGridWithItsData()
        {
            using (var form = new MainForm())
            {
                // Local helper that reads a private instance field of the form by name; the tests
                // reach the designer's controls this way.
                T Field<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // The form is never shown, so its sizes field is given an empty settings object by
                // hand before the tree and the handler use the form.
                typeof(MainForm).GetField("m_formSettings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new XmlMainFormSizes());
                var tvData = Field<TreeView>("tvData");
                var dgvNodeData = Field<DataGridView>("dgvNodeData");
                // Uses the form's own progress bar, so the build fills the same controls the
                // window would show.
                MainFormProvider.Me.BuildTree(tvData, Field<ProgressBar>("pbBuildTree"));

                // The tree's AfterSelect, as a click on the node raises it on the shown window
                // (showing it would ask for the database logon first).
                TreeNode watched = Find(tvData.Nodes, n => n.Tag is WatchedDirNodeType);
                // Called through reflection because the handler is private; the event args carry
                // ByMouse, as a real click would.
                typeof(MainForm).GetMethod("tvData_AfterSelect", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { tvData, new TreeViewEventArgs(watched, TreeViewAction.ByMouse) });

                // The handler binds a DataTable as the grid's DataSource; only the name column is
                // compared here.
                var grid = (DataTable)dgvNodeData.DataSource;
                Assert.Equal(new[] { "sub", "app.log" }, grid.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            }
        }
    }
}

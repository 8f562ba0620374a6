/*
 * Runs the support tool's main window. The designer wires the Load event to MainForm_Shown, which
 * logs in, restores saved window and child-form settings from XML storage, builds the tree through
 * MainFormProvider.Me and restores the last-object list of TabColSelectorForm. FormClosing writes
 * those stores back, unless m_doNotSaveAnythingAtClose has been set by the close timer. A
 * right-click stores the node in m_rClickNode and decides which context-menu items are visible;
 * the menu handlers then act on that node and most of them clear it afterwards. Keys on the tree
 * are either passed on to the grid's key handler or mapped to tree and support actions.
 */
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;
using log4net;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Tools.SupportTool.Properties;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using Fensanix.Foundation;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data;
using Form = Fensanix.Foundation.WinGui.Sbo.Form;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Updater;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public partial class MainForm : Form
    {
        #region Helper

        private bool m_setGridColumnWidthInProgress;
        /// <summary>
        /// Set only by timerToClose_Tick, so a close triggered by that timer skips every save in
        /// MainForm_FormClosing.
        /// </summary>
        private bool m_doNotSaveAnythingAtClose;

        private int m_selectedGridColumn;
        private int m_selectedGridRow;
        private int m_selectedGridRowForMainMenu;

        /// <summary>
        /// Loaded or created in MainForm_Shown; MainForm_FormClosing saves window geometry only
        /// while this is non-null.
        /// </summary>
        private XmlMainFormSizes m_formSettings;

        /// <summary>
        /// Node the context-menu handlers act on: set by a right-click, or by a double-click on a
        /// query node. Collapse, expand, collapse-all and relogin reset it to null after use.
        /// </summary>
        private TreeNode m_rClickNode;
        private TreeNode m_selectedNode;
        /// <summary>
        /// Cleared whenever the tree is rebuilt, so it never points at a node from the old tree.
        /// </summary>
        private TreeNode m_compareNode;
        /// <summary>
        /// Set on a right-click only when the node's Tag is an SboDbNodeType, otherwise null.
        /// </summary>
        private SboDbNodeType m_sboNode;

        private string m_selectedService;
        private int m_selectedAddOn;
        private string m_lastConnectionString;

        private readonly List<string> m_columnToolTips = new List<string>();
        private readonly HighLightedCells m_highlightedCells = new HighLightedCells();

        private const int WS_MINIMIZEBOX = 0x00020000;
        private const int CS_DBLCLKS = 0x8;

        public MainForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The order matters: login first, then saved geometry, then developer mode and title, and
        /// only after that is the tree built and expanded.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            Login();
            XMLStorage<XmlMainFormSizes> xmlst = new XMLStorage<XmlMainFormSizes>(true);
            m_formSettings = xmlst.Load();
            // On a first run nothing is stored, so the current geometry is captured; this gives
            // FormClosing an object to fill and save.
            if (m_formSettings == null)
            {
                m_formSettings = new XmlMainFormSizes
                    {
                        FormLocation = new Point(Location.X, Location.Y),
                        FormSize = new Point(Size),
                        SplitterDistance = splitContainer.SplitterDistance
                    };
            }
            else
            {
                // Called before the stored location, size and splitter distance are copied onto
                // the form.
                CheckFormPositions();

                Location = new Point(m_formSettings.FormLocation.X, m_formSettings.FormLocation.Y);
                Size = new Size(m_formSettings.FormSize);
                splitContainer.SplitterDistance = m_formSettings.SplitterDistance;
                MainFormProvider.Me.SetDevRoot(m_formSettings.DevRoot);
                
                
                // Each saveable child form is offered the stored entries in order. The inner break
                // stops at the first entry whose PerformSettings returns true, so each child form
                // applies at most one entry.
                if(null != m_formSettings.ChildForms)
                {
                    foreach (IFormSettingsBackup f in this.ListOfSaveableChildForms())
                    {
                        foreach (ChildForm c in m_formSettings.ChildForms)
                        {
                            if(f.PerformSettings(c))
                            {
                                break;
                            }
                        }
                    }
                }
                this.Refresh();
            }
            MainFormProvider.Me.SetDeveloperMode();
            SetFormTitle();

            

            MainFormProvider.Me.BuildTree(tvData, pbBuildTree);
            // Queries are attached to the SBO database nodes only when DbConn has a server name.
            if (!string.IsNullOrEmpty(DbConn.ServerName))
            {
                SetQueriesToSboDbs();
            }

            // Expanding can leave a node selected; if it doesn't, the first root is selected,
            // which raises AfterSelect and fills the right side.
            if (tvData.Nodes.Count > 0)
            {
                this.ExpandTreeNodes(tvData.Nodes);
                
                if (tvData.SelectedNode == null)
                {
                    tvData.SelectedNode = tvData.Nodes[0];
                }
            }

            // The update timer runs only outside WMS integration, and its tick turns it off first,
            // so the check runs once per start.
            timerToUpdate.Enabled = !IsIntegratedIntoWMS();

            XMLStorage<XmlSqlQueryHelper> xmlstr = new XMLStorage<XmlSqlQueryHelper>(true);
            XmlSqlQueryHelper data = xmlstr.Load();
            // A stored list with zero entries is ignored, which leaves TabColSelectorForm in its
            // initial state.
            if (data != null && data.LastObjects.Count>0)
            {
                TabColSelectorForm.InitiateLastObjects(data.LastObjects);
            }
            
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_doNotSaveAnythingAtClose)
            {
                XMLStorage<XmlMainFormSizes> xmlst = new XMLStorage<XmlMainFormSizes>(true);
                if (m_formSettings != null)
                {
                    m_formSettings.FormLocation = new Point(Location.X, Location.Y);
                    m_formSettings.FormSize = new Point(Size);
                    m_formSettings.SplitterDistance = splitContainer.SplitterDistance;
                    // The list is rebuilt from scratch, so each close replaces the stored
                    // child-form entries rather than adding to them.
                    m_formSettings.ChildForms = new List<ChildForm>();
                    foreach (IFormSettingsBackup f in this.ListOfSaveableChildForms())
                    {
                     m_formSettings.ChildForms.Add(f.GetSettings());   
                    }

                    xmlst.Save(m_formSettings);
                }

                // Node statistics are saved before the node tree itself is written.
                SaveNodeStats();

                XMLStorage<XmlNodes> xmlsn = new XMLStorage<XmlNodes>(true);
                if (MainFormProvider.Me.Nodes != null)
                {
                    xmlsn.Save(MainFormProvider.Me.Nodes);
                }

                MainFormProvider.Me.SaveQueries();
                MainFormProvider.Me.SaveDbRegistryData();

                // Always written on a saving close, even when the list is empty, which overwrites
                // the previous file.
                XMLStorage<XmlSqlQueryHelper> xmlst2 = new XMLStorage<XmlSqlQueryHelper>(true);
                XmlSqlQueryHelper data = new XmlSqlQueryHelper();
                data.LastObjects = TabColSelectorForm.GetLastObjectList();
                xmlst2.Save(data);
            }
        }

        /// <summary>
        /// Disables itself before closing so the tick cannot fire a second time while the form
        /// shuts down.
        /// </summary>
        private void timerToClose_Tick(object sender, EventArgs e)
        {
            timerToClose.Enabled = false;
            this.m_doNotSaveAnythingAtClose = true;
            this.Close();
        }

        /// <summary>
        /// One-shot: the timer is switched off first, then the update check runs with true.
        /// </summary>
        private void timerToUpdate_Tick(object sender, EventArgs e)
        {
            timerToUpdate.Enabled = false;
            CheckForUpdate(true);
        }

        private void tvData_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.ResetRightSideWindow();
            // Copies the normal image index to the selected image index, so a node keeps the same
            // icon when it is selected.
            e.Node.SelectedImageIndex = e.Node.ImageIndex;
            CollectDataForNode((BaseNodeType)e.Node.Tag, false);
           
            // Passes -1 for both grid positions when the main menu is refreshed from a tree
            // selection.
            this.ActivateMainMenuItems(e.Node, -1, -1);
        }

        private void tvData_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only the right button is handled; the menu is shown by hand at the click location at
            // the end.
            if (e.Button == MouseButtons.Right)
            {
                m_rClickNode = e.Node;
                m_sboNode = null;
                // Hidden first; it is shown again for developer-source nodes or whenever an
                // add/edit or hide text is supplied below.
                cmiTvSep1.Visible = false;

                string addOrEditText = null;
                string hideSomethingText = null;
                if (m_rClickNode.Tag != null)
                {
                    BaseNodeType nodeData = (BaseNodeType) m_rClickNode.Tag;
                    // The node type fills both texts through ref. A null or empty text leaves the
                    // matching menu item hidden.
                    nodeData.RightClickMenus(m_rClickNode.Nodes.Count, ref addOrEditText, ref hideSomethingText);

                    this.cmiTvCollectSupportData.Visible = nodeData.GetType() == typeof(SboDbNodeType);

                    // Relink is offered only for developer-source nodes whose DevSourceType is
                    // DevCustomProject.
                    this.cmiTvRelinkCustomProject.Visible = (nodeData.GetType() == typeof (DevSourceNodeType)) && ((DevSourceNodeType)nodeData).DevSourceType == DevSourceTypes.DevCustomProject;
                    this.cmiTvSep1.Visible = nodeData.GetType() == typeof(DevSourceNodeType);

                    this.cmiTvDuplicateQuery.Visible = (nodeData.GetType() == typeof(SboQueryNodeType)) || (nodeData.GetType() == typeof(SboCustomQueryNodeType));
                    this.cmiTvStartDevelopment.Visible = nodeData.GetType() == typeof (DevSourceNodeType);
                }

                // Both items are hidden before the new texts are checked, so items from an earlier
                // right-click don't carry over.
                this.cmiTvAddOrEditSomething.Visible = false;
                this.cmiTvHideSomething.Visible = false;
                if (!string.IsNullOrEmpty(addOrEditText))
                {
                    this.cmiTvAddOrEditSomething.Text = addOrEditText;
                    this.cmiTvAddOrEditSomething.Visible = true;
                    cmiTvSep1.Visible = true;
                }
                if (!string.IsNullOrEmpty(hideSomethingText))
                {
                    this.cmiTvHideSomething.Text = hideSomethingText;
                    this.cmiTvHideSomething.Visible = true;
                    cmiTvSep1.Visible = true;
                }

                // Offered only when developer mode is still off and the user is an administrator.
                this.cmiTvActivateDevMode.Visible = !MainFormProvider.Me.IsDevMode && MainFormProvider.IsUserAdministrator;
                this.cmiTvCheckForUpdate.Visible = !IsIntegratedIntoWMS();

                bool isSboNode = (m_rClickNode.Tag != null) && (m_rClickNode.Tag.GetType() == typeof(SboDbNodeType));
                bool connected = false;
                if (isSboNode)
                {
                    m_sboNode = (SboDbNodeType)m_rClickNode.Tag;
                    // An SBO node counts as connected when its ConnectedDbName is non-empty; the
                    // workflow and stored-procedure items depend on this.
                    connected = !String.IsNullOrEmpty(((SboDbNodeType)m_rClickNode.Tag).ConnectedDbName);
                }
                this.cmiTvCollectSupportData.Visible = isSboNode;

                this.cmiTvSetup.Visible = MainFormProvider.Me.IsDevMode && isSboNode;
                this.cmiTvChangeSpecialSettingsOnWms.Visible = MainFormProvider.Me.IsDevMode && isSboNode && connected;
                this.cmiTvCheckWorkflowScripts.Visible = isSboNode && connected;
                this.cmiTvBuildWorkflowStruct.Visible = isSboNode && connected;
                this.cmiTvCheckWMSStoredProcedures.Visible = isSboNode && connected;

                // The | operator binds tighter than &&, so this reads isSboNode && (IsDevMode |
                // connected). For example, an unconnected SBO node in developer mode still shows
                // the separator.
                this.cmiTvSboDbSeparator.Visible =  isSboNode && MainFormProvider.Me.IsDevMode | connected;
                this.cmiTvChangeLogLevel.Visible = this.IsNodeForExecutableWithConfig(m_rClickNode);
                
                this.cMenuOnTreeView.Show(tvData, e.Location);
            }
        }

        /// <summary>
        /// True only for an administrator on an InstalledComponentNodeType node whose ToolTipText
        /// holds an existing path ending in .exe (any case) with a config file beside it. For
        /// example, app.exe qualifies only if app.exe.config also exists.
        /// </summary>
        private bool IsNodeForExecutableWithConfig(TreeNode tnode)
        {
            return MainFormProvider.IsUserAdministrator && 
            tnode.Tag != null &&
            ((BaseNodeType)tnode.Tag).GetType() == typeof(InstalledComponentNodeType) && 
            Path.GetExtension(tnode.ToolTipText).ToLower() == ".exe" &&
            File.Exists(tnode.ToolTipText) &&
            File.Exists(tnode.ToolTipText + ".config");
        }

        private void tvData_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Uses the same checks as IsNodeForExecutableWithConfig except the config file; a
            // matching executable is started and nothing else is done.
            if (MainFormProvider.IsUserAdministrator && 
                e.Node.Tag != null &&
                ((BaseNodeType)e.Node.Tag).GetType() == typeof(InstalledComponentNodeType) && 
                Path.GetExtension(e.Node.ToolTipText).ToLower() == ".exe" &&
                File.Exists(e.Node.ToolTipText))
            {
                StartExecutable(e.Node.ToolTipText);
                return;
            }
            
            // Double-clicking a query node runs the same add/edit action as the context menu,
            // after setting m_rClickNode so that handler has a node.
            if (e.Node.Tag != null && (((BaseNodeType)e.Node.Tag).GetType() == typeof(SboQueryNodeType) || ((BaseNodeType)e.Node.Tag).GetType() == typeof(SboCustomQueryNodeType)))
            {
                m_rClickNode = e.Node;
                this.cmiTvAddOrEditSomething_Click(null, null);
            }
        }
        
        
        private void tvData_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Delete and F5 to F10 are handed to the grid's key handler with the tree's sender
                // and event args.
                case Keys.Delete:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                    dgvNodeData_KeyDown(sender, e);
                    break;
                case Keys.F1:
                    // F1 looks for an SBO database node on the selected node, then its parent,
                    // then its grandparent.
                    BaseNodeType nodeData = null;
                    if (tvData.SelectedNode.Tag != null && tvData.SelectedNode.Tag.GetType() == typeof(SboDbNodeType))
                    {
                        nodeData = (BaseNodeType)tvData.SelectedNode.Tag;
                    }
                    else
                    {
                        if (tvData.SelectedNode.Parent != null)
                        {
                            if (tvData.SelectedNode.Parent.Tag != null && tvData.SelectedNode.Parent.Tag.GetType() == typeof(SboDbNodeType))
                            {
                                nodeData = (BaseNodeType)tvData.SelectedNode.Parent.Tag;
                            }
                            else
                            {
                                if((tvData.SelectedNode.Parent.Parent != null) &&
                                    (tvData.SelectedNode.Parent.Parent.Tag != null) &&
                                    (tvData.SelectedNode.Parent.Parent.Tag.GetType() == typeof(SboDbNodeType))
                                   )
                                {
                                    nodeData = (BaseNodeType)tvData.SelectedNode.Parent.Parent.Tag;
                                }
                            }
                        }
                    }
                    //Autoselect the first B1 database
                    if (nodeData == null)
                    {
                        // Fallback: the first child of the first SboDbGroupNodeType under the
                        // first root is used. The loop stops at that group even when it has no
                        // children, and nodeData then stays null.
                        var tmpNodes = tvData.Nodes[0].Nodes;
                        foreach(TreeNode n in tmpNodes)
                        {
                            if (n.Tag.GetType() == typeof (SboDbGroupNodeType))
                            {
                                if (n.Nodes.Count > 0)
                                {
                                    nodeData = (BaseNodeType) n.Nodes[0].Tag;
                                    MessageBox.Show("Auto-selected B1 database: " +((SboDbNodeType)nodeData).DbName);
                                }
                                break;
                            }

                        }
                        
                    }
                    if (nodeData != null)
                    {
                        ShowCollectedSupportData(nodeData);
                    }
                    else
                    {
                        MessageBox.Show("There isn't a selected B1 database");
                    }
                    break;
                case Keys.F2:
                    // The key press is suppressed so the tree doesn't also act on the key after
                    // the handler has run.
                    this.cmiTvCollapseAll_Click(sender, null);
                    //Prevent autocollapse
                    e.SuppressKeyPress = true;
                    break;
                case Keys.F3:
                    this.cmiTvRelogin_Click(sender, null);
                    //Prevent autocollapse
                    e.SuppressKeyPress = true;
                    break;
                case Keys.F4:
                    // F4 moves the window to the top-left position, and F11 starts WMS
                    // development.
                    this.MoveWindowToTopLeftPosition();
                    break;
                case Keys.F11:
                    smiStartWMSDevelopment_Click(sender, null);
                    break;
            }
        }

        private void tvData_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Casting a null Tag yields null without an error, and the null test short-circuits
            // before LoadNeeded is read. Child nodes are loaded only on the first expand that
            // needs them.
            BaseNodeType nodeData = (BaseNodeType)e.Node.Tag;
            if ((e.Node.Tag != null) && nodeData.LoadNeeded)
            {
                nodeData.LoadSubTree(e.Node);
            }
        }
        
        private void cmiTvCollapseAll_Click(object sender, EventArgs e)
        {
            this.ResetRightSideWindow();
            tvData.CollapseAll();
            // Needs at least one root node; after collapsing, the first root becomes selected and
            // its data is collected.
            tvData.SelectedNode = tvData.Nodes[0];
            this.CollectDataForNode((BaseNodeType)tvData.SelectedNode.Tag, false);
            m_rClickNode = null;
        }

        private void cmiTvCollapse_Click(object sender, EventArgs e)
        {
            this.ResetRightSideWindow();
            if (m_rClickNode != null)
            {
                m_rClickNode.Collapse();
            }
            // Data is collected for the selected node, which may differ from the node that was
            // collapsed.
            this.CollectDataForNode((BaseNodeType)tvData.SelectedNode.Tag, false);
            m_rClickNode = null;
        }

        private void cmiTvExpand_Click(object sender, EventArgs e)
        {
            if (m_rClickNode != null)
            {
                m_rClickNode.ExpandAll();
            }
            m_rClickNode = null;
        }

        private void cmiTvRelogin_Click(object sender, EventArgs e)
        {
            this.ResetRightSideWindow();
            // Registry data and node statistics are saved before Login, so they are kept whether
            // or not the login succeeds.
            MainFormProvider.Me.SaveDbRegistryData();
            SaveNodeStats();
            // Only a successful login closes the connection, reinitialises the provider and
            // rebuilds the tree; otherwise the existing tree stays.
            if (Login())
            {
                DbConn.Close();
                MainFormProvider.Me.InitializeForBuildTree();
                MainFormProvider.Me.BuildTree(tvData, pbBuildTree);
                this.ExpandTreeNodes(tvData.Nodes);
                SetQueriesToSboDbs();
                m_compareNode = null;
            }
            m_rClickNode = null;
        }

        /// <summary>
        /// Shared by the Setup, add/edit and hide menu items and by double-clicks on query nodes. A
        /// true result from RightClickMenu_Action means the node changed: it is expanded and
        /// selected, its statistics are saved, and the tree is rebuilt. Unlike the other handlers,
        /// this one leaves m_rClickNode set.
        /// </summary>
        private void cmiTvAddOrEditSomething_Click(object sender, EventArgs e)
        {
            if (((BaseNodeType)m_rClickNode.Tag).RightClickMenu_Action(true, m_rClickNode))
            {
                m_rClickNode.Expand();
                tvData.SelectedNode = m_rClickNode;
                SaveNodeStats();

                MainFormProvider.Me.BuildTree(tvData, pbBuildTree);
                this.ExpandTreeNodes(tvData.Nodes);
                SetQueriesToSboDbs();
                m_compareNode = null;
            }
            tvData.Refresh();
        }

#endregion
        
    }
}

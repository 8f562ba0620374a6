/*
 * Shows an organizational structure as a tree that loads its levels on demand, and passes user
 * edits to subscribers through events they can cancel. ReLoadTree reads the whole structure view
 * once and builds a hidden copy of the tree under m_rootTreeNodeLocal, indexing its loaded nodes
 * by OseCode in m_listOfTreeNodes. The visible tree starts with a root that holds only a dummy
 * child. When a visible node with a dummy expands, its children are cloned from that cache, and
 * each clone gets its own dummy if it has children in the database. The public methods, the
 * context menu and drag and drop change visible nodes, patch or rebuild the cache, then recompute
 * ancestor texts from it, so ReLoadTree must run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Win32;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Gui.Icons;
using Fensanix.Sbo.Logex.Gui.Designers;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Sbo.Logex.Gui
{
    public partial class OseTreeView : UserControl
    {
        /// <summary>
        /// Logger handed to the provider when all production lines are fetched.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Hidden root of the cached tree; it mirrors RootTreeNode but is filled completely from
        /// the database and never added to the view.
        /// </summary>
        private OseTreeNode m_rootTreeNodeLocal;
        /// <summary>
        /// Production lines looked up by code when icons are chosen; the whole list is reloaded
        /// from the database when a lookup misses.
        /// </summary>
        private List<TordeniaOseProductionLine> m_oseProductionLines = new List<TordeniaOseProductionLine>();
        /// <summary>
        /// Cache nodes by OseCode, filled by LoadChildren and null until ReLoadTree runs; visible
        /// nodes copy their children and texts from these entries, and edits patch or rebuild it.
        /// </summary>
        private TordeniaDictionary<string, OseTreeNode> m_listOfTreeNodes;

        #region Events
        /// <summary>
        /// Raised after a blank node for a new element has been added under the selected node and
        /// selected.
        /// </summary>
        public event EventHandler<OseNewTreeNodeEventArgs> NewOse;
        /// <summary>
        /// Raised before a node is removed; if a handler sets Cancel, the node stays.
        /// </summary>
        public event EventHandler<OseDeleteTreeNodeEventArgs> DeleteOse;
        /// <summary>
        /// Raised before a dropped node is moved; Cancel stops the move.
        /// </summary>
        public event EventHandler<OseDragDropTreeNodeEventArgs> DragDropOse;
        /// <summary>
        /// Raised before every selection change; Cancel keeps the previous selection.
        /// </summary>
        public event EventHandler<OseBeforeSelectedTreeNodeEventArgs> BeforeOseSelected;
        #endregion

        /// <summary>
        /// Currently selected <see cref="OseTreeNode"/>.
        /// </summary>
        private OseTreeNode SelectedOseTreeNode
        {
            // Casting null gives null when nothing is selected, and the cast throws if the
            // selected node is of another type.
            get { return (OseTreeNode)this.m_treeView.SelectedNode; }
        }
        
        /// <summary>
        /// Each node gets this value when it is created, so set it before ReLoadTree; assigning a
        /// new value later does not update nodes that already exist.
        /// </summary>
        public Localizer ScreenLocalizer { private get; set; }

        /// <summary>
        /// Visible root; it gets a dummy child so that its first expansion loads the top-level
        /// elements from the cache.
        /// </summary>
        private OseTreeNode RootTreeNode { get; set; }

        #region Initial load
        public OseTreeView()
        {
            this.InitializeComponent();
            // Registers the fallback icon under DEFAULT_ICON_KEY, which needs the image list that
            // InitializeComponent creates.
            this.LoadDefaultIcon();
        }

        /// <summary>
        /// Follows path, a list of OseCodes from the top level down, and expands each matched node
        /// so its children are loaded from the cache. It selects the node whose "Name ( Code )"
        /// text equals name; for path {"C1", "W1"} and name "Store ( W1 )", it expands the root, C1
        /// and W1, then selects W1. If a part has no match, the next part is searched at the same
        /// level. Requires ReLoadTree to have run.
        /// </summary>
        public void SearchInTreeView(string name, string[] path)
        {
            OseTreeNode parentNode = this.RootTreeNode;
            foreach (string part in path)
            {
                // parentNode changes inside this loop, but foreach keeps enumerating the siblings
                // it started with.
                foreach (OseTreeNode node in parentNode.Nodes)
                {
                    if (node.OseCode == part)
                    {                       
                        parentNode.Expand();
                        parentNode = node;
                        // Expanding raises BeforeExpand, which replaces a dummy child with the
                        // cached children, so the next part can be found among them.
                        parentNode.Expand();

                        // Selection compares display text, so a node whose name or code differs
                        // from name is expanded but not selected.
                        if (parentNode.OseName + " ( " + parentNode.OseCode + " )" == name)
                        {
                            this.m_treeView.SelectedNode = parentNode;
                            // Leaves only the sibling scan; the outer loop goes on with the
                            // remaining parts below the selected node.
                            break;
                        }
                    }
                }
            }
        }

        #region Load Icons

        /// <summary>
        /// Gets default icon.
        /// </summary>
        /// <returns>the default icon</returns>
        private static Image GetDefaultIcon()
        {
            // Used both for the DEFAULT_ICON_KEY entry and as the fallback in LoadIcon.
            return Properties.Resources.branch_element;
        }
        
        /// <summary>
        /// Load the icon of <param name="iconType"/>.
        /// </summary>
        /// <param name="iconType">the icon type</param>
        private void LoadIcon(string iconType)
        {
            // Adds an icon at most once per key; iconType is a type name, and nodes and menu items
            // use the same string to find the image. The type is resolved and created through its
            // parameterless constructor. If the type cannot be resolved, is not an IOseIconType,
            // or yields no image, the default icon is used instead.
            if (!this.m_imageList.Images.ContainsKey(iconType))
            {
                Image image = null;
                Type type = TypeResolver.GetType(iconType, false);
                if (type != null)
                {
                    IOseIconType oseIconType = Activator.CreateInstance(type) as IOseIconType;

                    if (oseIconType != null)
                    {
                        image = oseIconType.GetIcon();
                    }
                }

                if (image == null)
                {
                    image = OseTreeView.GetDefaultIcon();
                }

                // If even the default image is null, the key stays missing and is tried again on
                // the next call.
                if (image != null)
                {
                    this.m_imageList.Images.Add(iconType, image);
                }
            }
        }

        /// <summary>
        /// Loads default icon for <see cref="TreeView"/>.
        /// </summary>
        private void LoadDefaultIcon()
        {
            // Goes through m_treeView.ImageList, which the designer set to m_imageList, so
            // LoadIcon's ContainsKey check finds this entry too.
            this.m_treeView.ImageList.Images.Add(OseTreeView.Definitions.DEFAULT_ICON_KEY, OseTreeView.GetDefaultIcon());
        }

        #endregion

        #region Drawing <see cref="OseTreeNode"/>
        /// <summary>
        /// Creates root node in this treeView and clears all previous nodes.
        /// </summary>
        private void CreateRootTreeNode()
        {
            // Clearing the view drops the previous visible tree; ReLoadTree replaces the cache
            // separately.
            this.m_treeView.Nodes.Clear();
            // The root icon's key is the icon type's full name, matching how LoadIcon keys icons
            // by type name.
            string iconType = typeof(OseRootIcon).ToString();
            this.LoadIcon(iconType);

            this.RootTreeNode = new OseTreeNode
            {
                ScreenLocalizer = ScreenLocalizer,
                OseCode = OseTreeView.Definitions.ROOT_NODE_KEY,
                Name = OseTreeView.Definitions.ROOT_NODE_KEY,
                Text = LocalizerHelper.GetMessage(ScreenLocalizer,
                	"Logex.AddOn.OseTreeView.RootTreeNode"),
                IconTypeAsString = iconType
            };
            // Only the visible root gets a dummy; LoadChildren fills the cached root directly.
            this.RootTreeNode.AddDummyNode();
            // Uses the same code as the visible root, so the cache entry for ROOT_NODE_KEY is
            // found when the visible root expands.
            this.m_rootTreeNodeLocal = new OseTreeNode
            {
                ScreenLocalizer = ScreenLocalizer,
                OseCode = OseTreeView.Definitions.ROOT_NODE_KEY,
                Name = OseTreeView.Definitions.ROOT_NODE_KEY,
                Text = LocalizerHelper.GetMessage(ScreenLocalizer,
                	"Logex.AddOn.OseTreeView.RootTreeNode"),
                IconTypeAsString = iconType
            };
        }

        /// <summary>
        /// Converts DataRow from view to <see cref="OseTreeNode"/>, sets icons and determines if node has any child nodes.
        /// </summary>
        /// <param name="viewRow"></param>
        /// <returns></returns>
        private OseTreeNode ConvertViewRowToNewOseTreeNode(TordeniaGetOseWithTypeInfoAndCount viewRow)
        {
            // Reads the row the cursor points at, so the caller positions the cursor; no children,
            // dummy or icon image are set here.
            OseTreeNode oseNode = new OseTreeNode
            {
                ScreenLocalizer = ScreenLocalizer,
                OseCode = viewRow.Code,
                OseTypeAsString = viewRow.BusinessObjectType,
                DesignerTypeAsString = viewRow.DesignerType,
                OseName = viewRow.Name,
                NumberOfDBLeaves = viewRow.NumberOfLeaves,
                IconTypeAsString = viewRow.IconType,             
                Quantity = viewRow.Quantity,
                IsActive = viewRow.IsActive,
                IsStorageLocation = viewRow.IsStorageLocation
            };
            return oseNode;
        }

        /// <summary>
        /// Reloads all structure from database to this <see cref="OseTreeView"/>.
        /// </summary>
        public void ReLoadTree()
        {
            this.BeginOfDrawing();
            this.CreateRootTreeNode();
            // A fresh dictionary is needed because LoadChildren adds only codes not yet present
            // and would otherwise keep stale nodes.
            m_listOfTreeNodes = new TordeniaDictionary<string, OseTreeNode>();
            // Builds the whole hidden tree from a single query result.
            this.LoadChildren(m_rootTreeNodeLocal, OseTreeView.GetResultOfOseViewAll());
            // The visible root is added after the cache is built, because expanding it copies
            // children from the cache.
            this.m_treeView.Nodes.Add(this.RootTreeNode);
            // Expanding the root removes its dummy and fills the top level from the cache through
            // BeforeExpand.
            this.RootTreeNode.Expand();
        }
        
        /// <summary>
        /// Check if company information set company should be selected or expanded.
        /// </summary>
        public void SelectAndExpandCompanyIfExists()
        {
            // Looks only at top-level nodes already loaded, so call it after ReLoadTree; only the
            // first company node found is considered.
            foreach (OseTreeNode companyNode in this.RootTreeNode.Nodes)
            {
                if (companyNode.OseType == typeof(TordeniaOseCompany))
                {
                    // Company settings are read through a separate direct connection, and only
                    // when a company node exists.
                    using(TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
                    {
                        TordeniaOseCompanyInfo companyInfo = new TordeniaOseCompanyProvider(conn).GetCompanyInfo();
                        if (companyInfo.AutoSelectCompany)
                        {
                            // Setting SelectedNode raises BeforeSelect, so a BeforeOseSelected
                            // handler can still cancel this selection.
                            this.m_treeView.SelectedNode = companyNode;
                        }
                        if (companyInfo.AutoExpandCompany)
                        {
                            companyNode.Expand();
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Gets sbo recordset result of view.
        /// </summary>
        /// <returns></returns>
        private static TordeniaGetOseWithTypeInfoAndCount GetResultOfOseViewAll()
        {
            // Each call runs the full structure query again; ReLoadTree and every accepted drop
            // call it.
            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaOseProvider genericProvider = new TordeniaOseProvider() { Connection = conn};
                return genericProvider.GetOrganizationalStructureViewAll();
            }
        }

        /// <summary>
        /// Loads nodes' children.
        /// </summary>
        /// <param name="node"><see cref="OseTreeNode"/> to load its children.</param>
        /// <param name="resultOfOseViewAll"></param>
        private void LoadChildren(OseTreeNode node, TordeniaGetOseWithTypeInfoAndCount resultOfOseViewAll)
        {
            // Clearing first lets a later call refill the same cached root, as the drag-and-drop
            // handler does.
            node.Nodes.Clear();

            // Each call rescans every row from the start, so the work grows with the number of
            // rows times the number of loaded nodes.
            resultOfOseViewAll.MoveFirst();
            while (!resultOfOseViewAll.EoF)
            {
                // A row belongs here when its ParentCode equals this node's code; rows with an
                // empty or null ParentCode belong to the root.
                if (resultOfOseViewAll.ParentCode == node.OseCode || (string.IsNullOrEmpty(resultOfOseViewAll.ParentCode) && node.OseCode == OseTreeView.Definitions.ROOT_NODE_KEY))
                {
                    OseTreeNode oseNode = ConvertViewRowToNewOseTreeNode(resultOfOseViewAll);
                    // The icon type may be swapped first, so LoadIcon loads the swapped key.
                    ChangeProdLineIconIfBeas(oseNode);
                    this.LoadIcon(oseNode.IconTypeAsString);
                    node.Nodes.Add(oseNode);
                }
                resultOfOseViewAll.MoveNext();
            }

            //Add current node data into a list
            if(!m_listOfTreeNodes.ContainsKey(node.OseCode))
                m_listOfTreeNodes.Add(node.OseCode, node);
            
            //Load next child
            foreach (OseTreeNode childNode in node.Nodes)
            {
                // Recursion starts only after the row scan ends, because all calls share one
                // cursor and each call resets it. Children without database leaves are not
                // recursed into and so are never registered in the cache.
                if (childNode.HasDBLeaves)
                {
                    this.LoadChildren(childNode,resultOfOseViewAll);
                }
            }
        }

        private void ChangeProdLineIconIfBeas(OseTreeNode node)
        {
            // Applies only when the client supports the Beas version and the node uses the
            // production line designer; otherwise the icon type is left as it is.
            if (StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS && 
                node.DesignerType == typeof(OseProductionLineDesigner))
            {
                TordeniaOseProductionLine pl = m_oseProductionLines.FirstOrDefault(p => p.Code == node.OseCode);
                // A miss reloads every production line, so a line created after the last load is
                // found; a code that stays missing costs one reload per call.
                if (pl == null)
                {
                    m_oseProductionLines = OseTreeView.GetAllProductionLines();
                    pl = m_oseProductionLines.FirstOrDefault(p => p.Code == node.OseCode);
                }

                if(pl != null && pl.IsBeas)
                {
                    // Switches to the Beas variant by rewriting the icon type name, which is also
                    // the image key.
                    node.IconTypeAsString = node.IconTypeAsString.Replace("OseProductionLineIcon","OseProductionLineBeasIcon");
                }
            }
        }

        private static List<TordeniaOseProductionLine> GetAllProductionLines()
        {
            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaOseProductionLineProvider plProvider = new TordeniaOseProductionLineProvider(conn);
                List<TordeniaOseProductionLine> productionLines = new List<TordeniaOseProductionLine>();
                // The provider fills the passed list, which is then returned.
                plProvider.GetBOsByWhereClause(s_log, null, null, false, productionLines);
                return productionLines;
            }
        }
        #endregion

        #region Other functions from outside
        /// <summary>
        /// Updates selected <see cref="OseTreeNode"/> with new values.
        /// </summary>
        public void UpdateSelectedOseTreeNode(string oseCode, string oseName, bool? isActive)
        {
            OseTreeNode treeNode = this.SelectedOseTreeNode;
            if (treeNode == null) return;

            // Nothing changes unless the code, the name or, when isActive is given, the active
            // flag differs; a null isActive is not compared but is stored as true.
            if (treeNode.OseCode != oseCode || treeNode.OseName != oseName || (isActive != null && treeNode.IsActive != isActive))
            {
                this.BeginOfDrawing();
                treeNode.OseCode = oseCode;
                treeNode.OseName = oseName;
                treeNode.IsActive = isActive ?? true;

                // Cases, when item is not loaded from database yet.
                if (m_listOfTreeNodes.ContainsKey(treeNode.ParentCode))
                {
                    // The cached parent is found through the visible node's ParentCode, and its
                    // child through the new code, because treeNode was updated just above.
                    foreach (OseTreeNode node in m_listOfTreeNodes[treeNode.ParentCode].Nodes)
                    {
                        if (node.OseCode == treeNode.OseCode)
                        {
                            node.OseCode = treeNode.OseCode;
                            node.OseName = treeNode.OseName;
                            node.IsActive = treeNode.IsActive;
                        }
                    }
                }

                // Recomputes the texts along the parent chain; that call also ends the drawing
                // suspension started above.
                this.UpdateNodeTextForParentNodeAndAllAncestors(treeNode.Parent);
            }
        }

        /// <summary>
        /// Deletes or inactivates selected <see cref="OseTreeNode"/> from this
        /// <see cref="OseTreeView"/>.
        /// </summary>
        public void DeletedOseTreeNode()
        {
            OseTreeNode treeNode = this.SelectedOseTreeNode;
            if (treeNode == null) return;
            // Only the cached copy under the parent is removed; the visible node stays in the
            // view, and no leaf count changes here.
            this.BeginOfDrawing();

            // Cases, when item is not loaded from database yet.
            if (m_listOfTreeNodes.ContainsKey(treeNode.ParentCode))
            {
                OseTreeNode node = m_listOfTreeNodes[treeNode.ParentCode];

                foreach (OseTreeNode nodeChild in node.Nodes)
                {
                    if (nodeChild.OseCode == treeNode.OseCode)
                    {
                        // The break right after the Remove ends the enumeration of the collection
                        // that was just changed.
                        node.Nodes.Remove(nodeChild);
                        break;
                    }
                }
            }

            // Refreshes ancestor texts from the cache and shows the tree again.
            this.UpdateNodeTextForParentNodeAndAllAncestors(treeNode.Parent);
        }

        /// <summary>
        /// Updates Ose Node after save operation.
        /// </summary>
        /// <param name="oseCode">Ose code.</param>
        /// <param name="oseName">Ose name.</param>
        /// <param name="isActive">Selected Ose node IsActive property after save operation.</param>
        public void UpdateNewOseTreeNode(string oseCode, string oseName, bool? isActive)
        {
            OseTreeNode selectedOseNode = this.SelectedOseTreeNode;
            if (selectedOseNode == null) return;

            try
            {
                this.BeginOfDrawing();

                selectedOseNode.OseCode = oseCode;
                selectedOseNode.OseName = oseName;
                selectedOseNode.IsActive = isActive ?? true;

                // Called before the clone is made, so the cached copy carries any swapped icon
                // type.
                ChangeProdLineIconIfBeas(selectedOseNode);

                // A clone goes into the cache because a tree node can belong to only one parent;
                // later expansions of the parent then include the new element.
                if (m_listOfTreeNodes.ContainsKey(selectedOseNode.Parent.OseCode))
                {
                    m_listOfTreeNodes[selectedOseNode.Parent.OseCode].Nodes.Add((OseTreeNode)selectedOseNode.Clone());
                }
                // Only the visible parent's count goes up here; the cached parent's count is not
                // changed.
                ++selectedOseNode.Parent.NumberOfDBLeaves;
                this.UpdateNodeTextForParentNodeAndAllAncestors(selectedOseNode.Parent);
            }
            finally
            {
                this.EndOfDrawing();
            }
        }

        /// <summary>
        /// Cancels updating selected <see cref="OseTreeNode"/>.
        /// That includes setting old values, etc.
        /// </summary>
        public void CancelChangesSelectedOseTreeNode()
        {
            OseTreeNode oseNode = this.SelectedOseTreeNode;
            if (oseNode == null) return;
            // The New menu gives unsaved nodes an empty OseCode, so only such a node is removed; a
            // node with a code is left untouched.
            if (string.IsNullOrEmpty(oseNode.OseCode))
                oseNode.Remove();
        }
        #endregion

        #region Context Menu & its methods
        /// <summary>
        /// Builds context menu.
        /// </summary>
        /// <param name="contextMenuStrip">context menu to build</param>
        private void BuildContextMenu(ContextMenuStrip contextMenuStrip)
        {
            Cursor previousCursor = Cursor.Current;
            try
            {
                // The menu is rebuilt from the database on every opening, with one item per
                // element type tagged with its TordeniaOseType.
                Cursor.Current = Cursors.WaitCursor;

                //Note: implementing newly designed ose types doesn't necessarily mean, that they can be added to org structure.
                using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // Every opening queries all element types inside a transaction scope, which is
                    // completed only if the menu is built without an exception.
                    using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        var oseTypeProvider = new TordeniaOseTypeProvider() { Connection = conn};
                        var allOseTypes = oseTypeProvider.GetAllBOTypes();
                        
                        contextMenuStrip.Items.Clear();

                        ToolStripMenuItem newSubMenuItem =
                            new ToolStripMenuItem(LocalizerHelper.GetMessage(
                            	this.ScreenLocalizer, "Fensanix.Sbo.Logex.Gui.OseTreeView.ContextMenu.NewOse"));
                        newSubMenuItem.DropDownItems.Clear();
                        foreach (var oseType in allOseTypes)
                        {
                            // Loading the icon first lets the item take its image from the shared
                            // image list under the same key.
                            this.LoadIcon(oseType.IconType);
                            ToolStripItem newechild = newSubMenuItem.DropDownItems.Add(oseType.Name);
                            newechild.Click += new EventHandler(this.newToolStripMenuItem_Click);
                            // The click handler reads the element type back from Tag.
                            newechild.Tag = oseType;
                            if (this.m_treeView.ImageList.Images.ContainsKey(oseType.IconType))
                            {
                                newechild.Image = this.m_treeView.ImageList.Images[oseType.IconType];
                            }
                        }
                        contextMenuStrip.Items.Add(newSubMenuItem);
                        // The tool strip turns the text "-" into a separator.
                        contextMenuStrip.Items.Add("-");

                        //delete button
                        string deleteMessage = LocalizerHelper.GetMessage(
                            this.ScreenLocalizer, "Fensanix.Sbo.Logex.Gui.OseTreeView.ContextMenu.Delete");
                        ToolStripItem deleteToolStripItem = newSubMenuItem.DropDownItems.Add(deleteMessage);
                        deleteToolStripItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
                        contextMenuStrip.Items.Add(deleteToolStripItem);
                    }
                    // Reset before Complete; the finally block restores the cursor that was
                    // showing before the call, whatever happens.
                    Cursor.Current = Cursors.Default;
                    transaction.Complete();
                }
            }
            finally
            {
                Cursor.Current = previousCursor;
            }
        }

        /// <summary>
        /// Checks if <param name="currentNode"/> can move to <param name="destinationNode"/>.
        /// </summary>
        /// <param name="currentNode">origin node</param>
        /// <param name="destinationNode">destination node</param>
        /// <returns>true if node can be moved here</returns>
        private static bool CanMoveTo(OseTreeNode currentNode, OseTreeNode destinationNode)
        {
            // Rejects a missing target, and a drop onto the node itself or onto any of its loaded
            // descendants. A node that still holds a dummy has no loaded children, so none of them
            // can be the visible drop target. Example: dragging A, with loaded child B, onto B
            // gives CanMoveTo(B, B) false, and therefore false for A.
            if (destinationNode == null)
            {
                return false;
            }
            if (destinationNode == currentNode)
                return false;
            if (currentNode.HasDummyNode)
                return true;     
            else
            {
                foreach (OseTreeNode childNode in currentNode.Nodes)
                {
                    if (!OseTreeView.CanMoveTo(childNode, destinationNode))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion

        #region TreeNode listeners
        /// <summary>
        /// Turns a dummy child into real children the first time a node expands; later expansions
        /// find no dummy and change nothing. Errors are shown in a message box, and drawing is
        /// resumed in every case.
        /// </summary>
        private void m_treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                this.BeginOfDrawing();
                OseTreeNode oseNode = (OseTreeNode)e.Node;
                if (oseNode.HasDummyNode)
                {
                    oseNode.RemoveDummyNode();
                    // The dummy is removed before the copy so that it does not stay among the real
                    // children.
                    this.LoadFromLocalList(oseNode);
                }
            }
            catch (Exception exc)
            {
            	MessageBox.Show(exc.ToString());
            }
            finally
            {
                this.EndOfDrawing();
            }
        }

        /// <summary>
        /// Loads the children of <paramref name="node"/> from the locally cached node with the same OseCode.
        /// </summary>
        /// <param name="node"></param>
        private void LoadFromLocalList(OseTreeNode node)
        {
            // A node without a cache entry, such as one that has no database leaves, gets no
            // children.
            if (m_listOfTreeNodes.ContainsKey(node.OseCode))
            {
                OseTreeNode localNode = m_listOfTreeNodes[node.OseCode];
                if (node.HasDBLeaves)
                {
                    // The cached node's text is recomputed and copied, so the visible text matches
                    // the cache.
                    localNode.UpdateNodeText();
                    node.Text = localNode.Text;
                }

                foreach (OseTreeNode child in localNode.Nodes)
                {
                    // Clones are added because a cached node cannot also sit in the visible tree.
                    // The clone's children are cleared so that only a dummy marks deeper levels,
                    // which load on their own expansion.
                    OseTreeNode clonedChild = (OseTreeNode)child.Clone();
                    clonedChild.Nodes.Clear();

                    if (clonedChild.HasDBLeaves)
                    {
                        clonedChild.AddDummyNode();
                        child.UpdateNodeText();
                        clonedChild.Text = child.Text;
                    }

                    node.Nodes.Add(clonedChild);
                }
            }
        }

        /// <summary>
        /// Lets BeforeOseSelected handlers veto a selection; they receive the node's designer type,
        /// element type and code.
        /// </summary>
        private void m_treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                OseTreeNode oseNode = (OseTreeNode)e.Node;

                OseBeforeSelectedTreeNodeEventArgs eventArgs = new OseBeforeSelectedTreeNodeEventArgs(
                    oseNode.DesignerType, oseNode.OseType, oseNode.OseCode);
                this.OnBeforeOseSelected(eventArgs);
                e.Cancel = eventArgs.Cancel;
            }
            catch (Exception exc)
            {
            	MessageBox.Show(exc.ToString());
            }
        }

        private void m_treeView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Right-clicking selects the node under the pointer so that the context menu and
                // its handlers act on it; on empty space GetNodeAt returns null and the selection
                // is cleared.
                if (e.Button == MouseButtons.Right)
                {
                    TreeNode node = this.m_treeView.GetNodeAt(e.Location);
                    this.m_treeView.SelectedNode = node;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }
        #endregion

        #region Context Menu UI events
        /// <summary>
        /// Builds context menu.
        /// </summary>
        private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // The menu is rebuilt only after both the sender and the selected node pass the
                // null checks; exceptions are shown in a message box, and Cancel stays false.
                e.Cancel = false;
                ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
                OseTreeNode oseTreeNode = (OseTreeNode)this.m_treeView.SelectedNode;
                Fensanix.Foundation.Validate.IsNotNull(contextMenuStrip, "treeContextMenuStrip");
                Fensanix.Foundation.Validate.IsNotNull(oseTreeNode, "oseTreeNode");
                this.BuildContextMenu(contextMenuStrip);
            }
            catch (FensanixException pExc)
            {
                MessageBox.Show(pExc.Error.ToString());
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Handles Delete button click.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OseTreeNode currentNode = (OseTreeNode)this.m_treeView.SelectedNode;
                if (currentNode == null) return;

                OseDeleteTreeNodeEventArgs eventArgs = new OseDeleteTreeNodeEventArgs(currentNode);
                this.OnDeleteOse(eventArgs);
                
                // The node is removed only if DeleteOse handlers allow it; the visible parent's
                // count drops by one before its text and its ancestors' texts are recomputed.
                if (!eventArgs.Cancel)
                {
                    OseTreeNode parent = currentNode.Parent;
                    --parent.NumberOfDBLeaves;
                    currentNode.Remove();
                    this.UpdateNodeTextForParentNodeAndAllAncestors(parent);
                }
            }
            catch (FensanixException prodexc)
            {
                MessageBox.Show(prodexc.Error.ToString());
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Handles NewOse button click.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripItem toolStripItem = sender as ToolStripItem;
                if (toolStripItem == null) return;

                OseTreeNode selectedNode = this.m_treeView.SelectedNode as OseTreeNode;
                if (selectedNode == null) return;

                TordeniaOseType oseType = toolStripItem.Tag as TordeniaOseType;
                if (oseType == null) return;

                // Expanding first lets BeforeExpand swap any dummy for the cached children, so the
                // new node is appended to a fully loaded level.
                selectedNode.Expand();
                
                // The empty OseCode marks the node as unsaved: CancelChangesSelectedOseTreeNode
                // removes such nodes, and UpdateNewOseTreeNode gives it its code after saving.
                var newOseNode = new OseTreeNode
                {
                    ScreenLocalizer = ScreenLocalizer,
                    OseCode = string.Empty,
                    Name = "New Ose",
                    DesignerTypeAsString = oseType.DesignerType,
                    OseTypeAsString = oseType.BusinessObjectType,
                    IconTypeAsString = oseType.IconType,
                    NumberOfDBLeaves = 0
                };

                newOseNode.IsStorageLocation = TordeniaAttributeHelper.IsStorageLocation(newOseNode.OseType);

                selectedNode.Nodes.Add(newOseNode);
                // Selecting raises BeforeSelect for the new node before NewOse is raised.
                this.m_treeView.SelectedNode = newOseNode;

                // An element under the root (the company) has no parent, as the tree loads it.
                OseNewTreeNodeEventArgs eventArgs = new OseNewTreeNodeEventArgs(newOseNode.DesignerType,
                    newOseNode.OseType, selectedNode.OseCode == OseTreeView.Definitions.ROOT_NODE_KEY ? null : newOseNode.ParentCode);
                this.OnNewOse(eventArgs);
            }
            catch (Exception exc)
            {
            	MessageBox.Show(exc.ToString());
            };
        }

        private void m_treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The OseTreeNode itself is the drag data; DragDrop looks it up by the node type's
            // full name.
            this.DoDragDrop(e.Item, System.Windows.Forms.DragDropEffects.Move);
        }

        private void m_treeView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Every drag over the tree is shown as a move; whether the drop is valid is checked
            // only on drop.
            e.Effect = System.Windows.Forms.DragDropEffects.Move;
            NativeMethods.Scroll((Control)sender);
        }

        /// <summary>
        /// Moves oseTreeNode to the new position.
        /// </summary>
        private void m_treeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Ignores drops whose data is not an OseTreeNode.
                if (e.Data.GetDataPresent(typeof(OseTreeNode).FullName, false))
                {
                    //get destination
                    Point location = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                    // Null when the drop lands on empty space, which CanMoveTo rejects.
                    OseTreeNode destinationNode = ((OseTreeNode)((TreeView)sender).GetNodeAt(location));

                    //get origin
                    OseTreeNode originalNode = (OseTreeNode)e.Data.GetData(typeof(OseTreeNode).FullName);
                    // The old parent is kept before the move for the count and text updates
                    // afterwards.
                    OseTreeNode parent = originalNode.Parent;

                    if (CanMoveTo(originalNode, destinationNode))
                    {
                        OseDragDropTreeNodeEventArgs eventArgs = new OseDragDropTreeNodeEventArgs
                            (originalNode.OseType, originalNode.OseCode, originalNode.HasDBLeaves, destinationNode.OseType, destinationNode.OseCode);
                        this.OnDragDropOse(eventArgs);

                        if (!eventArgs.Cancel)
                        {
                            //Clone info from source node
                            OseTreeNode clonedNode = (OseTreeNode)originalNode.Clone();
                            // The clone's storage-location flag is recomputed from its element
                            // type.
                            clonedNode.IsStorageLocation = TordeniaAttributeHelper.IsStorageLocation(clonedNode.OseType);

                            //move to new position
                            destinationNode.Nodes.Add(clonedNode);
                            destinationNode.Expand();
                            // A node can have only one parent, so the move is a clone plus removal
                            // of the original.
                            originalNode.Remove();

                            // Example: moving a node from P, with 3 leaves, to D, with 0, leaves
                            // the visible P with 2 and D with 1.
                            --parent.NumberOfDBLeaves;
                            ++destinationNode.NumberOfDBLeaves;

                            //load from database
                            m_listOfTreeNodes = new TordeniaDictionary<string, OseTreeNode>();
                            // The cache is rebuilt from the database after the DragDropOse
                            // handlers have run, reusing the existing hidden root, whose children
                            // LoadChildren clears first.
                            this.LoadChildren(m_rootTreeNodeLocal, OseTreeView.GetResultOfOseViewAll());

                            // In case of base node, there should be no value in count
                            if (!parent.HasDBLeaves)
                            {
                                // The old parent falls back to its default text, since the
                                // cache-driven update below skips nodes that have no cache entry.
                                parent.Text = parent.GetDefaultText();
                            }

                            this.UpdateNodeTextForParentNodeAndAllAncestors(parent);
                            this.UpdateNodeTextForParentNodeAndAllAncestors(destinationNode);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
            	// Errors go to the localized message box under the drag-drop error key.
            	Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.OseTreeView.Error.DragDropEvent", exc);
            }
        }
        #endregion

        /// <summary>
        /// Walks from parent up to, but not including, the visible root, copying each ancestor's
        /// text from its recomputed cache entry; ancestors without an entry keep their text.
        /// Drawing is suspended for the walk and always resumed, which also ends any suspension a
        /// caller started.
        /// </summary>
        private void UpdateNodeTextForParentNodeAndAllAncestors(OseTreeNode parent)
        {
            try
            {
                this.BeginOfDrawing();
                //Update count for each ParentNode in loop 
                while (parent != RootTreeNode)
                {
                    if (m_listOfTreeNodes.ContainsKey(parent.OseCode))
                    {
                        OseTreeNode node = m_listOfTreeNodes[parent.OseCode];
                        node.UpdateNodeText();
                        parent.Text = node.Text;
                    }
                    parent = parent.Parent;
                }
            }
            finally
            {
                this.EndOfDrawing();
            }
        }
        #region Events
        
        /// <summary>
        /// Raises New Ose event.
        /// </summary>
        private void OnNewOse(OseNewTreeNodeEventArgs e)
        {
            try
            {
                // Exceptions from handlers are shown and not rethrown, so the caller carries on
                // and reads Cancel as the handlers left it.
                this.NewOse?.Invoke(this, e);
            }
            catch (Exception exc)
            {
            	MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Raises Ose deleted event.
        /// </summary>
        private void OnDeleteOse(OseDeleteTreeNodeEventArgs e)
        {
            try
            {
                this.DeleteOse?.Invoke(this, e);
            }
            catch (Exception exc)
            {
            	MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Raises Ose drag drop event.
        /// </summary>
        private void OnDragDropOse(OseDragDropTreeNodeEventArgs e)
        {
            try
            {
                this.DragDropOse?.Invoke(this, e);
            }
            catch(Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Raises Ose Before selected event.
        /// </summary>
        private void OnBeforeOseSelected(OseBeforeSelectedTreeNodeEventArgs e)
        {
            try
            {
                this.BeforeOseSelected?.Invoke(this, e);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draws a one-pixel frame around the control; the designer's padding of 1 keeps the
            // docked tree inside that frame.
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            ControlPaint.DrawBorder(e.Graphics, rect, Fensanix.Foundation.WinGui.Sbo.Definitions.GRID_BORDER_COLOR, ButtonBorderStyle.Solid);
        }
        #endregion

        /// <summary>
        /// Draws node text by hand: the part before " | " is drawn in the node's colour, or white
        /// when selected and focused. The part after it is drawn right behind, in gray, or in white
        /// or light gray when selected, depending on focus. Example: "Store | 4" draws "Store",
        /// then "4" at the width of "Store". Parts after the second are not drawn.
        /// </summary>
        private void m_treeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                string[] anchorText = e.Node.Text.Split(new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);

                if (anchorText.Length > 0)
                {
                    Color color = e.Node.ForeColor;
                    if ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected &&
                        (e.State & TreeNodeStates.Focused) == TreeNodeStates.Focused)
                    {
                        color = Color.White;
                    }
                    TextRenderer.DrawText(e.Graphics, anchorText[0], this.Font, new Point(e.Node.Bounds.X, e.Node.Bounds.Y), color);
                }

                if (anchorText.Length > 1)
                {
                    Color subTextColor = Color.Gray;
                    if ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected)
                    {
                        subTextColor = e.Node.TreeView.Focused == false ? Color.White : Color.LightGray;
                    }
                    // Measured with the same font so that the second part starts where the first
                    // ends; the width is rounded up.
                    SizeF rect = TextRenderer.MeasureText(anchorText[0], this.Font);

                    TextRenderer.DrawText(e.Graphics, anchorText[1], this.Font, new Point(e.Node.Bounds.X + (int)Math.Ceiling(rect.Width), e.Node.Bounds.Y), subTextColor);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Hides and suspends the tree only when it is visible, so nested calls while it is already
        /// hidden do nothing; EndOfDrawing always resumes and shows it.
        /// </summary>
        private void BeginOfDrawing()
        {
            if (this.m_treeView.Visible)
            {
                this.m_treeView.BeginUpdate();
                this.m_treeView.Visible = false;
            }
        }

        private void EndOfDrawing()
        {
            this.m_treeView.EndUpdate();
            this.m_treeView.Visible = true;
        }
    }
}

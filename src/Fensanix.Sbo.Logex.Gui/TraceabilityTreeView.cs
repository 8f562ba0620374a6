/*
 * Builds the traceability tree from provider views: FillRootNode runs the root query for the
 * report parameters, and the first expand of a batch node runs one more query for that batch, so
 * the tree grows as it is opened. AddRows turns the rows of either query into item nodes with
 * batch children, merging rows of the same item. The parameters stored by FillRootNode set the
 * direction of every expand query. They also supply the dates, item groups and warehouses handed
 * on when a node is about to be selected, so FillRootNode has to run first.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Tree of the traceability report: under the root the items found for the report parameters,
    /// under each item its batches; a batch opens, on its first expand, the items and batches it
    /// was made from (backwards) or went into (forwards), which open the same way.
    /// </summary>
    public class TraceabilityTreeView : UserControl
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private TreeView m_treeView;
        /// <summary>
        /// Null until FillRootNode runs; m_treeView_BeforeSelect checks for that, while
        /// m_treeView_BeforeExpand relies on batch nodes only existing after it.
        /// </summary>
        private TraceabilityReportParams m_parameters;

        public event EventHandler<TraceabilityBeforeSelectedTreeNodeEventArgs> BeforeTraceabilitySelected;

        public TraceabilityTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used for the root node text and for the error messages of an expand.
        /// </summary>
        public Localizer ScreenLocalizer { get; set; }

        /// <summary>
        /// Node of an item (BatchNumber null) or of a batch of an item.
        /// </summary>
        private class TraceabilityTreeNode : DummyTreeNode
        {
            public string ItemCode { get; set; }
            public string ItemName { get; set; }
            public string BatchNumber { get; set; }
            public DateTime? BestBeforeDate { get; set; }

            public bool IsItemNode
            {
                // AddRows only creates batch nodes for non-empty batch numbers, so a null here
                // marks the item level.
                get { return BatchNumber == null; }
            }
        }

        /// <summary>
        /// Shows the items and batches found for the parameters under a new root node.
        /// </summary>
        public void FillRootNode(TraceabilityReportParams parameters)
        {
            m_parameters = parameters;
            // EndUpdate sits in finally so the tree redraws even if the query throws; the old
            // nodes are then already cleared.
            m_treeView.BeginUpdate();
            try
            {
                m_treeView.Nodes.Clear();
                var root = new TreeNode(LocalizerHelper.GetMessage(ScreenLocalizer, "Logex.AddOn.TraceabilityTreeView.RootNode"));
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    var provider = new TordeniaTraceabilityProvider(connection);
                    using (TordeniaGetTraceabilityView view = provider.GetTraceabilityViewRoot(parameters, TraceabilityMain.GetArchivingInfo(this, connection)))
                    {
                        AddRows(root.Nodes, view);
                    }
                }
                // The root is attached only after its children are built, then expanded so the
                // items show at once.
                m_treeView.Nodes.Add(root);
                root.Expand();
            }
            finally
            {
                m_treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Adds one node per item of the rows, each with a node per batch; a batch node gets the
        /// placeholder child so that it can be expanded.
        /// </summary>
        private static void AddRows(TreeNodeCollection nodes, TordeniaGetTraceabilityView view)
        {
            // Rewinds the view before reading, so reading always starts at its first row.
            view.MoveFirst();
            while (!view.EoF)
            {
                TraceabilityTreeNode itemNode = null;
                // Searches this collection for a node of the same item, so rows of one item merge.
                // For example, rows (A, B1), (A, B2) and (C, empty) give node A with batches B1
                // and B2, and node C with none.
                foreach (TreeNode node in nodes)
                {
                    var candidate = node as TraceabilityTreeNode;
                    if (candidate != null && candidate.ItemCode == view.ItemCode)
                    {
                        itemNode = candidate;
                        break;
                    }
                }
                if (itemNode == null)
                {
                    itemNode = new TraceabilityTreeNode { ItemCode = view.ItemCode, ItemName = view.ItemName };
                    itemNode.Text = view.ItemCode + " - " + view.ItemName;
                    nodes.Add(itemNode);
                }

                // A row without a batch number only ensures the item node.
                if (!string.IsNullOrEmpty(view.BatchNumber))
                {
                    var batchNode = new TraceabilityTreeNode
                    {
                        ItemCode = view.ItemCode,
                        ItemName = view.ItemName,
                        BatchNumber = view.BatchNumber,
                        BestBeforeDate = view.BestBeforeDate
                    };
                    batchNode.Text = view.BestBeforeDate.HasValue
                        ? view.BatchNumber + " (" + view.BestBeforeDate.Value.ToShortDateString() + ")"
                        : view.BatchNumber;
                    // Only batch nodes get the placeholder, so item nodes expand to their batches
                    // alone and never query.
                    batchNode.AddDummyNode();
                    itemNode.Nodes.Add(batchNode);
                }
                // Without MoveNext the loop would never reach EoF.
                view.MoveNext();
            }
        }

        private void m_treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                var node = e.Node as TraceabilityTreeNode;
                // Nodes whose placeholder is gone were already loaded, and the root is a plain
                // TreeNode, so both return here.
                if (node == null || !node.HasDummyNode)
                {
                    return;
                }
                // The placeholder is removed before querying, so a batch node is queried at most
                // once, even when this query fails and leaves it empty.
                node.RemoveDummyNode();
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    var provider = new TordeniaTraceabilityProvider(connection);
                    // IsBackwards from the report parameters picks whether the view lists what the
                    // batch came from or what it went into.
                    using (TordeniaGetTraceabilityView view = provider.GetTraceabilityView(node.ItemCode, node.BatchNumber, node.BestBeforeDate,
                        m_parameters.IsBackwards, TraceabilityMain.GetArchivingInfo(this, connection)))
                    {
                        AddRows(node.Nodes, view);
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.TraceabilityTreeView.Error.Expand", ex);
            }
        }

        private void m_treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node as TraceabilityTreeNode;
            // The root node, and any node selected before FillRootNode, raise nothing.
            if (node == null || m_parameters == null)
            {
                return;
            }
            // Raised before the selection changes, with the stored report dates, item groups and
            // warehouses; an item node passes its null batch and date.
            BeforeTraceabilitySelected?.Invoke(this, new TraceabilityBeforeSelectedTreeNodeEventArgs(
                node.IsItemNode, m_parameters.DateFrom, m_parameters.DateTill,
                node.ItemCode, node.ItemName,
                node.BatchNumber, node.BestBeforeDate,
                m_parameters.ItemGroups, m_parameters.SboWarehouses));
        }

        /// <summary>
        /// HideSelection is false so the selected node stays highlighted when the tree loses focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_treeView = new TreeView();
            this.SuspendLayout();
            // 
            // m_treeView
            // 
            this.m_treeView.Dock = DockStyle.Fill;
            this.m_treeView.HideSelection = false;
            this.m_treeView.Name = "m_treeView";
            this.m_treeView.TabIndex = 0;
            this.m_treeView.BeforeExpand += new TreeViewCancelEventHandler(this.m_treeView_BeforeExpand);
            this.m_treeView.BeforeSelect += new TreeViewCancelEventHandler(this.m_treeView_BeforeSelect);
            // 
            // TraceabilityTreeView
            // 
            this.Controls.Add(this.m_treeView);
            this.Name = "TraceabilityTreeView";
            this.Size = new System.Drawing.Size(188, 386);
            this.ResumeLayout(false);
        }
    }
}

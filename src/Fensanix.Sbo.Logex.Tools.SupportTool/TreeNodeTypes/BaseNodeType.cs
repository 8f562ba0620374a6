using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DataGridView = Fensanix.Foundation.WinGui.Sbo.DataGridView;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Base of all tree nodes: the node stores itself in its TreeNode tag and caches grid data
  /// between selections.
  /// </summary>
  public abstract class BaseNodeType
  {
    protected delegate DataTable DataCollectionDelegate(BaseNodeType node, List<string> columnToolTips,
      HighLightedCells highlightedCells);

    protected delegate void GridReWorkDelegate(DataGridView dgvNodeData);

    protected delegate bool MenuActionDelegate(bool isAddAction, TreeNode node);


    public TreeNode TreeNode { get; }
    /// <summary>
    /// When true, every collection clears the cache first, so data is reloaded on each selection.
    /// </summary>
    protected bool AlwaysRefresh = true;
    public bool LoadNeeded = true;
    protected DataCollectionDelegate DataCollect;
    protected GridReWorkDelegate GridReWork;
    protected MenuActionDelegate MenuAction;

    protected BaseNodeType()
    {
      // The tree node is created here, so subclass constructors can set its text and image
      // straight away.
      TreeNode = new TreeNode();
      //store instance object in its tag
      TreeNode.Tag = this;
    }

    public virtual void LoadSubTree(TreeNode node)
    {
    }

    /// <summary>
    /// Clear data of the node, to make refresh possible
    /// </summary>
    public void ClearData()
    {
      m_datatable = null;
      m_columnToolTips = null;
      m_highlightedCells = null;
    }

    private DataTable m_datatable;
    private List<string> m_columnToolTips;
    private HighLightedCells m_highlightedCells;

    /// <summary>
    /// Generic for pre collect activity of datatable data
    /// </summary>
    /// <param name="refresh">If it is refresh activity, true.</param>
    protected virtual void PrepareForCollection(bool refresh)
    {

    }


    /// <summary>
    /// Start explorer for the given node.
    /// </summary>
    public virtual void StartExplorer()
    {
    }

    public virtual string NodeIdForGrid()
    {
      // For example, a node type named TableNodeType gives "TableNodeType"; all nodes of one type
      // share this id unless it is overridden.
      return GetType().ToString().Split('.').Last();
    }

    /// <summary>
    /// Collects report data for the current node
    /// </summary>
    /// <param name="node">parent node</param>
    /// <param name="columnToolTips">for column tooltip</param>
    /// <param name="highlightedCells">For highlighted cells.</param>
    /// <param name="refresh">If true, reload menu item is pressed.</param>
    /// <returns>DataTable for cured node</returns>
    public DataTable CollectDataForGrid(BaseNodeType node, ref List<string> columnToolTips,
      ref HighLightedCells highlightedCells,
      bool refresh = false)
    {
      // A refresh request or AlwaysRefresh empties the cache, which forces DataCollect below.
      if (refresh || AlwaysRefresh)
        ClearData();

      //Generic for pre collect activity of datatable data
      PrepareForCollection(refresh);
      // Without a DataCollect delegate nothing is loaded, and the cached, possibly null, values
      // are returned.
      if (m_datatable == null && DataCollect != null)
      {
        columnToolTips = new List<string>();
        highlightedCells = new HighLightedCells();
        m_datatable = DataCollect(node, columnToolTips, highlightedCells);
        // The connection is closed after every collection, so collectors must not rely on it
        // staying open.
        DbConn.Close();
        m_columnToolTips = columnToolTips;
        m_highlightedCells = highlightedCells;
      }
      else
      {
        // Hands back the cached tooltips and highlights along with the cached table, so the grid
        // looks the same as on first load.
        columnToolTips = m_columnToolTips;
        highlightedCells = m_highlightedCells;
      }

      return m_datatable;
    }

    /// <summary>
    /// Allows to make rework for the grid after data collected for it.
    /// </summary>
    /// <param name="dgvNodeData">Grid element</param>
    public void MakeGridReWork(DataGridView dgvNodeData)
    {
      GridReWork?.Invoke(dgvNodeData);
    }

    public virtual void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
    }

    public bool RightClickMenu_Action(bool isAddAction, TreeNode node)
    {
      // Nodes without a menu action always report false.
      return MenuAction != null && MenuAction(isAddAction, node);
    }
  }
}

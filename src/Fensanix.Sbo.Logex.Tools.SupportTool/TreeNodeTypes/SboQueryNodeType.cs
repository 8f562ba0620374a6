using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Tree node type class for Database queries
  /// </summary>
  public class SboQueryNodeType : TableOrQueryParentType
  {
    /// <summary>
    /// Query structure used for the node.
    /// </summary>
    public Query QueryDetails { get; }

    /// <summary>
    /// Constructor for SAP DIAPI queries
    /// </summary>
    /// <param name="dbName"></param>
    /// <param name="query"></param>
    public SboQueryNodeType(string dbName, Query query) : base(dbName, new DbTable())
    {
      // Runs before QueryDetails and the filters are set; the custom subclass calls it again
      // afterwards to drop the brackets from the text.
      SetupQueryNode(query, false);
      //save query as it is.
      QueryDetails = query;
      MenuAction = MainFormProvider.Me.SboQuery_MenuAction;
      DataCollect = MainFormProvider.CollectQueryData;
      // avoid refresh report data again. If it is custom query, it can be refreshed via CustomQueryNodeType
      AlwaysRefresh = false;
      SetFilters(query);
    }

    /// <summary>
    /// Copies top, where and order-by from the query into TableDetails; a top value of zero or less
    /// means no record limit.
    /// </summary>
    public void SetFilters(Query query)
    {
      int topValue = MainFormProvider.GetTopValue(query.Top);
      // For example, a top value of 0 or -1 leaves TopRecordNum null, while 100 limits the grid to
      // 100 rows.
      TableDetails.TopRecordNum = topValue <= 0 ? null : topValue;
      TableDetails.IsTableFiltered = !string.IsNullOrWhiteSpace(query.Where);
      // The filter expression is only overwritten when the query has one, so an empty where keeps
      // any earlier expression but marks the table as unfiltered.
      if (TableDetails.IsTableFiltered)
        TableDetails.FilterExpression = query.Where;
      TableDetails.IsTableOrdered = !string.IsNullOrWhiteSpace(query.OrderBy);
      if (TableDetails.IsTableOrdered)
        TableDetails.OrderByExpression = query.OrderBy;
    }

    protected void SetupQueryNode(Query query, bool isCustomQuery)
    {
      // Standard queries are shown in brackets, for example "[ Stock ]", so they stand apart from
      // custom queries, which show the bare name.
      TreeNode.Text = isCustomQuery ? query.Name : "[ " + query.Name + " ]";
      TreeNode.ToolTipText = query.Description;
      TreeNode.ImageIndex = 21;
    }

    /// <summary>
    /// Handling of right click menus for query nodes
    /// </summary>
    /// <param name="subNodes"></param>
    /// <param name="addOrEditSomethingText"></param>
    /// <param name="hideSomethingText"></param>
    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Show Query Details";
    }
  }
}

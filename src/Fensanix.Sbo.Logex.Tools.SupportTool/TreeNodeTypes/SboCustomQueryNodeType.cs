using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Tree node type for additional queries
  /// </summary>
  public class SboCustomQueryNodeType : SboQueryNodeType
  {
    /// <summary>
    /// Constructor of the custom query node className
    /// </summary>
    /// <param name="dbName">Db name</param>
    /// <param name="query">Query structure</param>
    public SboCustomQueryNodeType(string dbName, Query query) : base(dbName, query)
    {
      // Runs after the base constructor, so it replaces the bracketed text and the menu action set
      // there.
      SetupQueryNode(query, true);
      MenuAction = MainFormProvider.Me.SboCustomQuery_MenuAction;
    }

    /// <summary>
    /// Unlike standard queries, custom queries can be edited and removed from the tree.
    /// </summary>
    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Manage Query";
      hideSomethingText = "Remove Query";
    }
  }
}

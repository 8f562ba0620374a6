/*
 * Node for a named group of tables inside an SBO database. It keeps the TableGroup it was built
 * from, tags itself SboDb, collects the group's grid data and always offers adding a table.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Node type class for table groups.
  /// </summary>
  public class SboTableGroupNodeType : DbNodeType
  {
    public TableGroup TableGroupNode { get; }

    /// <summary>
    /// Only the database name reaches the base, so ConnectedDbName stays null.
    /// </summary>
    public SboTableGroupNodeType(string dbName, TableGroup node) : base(dbName)
    {
      TreeNode.Text = node.TableGroupName;
      TreeNode.ImageIndex = (int)MainTreeImages.TableGroup;
      DbType = DbTypes.SboDb;
      TableGroupNode = node;
      //Behaviors
      MenuAction = MainFormProvider.Me.SboTableGroup_MenuAction;
      DataCollect = MainFormProvider.Me.CollectSboTableGroupData;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      // Only "Add table" is possible
      addOrEditSomethingText = "Add Table";
    }
  }
}

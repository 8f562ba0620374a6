using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class TableNodeType : TableOrQueryParentType
  {
    public TableNodeType(string dbName, DbTable dt) : base(dbName, dt)
    {
      TreeNode.Text = MainFormProvider.TableNameWithDesc(dt.TableName, dt.TableDescription);
      TreeNode.ToolTipText = dbName + "." + dt.TableName;
      TreeNode.ImageIndex = 6;
      DataCollect = MainFormProvider.CollectTableData;
      MenuAction = MainFormProvider.Me.Table_MenuAction;
      // Table data is cached until an explicit refresh.
      AlwaysRefresh = false;
    }

    /// <summary>
    /// Difference with the default implementation is that the returned string is inherently unique.
    /// </summary>
    /// <returns>Unique identifier to avoid unnecessary reload automatically on colected data for the gird.</returns>
    public override string NodeIdForGrid()
    {
      // Adds the table name, so each table gets its own grid id, for example "TableNodeType_OITM".
      return base.NodeIdForGrid() + "_" + TableDetails.TableName;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Add/Edit table description";
      hideSomethingText = "Hide Table";
    }
  }
}

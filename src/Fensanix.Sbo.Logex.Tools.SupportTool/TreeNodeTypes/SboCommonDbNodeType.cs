/*
 * Node for the SBO-COMMON database, tagged SboCommonDb. The exist flag changes only the tooltip,
 * so data collection and the "Add Table" menu are wired the same whether or not the database
 * exists.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class SboCommonDbNodeType : DbNodeType
  {
    public SboCommonDbNodeType(bool exist) : base("SBO-COMMON")
    {
      TreeNode.Text = "SBO-COMMON";
      TreeNode.ToolTipText = exist ? "SAP Business One Common Database" : "Not exist!";
      TreeNode.ImageIndex = (int)MainTreeImages.SboCommonDatabase;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectGeneralDbData;
      MenuAction = MainFormProvider.Me.SboCommonDb_MenuAction;
      DbType = DbTypes.SboCommonDb;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Add Table";
    }
  }
}

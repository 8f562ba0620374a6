/*
 * Node for a database outside the registered SBO set. It tags DbType as OtherDb, fills the grid
 * with general database data and always offers "Add Table" in its right-click menu.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Node for other or not-registered databases
  /// </summary>
  public class OtherDbNodeType : DbNodeType
  {
    /// <summary>
    /// No connected name is passed on, so ConnectedDbName stays null.
    /// </summary>
    public OtherDbNodeType(string dbName) : base(dbName)
    {
      TreeNode.Text = dbName;
      TreeNode.ImageIndex = (int)MainTreeImages.OtherDatabase;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectGeneralDbData;
      MenuAction = MainFormProvider.Me.OtherDb_MenuAction;
      DbType = DbTypes.OtherDb;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Add Table";
    }
  }
}

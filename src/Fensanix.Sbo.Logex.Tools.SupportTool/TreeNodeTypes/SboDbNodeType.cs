/*
 * Node for one SBO database, tagged SboDb, optionally linked to a connected database. It records
 * the version and whether the link exists, and always offers adding a table group.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Node type for Sbo and Sbo-Stub databases.
  /// </summary>
  public class SboDbNodeType : DbNodeType
  {
    public bool ExistConnectedDb { get; }
    public string DbVersion { get; }

    public SboDbNodeType(string dbName, string sboVersion = null, string connDbName = "", bool connDbExist = true) : base(dbName, connDbName)
    {
      TreeNode.Text = dbName;
      TreeNode.ImageIndex = (int)MainTreeImages.SboDatabase;
      // An empty name or "*" means no link is shown. sboVersion "A" with connDbName "B" and
      // connDbExist false gives "A --> B (not exist)". Without a link, the tooltip is just the
      // version, or stays unset when the version is empty.
      if (!string.IsNullOrEmpty(connDbName) && connDbName != "*")
        TreeNode.ToolTipText = $"{sboVersion ?? string.Empty} --> {connDbName}{(connDbExist ? string.Empty : " (not exist)")}";
      else if(!string.IsNullOrEmpty(sboVersion))
        TreeNode.ToolTipText = sboVersion ?? "";
      ExistConnectedDb = connDbExist;
      DbVersion = sboVersion;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectSboDbData;
      MenuAction = MainFormProvider.Me.SboDb_MenuAction;
      GridReWork = MainFormProvider.MakeSboDbGridReWork;
      DbType = DbTypes.SboDb;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      // Only "Add table group" is allowed
      addOrEditSomethingText = "Add table group";
    }
  }
}

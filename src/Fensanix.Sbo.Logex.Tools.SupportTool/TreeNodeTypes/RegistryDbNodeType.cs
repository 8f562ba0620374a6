using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Node type for Fensanix registry DB
  /// </summary>
  public class RegistryDbNodeType : DbNodeType
  {
    /// <summary>
    /// The name is fixed, so only one such node fits the tree.
    /// </summary>
    public RegistryDbNodeType() : base("TORDENIA_REG_DB")
    {
      TreeNode.Text = "TORDENIA_REG_DB";
      TreeNode.ToolTipText = "Database for registration SBO databases";
      // With no MenuAction, RightClickMenu_Action always returns false for this node.
      TreeNode.ImageIndex = (int)MainTreeImages.RegistryDatabase;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectGeneralDbData;
      // The registry db node type has no right-click menu, no text-image editting in the grid..
      DbType = DbTypes.RegistryDb;
    }
  }
}

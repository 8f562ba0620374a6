/*
 * Root node for watched directories. It lists folder data in the grid, and its right-click menu
 * always offers adding a group, which the shared watched-root menu action handles.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class WatchedDirRootNodeType : BaseNodeType
  {
    public WatchedDirRootNodeType()
    {
      TreeNode.Text = "Watched directories";
      TreeNode.ImageIndex = (int)MainTreeImages.WatchedDirectoryRoot;
      DataCollect = MainFormProvider.Me.CollectFolderData;
      MenuAction = MainFormProvider.Me.WatchedDirRoot_MenuAction;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Add group";
    }
  }
}

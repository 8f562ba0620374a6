/*
 * Node for a group of watched directories. It keeps its CGroup for the shared menu action and
 * lists folder data in the grid.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class WatchedDirGroupNodeType : BaseNodeType
  {
    public CGroup ComponentGroup { get; }

    public WatchedDirGroupNodeType(CGroup cg)
    {
      TreeNode.Text = cg.GroupName;
      TreeNode.ImageIndex = (int)MainTreeImages.WatchedDirectoryGroup;
      ComponentGroup = cg;
      DataCollect = MainFormProvider.Me.CollectFolderData;
      MenuAction = MainFormProvider.Me.WatchedDirGroup_MenuAction;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Add a folder to watch";
      // Hiding is offered only when the group has no child folders; otherwise that text is left
      // unchanged.
      if (subNodes == 0)
      {
        hideSomethingText = "Hide the folder group";
      }
    }
  }
}

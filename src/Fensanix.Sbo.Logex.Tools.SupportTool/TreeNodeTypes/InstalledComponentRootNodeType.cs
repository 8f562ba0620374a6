/*
 * Root node for installed component groups. It lists folder data in the grid, and its right-click
 * menu always offers adding a group, which the shared component-root menu action handles.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class InstalledComponentRootNodeType : BaseNodeType
  {
    public InstalledComponentRootNodeType()
    {
      TreeNode.Text = "Installed components";
      TreeNode.ImageIndex = (int)MainTreeImages.ComponentRoot;
      DataCollect = MainFormProvider.Me.CollectFolderData;
      MenuAction = MainFormProvider.Me.ComponentRoot_MenuAction;
    }

    //Right click menu for ComponentRoot node
    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Add group";
    }
  }
}

/*
 * Node for one group of installed components. It keeps the CGroup it was built from, so the shared
 * menu action can reach it, and lists folder data in the grid.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class InstalledComponentGroupNodeType : BaseNodeType
  {
    public CGroup ComponentGroup { get; }

    public InstalledComponentGroupNodeType(CGroup cg)
    {
      TreeNode.Text = cg.GroupName;
      TreeNode.ImageIndex = (int)MainTreeImages.ComponentGroup;
      ComponentGroup = cg;
      DataCollect = MainFormProvider.Me.CollectFolderData;
      MenuAction = MainFormProvider.Me.ComponentGroup_MenuAction;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      addOrEditSomethingText = "Add an assembly";
      // Hiding is offered only for an empty group; with any child nodes the hide text stays as
      // passed in.
      if (subNodes == 0)
      {
        hideSomethingText = "Hide the group";
      }
    }
  }
}

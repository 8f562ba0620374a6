/*
 * Node for one installed assembly. Its full path is kept in the tooltip and a shortened name is
 * shown as text, while grid data and menu action come from MainFormProvider.
 */
using System.IO;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class InstalledComponentNodeType : BaseNodeType
  {
    public InstalledComponentNodeType(CPathName pNode)
    {
      TreeNode.Text = MainFormProvider.PathNameToNode(pNode.PathName);
      TreeNode.ToolTipText = pNode.PathName;
      TreeNode.ImageIndex = (int)MainTreeImages.Component;
      DataCollect = MainFormProvider.CollectComponentData;
      MenuAction = MainFormProvider.Me.Component_MenuAction;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      // The edit entry appears only when path + ".config" exists, so "C:\App\X.dll" checks
      // "C:\App\X.dll.config"; hiding is always offered.
      if (File.Exists(TreeNode.ToolTipText + ".config"))
        addOrEditSomethingText = "Edit the config file";
      hideSomethingText = "Hide the assembly";
    }
  }
}

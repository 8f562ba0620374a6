/*
 * Node for one development source or project. The folder behind it is kept in the tooltip, which
 * PathName reads back and StartExplorer opens in Explorer.exe. Two constructors pick the grid
 * collector: one for a project's trunk or branch, one chosen by the source type.
 */
using System.Diagnostics;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class DevSourceNodeType : BaseNodeType
  {
    public DevSourceTypes DevSourceType { get; }

    public string PathName => TreeNode.ToolTipText;

    public string ProjectName { get; }

    public string Branch { get; } = "trunk";

    public DevSourceNodeType(string pName, DevSourceTypes dsType, bool projectTrunk)
    {
      ProjectName = MainFormProvider.PathNameToNode(pName) ;
      if (!projectTrunk)
        Branch = "branch";
      TreeNode.Text = ProjectName +" : "+ Branch;
      // The suffix follows projectTrunk, so pName "P" with projectTrunk false gives tooltip
      // "P\branch" and text ending in " : branch".
      TreeNode.ToolTipText = pName + (projectTrunk ? "\\trunk" : "\\branch");
      TreeNode.ImageIndex = (int)MainTreeImages.DevSource;
      DevSourceType = dsType;
      DataCollect = MainFormProvider.CollectProjectDetailsData;
    }

    public DevSourceNodeType(string pName, DevSourceTypes dsType)
    {
      ProjectName = TreeNode.Text = MainFormProvider.PathNameToNode(pName);
      // Only custom projects get "\trunk" appended, so their PathName points into the trunk
      // folder.
      TreeNode.ToolTipText = pName + (dsType == DevSourceTypes.DevCustomProject ? "\\trunk" : "");
      TreeNode.ImageIndex = (int)MainTreeImages.DevSource;
      DevSourceType = dsType;
      if (dsType == DevSourceTypes.DevCustomProject)
        DataCollect = MainFormProvider.CollectProjectDetailsData;
      else
        DataCollect = MainFormProvider.CollectSourceStructData;
    }

    public override void StartExplorer()
    {
      Process.Start("Explorer.exe", PathName);
    }
  }
}

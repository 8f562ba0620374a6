/*
 * Group node under the development sources, with its path kept in the tooltip. A group name
 * beginning with "Projects" switches its grid data from a folder listing to project-group data.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class DevSourceGroupNodeType : BaseNodeType
  {
    public DevSourceGroupNodeType(string grpName, string path)
    {
      TreeNode.Text = grpName;
      TreeNode.ToolTipText = path;
      TreeNode.ImageIndex = (int)MainTreeImages.DevSourceNode;
      if (grpName.StartsWith("Projects"))
        DataCollect = MainFormProvider.Me.CollectProjectGroupNodeData;
      else
        DataCollect = MainFormProvider.Me.CollectFolderData;
    }
  }
}

/*
 * Top node of the development source tree; it shows the root path in its label and lists folder
 * data in the grid.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class DevSourceRootNodeType : BaseNodeType
  {
    public DevSourceRootNodeType(string devRootPath)
    {
      TreeNode.Text = "Developments (" + devRootPath + ")";
      TreeNode.ImageIndex = (int)MainTreeImages.DevSourceRoot;
      DataCollect = MainFormProvider.Me.CollectFolderData;
    }
  }
}

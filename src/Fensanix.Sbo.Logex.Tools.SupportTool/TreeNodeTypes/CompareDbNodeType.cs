using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// The root node that shows the comparison of the two databases set in CompareDbProvider.CmpSettings.
  /// </summary>
  public class CompareDbNodeType : BaseNodeType
  {
    public CompareDbNodeType()
    {
      TreeNode.Text = "Compare databases";
      TreeNode.ImageIndex = (int)MainTreeImages.Database;
      DataCollect = CompareDbProvider.GetCompareResult;
      LoadNeeded = false;
    }
  }
}

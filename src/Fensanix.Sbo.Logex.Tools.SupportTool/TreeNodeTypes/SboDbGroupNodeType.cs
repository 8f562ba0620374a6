/*
 * Group node over SBO databases, labelled as highlighted or plain by its argument. With
 * AlwaysRefresh false, its collected grid data is reused until a refresh is asked for.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Node for Sbo database node
  /// </summary>
  public class SboDbGroupNodeType : BaseNodeType
  {
    public bool IsHighLighted;

		public SboDbGroupNodeType(bool isHighlighted)
    {
      TreeNode.Text = isHighlighted ? "Highlighted SBO DBs" : "SBO Databases";
      TreeNode.ImageIndex = (int)MainTreeImages.SBODatabases;
      DataCollect = MainFormProvider.Me.CollectSboDbGroupData;
      GridReWork = MainFormProvider.MakeSboDbGridReWork;
      AlwaysRefresh = false;
    }
  }
}

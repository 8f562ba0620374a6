using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Class for "Other DBs" node
  /// </summary>
  public class OtherDbGroupNodeType : BaseNodeType
  {
    public OtherDbGroupNodeType()
    {
      TreeNode.Text = "Other Databases";
      TreeNode.ImageIndex = (int)MainTreeImages.Database;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectOtherDbGroupData;
      // The list is cached and not reloaded each time the node is selected.
      GridReWork = MainFormProvider.MakeSboDbGridReWork;
      //In case of "Other" db list avoid reload db data after selecting it from the tree
      AlwaysRefresh = false;
    }
  }
}

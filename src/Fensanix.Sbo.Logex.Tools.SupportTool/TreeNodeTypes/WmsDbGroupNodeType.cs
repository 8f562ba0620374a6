/*
 * Group node for WMS extra databases. It reuses the other-database group collector and the SBO
 * grid rework, and keeps its collected data until a refresh.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class WmsDbGroupNodeType : BaseNodeType
  {
    public WmsDbGroupNodeType()
    {
      TreeNode.Text = "WMS Extra Databases";
      TreeNode.ImageIndex = (int)MainTreeImages.WmsExtraDatabaseGroup;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectOtherDbGroupData;
      GridReWork = MainFormProvider.MakeSboDbGridReWork;
      AlwaysRefresh = false;
    }
  }
}

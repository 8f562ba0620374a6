/*
 * Node for one WMS extra database, tagged TordeniaDb, whose grid gets general database data. When
 * a connected database name is given, the tooltip shows it as "--> name".
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Node type of TORDENIA_EXTRA
  /// </summary>
  public class WmsExtraDbNodeType : DbNodeType
  {
    public WmsExtraDbNodeType(string dbName, string connDbName) : base(dbName, connDbName)
    {
      TreeNode.Text = dbName;
      TreeNode.ImageIndex = (int)MainTreeImages.WmsExtraDatabase;
      if (!string.IsNullOrEmpty(connDbName))
        TreeNode.ToolTipText = "--> " + connDbName;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectGeneralDbData;
      DbType = DbTypes.TordeniaDb;
    }
  }
}

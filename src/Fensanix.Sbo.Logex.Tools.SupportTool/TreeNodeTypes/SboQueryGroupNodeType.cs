using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// The "Queries" node under a B1 database: its grid lists the queries, its children are the
  /// query nodes.
  /// </summary>
  public class SboQueryGroupNodeType : DbNodeType
  {
    public SboQueryGroupNodeType(string dbName) : base(dbName)
    {
      TreeNode.Text = "Queries";
      TreeNode.ImageIndex = (int)MainTreeImages.QueryGroup;
      DbType = DbTypes.SboDb;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectQueryGroupData;
    }
  }
}

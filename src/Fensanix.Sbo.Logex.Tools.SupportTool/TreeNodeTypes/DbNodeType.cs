/*
 * Base for tree nodes tied to one database. It holds the database name, an optional connected
 * database name and a DbType that each subclass sets.
 */
namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public abstract class DbNodeType : BaseNodeType
  {
    public DbTypes DbType { get; protected set; }

    public string DbName { get; }
    public string ConnectedDbName { get; }

    protected DbNodeType(string dbName, string connectedDbName = null)
    {
      DbName = dbName;
      ConnectedDbName = connectedDbName;
    }
  }
}

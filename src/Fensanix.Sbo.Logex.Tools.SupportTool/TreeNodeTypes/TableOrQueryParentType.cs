using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  /// <summary>
  /// Base class of general db table or query
  /// </summary>
  public class TableOrQueryParentType : BaseNodeType
  {
    /// <summary>
    /// Database name.
    /// </summary>
    public string DbName { get; }
    /// <summary>
    /// Table data structure.
    /// </summary>
    public DbTable TableDetails { get; }

    /// <summary>
    /// Base constructor.
    /// </summary>
    /// <param name="dbName">Database name.</param>
    /// <param name="dt">Table data structure.</param>
    public TableOrQueryParentType(string dbName, DbTable dt)
    {
      // The same DbTable instance is kept; query nodes write their top, filter and order settings
      // into it.
      this.DbName = dbName;
      this.TableDetails = dt;
    }
  }
}

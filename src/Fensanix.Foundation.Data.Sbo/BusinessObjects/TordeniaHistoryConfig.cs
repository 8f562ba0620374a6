using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the TordeniaHistoryConfig entity.
  /// </summary>
  [SboObjectType("TORDENIA_HCOH")]
  [SboTableDefinition("TORDENIA_HCOH")]
  [SboBusinessObject(typeof(TordeniaHistoryConfigProvider), true)]
  public class TordeniaHistoryConfig : TordeniaDataInternalKey
  {
    /// <summary>
    /// Name of the table whose changes are logged; each line picks a column of that table.
    /// </summary>
    private string m_tableName;
    private CollectionWithDispose<TordeniaHistoryConfigLine> m_lines;

    public TordeniaHistoryConfig()
    {
      // Created in the constructor, so Lines is never null.
      m_lines = new CollectionWithDispose<TordeniaHistoryConfigLine>();
    }

    /// <summary>
    /// Gets or sets the name of the database table for this configuration.
    /// </summary>
    [SboColumnDefinition("TableName", CanBeNull = false)]
    public string TableName { get { return m_tableName; } set { m_tableName = value; } }


    /// <summary>
    /// Gets the list of history configuration lines.
    /// </summary>
    [TordeniaLinesAttribute()]
    public CollectionWithDispose<TordeniaHistoryConfigLine> Lines
    {
      get { return m_lines; }
    }

    protected override void Dispose(bool disposing)
    {
      try
      {
        // Disposes every line before the base object is disposed, because the header owns its
        // lines.
        m_lines.ClearItemsWithDispose();
      }
      finally
      {
        base.Dispose(disposing);
      }
    }
  }
}

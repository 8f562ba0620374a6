using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the TordeniaHistoryConfigLine master data entity.
  /// </summary>
  [SboTableDefinition("TORDENIA_HCOL")]
  public class TordeniaHistoryConfigLine : TordeniaDataLineInternalKey
  {
    /// <summary>
    /// Column of the header's table that these flags apply to.
    /// </summary>
    private string m_columnName;
    private bool m_logWhenDelete;
    private bool m_logWhenUpdate;
    /// <summary>
    /// Each flag is stored through SboBooleanConvertor, so the column holds the converted form
    /// rather than a raw bool.
    /// </summary>
    private bool m_logWhenAdd;

    /// <summary>
    /// Gets or sets true if the column operation should be logged when adding a new item.
    /// If false, logging will be skipped to speed up the add.
    /// </summary>
    [SboColumnDefinition("LogWhenAdd", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
    public bool LogWhenAdd { get { return m_logWhenAdd; } set { m_logWhenAdd = value; } }

    /// <summary>
    /// Gets or sets true if the column operation should be logged when updating an existing item.
    /// If false, logging will be skipped to speed up the update.
    /// </summary>
    [SboColumnDefinition("LogWhenUpdate", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
    public bool LogWhenUpdate { get { return m_logWhenUpdate; } set { m_logWhenUpdate = value; } }

    /// <summary>
    /// Gets or sets true if the column operation should be logged when deleting an existing item.
    /// If false, logging will be skipped to speed up the deletion.
    /// </summary>
    [SboColumnDefinition("LogWhenDelete", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
    public bool LogWhenDelete { get { return m_logWhenDelete; } set { m_logWhenDelete = value; } }

    /// <summary>
    /// Gets or sets the column name to configure logging for.
    /// </summary>
    [SboColumnDefinition("ColumnName", CanBeNull = false)]
    public string ColumnName { get { return m_columnName; } set { m_columnName = value; } }

    public TordeniaHistoryConfigLine()
      : base()
    {

    }
  }
}

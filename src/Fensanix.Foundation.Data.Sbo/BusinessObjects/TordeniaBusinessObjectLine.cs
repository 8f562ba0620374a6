using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the Fensanix business object entity.
  /// </summary>
  [Serializable]
  public class TordeniaBusinessObjectLine : SboBusinessObject
  {
    /// <summary>
    /// Nullable so a line not yet saved has no key until the database assigns one.
    /// </summary>
    private int? m_internalKey;

    /// <summary>
    /// Gets or sets user defined field value with code 'InternalKey'.
    /// </summary>
    [SboColumnDefinitionAttribute("InternalKey", IsAutoIncrement = true, IsPrimaryKey = true, CanBeNull = false)]
    public int? InternalKey
    {
      get { return m_internalKey; }
      protected internal set { m_internalKey = value; }
    }
  }
}

using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the Fensanix Extra DB entity.
  /// </summary>
  [Serializable()]
  [SboTableDefinition("TORDENIA_EXDB")]
  [SboObjectType("TORDENIA_EXDB")]
  public class TordeniaExtraDb : TordeniaDataInternalKey
  {
    /// <summary>
    /// Plain field storage, so the value has no link to the DI API and the class can be serialized.
    /// </summary>
    private string m_extraDb;

    /// <summary>
    /// Gets or sets the Name of the external DataBase
    /// </summary>
    [SboColumnDefinitionAttribute("ExtraDb")]
    public string ExtraDb { get { return m_extraDb; } set { m_extraDb = value; } }
  }
}

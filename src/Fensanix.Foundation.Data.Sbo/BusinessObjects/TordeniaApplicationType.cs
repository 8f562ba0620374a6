/*
 * Declares a user-table master data entity on the TORDENIA_LOAT table and object type, served by
 * TordeniaApplicationTypeProvider with an extra true flag on its attribute.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the Fensanix application type entity.
  /// </summary>
  [SboObjectType("TORDENIA_LOAT")]
  [SboTableDefinition("TORDENIA_LOAT")]
  [SboBusinessObject(typeof(TordeniaApplicationTypeProvider), true)]
  public class TordeniaApplicationType : TordeniaUserTableMasterData
  {
    /// <summary>
    /// Adds no setup of its own, so all initial state comes from the TordeniaUserTableMasterData
    /// base.
    /// </summary>
    public TordeniaApplicationType()
    {

    }
  }
}

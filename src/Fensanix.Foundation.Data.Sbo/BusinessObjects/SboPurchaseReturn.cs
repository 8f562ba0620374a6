using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the SAP Business One Purchase Return entity.
  /// </summary>
  [SboBusinessObject(typeof(SboPurchaseReturnProvider))]
  public class SboPurchaseReturn : SboPurchaseReturn<SboPurchaseReturnLine>
  {

  }
}

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the SAP Business One Production Receipt entity.
  /// </summary>
  [SboBusinessObject(typeof(SboProductionReceiptProvider))]
  public class SboProductionReceipt : SboProductionReceipt<SboProductionReceiptLine>
  {
  }
}

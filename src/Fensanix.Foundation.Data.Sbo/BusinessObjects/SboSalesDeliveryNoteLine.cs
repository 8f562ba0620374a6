using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the SAP Business One Sales Delivery Note line entity.
  /// </summary>
  [SboTableDefinition("DLN1")]
  public class SboSalesDeliveryNoteLine : SboDocumentLine
  {
  
  }
}

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the SAP Business One Sales return line entity.
  /// </summary>
  [SboTableDefinition("RDN1")]
  public class SboSalesReturnLine : SboDocumentLine
  {

  }
}

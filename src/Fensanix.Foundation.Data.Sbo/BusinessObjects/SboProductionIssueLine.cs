using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the SAP Business One Production Issue line entity.
  /// </summary>
  [SboTableDefinition("IGE1")]
  public class SboProductionIssueLine : SboDocumentLine
  {
  }
}

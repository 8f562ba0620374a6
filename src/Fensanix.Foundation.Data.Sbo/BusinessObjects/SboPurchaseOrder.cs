using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   /// <summary>
   /// Purchase Order business object.
   /// </summary>
   [SboBusinessObject(typeof(SboPurchaseOrderProvider), false)]
   public class SboPurchaseOrder : Generics.SboPurchaseOrder<SboPurchaseOrderLine>
   {
   }
}

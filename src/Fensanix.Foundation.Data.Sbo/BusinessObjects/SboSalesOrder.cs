using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   #region Sales Order

   /// <summary>
   /// Sales Order business object.
   /// </summary>
   [SboBusinessObject(typeof(SboSalesOrderProvider), false)]
   public class SboSalesOrder : Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics.SboSalesOrder<SboSalesOrderLine>
   {
   }
   #endregion
}

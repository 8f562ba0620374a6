/*
 * Names the "TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED" view and one of its columns,
 * whose name "TordeniaWhsCode" matches the warehouse column used by the free-stock tables.
 */
using Fensanix.Sbo.Logex.Data.ViewObjects;
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
   public static class TordeniaOpenSalesOrdersWithStockNotDeliveredViewDefinition
   {
      public const string NAME = "TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED";
      public class Columns
      {
         public Columns()
         {
         }

         public class TordeniaWarehouseCode
         {
            public const string NAME = "TordeniaWhsCode";
 
            public TordeniaWarehouseCode()
            {
            }
         }
      }
   }
}

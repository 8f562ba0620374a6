/*
 * Constants for the SYROTO open sales orders view: the view name and its column names, grouped by
 * column, plus the integer codes the StockStatus column can hold.
 */
namespace Fensanix.Sbo.Logex.SYROTO.ViewObjects.Definitions.Views
{
    /// <summary>
    /// The column names here must match the names the robot reads from the view, such as DocEntry,
    /// TordeniaWhsCode and ObjType.
    /// </summary>
    internal class TordeniaOpenSalesOrdersWithStockStatusSYROTOViewDefinition
    {
        /// <summary>
        /// The view name as it is written in SQL.
        /// </summary>
        public const string NAME = "TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS";

        public class Columns
        {
            public class StockStatus
            {
                public const string NAME = "StockStatus";

                public class Values
                {
                    /// <summary>
                    /// The three StockStatus codes 1, 0 and -1, each named for a stock level and
                    /// whether partial delivery applies; code should compare against these
                    /// constants rather than literals.
                    /// </summary>
                    public const int NotEnoughStockAndNotPartial = 1;
                    public const int EnoughStockOrPartial = 0;
                    public const int ZeroStockAndNotPartial = -1;
                }
            }

            public class TordeniaWarehouseCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            public class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class DocDueDate
            {
                public const string NAME = "DocDueDate";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

        }
    }
}

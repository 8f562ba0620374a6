/*
 * Gives the column names of a sales order lines view as constants, so rows are read by name rather
 * than by position.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.ViewObjects.Definitions.Views
{
    public static class TordeniaPLPickListRobotSalesOrderLinesViewDefinition
    {
        public static class Columns
        {
            /// <summary>
            /// TordeniaWhsCode is the only warehouse column in this view; unlike the replenishment
            /// views, it has no SboWhsCode column.
            /// </summary>
            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            public static class Grouping
            {
                public const string NAME = "Grouping";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class ShipDate
            {
                public const string NAME = "ShipDate";
            }
        }
    }
}

/*
 * Names the view of sales order lines to close and its four columns; the PR-SOLTC extension
 * parameter defaults to this view name, and the setup program builds the view from the matching
 * embedded script.
 */
namespace Fensanix.Sbo.Logex.LanroNix.ViewObjects.Definitions.Views {

    /// <summary>
    /// The view that holds information about sales order lines to be closed
    /// </summary>
    public static class TordeniaSalesOrderLinesToCloseTT {
        public const string NAME = "TORDENIA_TT_SALES_ORDER_LINES_TO_CLOSE";
        public const string DESCR = "The sales order lines to close TT";

        public static class Columns {
            public static class DocEntry {
                public const string NAME = "DocEntry";
            }

            public static class DocNum {
                public const string NAME = "DocNum";
            }

            public static class LineNum {
                public const string NAME = "LineNum";
            }

            public static class WhsCode {
                public const string NAME = "WhsCode";
            }
        }
    }
}

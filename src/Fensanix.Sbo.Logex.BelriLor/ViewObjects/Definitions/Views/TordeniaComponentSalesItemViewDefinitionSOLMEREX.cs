/*
 * Gives the name and description of the component sales item view and its column names: component
 * line number and quantity, sales item code and line number, document entry, object type and
 * visible order.
 */
namespace Fensanix.Sbo.Logex.BelriLor.ViewObjects.Definitions.Views {

    public static class TordeniaComponentSalesItemViewDefinitionSOLMEREX {
        public const string NAME = "TORDENIA_COMPONENT_SALES_ITEM_SOLMEREX";
        public const string DESCR = "Component sales item view SOLMEREX";

        /// <summary>
        /// Each nested class exposes only the column's NAME, so code can refer to the view's
        /// columns through constants instead of repeating the strings.
        /// </summary>
        public static class Columns {
            public static class ComponentLineNum {
                public const string NAME = "ComponentLineNum";
            }

            public static class ComponentQuantity {
                public const string NAME = "ComponentQuantity";
            }

            public static class DocEntry {
                public const string NAME = "DocEntry";
            }

            public static class ObjType {
                public const string NAME = "ObjType";
            }

            public static class SalesItemItemCode {
                public const string NAME = "SalesItemItemCode";
            }

            public static class SalesItemLineNum {
                public const string NAME = "SalesItemLineNum";
            }

            public static class VisOrder {
                public const string NAME = "VisOrder";
            }
        }
    }
}

/*
 * Names the TORDENIA_COMPONENT_SALES_ITEM view and its seven columns as constants grouped under
 * Columns.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaComponentSalesItemViewDefinition
    {
        public const string NAME = "TORDENIA_COMPONENT_SALES_ITEM";
        public const string DESCR = "The Tordenia Component Sales item";

        public static class Columns
        {
            /// <summary>
            /// ComponentLineNum and SalesItemLineNum are two distinct line numbers in the same row.
            /// SalesItemItemCode and SalesItemLineNum share their names with the add sales delivery
            /// note view.
            /// </summary>
            public static class ComponentLineNum
            {
                public const string NAME = "ComponentLineNum";
            }

            public static class ComponentQuantity
            {
                public const string NAME = "ComponentQuantity";
            }

            /// <summary>
            /// DocEntry, ObjType and VisOrder appear as plain column names here, without the Sales
            /// prefix the add sales delivery note view uses for similar values.
            /// </summary>
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

            public static class SalesItemItemCode
            {
                public const string NAME = "SalesItemItemCode";
            }

            public static class SalesItemLineNum
            {
                public const string NAME = "SalesItemLineNum";
            }

            public static class VisOrder
            {
                public const string NAME = "VisOrder";
            }
        }

    }
}

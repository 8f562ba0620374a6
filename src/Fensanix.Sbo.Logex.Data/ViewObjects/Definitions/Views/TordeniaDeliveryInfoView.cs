/*
 * Names the TORDENIA_DELIVERY_INFO_LABEL view and its columns. The class name ends in View while
 * the view name ends in LABEL, so queries must use NAME, not the class name.
 */
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaDeliveryInfoView
    {
        public const string NAME = "TORDENIA_DELIVERY_INFO_LABEL";
        public const string DESCR = "The Tordenia Delivery Info for label view";

        public static class Columns
        {
            /// <summary>
            /// LogUnitIdentKey is the only key column defined here that does not carry the PO
            /// prefix.
            /// </summary>
            public static class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
            }

            /// <summary>
            /// PODocEntry and PONumber are separate columns, as are the three Supplier columns.
            /// ReceptionDate stands alone.
            /// </summary>
            public static class PODocEntry
            {
                public const string NAME = "PODocEntry";
            }

            public static class PONumber
            {
                public const string NAME = "PONumber";
            }

            public static class ReceptionDate
            {
                public const string NAME = "ReceptionDate";
            }

            public static class SupplierAddress
            {
                public const string NAME = "SupplierAddress";
            }

            public static class SupplierCode
            {
                public const string NAME = "SupplierCode";
            }

            public static class SupplierName
            {
                public const string NAME = "SupplierName";
            }
        }
    }
}

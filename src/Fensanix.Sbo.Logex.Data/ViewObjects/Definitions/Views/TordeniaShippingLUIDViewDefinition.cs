/*
 * Names the TORDENIA_SHIPPING_LUID view through NAME and a readable DESCR, and lists its column
 * names as nested constant classes under Columns. Nothing here runs, so both the view and each of
 * its fields can be referenced as constants.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views {
    public static class TordeniaShippingLUIDViewDefinition {
        public const string NAME = "TORDENIA_SHIPPING_LUID";
        public const string DESCR = "The Tordenia shipping luid";

        public static class Columns {
            public static class PickListEntry {
                public const string NAME = "PickListEntry";
            }

            /// <summary>
            /// SSCC and MasterSSCC form a pair of separate columns, as do LUID and MasterLuid
            /// below.
            /// </summary>
            public static class SSCC {
                public const string NAME = "SSCC";
            }

            public static class MasterSSCC {
                public const string NAME = "MasterSSCC";
            }

            public static class LUID {
                public const string NAME = "LUID";
            }

            /// <summary>
            /// The class name MasterLuid is mixed case, but its value is "MasterLUID", matching the
            /// casing of the LUID value.
            /// </summary>
            public static class MasterLuid {
                public const string NAME = "MasterLUID";
            }

            public static class CardCode {
                public const string NAME = "CardCode";
            }

            public static class CardName {
                public const string NAME = "CardName";
            }

            public static class ShipToAddress {
                public const string NAME = "ShipToAddress";
            }

            public static class RouteEntry {
                public const string NAME = "RouteEntry";
            }

            public static class WaveKey {
                public const string NAME = "WaveKey";
            }

            public static class Sequence {
                public const string NAME = "Sequence";
            }

            public static class StorLocCode {
                public const string NAME = "StorLocCode";
            }
        }
    }
}

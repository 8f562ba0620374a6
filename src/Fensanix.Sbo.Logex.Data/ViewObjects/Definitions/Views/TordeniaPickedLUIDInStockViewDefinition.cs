/*
 * Provides the view name, a description and the column names of the picked-LUID-in-stock view.
 * NAME follows the upper-case, underscore-separated form of the other named views. Each class name
 * equals its string except MasterLuid, which maps to MasterLUID.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaPickedLUIDInStockViewDefinition
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_PICKED_LUID_IN_STOCK";
        public const string DESCR = "The Tordenia picked luid in stock";

        public static class Columns
        {
            /// <summary>
            /// BaseEntry, BaseLine and BaseType appear here in the same form as in the packed-LUID
            /// view.
            /// </summary>
            public static class BaseEntry
            {
                public const string NAME = "BaseEntry";
            }

            public static class BaseLine
            {
                public const string NAME = "BaseLine";
            }

            public static class BaseType
            {
                public const string NAME = "BaseType";
            }

            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            public static class LUID
            {
                public const string NAME = "LUID";
            }

            /// <summary>
            /// The class is MasterLuid, but NAME holds MasterLUID, the same string used in the
            /// packed-LUID and picking views.
            /// </summary>
            public static class MasterLuid
            {
                public const string NAME = "MasterLUID";
            }

            public static class MasterSSCC
            {
                public const string NAME = "MasterSSCC";
            }

            /// <summary>
            /// Spelled PickListEntry here, whereas the packed-LUID and packing inventory views use
            /// PickListDocEntry.
            /// </summary>
            public static class PickListEntry
            {
                public const string NAME = "PickListEntry";
            }

            /// <summary>
            /// RouteEntry shares its string with the packed-LUID view, while the
            /// picking-by-customer view uses RouteKey instead.
            /// </summary>
            public static class RouteEntry
            {
                public const string NAME = "RouteEntry";
            }

            public static class SSCC
            {
                public const string NAME = "SSCC";
            }

            public static class Sequence
            {
                public const string NAME = "Sequence";
            }

            public static class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
            }

            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }
        }
    }
}

/*
 * Operation-type codes for document start/stop records, grouped under PickList so callers reach
 * them as PickList.Picking.VALUE and the like. Each VALUE is an upper-case string and DESCR is its
 * caption.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaDocStartStopOperationTypeColumnValues
    {
        public static class PickList
        {
            /// <summary>
            /// The longest codes, "BULK_SHIP" and "ZONE_PICK", are 9 characters, so any column
            /// holding these values must fit that length.
            /// </summary>
            public static class AdHocPicking
            {
                public const string VALUE = "AH_PICK";
                public const string DESCR = "Ad hoc Picking";
            }
            public static class BulkShip
            {
                public const string VALUE = "BULK_SHIP";
                public const string DESCR = "Bulk Ship";
            }
            public static class Pack
            {
                public const string VALUE = "PACK";
                public const string DESCR = "Packing";
            }
            /// <summary>
            /// "AH_PICK" and "ZONE_PICK" both end in this same "PICK" text, so a substring or
            /// suffix test on "PICK" would match all three picking codes.
            /// </summary>
            public static class Picking
            {
                public const string VALUE = "PICK";
                public const string DESCR = "Picking";
            }
            public static class Ship
            {
                public const string VALUE = "SHIP";
                public const string DESCR = "Ship";
            }
            public static class ZonePicking
            {
                public const string VALUE = "ZONE_PICK";
                public const string DESCR = "Zone Picking";
            }
        }
    }
}

/*
 * Names the columns of the picklists-and-proposals-without-route view, with no view NAME; every
 * class name equals its string. Apart from PickPackRemarks and TordeniaWhsCode, its columns have
 * the same strings as the route-lines-with-details view, which adds RouteDocEntry, RouteLineNum
 * and Sequence.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaPicklistsAndProposalsWithoutRouteViewDefinition
    {
        public static class Columns
        {
            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            public static class City
            {
                public const string NAME = "City";
            }

            public static class Country
            {
                public const string NAME = "Country";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            /// <summary>
            /// DocType is a column of its own. This class supplies only its name, not its allowed
            /// values.
            /// </summary>
            public static class DocType
            {
                public const string NAME = "DocType";
            }
            public static class NrOfLogUnits
            {
                public const string NAME = "NrOfLogUnits";
            }

            public static class PickListStatus
            {
                public const string NAME = "PickListStatus";
            }

            public static class PickPackRemarks
            {
                public const string NAME = "PickPackRemarks";
            }

            /// <summary>
            /// Uses the short TordeniaWhsCode form, not TordeniaWarehouseCode.
            /// </summary>
            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            /// <summary>
            /// ShippingID is written with an upper-case ID, and the string keeps that casing.
            /// </summary>
            public static class ShippingID
            {
                public const string NAME = "ShippingID";
            }

            public static class Street
            {
                public const string NAME = "Street";
            }

            public static class ZipCode
            {
                public const string NAME = "ZipCode";
            }
        }
    }
}

/*
 * Names the columns of the route-lines-with-details view, with no view NAME; every class name
 * equals its string. It shares eleven column strings with the picklists-without-route view and
 * adds RouteDocEntry, RouteLineNum and Sequence.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaRouteLinesWithDetailsViewDefinition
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

            /// <summary>
            /// DocEntry is a separate column from RouteDocEntry, and each row holds both.
            /// </summary>
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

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

            /// <summary>
            /// RouteDocEntry and RouteLineNum form an entry-and-line pair for the route.
            /// </summary>
            public static class RouteDocEntry
            {
                public const string NAME = "RouteDocEntry";
            }

            public static class RouteLineNum
            {
                public const string NAME = "RouteLineNum";
            }

            /// <summary>
            /// Sequence uses the same string as in the packed-LUID, picked-LUID and proposal lines
            /// views.
            /// </summary>
            public static class Sequence
            {
                public const string NAME = "Sequence";
            }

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

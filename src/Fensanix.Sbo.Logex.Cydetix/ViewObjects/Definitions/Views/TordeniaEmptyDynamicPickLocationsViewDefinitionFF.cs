/*
 * Holds, as constants, the name of one database view and the names of its four columns, each read
 * as Columns.X.NAME so every identifier is written in one place.
 */
namespace Fensanix.Sbo.Logex.Cydetix.ViewObjects.Definitions.Views
{
    public class TordeniaEmptyDynamicPickLocationsViewDefinitionFF
    {
        public const string NAME = "TORDENIA_EMPTY_DYNAMIC_PICK_LOCATION_FF";

        public TordeniaEmptyDynamicPickLocationsViewDefinitionFF() { }

        /// <summary>
        /// Each nested class holds only NAME; the column names use mixed case, unlike the
        /// upper-case view name.
        /// </summary>
        public static class Columns
        {
            public static class LocationCode
            {
                public const string NAME = "LocationCode";
            }
            public static class LocationName
            {
                public const string NAME = "LocationName";
            }
            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }
            public static class TordeniaWhsName
            {
                public const string NAME = "TordeniaWhsName";
            }

        }
    }
}

/*
 * Names the TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING view, whose only defined column is Code.
 * Columns.Code.NAME is the string to use when reading that value from the view.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaDisallowedLocationsForPickingViewDefinition
    {
        public const string NAME = "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING";
        public const string DESCR = "Disallowed locations for picking";

        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
            }
        }

    }
}

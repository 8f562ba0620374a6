/*
 * Pick-list ordering codes for route picking; each carries a Description attribute with readable
 * text.
 */
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaRoutePickingPickListOrderByCodes
    {
        /// <summary>
        /// The Description text is attached to the field and can be read through reflection; the
        /// stored value is the string constant.
        /// </summary>
        [Description("Order by priority, due date and doc entry")]
        public const string PRIORITY_DUEDATE_DOCENTRY = "Priority-DueDate-DocEntry";

        [Description("Order by sequence on route; forward")]
        public const string SEQUENCE_ON_ROUTE_FORWARD = "SequenceOnRouteForward";

        [Description("Order by sequence on route; reverse")]
        public const string SEQUENCE_ON_ROUTE_REVERSE = "SequenceOnRouteReverse";
    }
}

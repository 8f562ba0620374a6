using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Constants the pick list proposal helper names by their place in this class.
    /// </summary>
    public static partial class Constants
    {
        public static class SboConstants
        {
            /// <summary>
            /// The object type codes of the documents, as <see cref="SboObjectTypes"/> holds them;
            /// ProductionOrders is the code of a production order.
            /// </summary>
            public class DocTypeNumber : SboObjectTypes
            {
                public const string ProductionOrders = ProductionOrder;
            }
        }
    }
}

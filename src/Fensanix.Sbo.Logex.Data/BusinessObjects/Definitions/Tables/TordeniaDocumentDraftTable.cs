using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Data class for the table which contains Document drafts.
    /// </summary>
    public class TordeniaDocumentDraftTable  : SboDocumentDraftTable
    {
        
        #region columns

        /// <summary>
        /// Declared with "new" to extend the base draft columns. Code that reaches the base Columns
        /// type will not see ThreePLPeriod.
        /// </summary>
        new public class Columns : SboDocumentDraftTable.Columns
        {
            /// <summary>
            /// 3PL Period
            /// </summary>
            public static class ThreePLPeriod
            {
                /// <summary>
                /// The name of the object.
                /// </summary>
                public const string NAME = "U_TORDENIA_3PLP";

                /// <summary>
                /// Gets the description of the object.
                /// </summary>
                public const string DESCR = "3PL Period";

                /// <summary>
                /// Gets the type of the object data.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Date;
            }
        }
        #endregion
    }
}

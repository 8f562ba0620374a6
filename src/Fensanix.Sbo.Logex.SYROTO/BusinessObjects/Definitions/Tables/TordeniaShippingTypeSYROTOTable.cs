using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.SYROTO.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Defines the <see cref="TordeniaShippingTypeSYROTOTable" />
    /// </summary>
    public class TordeniaShippingTypeSYROTOTable : TordeniaShippingTypeTable
    {
        /// <summary>
        /// Defines the <see cref="Columns" />
        /// </summary>
        public new class Columns : TordeniaShippingTypeTable.Columns
        {
            /// <summary>
            /// Defines the <see cref="CreateDeliveryAutomatically" />
            /// </summary>
            public static class CreateDeliveryAutomatically
            {
                /// <summary>
                /// Defines the NAME
                /// </summary>
                public const string NAME = "U_TORDENIA_SYROTO_DEL";

                /// <summary>
                /// Defines the DESCR
                /// </summary>
                public const string DESCR = "Create SAP delivery from TORDENIA delivery automatically";

                /// <summary>
                /// Defines the TYPE
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Defines the SIZE
                /// </summary>
                public const int SIZE = 1;

                /// <summary>
                /// Defines the SUB_TYPE
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// These are the valid values for the uomToUse column value of the SBO_TORDENIA_ORDR and the BBO_TORDENIA_ORDR.
	/// </summary>
	public static class TordeniaUomToUseColumnValues
    {
        public static class PIECES_UOM1
        {
            /// <summary>
            /// Pieces and weight use the digits 1 and 2, but the combined option uses the letter A,
            /// so the values cannot be treated as numbers.
            /// </summary>
            public const string VALUE = "1";
			public const string DESCR = "Pieces (UOM1)";
        }

        public static class UOM1AndUOM2
        {
            /// <summary>
            /// A means both UOM1 and UOM2 are used at once.
            /// </summary>
            public const string VALUE = "A";
			public const string DESCR = "UOM1 and UOM2";
        }

        public static class WEIGHT_UOM2
        {
            public const string VALUE = "2";
			public const string DESCR = "Weight (UOM2)";
        }
    }
}

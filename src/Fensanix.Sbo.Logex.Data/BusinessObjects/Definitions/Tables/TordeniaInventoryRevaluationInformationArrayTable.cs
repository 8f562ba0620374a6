using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Adds the same price-by-weight field to the revaluation information lines. It uses the same
    /// U_TORDENIA_PRPW name as the batch and serial number line table.
    /// </summary>
    public class TordeniaInventoryRevaluationInformationArrayTable : SboInventoryRevaluationInformationArrayTable
    {
        public new class Columns : SboInventoryRevaluationInformationArrayTable.Columns
        {
            public static class PriceByWeight
            {
                public const string NAME = "U_TORDENIA_PRPW";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                /// <summary>
                /// RATE field; the subtype limits values to those greater than zero.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Rate;
                public const string DESCR = "Price by weight";
            }
        }
    }
}

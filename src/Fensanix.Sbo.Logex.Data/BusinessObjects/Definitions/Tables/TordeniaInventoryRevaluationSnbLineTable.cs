/*
 * Extends SboInventoryRevaluationSnbLineTable with one price-by-weight user field, declared only
 * as constants. Its U_TORDENIA_PRPW name, Float type and Rate sub type are the same as on the
 * revaluation information lines.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaInventoryRevaluationSnbLineTable : SboInventoryRevaluationSnbLineTable
    {
        public new class Columns : SboInventoryRevaluationSnbLineTable.Columns
        {
            public static class PriceByWeight
            {
                public const string NAME = "U_TORDENIA_PRPW";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Rate;
                public const string DESCR = "Price by weight";
            }
        }
    }
}

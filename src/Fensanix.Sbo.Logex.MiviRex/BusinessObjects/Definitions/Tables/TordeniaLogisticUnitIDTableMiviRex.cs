/*
 * Holds the TORDENIA_LUID table name and the name and description of its transport tracking field.
 * That field name, L&L_TrnspTrackID, has no U_ prefix, unlike the column names in the other table
 * classes here.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// TORDENIA_LUID Logistic Unit ID table
    /// </summary>
    public class TordeniaLogisticUnitIDTableMiviRex
    {
        public const string NAME = "TORDENIA_LUID";

        public class Columns
        {

            // Transport tracking UDF
            public class TrnspTrackID
            {
                public const string NAME = "L&L_TrnspTrackID";
                public const string DESCR = "Transport tracking ID";

            }
           
        }
    }
}

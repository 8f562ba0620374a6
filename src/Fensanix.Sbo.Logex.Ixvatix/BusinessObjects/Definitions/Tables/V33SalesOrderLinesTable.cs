/*
 * Extends the sales order line table definition with the column name of the blade swap user field.
 * Other column names come from the inherited Columns class.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Ixvatix.BusinessObjects.Definitions.Tables
{
    public class V33SalesOrderLinesTable : TordeniaSalesOrderLineTable
    {
        public class Columns : TordeniaSalesOrderTable.Columns
        {
            public static class BladeSwap
            {
                public const string NAME = "U_EVBERA_BLADE_SWAP";
            }
        }
    }
}

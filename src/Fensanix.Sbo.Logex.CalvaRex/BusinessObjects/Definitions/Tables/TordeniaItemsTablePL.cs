/*
 * Adds one user-defined field to the item table's columns, a nullable float of subtype Quantity
 * for a weight tolerance percentage, nested under a Columns class that inherits the base item
 * table's columns.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables
{
    public class TordeniaItemsTablePL : TordeniaItemTable
    {
        public class Columns : TordeniaItemTable.Columns
        {
            #region Custom user defined fields
            public static class WeightTolerancePercentage
            {
                public const string NAME = "U_TORDENIA_PL_WTOL";
                public const string DESCR = "Weight tolerance percentage";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
                /// <summary>
                /// The default is the string "0" while ISNULL is true, so the column accepts null
                /// yet starts at zero.
                /// </summary>
                public const string DEFAULT_VALUE = "0";
                public const bool ISNULL = true;
            }
            #endregion
        }
    }
}

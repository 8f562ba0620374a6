/*
 * Adds the live loading type column constants to the item table definition; TordeniaItemMilarex
 * reads and writes its field through the NAME constant.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.RennoVio.BusinessObjects.Definitions.Tables
{
    public class TordeniaItemTableMilarex : TordeniaItemTable
    {
        /// <summary>
        /// new hides the inherited Columns class, while deriving from it keeps the base column
        /// constants reachable through this one.
        /// </summary>
        public new class Columns : TordeniaItemTable.Columns
        {
            public static class LiveLoadingType
            {
                public const string NAME = "U_TORDENIA_KF_LLTY";
                public const string DESCR = "Live loading type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}

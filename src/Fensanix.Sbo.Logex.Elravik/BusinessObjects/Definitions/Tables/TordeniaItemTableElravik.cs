/*
 * Adds a Width column to the item table definition. The nested Columns class derives from the base
 * Columns, so the inherited column constants stay reachable through it. It is declared with new,
 * so it hides the base nested class when accessed through this table type.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Elravik.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// TordeniaItem table.
    /// </summary>
    public class TordeniaItemTableElravik : TordeniaItemTable
    {
        /// <summary>
        /// Columns in TordeniaItem table
        /// </summary>
        public new class Columns : TordeniaItemTable.Columns
        {
            /// <summary>
            /// Width column
            /// </summary>
            public static class Width
            {
                public const string NAME = "U_Width";
                public const string DESCR = "width";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
           
        }
    }
}

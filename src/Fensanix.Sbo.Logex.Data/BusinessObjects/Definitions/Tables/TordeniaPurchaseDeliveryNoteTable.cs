/*
 * Adds one flag column to SboPurchaseDeliveryNoteTable's definition. The Columns class hides the
 * base one and derives from it, so inherited columns stay reachable.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaPurchaseDeliveryNoteTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboPurchaseDeliveryNoteTable
    {
        #region Public Properties       

        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboPurchaseDeliveryNoteTable.Columns
        {
            public static class ExcludeFromThreePLCalculation
            {
                public const string NAME = "U_TORDENIA_EX3P";
                public const string DESCR = "Exclude from 3PL calculation?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// One-character flag; the default "N" fits SIZE 1.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
        } // Columns.

        #endregion
    } // Table.
} // Namespace.

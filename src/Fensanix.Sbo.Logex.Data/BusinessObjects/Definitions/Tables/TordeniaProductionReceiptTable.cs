/*
 * Adds a production run number and a production run quantity to SboProductionReceiptTable's
 * definition, through a Columns class that hides the base one and derives from it.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaProductionReceiptTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboProductionReceiptTable
    {
        #region Public Properties    

        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboProductionReceiptTable.Columns
        {

            /// <summary>
            /// Same name and type as ProductionRun in TordeniaProductionReceiptLineTable; keep the
            /// two in step.
            /// </summary>
            public static class ProductionRun
            {
                public const string NAME = "U_TORDENIA_PRDR";
                public const string DESCR = "The production run";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            public static class ProductionRunQuantity
            {
                public const string NAME = "U_TORDENIA_PRQY";
                public const string DESCR = "Production run quantity";
                public const SboFieldType TYPE = SboFieldType.Float;
                /// <summary>
                /// Float field with SIZE 0 and the Quantity subtype, unlike the Alpha fields, which
                /// give a character width.
                /// </summary>
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }
        } // Columns.

        #endregion Public Properties
    } // Table.
} // Namespace.

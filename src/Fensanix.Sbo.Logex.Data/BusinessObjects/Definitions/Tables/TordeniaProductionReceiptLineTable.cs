/*
 * Extends SboProductionReceiptLineTable's column definitions with receipt-line fields, through a
 * Columns class that hides and derives from the base one. Most added classes only fix a field name
 * and match the ones in TordeniaProductionIssueLineTable. The production batch, order doc entry,
 * order line number and run also give a description and Numeric type.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaProductionReceiptLineTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboProductionReceiptLineTable
    {
        #region Public Properties       
        
        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboProductionReceiptLineTable.Columns
        {
                       
            /// <summary>
            /// Name-only classes carry no type or size and serve only to refer to a field. Keep
            /// each string equal to its twin in TordeniaProductionIssueLineTable.
            /// </summary>
            public static class TordeniaBatchNumber1
            {
                public const string NAME = "U_TORDENIA_BATC";
            }

            public static class TordeniaQuantity
            {
                public const string NAME = "U_TORDENIA_QUAN";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "U_TORDENIA_BBDT";
            }

            public static class QualityStatusCode
            {
                public const string NAME = "U_TORDENIA_QYSC";
            }

            public static class StorageLocationCode
            {
                public const string NAME = "U_TORDENIA_LOCO";
            }

            public static class ReasonCode
            {
                public const string NAME = "U_TORDENIA_RSNC";
            }

            public static class ReasonFreeText
            {
                public const string NAME = "U_TORDENIA_UFTX";
            }

            public static class ProductionBatch
            {
                public const string NAME = "U_TORDENIA_PRDB";
                public const string DESCR = "The Production batch";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            /// <summary>
            /// Like the other Numeric fields in this class, it declares only NAME, DESCR and TYPE,
            /// with no SIZE or SUB_TYPE.
            /// </summary>
            public static class ProductionOrderDocEntry
            {
                public const string NAME = "U_TORDENIA_PRDE";
                public const string DESCR = "The PRD doc entry";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            /// <summary>
            /// Declared the same way as ProductionOrderDocEntry: a Numeric field with no width or
            /// subtype.
            /// </summary>
            public static class ProductionOrderLineNum
            {
                public const string NAME = "U_TORDENIA_PRDL";
                public const string DESCR = "The PRD line num";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            /// <summary>
            /// Shares the name U_TORDENIA_PRDR and the Numeric type with ProductionRun in
            /// TordeniaProductionReceiptTable, so the header and line fields are defined alike.
            /// </summary>
            public static class ProductionRun
            {
                public const string NAME = "U_TORDENIA_PRDR";
                public const string DESCR = "The production run";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            public static class LogisticUnitIdentificationKey
            {
                public const string NAME = "U_TORDENIA_LUID";
            }
        } // Columns.

        #endregion
    } // Table.
} // Namespace.

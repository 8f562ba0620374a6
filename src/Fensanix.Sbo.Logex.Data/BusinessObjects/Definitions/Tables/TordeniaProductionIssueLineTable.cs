/*
 * Extends SboProductionIssueLineTable's column definitions with line-level fields. The derived
 * Columns class hides the base one and inherits its members, so callers reach base and added
 * fields through one name. Only IsWaste and ProductionBatch carry descriptions and types; the
 * other added classes fix just the field name.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaProductionIssueLineTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboProductionIssueLineTable
    {
        #region Public Properties       
        
        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboProductionIssueLineTable.Columns
        {
            /// <summary>
            /// One-character flag whose DEFAULT_VALUE "N" fits SIZE 1.
            /// </summary>
            public static class IsWaste
            {
                public const string NAME = "U_TORDENIA_ISWA";
                public const string DESCR = "Is waste?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
                        
            /// <summary>
            /// The name-only classes from here on carry no DESCR, TYPE or SIZE, so they serve only
            /// to refer to a field by its name. The same strings appear in
            /// TordeniaProductionReceiptLineTable, and the batch and best-before date names also
            /// appear in TordeniaSalesOrderLineTable, so a rename must be matched there.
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

            /// <summary>
            /// Same name and Numeric type as ProductionBatch in TordeniaProductionReceiptLineTable.
            /// </summary>
            public static class ProductionBatch
            {
                public const string NAME = "U_TORDENIA_PRDB";
                public const string DESCR = "The Production batch";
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

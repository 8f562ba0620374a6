/*
 * Describes the user fields added to stock transfer lines in "WTR1". Columns derives from
 * SboStockTransferRequestLineTable.Columns, so the inherited standard columns are those of that
 * class, while the table name given here is WTR1. The nested classes add batch, quantity, quality
 * status, storage location, logistic unit, reason and base-document fields. Some carry only a
 * NAME; the rest carry a full definition.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaStockTransferLineTable
    {
        public const string NAME = "WTR1";

        public class Columns : SboStockTransferRequestLineTable.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// BestBeforeDate and TordeniaBatchNumber1 use the same stored names as BestBeforeDate
            /// and TordeniaBatchNumber on the purchase order line, although the batch class is
            /// named differently here.
            /// </summary>
            public static class BestBeforeDate
            {
                public const string NAME = "U_TORDENIA_BBDT";
            }

            /// <summary>
            /// The master and source logistic unit keys are both Memo fields of 254 characters and
            /// differ only in "MLUI" versus "SLUI".
            /// </summary>
            public static class MasterLogisticUnitIdentificationKey
            {
                public const string NAME = "U_TORDENIA_MLUI";
                public const string DESCR = "The master LUID";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The purchase order line inherits its base entry, line and type from
            /// TordeniaDocumentLineColumns, but this table declares its own copies: Numeric 11,
            /// Numeric 11 and Alpha 20. A change to the shared definition does not reach these
            /// three classes, so they have to be kept in step by hand.
            /// </summary>
            public static class TordeniaBaseEntry
            {
                public const string NAME = "U_TORDENIA_BAEN";
                public const string DESCR = "The tordenia base entry";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class TordeniaBaseLine
            {
                public const string NAME = "U_TORDENIA_BALI";
                public const string DESCR = "The tordenia base line";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class TordeniaBaseType
            {
                public const string NAME = "U_TORDENIA_BATY";
                public const string DESCR = "The tordenia base type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class TordeniaBatchNumber1
            {
                public const string NAME = "U_TORDENIA_BATC";
            }

            /// <summary>
            /// TordeniaQuantity, QualityStatusCode and StorageLocationCode carry only NAME. Their
            /// Source* counterparts below carry a full Memo definition.
            /// </summary>
            public static class TordeniaQuantity
            {
                public const string NAME = "U_TORDENIA_QUAN";
            }

            public static class QualityStatusCode
            {
                public const string NAME = "U_TORDENIA_QYSC";
            }
            
            /// <summary>
            /// Holds a code from TORDENIA_REAS, so SIZE 8 has to stay at least as long as the longest
            /// code there.
            /// </summary>
            public static class ReasonCode
            {
                public const string NAME = "U_TORDENIA_RSNC";
                public const string DESCR = "Reason code. Reference to TORDENIA_REAS.Code.";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// ReasonFreeText is Alpha 254, while the source codes below are Memo 254: the same
            /// length but a different field type.
            /// </summary>
            public static class ReasonFreeText
            {
                public const string NAME = "U_TORDENIA_UFTX";
                public const string DESCR = "The reason's extra information";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            

            /// <summary>
            /// ReasonLocationCode is Alpha with SIZE 50, narrower than the Memo 254 used for the
            /// source storage location code.
            /// </summary>
            public static class ReasonLocationCode
            {
                public const string NAME = "U_TORDENIA_RLCO";
                public const string DESCR = "The reason location code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class SourceLogisticUnitIdentificationKey
            {
                public const string NAME = "U_TORDENIA_SLUI";
                public const string DESCR = "The source LUID";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// SourceQualityStatusCode and SourceStorageLocationCode are the only fields in this
            /// class that add LONG_DESCR next to DESCR.
            /// </summary>
            public static class SourceQualityStatusCode
            {
                public const string NAME = "U_TORDENIA_SQSC";
                public const string DESCR = "Source quality status code";
                public const string LONG_DESCR = "The source quality status code";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class SourceStorageLocationCode
            {
                public const string NAME = "U_TORDENIA_SLOC";
                public const string DESCR = "Source Storage location code";
                public const string LONG_DESCR = "The source storage location code";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class StorageLocationCode
            {
                public const string NAME = "U_TORDENIA_LOCO";
            }
        }
    }
}

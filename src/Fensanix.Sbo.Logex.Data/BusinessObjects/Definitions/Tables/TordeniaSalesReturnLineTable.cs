/*
 * Declares user-defined field names for the sales return line table under a Columns class that
 * derives from the base table's Columns. Five of the field classes carry only a NAME, so code
 * using them gets a column name but no type, size or description from this file. The reason code
 * and reason free-text classes define a full field with a description, Alpha type, size and
 * subtype.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    public class TordeniaSalesReturnLineTable : SboSalesReturnLineTable {

        public class Columns : SboSalesReturnLineTable.Columns {
            public Columns() {

            }

            /// <summary>
            /// Gives only the column name; its type and size are not declared in this class.
            /// </summary>
            public static class BestBeforeDate {
                public const string NAME = "U_TORDENIA_BBDT";
            }

            public static class TordeniaBatchNumber1 {
                public const string NAME = "U_TORDENIA_BATC";
            }

            public static class TordeniaQuantity {
                public const string NAME = "U_TORDENIA_QUAN";
            }

            public static class QualityStatusCode {
                public const string NAME = "U_TORDENIA_QYSC";
            }

            /// <summary>
            /// Holds a code from TORDENIA_REAS, which is why it is 8 characters wide; a longer value
            /// does not fit.
            /// </summary>
            public static class ReasonCode {
                public const string NAME = "U_TORDENIA_RSNC";
                public const string DESCR = "Reason code. Reference to TORDENIA_REAS.Code.";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Alpha field of 254 characters that holds extra text alongside the 8-character reason
            /// code.
            /// </summary>
            public static class ReasonFreeText {
                public const string NAME = "U_TORDENIA_UFTX";
                public const string DESCR = "The reason's extra information";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Like the other name-only classes, it gives just the column name for the storage
            /// location.
            /// </summary>
            public static class StorageLocationCode {
                public const string NAME = "U_TORDENIA_LOCO";
            }
        }
    }
}

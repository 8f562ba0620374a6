/*
 * Names columns of RPD1, SAP Business One's goods return line table. DocEntry and
 * StorageLocationCode carry only a name. The two reason columns also declare a field type, size
 * and subtype, the attributes of a user-defined field.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPurchaseReturnLineTable
    {
        public const string NAME = "RPD1";

        public static class Columns
        {
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class ReasonCode
            {
                /// <summary>
                /// An alphanumeric field of 8 characters, so a TORDENIA_REAS code longer than 8
                /// characters cannot be stored.
                /// </summary>
                public const string NAME = "U_TORDENIA_RSNC";
                public const string DESCR = "Reason code. Reference to TORDENIA_REAS.Code.";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Alpha with size 254, for free text that goes with the code in ReasonCode.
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
            /// Uses the same U_TORDENIA_LOCO name as the credit memo and delivery line tables.
            /// </summary>
            public static class StorageLocationCode
            {
                public const string NAME = "U_TORDENIA_LOCO";
            }
        }
    }
}

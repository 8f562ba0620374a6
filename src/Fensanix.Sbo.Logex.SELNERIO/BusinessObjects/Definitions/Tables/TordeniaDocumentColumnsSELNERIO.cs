/*
 * Defines, as constants, the name, descriptions, field type, size and subtype of four user fields
 * used on documents, on top of the inherited document column definitions. The setup program takes
 * the three count fields' names from here when it adds them to ODLN. It repeats the hide flag's
 * values as literals when it adds that field to OPOR, so edits here must be matched there.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions.Tables
{
    public class TordeniaDocumentColumnsSELNERIO : TordeniaDocumentColumns
    {
        public static class HidePurchasePopUp
        {
            public const string NAME = @"U_TORDENIA_SELNERIO_HPPU";
            public const string DESCR = @"Verberg aankoop voorstellen";
            public const string LONG_DESCR = @"Verberg aankoop voorstellen";
            public const SboFieldType TYPE = SboFieldType.Alpha;
            public const int SIZE = 1;
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

            /// <summary>
            /// Only the hide flag has a default; "N" fits the one-character size and matches the
            /// default the setup gives the same field.
            /// </summary>
            public const string DEFAULT_VALUE = "N";
        }

        public static class NumberOfColli
        {
            public const string NAME = @"U_TORDENIA_SELNERIO_NCOL";
            public const string DESCR = @"Aantal collie";
            public const string LONG_DESCR = @"Aantal collie";
            public const SboFieldType TYPE = SboFieldType.Numeric;
            /// <summary>
            /// All three count fields are Numeric with size 11 and no subtype.
            /// </summary>
            public const int SIZE = 11;
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        public static class NumberOfHalfPallets
        {
            public const string NAME = @"U_TORDENIA_SELNERIO_NHPA";
            public const string DESCR = @"Aantal halve palletten";
            public const string LONG_DESCR = @"Aantal halve palletten";
            public const SboFieldType TYPE = SboFieldType.Numeric;
            public const int SIZE = 11;
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        public static class NumberOfPallets
        {
            public const string NAME = @"U_TORDENIA_SELNERIO_NPAL";
            public const string DESCR = @"Aantal palletten";
            public const string LONG_DESCR = @"Aantal palletten";
            public const SboFieldType TYPE = SboFieldType.Numeric;
            public const int SIZE = 11;
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        public TordeniaDocumentColumnsSELNERIO()
        {
        }
    }
}

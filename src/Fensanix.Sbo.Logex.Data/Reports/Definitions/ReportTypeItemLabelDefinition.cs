/*
 * Holds the parameter names for item label reports, with one nested class per parameter. Each
 * class has an @-prefixed camel-case NAME and a P_-prefixed upper-case NAME_HANA. All values are
 * const, so C# copies them into every assembly that uses them, and a changed value needs those
 * assemblies rebuilt.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeItemLabelDefinition
    {
        /// <summary>
        /// Nested static classes give call sites a path such as Parameters.Quantity.NAME. A new
        /// parameter needs a new class carrying both constants.
        /// </summary>
        public static class Parameters
        {
            public static class BatchNumber
            {
                public const string NAME = "@batchNumber";
                public const string NAME_HANA = "P_BATCHNUMBER";
            }

            /// <summary>
            /// BatchNumber2 is a separate parameter from BatchNumber, with its own pair of names.
            /// </summary>
            public static class BatchNumber2
            {
                public const string NAME = "@batchNumber2";
                public const string NAME_HANA = "P_BATCHNUMBER2";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "@bestBeforeDate";
                public const string NAME_HANA = "P_BESTBEFOREDATE";
            }

            public static class DocEntry
            {
                public const string NAME = "@docEntry";
                public const string NAME_HANA = "P_DOCENTRY";
            }

            public static class DocType
            {
                public const string NAME = "@docType";
                public const string NAME_HANA = "P_DOCTYPE";
            }

            public static class ItemCode
            {
                public const string NAME = "@itemCode";
                public const string NAME_HANA = "P_ITEMCODE";
            }

            public static class LineNum
            {
                public const string NAME = "@lineNum";
                public const string NAME_HANA = "P_LINENUM";
            }

            public static class PackagingTypeCode
            {
                public const string NAME = "@packagingTypeCode";
                public const string NAME_HANA = "P_PACKAGINGTYPECODE";
            }

            public static class Quantity
            {
                public const string NAME = "@quantity";
                public const string NAME_HANA = "P_QUANTITY";
            }

            public static class SerialNumber
            {
                public const string NAME = "@serialNumber";
                public const string NAME_HANA = "P_SERIALNUMBER";
            }

            public static class UOM
            {
                public const string NAME = "@uom";
                public const string NAME_HANA = "P_UOM";
            }

            public static class Weight
            {
                public const string NAME = "@weight";
                public const string NAME_HANA = "P_WEIGHT";
            }

            public static class WeightUom
            {
                public const string NAME = "@weightUom";
                public const string NAME_HANA = "P_WEIGHTUOM";
            }
        }
    }
}

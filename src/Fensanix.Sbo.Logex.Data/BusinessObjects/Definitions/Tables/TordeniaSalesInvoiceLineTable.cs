/*
 * Extends the base sales invoice line definition with the added line fields. Eight nested classes
 * derive from the shared TordeniaDocumentLineColumns types and add only an empty constructor, so
 * their constants come from those shared types, and changes belong there. The remaining static
 * classes give only a NAME, for fields the add-on reads.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaSalesInvoiceLineTable : SboSalesInvoiceLineTable
    {
        public TordeniaSalesInvoiceLineTable()
            : base()
        {
        }

        /// <summary>
        /// Hides the base Columns name while deriving from it, so
        /// TordeniaSalesInvoiceLineTable.Columns reaches both the base line columns and those
        /// below.
        /// </summary>
        public new class Columns : SboSalesInvoiceLineTable.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// Must stay a non-static class, since a static class cannot derive from a base. Any
            /// NAME or other constant is inherited from the base type.
            /// </summary>
            public class BatchAttributeCode1 : TordeniaDocumentLineColumns.BatchAttributeCode1
            {
                public BatchAttributeCode1()
                    : base()
                {
                }
            }

            /// <summary>
            /// The batch attribute value.
            /// </summary>
            public class BatchAttributeValue1 : TordeniaDocumentLineColumns.BatchAttributeValue1
            {
                public BatchAttributeValue1()
                    : base()
                {
                }
            }

            public class BatchAttributeCode2 : TordeniaDocumentLineColumns.BatchAttributeCode2
            {
                public BatchAttributeCode2()
                    : base()
                {
                }
            }

            /// <summary>
            /// The batch attribute value.
            /// </summary>
            public class BatchAttributeValue2 : TordeniaDocumentLineColumns.BatchAttributeValue2
            {
                public BatchAttributeValue2()
                    : base()
                {
                }
            }

            public class BatchAttributeCode3 : TordeniaDocumentLineColumns.BatchAttributeCode3
            {
                public BatchAttributeCode3()
                    : base()
                {
                }
            }

            /// <summary>
            /// The batch attribute value.
            /// </summary>
            public class BatchAttributeValue3 : TordeniaDocumentLineColumns.BatchAttributeValue3
            {
                public BatchAttributeValue3()
                    : base()
                {
                }
            }

            /// <summary>
            /// Also an empty wrapper; the field details live in the shared base.
            /// </summary>
            public class MinimumQuantityUom2Required : TordeniaDocumentLineColumns.MinimumQuantityUom2Required
            {
                public MinimumQuantityUom2Required()
                    : base()
                {
                }
            }

            public class ShelfLife : TordeniaDocumentLineColumns.ShelfLife
            {
                public ShelfLife()
                    : base()
                {
                }
            }

            /// <summary>
            /// These static classes carry only NAME, with no type, size or default. They supply the
            /// field name for reading and nothing needed to create the field.
            /// </summary>
            public static class AllowMultipleBatches
            {
                public const string NAME = "U_TORDENIA_AMBA";
            }

            public static class PackagingType
            {
                public const string NAME = "U_TORDENIA_PATY";
            }

            public static class PackagingTypeQuantity
            {
                public const string NAME = "U_TORDENIA_PATQ";
            }

            public static class ReasonFreeText
            {
                public const string NAME = "U_TORDENIA_UFTX";
            }

            public static class ShippingQualityOption
            {
                public const string NAME = "U_TORDENIA_SQOP";
            }

            /// <summary>
            /// AllowMultipleBatches, ReasonFreeText and SupplierPalletNumber use the same stored
            /// names as on the sales credit note line table, so a rename has to be made in both.
            /// </summary>
            public static class SupplierPalletNumber
            {
                public const string NAME = "U_TORDENIA_SPNR";
            }
        }
    }
}

/*
 * Extends SboSalesOrderLineTable's column definitions with sales order line fields. The Columns
 * class hides the base one and derives from it. Some of its members are empty subclasses of
 * TordeniaDocumentLineColumns types; the rest are static classes that fix only a field name.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaSalesOrderLineTable : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboSalesOrderLineTable
    {
        #region Public Properties       

        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboSalesOrderLineTable.Columns
        {
            /// <summary>
            /// These empty subclasses add nothing of their own. Because C# resolves static members
            /// through a derived type name, any constant declared on the matching
            /// TordeniaDocumentLineColumns class is read through this nested name. Those
            /// definitions therefore live in one place.
            /// </summary>
            public class BatchAttributeCode1 : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.BatchAttributeCode1 { }
            public class BatchAttributeValue1 : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.BatchAttributeValue1 { }
            public class BatchAttributeCode2 : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.BatchAttributeCode2 { }
            public class BatchAttributeValue2 : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.BatchAttributeValue2 { }
            public class BatchAttributeCode3 : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.BatchAttributeCode3 { }
            public class BatchAttributeValue3 : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.BatchAttributeValue3 { }
            public class MinimumQuantityUom2Required : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.MinimumQuantityUom2Required { }
            public class FreeStock : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.FreeStock { }
            public class ShelfLife : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaDocumentLineColumns.ShelfLife { }

            /// <summary>
            /// Name-only classes carry no type, size or description and serve only to refer to a
            /// field by its name.
            /// </summary>
            public static class AllowMultipleBatches
            {
                public const string NAME = "U_TORDENIA_AMBA";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "U_TORDENIA_BBDT";
            }
            public static class PackagingType
            {
                public const string NAME = "U_TORDENIA_PATY";
            }
            public static class PackagingTypeQuantity
            {
                public const string NAME = "U_TORDENIA_PATQ";
            }
            /// <summary>
            /// U_TORDENIA_BATC and U_TORDENIA_BBDT match the batch and best-before date names in
            /// the production issue and receipt line tables. The second batch field uses
            /// U_TORDENIA_BAT2 instead.
            /// </summary>
            public static class TordeniaBatchNumber1
            {
                public const string NAME = "U_TORDENIA_BATC";
            }
            public static class TordeniaBatchNumber2
            {
                public const string NAME = "U_TORDENIA_BAT2";
            }
            public static class ShippingQualityOption
            {
                public const string NAME = "U_TORDENIA_SQOP";
            }
            public static class SupplierPalletNumber
            {
                public const string NAME = "U_TORDENIA_SPNR";
            }
        }
        #endregion
    }
}

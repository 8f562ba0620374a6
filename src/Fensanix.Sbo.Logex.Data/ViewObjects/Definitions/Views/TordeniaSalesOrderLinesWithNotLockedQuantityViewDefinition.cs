/*
 * Holds the column names of a sales-order-line view as string constants, one nested static class
 * per column under Columns, so callers write
 * TordeniaSalesOrderLinesWithNotLockedQuantityViewDefinition.Columns.X.NAME instead of a literal.
 * There is no logic, shared state or call order. Unlike some sibling definitions, it declares no
 * view-level NAME or DESCR, only columns. Every value is a const, so the compiler copies it into
 * each assembly that uses it, and changing one means rebuilding those callers.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views {
    public static class TordeniaSalesOrderLinesWithNotLockedQuantityViewDefinition {
        
        /// <summary>
        /// Each column class holds exactly one member, NAME. The class name is what code refers to
        /// and NAME is the string value, and in several classes below the two differ.
        /// </summary>
        public static class Columns {

            public static class DocEntry {

                public const string NAME = "DocEntry";
            }

            /// <summary>
            /// The class is called ObjectType but its value is the shortened "ObjType", so any
            /// comparison by text must go through NAME rather than the class name.
            /// </summary>
            public static class ObjectType {
                
                public const string NAME = "ObjType";
            }

            public static class CardCode {

                public const string NAME = "CardCode";
            }

            public static class CardName {

                public const string NAME = "CardName";
            }

            public static class DocNum {

                public const string NAME = "DocNum";
            }

            public static class LineNum {

                public const string NAME = "LineNum";
            }

            public static class TreeType {
                
                public const string NAME = "TreeType";
            }

            public static class TreeRootLineNum {
                
                public const string NAME = "TreeRootLineNum";
            }

            public static class TreeItemQuantity {
                
                public const string NAME = "TreeItemQuantity";
            }

            public static class ItemCode {
                
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// The value is spelled "Dscription", which differs from the class name Description.
            /// Keep it exactly as written, since any change alters the string every caller
            /// receives.
            /// </summary>
            public static class Description {
                
                public const string NAME = "Dscription";
            }

            public static class Uom {

                public const string NAME = "Uom";
            }

            /// <summary>
            /// Part supply comes as two columns with separate names, one for the header and one for
            /// the line.
            /// </summary>
            public static class PartSupplyOnHeader {

                public const string NAME = "PartSupplyOnHeader";
            }

            public static class PartSupplyOnLine {

                public const string NAME = "PartSupplyOnLine";
            }

            public static class IsCustomerCollect {

                public const string NAME = "IsCustomerCollect";
            }

            public static class PickListType {

                public const string NAME = "PickListType";
            }

            /// <summary>
            /// A second pick list type column is kept apart from PickListType, under its own name.
            /// </summary>
            public static class PickListTypeOnBusinessPartner {

                public const string NAME = "PickListTypeOnBusinessPartner";
            }

            public static class TrnsCode {

                public const string NAME = "TrnsCode";
            }

            /// <summary>
            /// The class name NotLockedQuantity is abbreviated in its value to "NotLockedQty".
            /// </summary>
            public static class NotLockedQuantity {

                public const string NAME = "NotLockedQty";
            }

            /// <summary>
            /// The due date is spread over four separate constants: DocDueDate here, DocDueDateHour
            /// and DocDueDateMinute next, and DocDueDateAMPM further down.
            /// </summary>
            public static class DocDueDate {

                public const string NAME = "DocDueDate";
            }

            public static class DocDueDateHour {

                public const string NAME = "DocDueDateHour";
            }

            public static class DocDueDateMinute {

                public const string NAME = "DocDueDateMinute";
            }

            /// <summary>
            /// The class names carry a SplitPickList prefix that the values drop. This one yields
            /// "FullPalletPickListType" and the next yields "ItemPickPickListType".
            /// </summary>
            public static class SplitPickListFullPalletPickListType {

                public const string NAME = "FullPalletPickListType";
            }

            public static class SplitPickListItemPickPickListType {

                public const string NAME = "ItemPickPickListType";
            }

            public static class SupplierPalletNumber {

                public const string NAME = "SupplierPalletNumber";
            }

            public static class BatchNumber {

                public const string NAME = "BatchNumber";
            }

            /// <summary>
            /// Batch attributes come as three numbered code/value pairs, and the same digit ties
            /// each code to its value, for example BatchAttributeCode2 with BatchAttributeValue2.
            /// </summary>
            public static class BatchAttributeCode1 {

                public const string NAME = "BatchAttributeCode1";
            }

            public static class BatchAttributeValue1 {

                public const string NAME = "BatchAttributeValue1";
            }

            public static class BatchAttributeCode2 {

                public const string NAME = "BatchAttributeCode2";
            }

            public static class BatchAttributeValue2 {

                public const string NAME = "BatchAttributeValue2";
            }

            public static class BatchAttributeCode3 {

                public const string NAME = "BatchAttributeCode3";
            }

            public static class BatchAttributeValue3 {

                public const string NAME = "BatchAttributeValue3";
            }

            /// <summary>
            /// Item pick type and split-on-item pick type each appear twice. The unsuffixed class
            /// is the first column and the "2" class is a separate second column.
            /// </summary>
            public static class ItemPickType {

                public const string NAME = "ItemPickType";
            }

            public static class ItemPickType2 {

                public const string NAME = "ItemPickType2";
            }

            public static class SplitOnItemPickType {

                public const string NAME = "SplitOnItemPickType";
            }

            public static class SplitOnItemPickType2 {

                public const string NAME = "SplitOnItemPickType2";
            }

            /// <summary>
            /// This column and QuantityPerUom below, like the earlier PackagingType and
            /// PackagingTypeQuantity pair, carry unit-of-measure related values as plain column
            /// names.
            /// </summary>
            public static class MinimumQuantityUom2Required {

                public const string NAME = "MinimumQuantityUom2Required";
            }

            public static class QuantityPerUom {

                public const string NAME = "QuantityPerUom";
            }

            public static class ShelfLifeOverride {

                public const string NAME = "ShelfLifeOverride";
            }

            public static class DocDueDateAMPM {

                public const string NAME = "DocDueDateAMPM";
            }

            public static class ShippingQualityOption {

                public const string NAME = "ShippingQualityOption";
            }

            public static class PackagingType {

                public const string NAME = "PackagingType";
            }

            public static class PackagingTypeQuantity {

                public const string NAME = "PackagingTypeQuantity";
            }

            public static class SboWhsCode {

                public const string NAME = "SboWhsCode";
            }

            public static class PickPackRemarks {

                public const string NAME = "PickPackRemarks";
            }

            public static class IsSampleOrder {

                public const string NAME = "IsSampleOrder";
            }

            /// <summary>
            /// Ship-to data is split over three columns: a code, an address and a country code.
            /// </summary>
            public static class ShipToCode {

                public const string NAME = "ShipToCode";
            }

            public static class ShipToAddress {

                public const string NAME = "ShipToAddress";
            }

            public static class ShipToCountryCode {

                public const string NAME = "ShipToCountryCode";
            }

            public static class AllowMultipleBatches {

                public const string NAME = "AllowMultipleBatches";
            }

            public static class AutomaticShipping {

                public const string NAME = "AutomaticShipping";
            }
        }

    }
}

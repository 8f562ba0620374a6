/*
 * Key names for an interface document line, each a nested class under Columns with a NAME key and
 * a DESCR label. The line points back to its source through BaseType, BaseDocNum and BaseLine. It
 * carries item, quantity, unit, price, discount, VAT and warehouse fields. It nests
 * TordeniaDocumentLine entries for stock details such as batch, SSCC, storage location and expiry
 * date. NAME matches DefaultDocument.Columns.DocumentLine.NAME.
 */
namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing.Definitions
{
    public static class DefaultDocumentLine
    {
        /// <summary>
        /// Each document line can hold its own list of stock lines under TordeniaDocumentLineList.
        /// </summary>
        public const string NAME = "DocumentLine";
        public const string DESCR = "Document line";
        /// <summary>
        /// This is the list key under a line, and its entries use the element name
        /// Columns.TordeniaDocumentLine.NAME.
        /// </summary>
        public const string TORDENIA_DOCUMENT_LINE_LIST = "TordeniaDocumentLineList";

        public static class Columns
        {
            /// <summary>
            /// BaseDocNum, BaseLine and BaseType together point at one line of a base document. All
            /// three are only keys here, with no type or size.
            /// </summary>
            public static class BaseDocNum
            {
                public const string NAME = "BaseDocNum";
                public const string DESCR = "Base document number";
            }
            public static class BaseLine
            {
                public const string NAME = "BaseLine";
                public const string DESCR = "Base line";
            }
            public static class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "Base type";
            }
            public static class DiscountPercent
            {
                public const string NAME = "DiscountPercent";
                public const string DESCR = "Discount percent";
            }
            public static class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Item code";
            }
            public static class ItemDescription
            {
                public const string NAME = "ItemDescription";
                public const string DESCR = "Item description";
            }
            public static class LineNumber
            {
                public const string NAME = "LineNumber";
                public const string DESCR = "Line number";
            }
            public static class LineTotal
            {
                public const string NAME = "LineTotal";
                public const string DESCR = "Line total";
            }
			public static class LineVAT
			{
				public const string NAME = "LineVAT";
				public const string DESCR = "Line VAT";
			}
            /// <summary>
            /// The constants here repeat the names in DefaultTordeniaDocumentLine.Columns, so both must
            /// stay in step.
            /// </summary>
            public static class TordeniaDocumentLine
            {
                /// <summary>
                /// Unlike the other column classes, this one also holds the keys of its child
                /// fields as QUANTITY, QUALITY_STATUS_CODE, SSCC, STORAGE_LOCATION_CODE,
                /// BATCH_NUMBER, BATCH_NUMBER2 and EXPIRY_DATE, so nested stock lines can be read
                /// through this class alone.
                /// </summary>
                public const string NAME = "TordeniaDocumentLine";
                public const string DESCR = "Fensanix document line";
                public const string QUANTITY = "Quantity";
                public const string QUALITY_STATUS_CODE = "QualityStatusCode";
                public const string SSCC = "SSCC";
                public const string STORAGE_LOCATION_CODE = "StorageLocationCode";
                public const string BATCH_NUMBER = "BatchNumber";
                public const string BATCH_NUMBER2 = "BatchNumber2";
                public const string EXPIRY_DATE = "ExpiryDate";
            }
            /// <summary>
            /// PriceBeforeDiscount is the only column with no DESCR. Its key "PriceBefDi" is
            /// shortened, so code must use the constant and not the class name.
            /// </summary>
            public static class PriceBeforeDiscount
            {
                public const string NAME = "PriceBefDi";
            }
            /// <summary>
            /// The key "Quantity" is used both for the line and for each nested
            /// TordeniaDocumentLine, so the enclosing element decides which quantity is meant.
            /// </summary>
            public static class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity";
            }
            public static class UnitPrice
            {
                public const string NAME = "UnitPrice";
                public const string DESCR = "Unit price";
            }
            public static class Uom
            {
                public const string NAME = "Uom";
                public const string DESCR = "Unit of measurement";
            }
			public static class VATCode
			{
				public const string NAME = "VATCode";
				public const string DESCR = "VAT code";
			}
			/// <summary>
			/// VATCode and VATPercent sit beside LineVAT on each line. The document-wide figure is
			/// TotalVAT in the header.
			/// </summary>
			public static class VATPercent
			{
				public const string NAME = "VATPercent";
				public const string DESCR = "VAT percent";
			}
			public static class WarehouseCode
            {
                public const string NAME = "WarehouseCode";
                public const string DESCR = "Warehouse code";
            }
        }
    }
}

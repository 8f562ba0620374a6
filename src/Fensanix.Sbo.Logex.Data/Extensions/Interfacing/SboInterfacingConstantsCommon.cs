/*
 * Holds the element names of the delivery-note XML layout as compile-time strings, grouped in one
 * nested class by level: document structure, header, line and stock detail. Because they are
 * const, their values are copied into any code that uses them at build time, so a changed value
 * reaches that code only after it is rebuilt.
 */
namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Names shared by the Sbo document interfaces. The XML tag names are the element names the
    /// other Sbo*Interface classes read and write as literals.
    /// </summary>
    public static class SboInterfacingConstantsCommon
    {
        /// <summary>
        /// Each constant's value is the same as its own name, so a tag's text and its identifier
        /// never differ.
        /// </summary>
        public static class XmlTags
        {
            /// <summary>
            /// Structural elements: Document holds a DocumentHeader and a DocumentLineList, and
            /// each DocumentLine may hold a TordeniaDocumentLineList made of TordeniaDocumentLine
            /// entries.
            /// </summary>
            public const string Document = "Document";
            public const string DocumentHeader = "DocumentHeader";
            public const string DocumentLineList = "DocumentLineList";
            public const string DocumentLine = "DocumentLine";
            public const string TordeniaDocumentLineList = "TordeniaDocumentLineList";
            public const string TordeniaDocumentLine = "TordeniaDocumentLine";

            /// <summary>
            /// Header fields. BillTo and ShipTo are containers for the address tags Street through
            /// GLN, so GLN names both an address field and a field placed directly in the header.
            /// </summary>
            public const string ObjectType = "ObjectType";
            public const string DocumentNumber = "DocumentNumber";
            public const string DocumentDate = "DocumentDate";
            public const string DocumentDueDate = "DocumentDueDate";
            public const string NumAtCard = "NumAtCard";
            public const string CardCode = "CardCode";
            public const string CardName = "CardName";
            public const string BillTo = "BillTo";
            public const string ShipTo = "ShipTo";
            public const string Street = "Street";
            public const string City = "City";
            public const string ZipCode = "ZipCode";
            public const string CountryCode = "CountryCode";
            public const string GLN = "GLN";
            public const string DocumentCurrency = "DocumentCurrency";
            public const string TotalNetto = "TotalNetto";
            public const string TotalDiscount = "TotalDiscount";
            public const string TotalVAT = "TotalVAT";
            public const string TotalBruto = "TotalBruto";
            public const string Comments = "Comments";
            public const string FederalTaxID = "FederalTaxID";

            /// <summary>
            /// Fields of one document line. Quantity is shared with the stock-detail level, so its
            /// meaning depends on which element holds it.
            /// </summary>
            public const string BaseType = "BaseType";
            public const string BaseDocNum = "BaseDocNum";
            public const string BaseLine = "BaseLine";
            public const string LineNumber = "LineNumber";
            public const string ItemCode = "ItemCode";
            public const string ItemDescription = "ItemDescription";
            public const string Uom = "Uom";
            public const string Quantity = "Quantity";
            public const string UnitPrice = "UnitPrice";
            public const string PriceBefDi = "PriceBefDi";
            public const string DiscountPercent = "DiscountPercent";
            public const string LineTotal = "LineTotal";
            public const string VATCode = "VATCode";
            public const string VATPercent = "VATPercent";
            public const string LineVAT = "LineVAT";
            public const string WarehouseCode = "WarehouseCode";

            /// <summary>
            /// Fields of one stock detail, found inside a TordeniaDocumentLine under a document
            /// line.
            /// </summary>
            public const string QualityStatusCode = "QualityStatusCode";
            public const string SSCC = "SSCC";
            public const string StorageLocationCode = "StorageLocationCode";
            public const string BatchNumber = "BatchNumber";
            public const string BatchNumber2 = "BatchNumber2";
            public const string ExpiryDate = "ExpiryDate";
        }
    }
}

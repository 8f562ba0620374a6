/*
 * String constants for a two-level document layout, with one nested class for header columns and
 * one for line columns. Each class starts with a NAME and DESCR pair for the group itself and then
 * lists the column names, so code that writes or reads this layout uses one spelling of every key.
 * Because the values are const, they are copied into each calling assembly at compile time, so a
 * changed value only takes effect where callers are rebuilt.
 */
namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing.Definitions
{
    public static class DocumentColumns
    {
        public static class DocumentHeader
        {
            /// <summary>
            /// NAME is the group identifier and DESCR its readable label. DocumentLine below uses
            /// the same pair of member names, so code can treat both groups alike.
            /// </summary>
            public const string NAME = "DocumentHeader";
            public const string DESCR = "Document header";

            public const string OBJECT_TYPE = "ObjectType";
            public const string DOCUMENT_NUMBER = "DocumentNumber";
            public const string DOCUMENT_DATE = "DocumentDate";
            public const string DOCUMENT_DUE_DATE = "DocumentDueDate";
            public const string NUM_AT_CARD = "NumAtCard";
            public const string CARD_CODE = "CardCode";
            public const string CARD_NAME = "CardName";
            public const string BILL_TO = "BillTo";
            public const string SHIP_TO = "ShipTo";
            public const string DOCUMENT_CURRENCY = "DocumentCurrency";
            public const string TOTAL_NETTO = "TotalNetto";
            public const string TOTAL_DISCOUNT = "TotalDiscount";
            public const string TOTAL_VAT = "TotalVAT";
            public const string TOTAL_BRUTO = "TotalBruto";
            public const string COMMENTS = "Comments";
        }

        public static class DocumentLine
        {
            public const string NAME = "DocumentLine";
            public const string DESCR = "Document line";

            public const string LINE_NUMBER = "LineNumber";
            public const string ITEM_CODE = "ItemCode";
            public const string ITEM_DESCRIPTION = "ItemDescription";
            public const string UOM = "Uom";
            public const string QUANTITY = "Quantity";
            public const string UNIT_PRICE = "UnitPrice";
            public const string DISCOUNT_PERCENT = "DiscountPercent";
            public const string LINE_TOTAL = "LineTotal";
            public const string VAT_CODE = "VATCode";
            public const string VAT_PERCENT = "VATPercent";
            public const string WAREHOUSE_CODE = "WarehouseCode";
        }
    }
}

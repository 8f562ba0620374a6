/*
 * Defines a link table between pick list lines, move lines, shipping lines, sales delivery note
 * lines and stock transfer lines, with up to three quantities. Only PickListLineDocEntry is
 * required; every other column is nullable, so a row can be written while the later documents are
 * still empty and filled in afterwards. TableDefXml holds the definition, and the nested Columns
 * classes repeat each name and description as constants.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// Table that links the Sales Delivery Note Line with the pick list line in case when the SSCC is scanned when loading the truck and the later the SDN is created.
  /// </summary>
  [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
  public class TordeniaLinkSalesDeliveryNoteLinePickListLineTable
  {
    #region XML

    public const string NAME = "TORDENIA_DLPL";
    /// <summary>
    /// The descr attribute in the XML carries the same text; the two literals are separate and
    /// nothing checks them against each other.
    /// </summary>
    public const string DESCR = "Link between DLN1 (Sales delivery line table) and TORDENIA_PLLI. This table is filled when scanning SSCC's when loading the truck. When scanning the SSCC's no sales delivery note is filled in. When the delivery is created in SAP then the sales delivery note data is filled in.";
    /// <summary>
    /// The XML only sets archivable="true", so this constant is the one place in this class that
    /// holds the archive table name.
    /// </summary>
    public const string ARCHIVE_NAME = "TORDENIA_AR_DLPL";
    /// <summary>
    /// The unique index covers the eight link columns but leaves out the stock transfer and
    /// quantity columns. Where all eight are filled, two rows with the same values clash even if
    /// their quantities differ. The second index starts with PickListLineDocEntry, then
    /// SalesDeliveryNoteLineDocEntry. The third ends with InternalKey, which is not among the
    /// columns declared here and comes through the inherited column set.
    /// </summary>
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_DLPL"" objectName=""TordeniaLinkSalesDeliveryNoteLinePickListLine"" descr=""Link between DLN1 (Sales delivery line table) and TORDENIA_PLLI. This table is filled when scanning SSCC's when loading the truck. When scanning the SSCC's no sales delivery note is filled in. When the delivery is created in SAP then the sales delivery note data is filled in."" archivable=""true"">" +
      @"<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
      @"<columnDef name=""PickListLineDocEntry"" type=""INTEGER"" propertyName=""PickListLineDocEntry"" descr=""Pick list doc entry. Reference to DocEntry on 'TORDENIA_PLLI'"" />" +
      @"<columnDef name=""PickListLineLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""PickListLineLineNum"" descr=""Pick list line num. Reference to LineNum on 'TORDENIA_PLLI'"" />" +
      @"<columnDef name=""MoveLineDocEntry"" type=""INTEGER"" nullable=""true"" propertyName=""MoveLineDocEntry"" descr=""Move doc entry. Reference to DocEntry on TORDENIA_MVLI"" />" +
      @"<columnDef name=""MoveLineLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""MoveLineLineNum"" descr=""Move line num. Reference to LineNum on TORDENIA_MVLI"" />" +
      @"<columnDef name=""TordeniaSalesShippingDocEntry"" type=""INTEGER"" nullable=""true"" propertyName=""TordeniaSalesShippingDocEntry"" descr=""TORDENIA Sales delivery doc entry. Reference to TORDENIA_SSHL.DocEntry"" />" +
      @"<columnDef name=""TordeniaSalesShippingLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""TordeniaSalesShippingLineNum"" descr=""TORDENIA Sales delivery line num. Reference to TORDENIA_SSHL.LineNum"" />" +
      @"<columnDef name=""SalesDeliveryNoteLineDocEntry"" type=""INTEGER"" nullable=""true"" propertyName=""SalesDeliveryNoteLineDocEntry"" descr=""Sales delivery note doc entry. Reference to DLN1.DocEntry"" />" +
      @"<columnDef name=""SalesDeliveryNoteLineLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""SalesDeliveryNoteLineLineNum"" descr=""Sales delivery note line num. Reference to DLN1.LineNum"" />" +
      @"<columnDef name=""StockTransferDocEntry"" type=""INTEGER"" nullable=""true"" propertyName=""StockTransferDocEntry"" descr=""Stock transfer doc entry. Reference to WTR1.DocEntry"" />" +
      @"<columnDef name=""StockTransferLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""StockTransferLineNum"" descr=""Stock transfer line num. Reference to WTR1.LineNum"" />" +
      @"<columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""The quantity"" />" +
      @"<columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityPerUom"" descr=""The quantity per uom"" />" +
      @"<columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""The quantity uom 2"" />" +
      @"<foreignKey referencedTable=""TORDENIA_PLLI"" flags=""Default"">" +
      @"<column from=""PickListLineDocEntry"" to=""DocEntry"" />" +
      @"<column from=""PickListLineLineNum"" to=""LineNum"" />" +
      @"</foreignKey>" +
      @"<foreignKey referencedTable=""TORDENIA_MVLI"" flags=""Default"">" +
      @"<column from=""MoveLineDocEntry"" to=""DocEntry"" />" +
      @"<column from=""MoveLineLineNum"" to=""LineNum"" />" +
      @"</foreignKey>" +
      @"<index unique=""true"">" +
      @"<column name=""PickListLineDocEntry"" />" +
      @"<column name=""PickListLineLineNum"" />" +
      @"<column name=""MoveLineDocEntry"" />" +
      @"<column name=""MoveLineLineNum"" />" +
      @"<column name=""TordeniaSalesShippingDocEntry"" />" +
      @"<column name=""TordeniaSalesShippingLineNum"" />" +
      @"<column name=""SalesDeliveryNoteLineDocEntry"" />" +
      @"<column name=""SalesDeliveryNoteLineLineNum"" />" +
      @"</index>" +
      @"<index>" +
      @"<column name=""PickListLineDocEntry"" />" +
      @"<column name=""SalesDeliveryNoteLineDocEntry"" />" +
      @"</index>" +
      @"<index>" +
      @"<column name=""MoveLineDocEntry"" />" +
      @"<column name=""MoveLineLineNum"" />" +
      @"<column name=""InternalKey"" />" +
      @"</index>" +
      @"</TableDefXml>";
    #endregion

    #region Type

    /// <summary>
    /// Must match the inherits element in the XML, the base of Columns and the type passed to the
    /// class attribute.
    /// </summary>
    public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

    public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
    {
      /// <summary>
      /// The only link column declared without nullable, so every row names a pick list document.
      /// </summary>
      public class PickListLineDocEntry
      {
        public const string NAME = "PickListLineDocEntry";
        public const string DESCR = "Pick list doc entry. Reference to DocEntry on 'TORDENIA_PLLI'";
      }

      /// <summary>
      /// Nullable, unlike PickListLineDocEntry, although both belong to the foreign key to
      /// TORDENIA_PLLI.
      /// </summary>
      public class PickListLineLineNum
      {
        public const string NAME = "PickListLineLineNum";
        public const string DESCR = "Pick list line num. Reference to LineNum on 'TORDENIA_PLLI'";
      }

      /// <summary>
      /// Both move columns are nullable, so a row may carry no move line at all.
      /// </summary>
      public class MoveLineDocEntry
      {
        public const string NAME = "MoveLineDocEntry";
        public const string DESCR = "Move doc entry. Reference to DocEntry on TORDENIA_MVLI";
      }

      public class MoveLineLineNum
      {
        public const string NAME = "MoveLineLineNum";
        public const string DESCR = "Move line num. Reference to LineNum on TORDENIA_MVLI";
      }

      /// <summary>
      /// Neither this pair nor the delivery note and stock transfer pairs below has a foreign key;
      /// the referenced table appears only in the description text.
      /// </summary>
      public class TordeniaSalesShippingDocEntry
      {
        public const string NAME = "TordeniaSalesShippingDocEntry";
        public const string DESCR = "TORDENIA Sales delivery doc entry. Reference to TORDENIA_SSHL.DocEntry";
      }

      public class TordeniaSalesShippingLineNum
      {
        public const string NAME = "TordeniaSalesShippingLineNum";
        public const string DESCR = "TORDENIA Sales delivery line num. Reference to TORDENIA_SSHL.LineNum";
      }

      /// <summary>
      /// Per the table description, this column stays empty when the row is first written and is
      /// filled once the delivery exists. The second index pairs it after PickListLineDocEntry,
      /// which suits lookups by pick list and then delivery note.
      /// </summary>
      public class SalesDeliveryNoteLineDocEntry
      {
        public const string NAME = "SalesDeliveryNoteLineDocEntry";
        public const string DESCR = "Sales delivery note doc entry. Reference to DLN1.DocEntry";
      }

      public class SalesDeliveryNoteLineLineNum
      {
        public const string NAME = "SalesDeliveryNoteLineLineNum";
        public const string DESCR = "Sales delivery note line num. Reference to DLN1.LineNum";
      }

      /// <summary>
      /// The stock transfer columns are stored but are part of neither the unique index nor any
      /// foreign key.
      /// </summary>
      public class StockTransferDocEntry
      {
        public const string NAME = "StockTransferDocEntry";
        public const string DESCR = "Stock transfer doc entry. Reference to WTR1.DocEntry";
      }

      public class StockTransferLineNum
      {
        public const string NAME = "StockTransferLineNum";
        public const string DESCR = "Stock transfer line num. Reference to WTR1.LineNum";
      }

      /// <summary>
      /// All three quantities are nullable DECIMAL(19,6), so a row can exist with no quantity at
      /// all; a value such as 12.5 is stored as 12.500000.
      /// </summary>
      public class Quantity
      {
        public const string NAME = "Quantity";
        public const string DESCR = "The quantity";
      }

      /// <summary>
      /// QuantityPerUom and QuantityUom2 are separate columns; nothing in this definition derives
      /// either one from Quantity.
      /// </summary>
      public class QuantityPerUom
      {
        public const string NAME = "QuantityPerUom";
        public const string DESCR = "The quantity per uom";
      }

      public class QuantityUom2
      {
        public const string NAME = "QuantityUom2";
        public const string DESCR = "The quantity uom 2";
      }
    }

    #endregion
  }
}

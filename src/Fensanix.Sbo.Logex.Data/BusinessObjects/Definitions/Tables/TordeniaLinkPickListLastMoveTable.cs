/*
 * Defines the table that links a pick list line to a move line, together with the quantity moved
 * in the main unit and, optionally, in a second unit. The XML gives the columns, two composite
 * foreign keys and two lookup indexes, and the nested classes repeat each column name and
 * description as constants. The table is marked archivable and carries a separate archive table
 * name.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// This table identifies which move line is the last move for a specific picklist line.
  /// </summary>
  [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
  public class TordeniaLinkPickListLastMoveTable
  {
    #region XML

    public const string NAME = "TORDENIA_LPLM";
    public const string DESCR = "Link identifying the last move line for a picklist line";
    /// <summary>
    /// The XML only sets archivable="true" and names no archive table, so this constant is the only
    /// place in this class that holds the archive name.
    /// </summary>
    public const string ARCHIVE_NAME = "TORDENIA_AR_LPLM";
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_LPLM"" objectName=""TordeniaLinkPickListLastMove"" descr=""Link identifying the last move line for a picklist line"" archivable=""true"">" +
      @"<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
      @"<columnDef name=""PickListDocEntry"" type=""INTEGER"" propertyName=""PickListDocEntry"" descr=""Reference to TORDENIA_PLHE.DocEntry"" />" +
      @"<columnDef name=""PickListLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""PickListLineNum"" descr=""Reference to TORDENIA_PLLI.LineNum"" />" +
      @"<columnDef name=""MoveDocEntry"" type=""INTEGER"" propertyName=""MoveDocEntry"" descr=""Reference to TORDENIA_MVHE.DocEntry"" />" +
      @"<columnDef name=""MoveLineNum"" type=""INTEGER"" propertyName=""MoveLineNum"" descr=""Reference to TORDENIA_MVLI.LineNum"" />" +
      @"<columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""Quantity"" descr=""The quantity of items moved"" />" +
      @"<columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""The quantity in uom2 of items moved"" />" +
      @"<foreignKey referencedTable=""TORDENIA_PLLI"" flags=""Default"">" +
      @"<column from=""PickListDocEntry"" to=""DocEntry"" />" +
      @"<column from=""PickListLineNum"" to=""LineNum"" />" +
      @"</foreignKey>" +
      @"<foreignKey referencedTable=""TORDENIA_MVLI"" flags=""Default"">" +
      @"<column from=""MoveDocEntry"" to=""DocEntry"" />" +
      @"<column from=""MoveLineNum"" to=""LineNum"" />" +
      @"</foreignKey>" +
      @"<index>" +
      @"<column name=""PickListDocEntry"" />" +
      @"<column name=""PickListLineNum"" />" +
      @"</index>" +
      @"<index>" +
      @"<column name=""MoveDocEntry"" />" +
      @"<column name=""MoveLineNum"" />" +
      @"</index>" +
      @"</TableDefXml>";

    #endregion

    #region Type

    public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

    public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
    {

      public class PickListDocEntry
      {
        public const string NAME = "PickListDocEntry";
        public const string DESCR = "Reference to TORDENIA_PLHE.DocEntry";
      }

      /// <summary>
      /// Nullable in the XML, although it is the second half of the foreign key to TORDENIA_PLLI.
      /// </summary>
      public class PickListLineNum
      {
        public const string NAME = "PickListLineNum";
        public const string DESCR = "Reference to TORDENIA_PLLI.LineNum";
      }

      public class MoveDocEntry
      {
        public const string NAME = "MoveDocEntry";
        public const string DESCR = "Reference to TORDENIA_MVHE.DocEntry";
      }

      public class MoveLineNum
      {
        public const string NAME = "MoveLineNum";
        public const string DESCR = "Reference to TORDENIA_MVLI.LineNum";
      }

      /// <summary>
      /// DECIMAL(19,6) allows at most 13 digits before the point and 6 after, so 1.5 is stored as
      /// 1.500000.
      /// </summary>
      public class Quantity
      {
        public const string NAME = "Quantity";
        public const string DESCR = "The quantity of items moved";
      }

      public class QuantityUom2
      {
        public const string NAME = "QuantityUom2";
        public const string DESCR = "The quantity in uom2 of items moved";
      }
    }

    #endregion
  }
}

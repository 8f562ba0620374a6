/*
 * Defines the lined-up location table. Each row ties a production line and a location to a
 * production order line, plus a flag on whether the ingredients must be produced. TableDefXml
 * holds the whole definition, and NAME, DESCR and the nested Columns classes repeat its names and
 * descriptions as plain constants. InheritedType, the base of Columns and the class attribute all
 * name the same inherited table.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// This table contains the list of lined up locations for production lines
  /// </summary>
  [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
  public class TordeniaLinedUpLocationTable
  {
    #region XML

    public const string NAME = "TORDENIA_LIUP";
    public const string DESCR = "List of lined up locations";
    /// <summary>
    /// Only the line and location codes are bound by foreign keys; the two production order columns
    /// are plain integers with no key or index here. No unique index is declared, so the same line,
    /// location and order line can be stored more than once.
    /// </summary>
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_LIUP"" objectName=""TordeniaLinedUpLocation"" descr=""List of lined up locations"">" +
      @"<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
      @"<columnDef name=""ProductionLineCode"" type=""NVARCHAR"" length=""50"" propertyName=""ProductionLineCode"" descr=""Production line code. Reference to TORDENIA_OSPL.Code"" />" +
      @"<columnDef name=""LinedUpLocationCode"" type=""NVARCHAR"" length=""50"" propertyName=""LinedUpLocationCode"" descr=""Lined up location code. Reference to TORDENIA_OSSL.Code"" />" +
      @"<columnDef name=""ProductionOrderDocEntry"" type=""INTEGER"" propertyName=""ProductionOrderDocEntry"" descr=""Production order doc entry. Reference to OWOR.DocEntry"" />" +
      @"<columnDef name=""ProductionOrderLineNum"" type=""INTEGER"" propertyName=""ProductionOrderLineNum"" descr=""Production order line number. Reference to WOR1.LineNum"" />" +
      @"<columnDef name=""IngredientMustBeProduced"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IngredientMustBeProduced"" descr=""The ingredients for this line need to be produced"" />" +
      @"<foreignKey referencedTable=""TORDENIA_OSPL"">" +
      @"<column from=""ProductionLineCode"" to=""Code"" />" +
      @"</foreignKey>" +
      @"<foreignKey referencedTable=""TORDENIA_OSSL"">" +
      @"<column from=""LinedUpLocationCode"" to=""Code"" />" +
      @"</foreignKey>" +
      @"</TableDefXml>";

    #endregion

    #region Type

    /// <summary>
    /// Must match the inherits element in the XML and the base class of Columns below. If only one
    /// of them changes, the XML and the C# view of the inherited columns no longer agree.
    /// </summary>
    public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

    public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
    {

      public class ProductionLineCode
      {
        public const string NAME = "ProductionLineCode";
        public const string DESCR = "Production line code. Reference to TORDENIA_OSPL.Code";
      }

      public class LinedUpLocationCode
      {
        public const string NAME = "LinedUpLocationCode";
        public const string DESCR = "Lined up location code. Reference to TORDENIA_OSSL.Code";
      }

      public class ProductionOrderDocEntry
      {
        public const string NAME = "ProductionOrderDocEntry";
        public const string DESCR = "Production order doc entry. Reference to OWOR.DocEntry";
      }

      public class ProductionOrderLineNum
      {
        public const string NAME = "ProductionOrderLineNum";
        public const string DESCR = "Production order line number. Reference to WOR1.LineNum";
      }

      /// <summary>
      /// Stored as CHAR(1) with default N, so a row inserted without a value reads N.
      /// </summary>
      public class IngredientMustBeProduced
      {
        public const string NAME = "IngredientMustBeProduced";
        public const string DESCR = "The ingredients for this line need to be produced";
      }
    }

    #endregion
  }
}

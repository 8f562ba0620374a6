/*
 * Declares the item zone type table as an XML definition plus matching constants. Each row pairs
 * an item code with a zone type code, and each pair is unique. The XML string and the constants in
 * the nested classes hold the same names, lengths and descriptions as separate literals, so a
 * change to one has to be copied to the other by hand.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// This table defines which zone types are applicable to items in the system.
  /// </summary>
  [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
  public class TordeniaItemZoneTypeTable
  {
    #region XML

    public const string NAME = "TORDENIA_ITZT";
    public const string DESCR = "Item zone types";
    /// <summary>
    /// The unique index spans both columns, so one item can carry several zone types, but a given
    /// item and zone type pair can be stored only once.
    /// </summary>
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_ITZT"" objectName=""TordeniaItemZoneType"" descr=""Item zone types"">" +
      @"<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
      @"<columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Item code. Reference to OITM.ItemCode"" />" +
      @"<columnDef name=""ZoneTypeCode"" type=""NVARCHAR"" length=""50"" propertyName=""ZoneTypeCode"" descr=""Zone type code. Reference to TORDENIA_ZOTY.Code"" />" +
      @"<foreignKey referencedTable=""TORDENIA_ZOTY"" flags=""Default"">" +
      @"<column from=""ZoneTypeCode"" to=""Code"" />" +
      @"</foreignKey>" +
      @"<index unique=""true"">" +
      @"<column name=""ItemCode"" />" +
      @"<column name=""ZoneTypeCode"" />" +
      @"</index>" +
      @"</TableDefXml>";

    #endregion

    #region Type

    public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

    public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
    {

      public class ItemCode
      {
        public const string NAME = "ItemCode";
        public const string DESCR = "Item code. Reference to OITM.ItemCode";
        /// <summary>
        /// Mirrors length="50" in the XML above; nothing links the two values, so they are kept
        /// equal by hand.
        /// </summary>
        public const int LENGTH = 50;
      }

      public class ZoneTypeCode
      {
        public const string NAME = "ZoneTypeCode";
        public const string DESCR = "Zone type code. Reference to TORDENIA_ZOTY.Code";
        public const int LENGTH = 50;
      }
    }

    #endregion
  }
}

/*
 * Defines the zone-to-zone-type link table as lines under a master data table. The zone sits in
 * the inherited ParentCode column, and each line adds one zone type and a Locked flag. Unlike the
 * tables built on TordeniaDataInternalKeyColumnsV1, this one inherits
 * TordeniaUserTableMasterDataLine, so InheritedType, the Columns base and the class attribute all
 * name that table instead.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// This table defines which zone types are applicable for a specific zone.
  /// </summary>
  [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataLineTable.Columns))]
  public class TordeniaLinkZoneZoneTypeTable
  {
    #region XML

    public const string NAME = "TORDENIA_LZZT";
    public const string DESCR = "Defines the zone types applicable for a specific zone";
    /// <summary>
    /// The zone is stored in the inherited ParentCode column. columnRedef changes only its length
    /// and description, and it is linked to TORDENIA_OSZO by the first foreign key.
    /// </summary>
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_LZZT"" objectName=""TordeniaLinkZoneZoneType"" descr=""Defines the zone types applicable for a specific zone"">" +
      @"<inherits>TordeniaUserTableMasterDataLine</inherits>" +
      @"<columnRedef name=""ParentCode"" length=""50"" descr=""The zone code. Reference to TORDENIA_OSZO.Code"" />" +
      @"<columnDef name=""ZoneTypeCode"" type=""NVARCHAR"" length=""50"" propertyName=""ZoneTypeCode"" descr=""The zone type code. Reference to TORDENIA_ZOTY.Code"" />" +
      @"<columnDef name=""Locked"" type=""CHAR"" length=""1"" default=""N"" propertyName=""Locked"" descr=""Indication if the zone type code was defined on this zone or a parent zone. Y - zone type is defined on a parent zone, N - zone type is defined on this zone"" />" +
      @"<foreignKey referencedTable=""TORDENIA_OSZO"">" +
      @"<column from=""ParentCode"" to=""Code"" />" +
      @"</foreignKey>" +
      @"<foreignKey referencedTable=""TORDENIA_ZOTY"">" +
      @"<column from=""ZoneTypeCode"" to=""Code"" />" +
      @"</foreignKey>" +
      @"</TableDefXml>";

    #endregion

    #region Type

    public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataLineTable);

    public class Columns : TordeniaUserTableMasterDataLineTable.Columns
    {
      /// <summary>
      /// Derives from the base ParentCode class, so NAME is inherited unchanged while the new DESCR
      /// hides the base text. Constants bind at compile time to the type written, so
      /// TordeniaUserTableMasterDataLineTable.Columns.ParentCode.DESCR still gives the base
      /// description.
      /// </summary>
      public class ParentCode : TordeniaUserTableMasterDataLineTable.Columns.ParentCode
      {
        public new const string DESCR = "The zone code. Reference to TORDENIA_OSZO.Code";
      }

      public class ZoneTypeCode
      {
        public const string NAME = "ZoneTypeCode";
        public const string DESCR = "The zone type code. Reference to TORDENIA_ZOTY.Code";
      }

      /// <summary>
      /// CHAR(1) with default N, so a line added without a value counts as defined on this zone.
      /// </summary>
      public class Locked
      {
        public const string NAME = "Locked";
        public const string DESCR = "Indication if the zone type code was defined on this zone or a parent zone. Y - zone type is defined on a parent zone, N - zone type is defined on this zone";
      }
    }

    #endregion
  }
}

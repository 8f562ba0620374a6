/*
 * Defines the schema of TORDENIA_CYTATOR_LLBT, a table whose rows link a logistic unit
 * identification to a box code and a quantity. It holds the table name and description, the full
 * table definition XML, and name and description constants for each column. Both the XML's
 * inherits element and InheritedType point at TordeniaDataInternalKeyColumnsV2, whose key columns
 * the table reuses, and Columns derives from that table's Columns class. The only foreign key goes
 * from LogUnitIdentKey to TORDENIA_LUID.InternalKey; BoxCode has no foreign key and names its box
 * type table only in its description.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;
using System.Linq;

namespace Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// TORDENIA_CYTATOR_LLBT
  /// </summary>
  [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
  public class TordeniaLinkLuidBoxTypeTable
  {    
    public const string NAME = "TORDENIA_CYTATOR_LLBT";

    public const string DESCR = "Link luid box types";

    #region Table definition XML
    /// <summary>
    /// The column names, types and the length of 8 here repeat the constants in Columns below, so
    /// renaming or resizing a column means changing both places.
    /// </summary>
    public const string TableDefXml = @"<TableDefXml name=""TORDENIA_CYTATOR_LLBT"" objectName=""TordeniaLinkLuidBoxType"" descr=""Link luid box types""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""LogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""LogUnitIdentKey"" descr=""Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey"" /><columnDef name=""BoxCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""BoxCode"" descr=""Box code. Reference to @TORDENIA_CYTATOR_BXTY.Code "" /><columnDef name=""Quantity"" type=""INTEGER"" nullable=""true"" propertyName=""Quantity"" descr=""The quantity"" /><foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default""><column from=""LogUnitIdentKey"" to=""InternalKey"" /></foreignKey></TableDefXml>";    
    #endregion

    /// <summary>
    /// Names the same base table as the inherits element in TableDefXml, so the two have to agree.
    /// </summary>
    public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
    
    public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
    {
      public class LogUnitIdentKey
      {
        public const string NAME = "LogUnitIdentKey";

        public const string DESCR = "Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey";
      }

      public class BoxCode
      {
        public const string NAME = "BoxCode";
        
        public const string DESCR = "Box code. Reference to @TORDENIA_CYTATOR_BXTY.Code ";
        
        /// <summary>
        /// Equals the length attribute of BoxCode in TableDefXml, so a box code is at most 8
        /// characters.
        /// </summary>
        public const int LENGTH = 8;
      }

      public class Quantity
      {
        public const string NAME = "Quantity";

        public const string DESCR = "The quantity";
      }
    }
  }
}

/*
 * Defines the OSE weighing rooms table, TORDENIA_OSWR, as per-column constants and as a
 * TableDefXml string that repeats them with SQL types and foreign keys. A room names the location
 * its ingredients come from, the location its weighed items go to, and a default weigh strategy.
 * Weigh orders in TORDENIA_WOHE point at a room through their WeighingRoomCode. The constants and
 * the XML are kept in step by hand.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// The attribute, InheritedType and the Columns base class all name the V1 master-data table,
  /// matching the inherits element in TableDefXml.
  /// </summary>
  [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
  public class TordeniaOseWeighingRoomTable
  {
    public const string NAME = "TORDENIA_OSWR";
    public const string DESCR = "OSE - List of weighing rooms";

    public TordeniaOseWeighingRoomTable()
    {
    }

    public static System.Type InheritedType = typeof (TordeniaUserTableMasterDataV1Table);

    public class Columns : TordeniaUserTableMasterDataV1Table.Columns
    {
      public Columns()
      {
      }

      /// <summary>
      /// Narrows the inherited Code to 50 characters, as the columnRedef does. The same length is
      /// used for both location codes.
      /// </summary>
      public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
      {
        public const int LENGTH = 50;

        public Code()
        {
        }
      }

      public class InputLocationCode
      {
        /// <summary>
        /// Input and output location codes must each be empty or an existing TORDENIA_OSSL.Code,
        /// enforced by the foreign keys in TableDefXml.
        /// </summary>
        public const string NAME = "InputLocationCode";

        public const string DESCR =
          "The location where the ingredients are stored before they are used to be weighed. Reference to TORDENIA_OSSL.Code";

        /// <summary>
        /// Length 50, equal to this table's own Code, whose values the first foreign key also
        /// requires to exist in TORDENIA_OSSL.
        /// </summary>
        public const int LENGTH = 50;

        public InputLocationCode()
        {
        }
      }

      public class OutputLocationCode
      {
        public const string NAME = "OutputLocationCode";

        public const string DESCR =
          "The location where the items that are weighed are stored. Reference to TORDENIA_OSSL.Code";

        public const int LENGTH = 50;

        public OutputLocationCode()
        {
        }
      }

      public class DefaultWeighStrategy
      {
        public const string NAME = "DefaultWeighStrategy";
        public const string DESCR = "The default weigh strategy: ByItem (I), ByOrder (O)";
        public const int LENGTH = 1;

        public DefaultWeighStrategy()
        {
        }
      }
    }

    /// <summary>
    /// Holds three foreign keys to TORDENIA_OSSL, including one on Code itself, so a room's Code must
    /// also exist in TORDENIA_OSSL.
    /// </summary>
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_OSWR"" objectName=""TordeniaOseWeighingRoom"" descr=""OSE - List of weighing rooms""><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=""Code"" length=""50"" /><columnDef name=""InputLocationCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""InputLocationCode"" descr=""The location where the ingredients are stored before they are used to be weighed. Reference to TORDENIA_OSSL.Code"" /><columnDef name=""OutputLocationCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""OutputLocationCode"" descr=""The location where the items that are weighed are stored. Reference to TORDENIA_OSSL.Code"" /><columnDef name=""DefaultWeighStrategy"" type=""NVARCHAR"" length=""1"" propertyName=""DefaultWeighStrategy"" descr=""The default weigh strategy: ByItem (I), ByOrder (O)"" /><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""Code"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""InputLocationCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""OutputLocationCode"" to=""Code"" /></foreignKey></TableDefXml>"
      ;
  }
}

/*
 * Defines the serial number pool table, TORDENIA_SNPL, as per-column constants plus a TableDefXml
 * string that repeats them with SQL types. Each pool row is tied to an item code. Each row has
 * columns for a prefix, a suffix, a randomization number, a total length, disallowed characters
 * and the last generated serial number. The table is marked archivable, with ARCHIVE_NAME naming
 * its archive table. It inherits the V2 master-data table rather than V1.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaUserTableMasterDataV2Table.Columns))]
  public class TordeniaSerialNumberPoolTable
  {
    public const string NAME = "TORDENIA_SNPL";
    public const string DESCR = "List of serial number pools";
    /// <summary>
    /// Pairs with archivable="true" in TableDefXml.
    /// </summary>
    public const string ARCHIVE_NAME = "TORDENIA_AR_SNPL";

    public TordeniaSerialNumberPoolTable()
    {
    }

    /// <summary>
    /// Names the V2 master-data base. The attribute, the Columns base class and the XML inherits
    /// element name the same table.
    /// </summary>
    public static System.Type InheritedType = typeof (TordeniaUserTableMasterDataV2Table);

    public class Columns : TordeniaUserTableMasterDataV2Table.Columns
    {
      public Columns()
      {
      }

      public class Code : TordeniaUserTableMasterDataV2Table.Columns.Code
      {
        public const int LENGTH = 50;

        public Code()
        {
        }
      }

      /// <summary>
      /// SortingSequence and ItemCode have no nullable attribute in TableDefXml. Prefix through
      /// LastGeneratedSerialNumber all allow null.
      /// </summary>
      public class SortingSequence
      {
        public const string NAME = "SortingSequence";
        public const string DESCR = "Sorting sequence";

        public SortingSequence()
        {
        }
      }

      public class ItemCode
      {
        public const string NAME = "ItemCode";
        public const string DESCR = "Item code";
        public const int LENGTH = 50;

        public ItemCode()
        {
        }
      }

      public class DocStatus
      {
        public const string NAME = "DocStatus";
        public const string DESCR = "The document status. O - Open, C - Closed";
        public const int LENGTH = 1;
        /// <summary>
        /// CHAR(1) with default O, so a new pool is open unless the writer sets C.
        /// </summary>
        public const string DEFAULT_VALUE = "O";

        public DocStatus()
        {
        }
      }

      public class Prefix
      {
        public const string NAME = "Prefix";
        public const string DESCR = "Prefix";
        /// <summary>
        /// Prefix and Suffix are each NVARCHAR(10), so together they hold at most 20 characters.
        /// </summary>
        public const int LENGTH = 10;

        public Prefix()
        {
        }
      }

      public class Suffix
      {
        public const string NAME = "Suffix";
        public const string DESCR = "Suffix";
        public const int LENGTH = 10;

        public Suffix()
        {
        }
      }

      public class RandomizationNumber
      {
        public const string NAME = "RandomizationNumber";
        public const string DESCR = "Randomization number";

        public RandomizationNumber()
        {
        }
      }

      /// <summary>
      /// INTEGER and nullable, so a pool may leave the total length unset.
      /// </summary>
      public class TotalLength
      {
        public const string NAME = "TotalLength";
        public const string DESCR = "Total length";

        public TotalLength()
        {
        }
      }

      public class DisallowedCharacters
      {
        public const string NAME = "DisallowedCharacters";
        public const string DESCR = "Disallowed characters";
        /// <summary>
        /// Stored as NVARCHAR(36), so at most 36 characters can be listed.
        /// </summary>
        public const int LENGTH = 36;

        public DisallowedCharacters()
        {
        }
      }

      public class LastGeneratedSerialNumber
      {
        public const string NAME = "LastGeneratedSerialNumber";
        public const string DESCR = "Last generated serial number";
        /// <summary>
        /// NVARCHAR(32), so a serial number longer than 32 characters cannot be stored here.
        /// </summary>
        public const int LENGTH = 32;

        public LastGeneratedSerialNumber()
        {
        }
      }
    }

    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_SNPL"" objectName=""TordeniaSerialNumberPool"" descr=""List of serial number pools"" archivable=""true""><inherits>TordeniaUserTableMasterDataV2</inherits><columnRedef name=""Code"" length=""50"" /><columnDef name=""SortingSequence"" type=""INTEGER"" propertyName=""SortingSequence"" descr=""Sorting sequence"" /><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Item code"" /><columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" /><columnDef name=""Prefix"" type=""NVARCHAR"" length=""10"" nullable=""true"" propertyName=""Prefix"" descr=""Prefix"" /><columnDef name=""Suffix"" type=""NVARCHAR"" length=""10"" nullable=""true"" propertyName=""Suffix"" descr=""Suffix"" /><columnDef name=""RandomizationNumber"" type=""INTEGER"" nullable=""true"" propertyName=""RandomizationNumber"" descr=""Randomization number"" /><columnDef name=""TotalLength"" type=""INTEGER"" nullable=""true"" propertyName=""TotalLength"" descr=""Total length"" /><columnDef name=""DisallowedCharacters"" type=""NVARCHAR"" length=""36"" nullable=""true"" propertyName=""DisallowedCharacters"" descr=""Disallowed characters"" /><columnDef name=""LastGeneratedSerialNumber"" type=""NVARCHAR"" length=""32"" nullable=""true"" propertyName=""LastGeneratedSerialNumber"" descr=""Last generated serial number"" /></TableDefXml>"
      ;
  }
}

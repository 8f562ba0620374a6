/*
 * Defines TORDENIA_WOHE, the weigh order header, as per-column constants and as a TableDefXml
 * string with SQL types, one foreign key and three indexes. A header records its own type, status,
 * source document, weighing room, priority and due date. The lines in TORDENIA_WOLI refer to it by
 * DocEntry. It inherits TordeniaDocument2, named alike by the attribute, InheritedType, the
 * Columns base class and the XML. The table is archivable under ARCHIVE_NAME.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDocument2Table.Columns))]
  public class TordeniaWeighOrderTable
  {
    public const string NAME = "TORDENIA_WOHE";
    public const string DESCR = "List of weigh orders";
    public const string ARCHIVE_NAME = "TORDENIA_AR_WOHE";

    public TordeniaWeighOrderTable()
    {
    }

    public static System.Type InheritedType = typeof (TordeniaDocument2Table);

    public class Columns : TordeniaDocument2Table.Columns
    {
      public Columns()
      {
      }

      /// <summary>
      /// Holds either a Fensanix table name or an SAP object type number as text, so callers must
      /// know which kind of document they are reading.
      /// </summary>
      public class ObjType
      {
        public const string NAME = "ObjType";

        public const string DESCR =
          "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";

        /// <summary>
        /// NVARCHAR(20) and nullable, the same length as BaseType, which names a source document's
        /// type.
        /// </summary>
        public const int LENGTH = 20;

        public ObjType()
        {
        }
      }

      public class DocStatus
      {
        /// <summary>
        /// CHAR(1) with default O and no nullable attribute. A single-column index on DocStatus
        /// serves lookups by status.
        /// </summary>
        public const string NAME = "DocStatus";
        public const string DESCR = "The document status. O - Open, C - Closed";
        public const int LENGTH = 1;
        public const string DEFAULT_VALUE = "O";

        public DocStatus()
        {
        }
      }

      /// <summary>
      /// BaseType and BaseEntry name a source document and are nullable. The composite index on the
      /// two in TableDefXml serves finding the orders made from one document.
      /// </summary>
      public class BaseType
      {
        public const string NAME = "BaseType";
        public const string DESCR = "The type of the document this line is linking to.";
        public const int LENGTH = 20;

        public BaseType()
        {
        }
      }

      public class BaseEntry
      {
        public const string NAME = "BaseEntry";
        public const string DESCR = "The docentry of the document this line is linking to.";

        public BaseEntry()
        {
        }
      }

      /// <summary>
      /// Must be empty or an existing TORDENIA_OSWR.Code because of the foreign key in TableDefXml.
      /// </summary>
      public class WeighingRoomCode
      {
        public const string NAME = "WeighingRoomCode";
        public const string DESCR = "The weighing room where the weighing needs to be executed. Reference to TORDENIA_OSWR.Code";
        /// <summary>
        /// Fifty characters, the same length as Code in TORDENIA_OSWR.
        /// </summary>
        public const int LENGTH = 50;

        public WeighingRoomCode()
        {
        }
      }

      public class Priority
      {
        /// <summary>
        /// An INTEGER column with default 200, kept here as the text "200" as it appears in
        /// TableDefXml. A lower number means more urgent, so sorting ascending puts 100 (High)
        /// before 200 (Normal) and 300 (Low).
        /// </summary>
        public const string NAME = "Priority";
        public const string DESCR = "The priority of the weigh order. 100 - High, 200 - Normal, 300 - Low";
        public const string DEFAULT_VALUE = "200";

        public Priority()
        {
        }
      }

      /// <summary>
      /// TIMESTAMP without a nullable attribute. Together with Priority it forms the third index,
      /// so orders can be read by priority and then by due date; two High orders then come earliest
      /// due date first.
      /// </summary>
      public class DueDate
      {
        public const string NAME = "DueDate";
        public const string DESCR = "The due date.";

        public DueDate()
        {
        }
      }
    }

    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_WOHE"" objectName=""TordeniaWeighOrder"" descr=""List of weigh orders"" archivable=""true""><inherits>TordeniaDocument2</inherits><columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""ObjType"" descr=""The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)"" /><columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" /><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""The type of the document this line is linking to."" /><columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""The docentry of the document this line is linking to."" /><columnDef name=""WeighingRoomCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""WeighingRoomCode"" descr=""The weighing room where the weighing needs to be executed. Reference to TORDENIA_OSWR.Code"" /><columnDef name=""Priority"" type=""INTEGER"" default=""200"" propertyName=""Priority"" descr=""The priority of the weigh order. 100 - High, 200 - Normal, 300 - Low"" /><columnDef name=""DueDate"" type=""TIMESTAMP"" propertyName=""DueDate"" descr=""The due date."" /><foreignKey referencedTable=""TORDENIA_OSWR"" flags=""Default""><column from=""WeighingRoomCode"" to=""Code"" /></foreignKey><index><column name=""BaseType"" /><column name=""BaseEntry"" /></index><index><column name=""DocStatus"" /></index><index><column name=""Priority"" /><column name=""DueDate"" /></index></TableDefXml>"
      ;
  }
}

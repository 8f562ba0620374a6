/*
 * Defines TORDENIA_WOLI, the lines of a weigh order, as per-column constants and as a TableDefXml
 * string with SQL types, a foreign key and indexes. Each line belongs to a TORDENIA_WOHE header
 * through DocEntry. A line may point back to a source document line through BaseType, BaseEntry
 * and BaseLine. It tracks an item's quantities in a primary and a secondary unit, along with how
 * much has been weighed. Inherited columns such as DocEntry and LineNum come from
 * TordeniaDocumentLine. The attribute, InheritedType, the Columns base class and the XML inherits
 * element all name that base. The table is archivable under ARCHIVE_NAME.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDocumentLineTable.Columns))]
  public class TordeniaWeighOrderLineTable
  {
    public const string NAME = "TORDENIA_WOLI";
    public const string DESCR = "The lines of the weigh order";
    public const string ARCHIVE_NAME = "TORDENIA_AR_WOLI";

    public TordeniaWeighOrderLineTable()
    {
    }

    /// <summary>
    /// Names TordeniaDocumentLineTable, the same base given to the attribute and to the XML
    /// inherits element.
    /// </summary>
    public static System.Type InheritedType = typeof (TordeniaDocumentLineTable);

    public class Columns : TordeniaDocumentLineTable.Columns
    {
      public Columns()
      {
      }

      /// <summary>
      /// BaseType, BaseEntry and BaseLine together identify one line of another document. All three
      /// are nullable, so a line need not come from a source document.
      /// </summary>
      public class BaseType
      {
        public const string NAME = "BaseType";
        public const string DESCR = "The type of the document this line is linking to.";
        /// <summary>
        /// Twenty characters, the same length as ObjType and BaseType on the weigh order header.
        /// </summary>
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

      public class BaseLine
      {
        public const string NAME = "BaseLine";
        public const string DESCR = "The linenum of the document line this line is linking to.";

        public BaseLine()
        {
        }
      }

      public class LineStatus
      {
        public const string NAME = "LineStatus";
        public const string DESCR = "Status of the line: O - Open, C - Closed";
        public const int LENGTH = 1;
        /// <summary>
        /// CHAR(1) with default O. The single-column LineStatus index in TableDefXml serves lookups
        /// of open or closed lines.
        /// </summary>
        public const string DEFAULT_VALUE = "O";

        public LineStatus()
        {
        }
      }

      /// <summary>
      /// NVARCHAR(50) and nullable, holding an OITM.ItemCode. Unlike DocEntry, TableDefXml declares
      /// no foreign key on it.
      /// </summary>
      public class ItemCode
      {
        public const string NAME = "ItemCode";
        public const string DESCR = "The item code. Reference to OITM.ItemCode";
        public const int LENGTH = 50;

        public ItemCode()
        {
        }
      }

      /// <summary>
      /// The column is named Dscription in both the constant and TableDefXml, and it holds up to
      /// 200 characters.
      /// </summary>
      public class Dscription
      {
        public const string NAME = "Dscription";
        public const string DESCR = "The description of the item involved";
        public const int LENGTH = 200;

        public Dscription()
        {
        }
      }

      /// <summary>
      /// OpenQty, Quantity and QuantityPerUom are DECIMAL(19,6), so each holds up to 13 whole
      /// digits and 6 decimals, e.g. 1234567890123.123456.
      /// </summary>
      public class OpenQty
      {
        public const string NAME = "OpenQty";
        public const string DESCR = "The quantity that is still open on the line";

        public OpenQty()
        {
        }
      }

      public class Quantity
      {
        public const string NAME = "Quantity";
        public const string DESCR = "Quantity of items measured in Uom";

        public Quantity()
        {
        }
      }

      public class Uom
      {
        public const string NAME = "Uom";
        public const string DESCR = "Unit-of-measurement for this entry";
        /// <summary>
        /// Uom is NVARCHAR(20), the same length as Uom2 and BaseType.
        /// </summary>
        public const int LENGTH = 20;

        public Uom()
        {
        }
      }

      public class QuantityPerUom
      {
        public const string NAME = "QuantityPerUom";
        public const string DESCR = "Quantity of items per Uom";

        public QuantityPerUom()
        {
        }
      }

      /// <summary>
      /// INTEGER with no nullable attribute. The increase on each update that DESCR describes is
      /// not part of this definition.
      /// </summary>
      public class Version
      {
        public const string NAME = "Version";
        public const string DESCR = "Version of the record, increased on update";

        public Version()
        {
        }
      }

      /// <summary>
      /// QuantityUom2, Uom2 and OpenQtyUom2 repeat Quantity, Uom and OpenQty for a secondary unit,
      /// and each is nullable.
      /// </summary>
      public class QuantityUom2
      {
        public const string NAME = "QuantityUom2";
        public const string DESCR = "Quantity of items measured in Uom2";

        public QuantityUom2()
        {
        }
      }

      public class Uom2
      {
        public const string NAME = "Uom2";
        public const string DESCR = "The secondary unit-of-measurement";
        public const int LENGTH = 20;

        public Uom2()
        {
        }
      }

      public class OpenQtyUom2
      {
        public const string NAME = "OpenQtyUom2";
        public const string DESCR = "The quantity that is still open on the line for the second UOM.";

        public OpenQtyUom2()
        {
        }
      }

      /// <summary>
      /// DECIMAL(19,6). Unlike the other quantity columns, it has no nullable attribute in
      /// TableDefXml.
      /// </summary>
      public class QuantityWeighed
      {
        public const string NAME = "QuantityWeighed";
        public const string DESCR = "The quantity of items that is already weighed";

        public QuantityWeighed()
        {
        }
      }

      /// <summary>
      /// DocEntry and LineNum form a unique index, so split-up lines of one order cannot share a
      /// LineNum. Each part gets its own line, and BatchSequence records which batch sequence that
      /// part weighs.
      /// </summary>
      public class BatchSequence
      {
        public const string NAME = "BatchSequence";
        public const string DESCR =
          "The sequence of the batch to weigh. Is used to differentiate split up lines.";

        public BatchSequence()
        {
        }
      }
    }

    /// <summary>
    /// Non-clustered primary key. Deleting a TORDENIA_WOHE header is governed by the Default-flag
    /// foreign key on DocEntry, so lines tie each order to its header.
    /// </summary>
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_WOLI"" objectName=""TordeniaWeighOrderLine"" descr=""The lines of the weigh order"" archivable=""true""><primaryKey clustered=""false"" /><inherits>TordeniaDocumentLine</inherits><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""The type of the document this line is linking to."" /><columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""The docentry of the document this line is linking to."" /><columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""The linenum of the document line this line is linking to."" /><columnDef name=""LineStatus"" type=""CHAR"" length=""1"" nullable=""true"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" /><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""The item code. Reference to OITM.ItemCode"" /><columnDef name=""Dscription"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""Dscription"" descr=""The description of the item involved"" /><columnDef name=""OpenQty"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQty"" descr=""The quantity that is still open on the line"" /><columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""Quantity of items measured in Uom"" /><columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""Unit-of-measurement for this entry"" /><columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityPerUom"" descr=""Quantity of items per Uom"" /><columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" /><columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""Quantity of items measured in Uom2"" /><columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The secondary unit-of-measurement"" /><columnDef name=""OpenQtyUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQtyUom2"" descr=""The quantity that is still open on the line for the second UOM."" /><columnDef name=""QuantityWeighed"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""QuantityWeighed"" descr=""The quantity of items that is already weighed"" /><columnDef name=""BatchSequence"" type=""INTEGER"" nullable=""true"" propertyName=""BatchSequence"" descr=""The sequence of the batch to weigh. Is used to differentiate split up lines."" /><foreignKey referencedTable=""TORDENIA_WOHE"" flags=""Default""><column from=""DocEntry"" to=""DocEntry"" /></foreignKey><index unique=""true""><column name=""DocEntry"" /><column name=""LineNum"" /></index><index><column name=""LineStatus"" /></index></TableDefXml>"
      ;
  }
}

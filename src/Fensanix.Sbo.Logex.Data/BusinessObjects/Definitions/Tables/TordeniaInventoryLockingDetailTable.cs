/*
 * Defines the inventory locking detail table as constants only. TableDefXml declares its own
 * columns, four foreign keys and five indexes on top of the inherited
 * TordeniaDataInternalKeyColumnsV1 columns. The nested Columns class holds one small class per own
 * column, repeating that column's name, description, string length and default. Four places must
 * agree on the inherited version, V1 here: the inherits element, the class attribute,
 * InheritedType and the base class of Columns. No logic runs here, and every value in Columns
 * duplicates one in the XML, so a change to either has to be made in both.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// TORDENIA_INLD - Table definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr( typeof( TordeniaDataInternalKeyColumnsV1Table.Columns ) )]
    public class TordeniaInventoryLockingDetailTable
    {
        /// <summary>
        /// Equal to the name attribute on the root element of TableDefXml, so a rename has to
        /// change both strings.
        /// </summary>
        public const string NAME = "TORDENIA_INLD";
        public const string DESCR = "Inventory locking details";

        /// <summary>
        /// ItemCode, Quantity, InvLockLevel, TordeniaWhsCode, IsSystem and CreatedBy are the only
        /// own columns without nullable="true". BaseType, BaseEntry and BaseLine are all nullable,
        /// so a lock row can carry no document reference at all. Foreign keys tie LogUnitIdentKey,
        /// QualityStatusCode, StorLocCode and ItemTransactionalInfoKey to their tables; ItemCode,
        /// InvLockStatusCode, TordeniaWhsCode, CardCode and ExternalKey have none. Included columns
        /// let a query read Quantity, StorLocCode or QuantityUom2 from an index without visiting
        /// the table.
        /// </summary>
        public const string TableDefXml =
        "<TableDefXml name=\"TORDENIA_INLD\" objectName=\"TordeniaInventoryLockingDetail\" descr=\"Inventory locking details\">" +
          "<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
          "<columnDef name=\"BaseType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"BaseType\" descr=\"Code for the type of document causing the inventory lock\" />" +
          "<columnDef name=\"BaseEntry\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseEntry\" descr=\"DocEntry of the document causing the inventory lock\" />" +
          "<columnDef name=\"BaseLine\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseLine\" descr=\"LineNum for the line in the document linked to the inventory lock\" />" +
          "<columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Reference to OITM.ItemCode\" />" +
          "<columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Quantity\" descr=\"The quantity that is locked\" />" +
          "<columnDef name=\"SerialNum\" type=\"NVARCHAR\" length=\"17\" nullable=\"true\" propertyName=\"SerialNum\" descr=\"Serial number\" />" +
          "<columnDef name=\"LogUnitIdentKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LogUnitIdentKey\" descr=\"Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey\" />" +
          "<columnDef name=\"InvLockStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"InvLockStatusCode\" descr=\"Inventory locking status. Reference to TORDENIA_INLS.Code \" />" +
          "<columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCode\" descr=\"Quality status code. Reference to TORDENIA_QYST.Code\" />" +
          "<columnDef name=\"StorLocCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"StorLocCode\" descr=\"Storage location code. Reference to TORDENIA_OSSL.Code\" />" +
          "<columnDef name=\"InvLockLevel\" type=\"CHAR\" length=\"1\" default=\"D\" propertyName=\"InvLockLevel\" descr=\"Scope of the lock : Q - item + quality, B - Q + batch1 + batch2 + best before date, L - B+LUID, D - L + storage location\" />" +
          "<columnDef name=\"QuantityUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityUom2\" descr=\"The quantity 2 that is locked. Only used if an article has 2 uoms.\" />" +
          "<columnDef name=\"Uom2\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom2\" descr=\"The UOM2. Only used if an article has 2 uoms.\" />" +
          "<columnDef name=\"ItemTransactionalInfoKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ItemTransactionalInfoKey\" descr=\"Item transaction information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey\" />" +
          "<columnDef name=\"TordeniaWhsCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"TordeniaWhsCode\" descr=\"The tordenia warehouse code. Reference to TORDENIA_OSWH.Code\" />" +
          "<columnDef name=\"CardCode\" type=\"NVARCHAR\" length=\"15\" nullable=\"true\" propertyName=\"CardCode\" descr=\"The card code.\" />" +
          "<columnDef name=\"CardName\" type=\"NVARCHAR\" length=\"100\" nullable=\"true\" propertyName=\"CardName\" descr=\"The card name.\" />" +
          "<columnDef name=\"IsSystem\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsSystem\" descr=\"Is System Lock Or Manual Lock\" />" +
          "<columnDef name=\"CreatedBy\" type=\"NVARCHAR\" length=\"20\" default=\"WMS\" propertyName=\"CreatedBy\" descr=\"Inv locking made by\" />" +
          "<columnDef name=\"ExternalKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ExternalKey\" descr=\"External key for BEAS table reference\" />" +
          "<foreignKey referencedTable=\"TORDENIA_LUID\" flags=\"Default\">" +
            "<column from=\"LogUnitIdentKey\" to=\"InternalKey\" />" +
          "</foreignKey>" +
          "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\">" +
            "<column from=\"QualityStatusCode\" to=\"Code\" />" +
          "</foreignKey>" +
          "<foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\">" +
            "<column from=\"StorLocCode\" to=\"Code\" />" +
          "</foreignKey>" +
          "<foreignKey referencedTable=\"TORDENIA_ITRI\" flags=\"Default\">" +
            "<column from=\"ItemTransactionalInfoKey\" to=\"InternalKey\" />" +
          "</foreignKey>" +

          "<index>" +
            "<column name=\"BaseEntry\" />" +
            "<column name=\"BaseLine\" />" +
          "</index>" +
          "<index>" +
            "<column name=\"ItemCode\" />" +
            "<column name=\"QualityStatusCode\" />" +
            "<column name=\"ItemTransactionalInfoKey\" />" +
            "<includeColumn name=\"Quantity\" />" +
          "</index>" +
          "<index>" +
            "<column name=\"ItemCode\" />" +
            "<column name=\"CardCode\" />" +
          "</index>" +
          "<index>" +
            "<column name=\"BaseType\" />" +
            "<includeColumn name=\"InternalKey\" />" +
            "<includeColumn name=\"BaseEntry\" />" +
          "</index>" +
          "<index>" +
            "<column name=\"TordeniaWhsCode\" />" +
            "<column name=\"QualityStatusCode\" />" +
            "<column name=\"ItemCode\" />" +
            "<column name=\"InvLockLevel\" />" +
            "<column name=\"BaseType\" />" +
            "<column name=\"BaseLine\" />" +
            "<column name=\"BaseEntry\" />" +
            "<column name=\"ItemTransactionalInfoKey\" />" +
            "<includeColumn name=\"Quantity\" />" +
            "<includeColumn name=\"StorLocCode\" />" +
            "<includeColumn name=\"QuantityUom2\" />" +
          "</index>" +
        "</TableDefXml>";

        /// <summary>
        /// Names the same base table as the inherits element and the class attribute, and all three
        /// must name V1 for this table.
        /// </summary>
        public static Type InheritedType = typeof( Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table );

        /// <summary>
        /// Inherits the base Columns class, so inherited key columns such as InternalKey, which the
        /// BaseType index includes without declaring it here, are reached through this class too.
        /// Each nested class below covers one own columnDef.
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            public class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "Code for the type of document causing the inventory lock";
                /// <summary>
                /// Equals length="20" on the BaseType columnDef. Only the NVARCHAR and CHAR columns
                /// carry a LENGTH here; INTEGER and DECIMAL columns such as BaseEntry and Quantity
                /// have none.
                /// </summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// Leading column of the index on BaseEntry and BaseLine. A lookup by document entry
            /// alone, or by entry and line, can seek that index, while a filter on BaseLine alone
            /// cannot.
            /// </summary>
            public class BaseEntry
            {
                public const string NAME = "BaseEntry";
                public const string DESCR = "DocEntry of the document causing the inventory lock";
            }

            public class BaseLine
            {
                public const string NAME = "BaseLine";
                public const string DESCR = "LineNum for the line in the document linked to the inventory lock";
            }

            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Stored as DECIMAL(19,6): 19 digits in all with 6 after the point. The largest value
            /// is therefore 9999999999999.999999, and a locked quantity of 2.5 is kept as 2.500000.
            /// Precision and scale are stated only in TableDefXml.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "The quantity that is locked";
            }

            public class SerialNum
            {
                public const string NAME = "SerialNum";
                public const string DESCR = "Serial number";
                public const int LENGTH = 17;
            }

            public class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
                public const string DESCR = "Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey";
            }

            /// <summary>
            /// No foreignKey element is declared for this column in TableDefXml. The trailing space
            /// in DESCR is also in the XML descr, so the two strings match exactly.
            /// </summary>
            public class InvLockStatusCode
            {
                public const string NAME = "InvLockStatusCode";
                public const string DESCR = "Inventory locking status. Reference to TORDENIA_INLS.Code ";
                public const int LENGTH = 8;
            }

            public class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
                public const string DESCR = "Quality status code. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }

            public class StorLocCode
            {
                public const string NAME = "StorLocCode";
                public const string DESCR = "Storage location code. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// By its description the levels nest, each adding fields to the one before: Q matches
            /// item and quality, B adds both batch numbers and the best before date, L adds the
            /// logistic unit, and D adds the storage location. DEFAULT_VALUE D, the level that
            /// matches the most fields, mirrors default="D" in the XML.
            /// </summary>
            public class InvLockLevel
            {
                public const string NAME = "InvLockLevel";
                public const string DESCR = "Scope of the lock : Q - item + quality, B - Q + batch1 + batch2 + best before date, L - B+LUID, D - L + storage location";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "D";
            }

            /// <summary>
            /// Same DECIMAL(19,6) type as Quantity but nullable. Together with Uom2, it is
            /// described as used only for articles with two units of measure.
            /// </summary>
            public class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
                public const string DESCR = "The quantity 2 that is locked. Only used if an article has 2 uoms.";
            }

            public class Uom2
            {
                public const string NAME = "Uom2";
                public const string DESCR = "The UOM2. Only used if an article has 2 uoms.";
                public const int LENGTH = 20;
            }

            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
                public const string DESCR = "Item transaction information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>
            /// Leading column of the eight-column index in TableDefXml. A filter on the warehouse,
            /// or on warehouse, then quality status, then item, can seek that index; a filter on
            /// ItemCode alone cannot use it for a seek.
            /// </summary>
            public class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
                public const string DESCR = "The tordenia warehouse code. Reference to TORDENIA_OSWH.Code";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Second column of the index on ItemCode and CardCode. That index serves lookups by
            /// item, or by item and card code, but not by card code alone.
            /// </summary>
            public class CardCode
            {
                public const string NAME = "CardCode";
                public const string DESCR = "The card code.";
                public const int LENGTH = 15;
            }

            public class CardName
            {
                public const string NAME = "CardName";
                public const string DESCR = "The card name.";
                public const int LENGTH = 100;
            }

            /// <summary>
            /// One character with a default of N, mirroring default="N" in the XML. The description
            /// sets system locks apart from manual ones.
            /// </summary>
            public class IsSystem
            {
                public const string NAME = "IsSystem";
                public const string DESCR = "Is System Lock Or Manual Lock";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// DEFAULT_VALUE WMS mirrors default="WMS" in the XML and fits within the 20-character
            /// LENGTH.
            /// </summary>
            public class CreatedBy
            {
                public const string NAME = "CreatedBy";
                public const string DESCR = "Inv locking made by";
                public const int LENGTH = 20;
                public const string DEFAULT_VALUE = "WMS";
            }

            /// <summary>
            /// Nullable integer with no foreignKey element, so TableDefXml links it to no table.
            /// </summary>
            public class ExternalKey
            {
                public const string NAME = "ExternalKey";
                public const string DESCR = "External key for BEAS table reference";
            }
        }
    }
}

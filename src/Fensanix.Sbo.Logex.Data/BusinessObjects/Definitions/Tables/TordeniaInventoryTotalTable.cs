/*
 * Describes the inventory totals table as constants. TableDefXml declares every column itself,
 * including an identity primary key InternalKey, plus four foreign keys and five indexes. The
 * nested Columns class repeats each column's name, description and string length. Unlike the
 * locking detail and transactional info tables, this table inherits no key-column definition: it
 * has no InheritedType field, no doc-gen attribute, and a Columns class with no base class. Each
 * constant in Columns must stay equal to the matching attribute in the XML.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// TORDENIA_INVT - Table definition.
    /// </summary>
    public class TordeniaInventoryTotalTable
    {
        public const string NAME = "TORDENIA_INVT";
        public const string DESCR = "Inventory totals";

        /// <summary>
        /// StorLocCode is the only reference column declared without nullable="true". Quantity and
        /// QuantityUom2 are both nullable DECIMAL(19,6). The first index is keyed on ItemCode and
        /// QualityStatusCode and includes StorLocCode, Quantity and ItemTransactionalInfoKey, so
        /// stock per item and quality can be read from the index alone. Single-column indexes on
        /// Quantity, LogUnitIdentKey and SSCC let a filter on any one of them seek.
        /// </summary>
        public const string TableDefXml =
        "<TableDefXml name=\"TORDENIA_INVT\" objectName=\"TordeniaInventoryTotal\" descr=\"Inventory totals\">" +
          "<columnDef name=\"InternalKey\" type=\"INTEGER\" identity=\"true\" primaryKey=\"true\" propertyName=\"InternalKey\" descr=\"Unique key identifying the record\" />" +
          "<columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ItemCode\" descr=\"Item code. Reference to OITM.ItemCode\" />" +
          "<columnDef name=\"StorLocCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"StorLocCode\" descr=\"Storage location code. Reference to TORDENIA_OSSL.Code\" />" +
          "<columnDef name=\"SerialNum\" type=\"NVARCHAR\" length=\"17\" nullable=\"true\" propertyName=\"SerialNum\" descr=\"Serial number\" />" +
          "<columnDef name=\"LogUnitIdentKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LogUnitIdentKey\" descr=\"Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey\" />" +
          "<columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"Quantity\" descr=\"Quantity of items measured in Uom\" />" +
          "<columnDef name=\"SSCC\" type=\"NVARCHAR\" length=\"18\" nullable=\"true\" propertyName=\"SSCC\" descr=\"SSCC for the LUID where this inventory item is on\" />" +
          "<columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCode\" descr=\"Quality status code. Reference to TORDENIA_QYST.Code\" />" +
          "<columnDef name=\"QuantityUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityUom2\" descr=\"Quantity of items measured in Uom2\" />" +
          "<columnDef name=\"Uom2\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom2\" descr=\"The secondary unit-of-measurement\" />" +
          "<columnDef name=\"Uom\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom\" descr=\"The unit-of-measurement\" />" +
          "<columnDef name=\"ItemTransactionalInfoKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ItemTransactionalInfoKey\" descr=\"Item transactional information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey\" />" +
          "<foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\">" +
            "<column from=\"StorLocCode\" to=\"Code\" />" +
          "</foreignKey>" +
          "<foreignKey referencedTable=\"TORDENIA_LUID\" flags=\"Default\">" +
            "<column from=\"LogUnitIdentKey\" to=\"InternalKey\" />" +
          "</foreignKey>" +
          "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\">" +
            "<column from=\"QualityStatusCode\" to=\"Code\" />" +
          "</foreignKey>" +
          "<foreignKey referencedTable=\"TORDENIA_ITRI\" flags=\"Default\">" +
            "<column from=\"ItemTransactionalInfoKey\" to=\"InternalKey\" />" +
          "</foreignKey>" +

          "<index>" +
            "<column name=\"ItemCode\" />" +
            "<column name=\"QualityStatusCode\" />" +
            "<includeColumn name=\"StorLocCode\" />" +
            "<includeColumn name=\"Quantity\" />" +
            "<includeColumn name=\"ItemTransactionalInfoKey\" />" +
          "</index>" +

          "<index>" +
            "<column name=\"StorLocCode\" />" +
            "<includeColumn name=\"LogUnitIdentKey\" />" +
          "</index>" +

          "<index>" +
            "<column name=\"Quantity\" />" +
          "</index>" +

          "<index>" +
            "<column name=\"LogUnitIdentKey\" />" +
          "</index>" +

          "<index>" +
            "<column name=\"SSCC\" />" +
          "</index>" +
        "</TableDefXml>";

        /// <summary>
        /// Has no base class, so InternalKey is declared here. In TORDENIA_INLD that column comes
        /// from the inherited V1 columns instead, since its BaseType index includes InternalKey
        /// without declaring it.
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// Declared as identity and primary key in the XML, so the database generates each
            /// value and no two rows share one.
            /// </summary>
            public class InternalKey
            {
                public const string NAME = "InternalKey";
                public const string DESCR = "Unique key identifying the record";
            }

            /// <summary>
            /// Nullable here, while ItemCode is required in TORDENIA_INLD and TORDENIA_ITRI. It
            /// leads the index on ItemCode and QualityStatusCode.
            /// </summary>
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Key of its own index, which includes LogUnitIdentKey, so finding the logistic units
            /// at a storage location can be answered from that index.
            /// </summary>
            public class StorLocCode
            {
                public const string NAME = "StorLocCode";
                public const string DESCR = "Storage location code. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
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
            /// Measured in Uom, while QuantityUom2 is measured in Uom2, with both units declared as
            /// 20-character columns.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity of items measured in Uom";
            }

            /// <summary>
            /// LENGTH 18 matches the columnDef. SSCC has a single-column index of its own, so a
            /// lookup by SSCC can seek.
            /// </summary>
            public class SSCC
            {
                public const string NAME = "SSCC";
                public const string DESCR = "SSCC for the LUID where this inventory item is on";
                public const int LENGTH = 18;
            }

            public class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
                public const string DESCR = "Quality status code. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }

            public class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
                public const string DESCR = "Quantity of items measured in Uom2";
            }

            public class Uom2
            {
                public const string NAME = "Uom2";
                public const string DESCR = "The secondary unit-of-measurement";
                public const int LENGTH = 20;
            }

            public class Uom
            {
                public const string NAME = "Uom";
                public const string DESCR = "The unit-of-measurement";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// Foreign key to TORDENIA_ITRI.InternalKey and an included column of the ItemCode
            /// index. The referenced row holds the batch and best before date data for this total.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
                public const string DESCR = "Item transactional information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }
        }
    }
}

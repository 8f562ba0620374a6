/*
 * Defines the item transactional info table as constants. TORDENIA_INLD, TORDENIA_INVT and
 * TORDENIA_ITPT all point their foreign keys at this table's InternalKey. TableDefXml adds its
 * columns to the inherited V1 key columns, and a unique index allows only one row per combination
 * of batch number, secondary batch number, best before date and item. In the nested Columns class
 * each class is named after a columnDef's propertyName, while its NAME holds the database column
 * name. The two differ for the three batch number columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// TORDENIA_ITRI - Table definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr( typeof( TordeniaDataInternalKeyColumnsV1Table.Columns ) )]
    public class TordeniaItemTransactionalInfoTable
    {
        public const string NAME = "TORDENIA_ITRI";
        public const string DESCR = "Item transaction info";

        /// <summary>
        /// The Original and Orginal columns, CountryOfOrigin and ManufacturingDate lie outside both
        /// indexes, so rows that differ only in them still collide in the unique index. For
        /// example, item A with batch B1, secondary batch S1 and date D can be stored once; a
        /// second row with those same four values is rejected even if its ManufacturingDate
        /// differs. The second index leads with InternalKey and includes ItemCode.
        /// </summary>
        public const string TableDefXml =
        "<TableDefXml name=\"TORDENIA_ITRI\" objectName=\"TordeniaItemTransactionalInfo\" descr=\"Item transaction info\">" +
          "<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
          "<columnDef name=\"BatchNumber\" type=\"NVARCHAR\" length=\"36\" nullable=\"true\" propertyName=\"BatchNumber1\" descr=\"Batch number as defined by SBO\" />" +
          "<columnDef name=\"InternalBatchNumber\" type=\"NVARCHAR\" length=\"36\" nullable=\"true\" propertyName=\"BatchNumber2\" descr=\"Secondary batch number\" />" +
          "<columnDef name=\"InternalBatchNumberOriginal\" type=\"NVARCHAR\" length=\"36\" nullable=\"true\" propertyName=\"BatchNumber2Original\" descr=\"Orginal Secondary batch number\" />" +
          "<columnDef name=\"BestBeforeDate\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"BestBeforeDate\" descr=\"Best before date\" />" +
          "<columnDef name=\"BestBeforeDateOrginal\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"BestBeforeDateOrginal\" descr=\"Orginal Best before date\" />" +
          "<columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Item code. Reference to OITM.ItemCode\" />" +
          "<columnDef name=\"CountryOfOrigin\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"CountryOfOrigin\" descr=\"The country of origin\" />" +
          "<columnDef name=\"ManufacturingDate\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"ManufacturingDate\" descr=\"The manufacturing date\" />" +

          "<index unique=\"true\">" +
            "<column name=\"BatchNumber\" />" +
            "<column name=\"InternalBatchNumber\" />" +
            "<column name=\"BestBeforeDate\" />" +
            "<column name=\"ItemCode\" />" +
          "</index>" +

          "<index>" +
            "<column name=\"InternalKey\" />" +
            "<column name=\"BatchNumber\" />" +
            "<column name=\"InternalBatchNumber\" />" +
            "<column name=\"BestBeforeDate\" />" +
            "<includeColumn name=\"ItemCode\" />" +
          "</index>" +
        "</TableDefXml>";

        public static Type InheritedType = typeof( Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table );

        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            /// <summary>
            /// The class follows propertyName BatchNumber1, but NAME is the database column
            /// BatchNumber, so NAME and not the class name must be used wherever the column itself
            /// is meant.
            /// </summary>
            public class BatchNumber1
            {
                public const string NAME = "BatchNumber";
                public const string DESCR = "Batch number as defined by SBO";
                public const int LENGTH = 36;
            }

            /// <summary>
            /// Maps propertyName BatchNumber2 to the column InternalBatchNumber, which is the
            /// second column of the unique index.
            /// </summary>
            public class BatchNumber2
            {
                public const string NAME = "InternalBatchNumber";
                public const string DESCR = "Secondary batch number";
                public const int LENGTH = 36;
            }

            /// <summary>
            /// Maps propertyName BatchNumber2Original to the column InternalBatchNumberOriginal,
            /// with the same 36-character LENGTH as the other batch columns.
            /// </summary>
            public class BatchNumber2Original
            {
                public const string NAME = "InternalBatchNumberOriginal";
                public const string DESCR = "Orginal Secondary batch number";
                public const int LENGTH = 36;
            }

            /// <summary>
            /// A TIMESTAMP column, so it has no LENGTH. It is the third column of the unique index.
            /// </summary>
            public class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
                public const string DESCR = "Best before date";
            }

            /// <summary>
            /// The spelling Orginal is used in the column name, the propertyName and this class
            /// alike, so here NAME equals the class name.
            /// </summary>
            public class BestBeforeDateOrginal
            {
                public const string NAME = "BestBeforeDateOrginal";
                public const string DESCR = "Orginal Best before date";
            }

            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            public class CountryOfOrigin
            {
                public const string NAME = "CountryOfOrigin";
                public const string DESCR = "The country of origin";
                public const int LENGTH = 20;
            }

            public class ManufacturingDate
            {
                public const string NAME = "ManufacturingDate";
                public const string DESCR = "The manufacturing date";
            }
        }
    }
}

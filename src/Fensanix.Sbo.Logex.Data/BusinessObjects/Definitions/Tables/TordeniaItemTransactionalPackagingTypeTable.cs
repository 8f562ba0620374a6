/*
 * Defines a child table of TORDENIA_ITRI that stores a quantity for each packaging type code of
 * one item transactional info row. TableDefXml adds three columns without nullable="true" to the
 * inherited V2 key columns and ties ItriKey to TORDENIA_ITRI.InternalKey. Its unique index on
 * ItriKey and PackagingTypeCode allows one row per pair, so a second BOX row for ITRI key 5 is
 * rejected, while a PALLET row for that key is accepted.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// TORDENIA_ITPT - Table definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr( typeof( TordeniaDataInternalKeyColumnsV2Table.Columns ) )]
    public class TordeniaItemTransactionalPackagingTypeTable
    {
        public const string NAME = "TORDENIA_ITPT";
        public const string DESCR = "Item transactional packaging type";

        public const string TableDefXml =
        "<TableDefXml name=\"TORDENIA_ITPT\" objectName=\"TordeniaItemTransactionalPackagingType\" descr=\"Item transactional packaging type\">" +
          "<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
          "<columnDef name=\"ItriKey\" type=\"INTEGER\" propertyName=\"ItemTransactionalInfoKey\" descr=\"Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey\" />" +
          "<columnDef name=\"PackagingTypeCode\" type=\"NVARCHAR\" length=\"20\" propertyName=\"PackagingTypeCode\" descr=\"The Packaging Type Code\" />" +
          "<columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Quantity\" descr=\"The Quantity\" />" +
          "<foreignKey referencedTable=\"TORDENIA_ITRI\" flags=\"Default\">" +
            "<column from=\"ItriKey\" to=\"InternalKey\" />" +
          "</foreignKey>" +

          "<index unique=\"true\">" +
            "<column name=\"ItriKey\" />" +
            "<column name=\"PackagingTypeCode\" />" +
          "</index>" +
        "</TableDefXml>";

        /// <summary>
        /// This table inherits the V2 key columns, while TORDENIA_ITRI uses V1; keep the inherits
        /// element, the attribute and this type on the same version.
        /// </summary>
        public static Type InheritedType = typeof( Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV2Table );

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// The class follows propertyName ItemTransactionalInfoKey, while NAME holds the
            /// shorter database column ItriKey. NAME is the value that matches the foreignKey and
            /// index entries in the XML.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItriKey";
                public const string DESCR = "Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>
            /// LENGTH 20 matches the columnDef. No foreignKey element is declared for this code.
            /// </summary>
            public class PackagingTypeCode
            {
                public const string NAME = "PackagingTypeCode";
                public const string DESCR = "The Packaging Type Code";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// DECIMAL(19,6), the same type as the other quantity columns, giving 6 digits after
            /// the point.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "The Quantity";
            }
        }
    }
}

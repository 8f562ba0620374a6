/*
 * Describes the TORDENIA_ITBA table, which stores attribute values keyed by batch attribute code
 * for rows of item transactional information, as a TableDefXml string and as nested Columns
 * constants. Columns derives from the base TordeniaDataInternalKeyColumnsV2Table.Columns, and
 * InheritedType repeats the base named in the XML inherits element. The two descriptions of the
 * schema must be changed together.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaItemTransactionalBatchAttributeTable
    {
        public const string NAME = "TORDENIA_ITBA";
        public const string DESCR = "Item transactional batch attribute";
        /// <summary>
        /// The unique index on ItriKey plus BatchAttributeCode allows at most one row per attribute
        /// code for each ItriKey value, so storing a second row for the same pair is refused rather
        /// than added. The link to TORDENIA_ITRI appears only in the descr text; no foreignKey
        /// element is declared for it.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_ITBA\" objectName=\"TordeniaItemTransactionalBatchAttribute\" descr=\"Item transactional batch attribute\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ItriKey\" type=\"INTEGER\" propertyName=\"ItemTransactionalInfoKey\" descr=\"Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey\" /><columnDef name=\"BatchAttributeCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"BatchAttributeCode\" descr=\"The batch attribute code\" /><columnDef name=\"AttributeValue\" type=\"NVARCHAR\" length=\"254\" propertyName=\"AttributeValue\" descr=\"The attribute value\" /><columnDef name=\"ValueConvertor\" type=\"NVARCHAR\" length=\"8\" propertyName=\"ValueConvertor\" descr=\"The value convertor\" /><index unique=\"true\"><column name=\"ItriKey\" /><column name=\"BatchAttributeCode\" /></index></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// The nested class is named after the property, ItemTransactionalInfoKey, while NAME
            /// holds the actual column name, ItriKey. Anything that addresses the column itself has
            /// to use NAME.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItriKey";
                public const string DESCR = "Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }
            public class BatchAttributeCode
            {
                public const string NAME = "BatchAttributeCode";
                public const string DESCR = "The batch attribute code";
                public const int LENGTH = 50;
            }
            public class AttributeValue
            {
                public const string NAME = "AttributeValue";
                public const string DESCR = "The attribute value";
                public const int LENGTH = 254;
            }
            public class ValueConvertor
            {
                public const string NAME = "ValueConvertor";
                public const string DESCR = "The value convertor";
                public const int LENGTH = 8;
            }
        }
    }
}

/*
 * Describes the TORDENIA_IBAT table, which pairs an item code with a batch attribute code, as a
 * TableDefXml string and as nested Columns constants that repeat each column's name, description,
 * length and default. Columns derives from the base TordeniaDataInternalKeyColumnsV2Table.Columns,
 * and InheritedType names the same base as the XML inherits element. The XML and the constants are
 * separate literals, so they only stay equal if both are edited together.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaItemBatchAttributeTable
    {
        public const string NAME = "TORDENIA_IBAT";
        public const string DESCR = "Batch attributes linked to an item";
        /// <summary>
        /// The index is on ItemCode only and is not unique, so one item can have many rows,
        /// including repeats of the same BatchAttributeCode. None of the four columns is marked
        /// nullable.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_IBAT\" objectName=\"TordeniaItemBatchAttribute\" descr=\"Batch attributes linked to an item\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Reference to OITM.ItemCode\" /><columnDef name=\"BatchAttributeCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"BatchAttributeCode\" descr=\"Reference to @TORDENIA_BATT.Code\" /><columnDef name=\"ValueEntryOption\" type=\"NVARCHAR\" length=\"8\" default=\"N\" propertyName=\"ValueEntryOption\" descr=\"Options for entering the attribute values\" /><columnDef name=\"IsLinkedToBatch\" type=\"NVARCHAR\" length=\"1\" default=\"N\" propertyName=\"IsLinkedToBatch\" descr=\"Is linked to batch?\" /><index><column name=\"ItemCode\" /></index></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            public class BatchAttributeCode
            {
                public const string NAME = "BatchAttributeCode";
                public const string DESCR = "Reference to @TORDENIA_BATT.Code";
                public const int LENGTH = 50;
            }

            public class ValueEntryOption
            {
                public const string NAME = "ValueEntryOption";
                public const string DESCR = "Options for entering the attribute values";
                public const int LENGTH = 8;
                /// <summary>
                /// Mirrors default="N" in TableDefXml. Changing one without the other leaves the
                /// code and the schema disagreeing.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            public class IsLinkedToBatch
            {
                public const string NAME = "IsLinkedToBatch";
                public const string DESCR = "Is linked to batch?";
                /// <summary>
                /// Length 1 holds a single character, such as the default N.
                /// </summary>
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}

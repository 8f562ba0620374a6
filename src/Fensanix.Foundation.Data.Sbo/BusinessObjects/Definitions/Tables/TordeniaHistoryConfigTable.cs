/*
 * Describes TORDENIA_HCOH, the header of the history settings, with one row per logged table named
 * in TableName and internal key columns inherited from TordeniaDataInternalKeyColumnsV1. The
 * per-column switches live in TORDENIA_HCOL rows that point back here by ParentKey.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaHistoryConfigTable
    {
        public const string NAME = "TORDENIA_HCOH";
        public const string DESCR = "Configuration for history keeping on a table";
        /// <summary>
        /// The unique index on TableName allows only one configuration row per table name, so
        /// adding a second row for the same table fails in the database.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_HCOH\" objectName=\"TordeniaHistoryConfig\" descr=\"Configuration for history keeping on a table\"><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=\"TableName\" type=\"NVARCHAR\" length=\"255\" propertyName=\"TableName\" descr=\"Name of the table to which this configuration applies\" /><index unique=\"true\"><column name=\"TableName\" /></index></TableDefXml>";

        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            /// <summary>
            /// Name of the table to which this configuration applies
            /// </summary>
            public class TableName
            {
                public const string NAME = "TableName";
                public const string DESCR = "Name of the table to which this configuration applies";
            }

        }

    }
}

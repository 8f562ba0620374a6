using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Line table under TORDENIA_HCOH. Each row configures logging for one column of the table named in
    /// its parent.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyLineTable.Columns))]
    public class TordeniaHistoryConfigLineTable
    {
        public const string NAME = "TORDENIA_HCOL";
        public const string DESCR = "Configuration for history keeping on a table column";
        /// <summary>
        /// ParentKey is only redescribed and must match TORDENIA_HCOH.InternalKey through the foreign
        /// key.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_HCOL\" objectName=\"TordeniaHistoryConfigLine\" descr=\"Configuration for history keeping on a table column\"><inherits>TordeniaDataInternalKeyLine</inherits><columnRedef name=\"ParentKey\" descr=\"Localization property key. Reference to TORDENIA_HCOH.InternalKey\" /><columnDef name=\"ColumnName\" type=\"NVARCHAR\" length=\"255\" propertyName=\"ColumnName\" descr=\"Name of the table column to which this configuration line applies\" /><columnDef name=\"LogWhenAdd\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"LogWhenAdd\" descr=\"Log column value to history on add of record.\" /><columnDef name=\"LogWhenUpdate\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"LogWhenUpdate\" descr=\"Log column values to history on update of record.\" /><columnDef name=\"LogWhenDelete\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"LogWhenDelete\" descr=\"Log column value to history on delete of record.\" /><foreignKey referencedTable=\"TORDENIA_HCOH\"><column from=\"ParentKey\" to=\"InternalKey\" /></foreignKey></TableDefXml>";

        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyLineTable);

        public class Columns : TordeniaDataInternalKeyLineTable.Columns
        {
            public new class ParentKey : TordeniaDataInternalKeyLineTable.Columns.ParentKey
            {
                /// <summary>
                /// "new" hides the inherited DESCR with the history-specific text.
                /// </summary>
                public new const string DESCR = "Localization property key. Reference to TORDENIA_HCOH.InternalKey";
            }

            /// <summary>
            /// Name of the table column to which this configuration line applies
            /// </summary>
            public class ColumnName
            {
                public const string NAME = "ColumnName";
                /// <summary>
                /// Up to 255 characters according to the XML. No LENGTH constant is defined here.
                /// </summary>
                public const string DESCR = "Name of the table column to which this configuration line applies";
            }

            /// <summary>
            /// Log column value to history on add of record.
            /// </summary>
            public class LogWhenAdd
            {
                public const string NAME = "LogWhenAdd";
                /// <summary>
                /// The XML defines a CHAR(1) flag with default "N". No LENGTH or DEFAULT_VALUE
                /// constant is defined here.
                /// </summary>
                public const string DESCR = "Log column value to history on add of record.";
            }

            /// <summary>
            /// Log column values to history on update of record.
            /// </summary>
            public class LogWhenUpdate
            {
                public const string NAME = "LogWhenUpdate";
                public const string DESCR = "Log column values to history on update of record.";
            }

            /// <summary>
            /// Log column value to history on delete of record.
            /// </summary>
            public class LogWhenDelete
            {
                public const string NAME = "LogWhenDelete";
                public const string DESCR = "Log column value to history on delete of record.";
            }

        }

    }
}

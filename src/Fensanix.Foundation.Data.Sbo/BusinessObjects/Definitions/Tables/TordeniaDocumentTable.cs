namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Base shape shared by document header tables. The "*" in NAME and in the XML name is not a
    /// real table; inheriting tables supply their own name.
    /// </summary>
    public class TordeniaDocumentTable
    {
        public const string NAME = "TORDENIA_*";
        public const string DESCR = "Base definition for tables of type TordeniaDocument";
        /// <summary>
        /// The XML and the nested constants describe the same columns twice. A change to a name,
        /// length or default must be made in both, or table creation and code that reads the
        /// constants will disagree.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_*\" objectName=\"TordeniaDocument\" descr=\"Base definition for tables of type TordeniaDocument\"><columnDef name=\"DocEntry\" type=\"INTEGER\" identity=\"true\" primaryKey=\"true\" propertyName=\"DocEntry\" descr=\"The document number\" /><columnDef name=\"Canceled\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"Canceled\" descr=\"Specifies whether the record was canceled. N - Not canceled, Y - Canceled\" /><columnDef name=\"UserSign\" type=\"INTEGER\" nullable=\"true\" propertyName=\"UserSign\" descr=\"Key of the user that last updated the record\" /><columnDef name=\"CreateDate\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"CreateDate\" descr=\"Date of creation of the record\" /><columnDef name=\"CreateTime\" type=\"SMALLINT\" nullable=\"true\" propertyName=\"CreateTime\" descr=\"Time of creation of the record\" /><columnDef name=\"UpdateDate\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"UpdateDate\" descr=\"Date of the last update of the record\" /><columnDef name=\"UpdateTime\" type=\"SMALLINT\" nullable=\"true\" propertyName=\"UpdateTime\" descr=\"Time of the last update of the record\" /><columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, increased on update\" /><columnDef name=\"CreatedBy\" type=\"INTEGER\" default=\"-1\" propertyName=\"CreatedBy\" descr=\"Key of the user that created the record. When value = -1, the record was created before this field was added.\" /></TableDefXml>";

        public class Columns
        {
            /// <summary>
            /// The document number
            /// </summary>
            public class DocEntry
            {
                public const string NAME = "DocEntry";
                public const string DESCR = "The document number";
            }

            /// <summary>
            /// Specifies whether the record was canceled. N - Not canceled, Y - Canceled
            /// </summary>
            public class Canceled
            {
                public const string NAME = "Canceled";
                public const string DESCR = "Specifies whether the record was canceled. N - Not canceled, Y - Canceled";
                /// <summary>
                /// Matches length="1" in the XML. Canceled holds a single flag character.
                /// </summary>
                public const int LENGTH = 1;
                /// <summary>
                /// Matches default="N" in the XML, so a new record starts as not canceled.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Key of the user that last updated the record
            /// </summary>
            public class UserSign
            {
                public const string NAME = "UserSign";
                public const string DESCR = "Key of the user that last updated the record";
            }

            /// <summary>
            /// Date of creation of the record
            /// </summary>
            public class CreateDate
            {
                public const string NAME = "CreateDate";
                public const string DESCR = "Date of creation of the record";
            }

            /// <summary>
            /// Time of creation of the record
            /// </summary>
            public class CreateTime
            {
                public const string NAME = "CreateTime";
                public const string DESCR = "Time of creation of the record";
            }

            /// <summary>
            /// Date of the last update of the record
            /// </summary>
            public class UpdateDate
            {
                public const string NAME = "UpdateDate";
                public const string DESCR = "Date of the last update of the record";
            }

            /// <summary>
            /// Time of the last update of the record
            /// </summary>
            public class UpdateTime
            {
                public const string NAME = "UpdateTime";
                public const string DESCR = "Time of the last update of the record";
            }

            /// <summary>
            /// Version of the record, increased on update
            /// </summary>
            public class Version
            {
                public const string NAME = "Version";
                public const string DESCR = "Version of the record, increased on update";
            }

            /// <summary>
            /// Key of the user that created the record. When value = -1, the record was created before this field was added.
            /// </summary>
            public class CreatedBy
            {
                public const string NAME = "CreatedBy";
                public const string DESCR = "Key of the user that created the record. When value = -1, the record was created before this field was added.";
                /// <summary>
                /// The default is text because it mirrors the XML attribute default="-1". Rows that
                /// existed before the column was added receive it, and that is how they are
                /// recognised.
                /// </summary>
                public const string DEFAULT_VALUE = "-1";
            }

        }

    }
}

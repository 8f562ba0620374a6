namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Variant of TordeniaDocumentTable that stores creation and update moments in single TIMESTAMP
    /// columns instead of separate date and time columns.
    /// </summary>
    public class TordeniaDocument2Table
    {
        public const string NAME = "TORDENIA_*";
        public const string DESCR = "Base definition for tables of type TordeniaDocument";
        /// <summary>
        /// CreateDateTime is not nullable, so every insert must set it. UpdateDateTime stays
        /// nullable, so a record that was never updated can leave it empty.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_*\" objectName=\"TordeniaDocument2\" descr=\"Base definition for tables of type TordeniaDocument\"><columnDef name=\"DocEntry\" type=\"INTEGER\" identity=\"true\" primaryKey=\"true\" propertyName=\"DocEntry\" descr=\"The document number\" /><columnDef name=\"Canceled\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"Canceled\" descr=\"Specifies whether the record was canceled. N - Not canceled, Y - Canceled\" /><columnDef name=\"UserSign\" type=\"INTEGER\" nullable=\"true\" propertyName=\"UserSign\" descr=\"Key of the user that last updated the record\" /><columnDef name=\"CreateDateTime\" type=\"TIMESTAMP\" propertyName=\"CreateDateTime\" descr=\"Date and time of creation of the record\" /><columnDef name=\"UpdateDateTime\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"UpdateDateTime\" descr=\"Date and time of the last update of the record\" /><columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, incremented on update\" /><columnDef name=\"CreatedBy\" type=\"INTEGER\" default=\"-1\" propertyName=\"CreatedBy\" descr=\"Key of the user that created the record. When value = -1, the record was created before this field was added.\" /></TableDefXml>";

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
                public const int LENGTH = 1;
                /// <summary>
                /// Same single-character flag and "N" default as the XML.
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
            /// Date and time of creation of the record
            /// </summary>
            public class CreateDateTime
            {
                public const string NAME = "CreateDateTime";
                public const string DESCR = "Date and time of creation of the record";
            }

            /// <summary>
            /// Date and time of the last update of the record
            /// </summary>
            public class UpdateDateTime
            {
                public const string NAME = "UpdateDateTime";
                public const string DESCR = "Date and time of the last update of the record";
            }

            /// <summary>
            /// Version of the record, incremented on update
            /// </summary>
            public class Version
            {
                public const string NAME = "Version";
                public const string DESCR = "Version of the record, incremented on update";
            }

            /// <summary>
            /// Key of the user that created the record. When value = -1, the record was created before this field was added.
            /// </summary>
            public class CreatedBy
            {
                public const string NAME = "CreatedBy";
                public const string DESCR = "Key of the user that created the record. When value = -1, the record was created before this field was added.";
                /// <summary>
                /// Mirrors default="-1" in the XML, which marks records created before CreatedBy
                /// existed.
                /// </summary>
                public const string DEFAULT_VALUE = "-1";
            }

        }

    }
}

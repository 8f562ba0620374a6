namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Base shape for document line tables. NAME "TORDENIA_*" is filled in by inheriting tables.
    /// </summary>
    public class TordeniaDocumentLineTable
    {
        public const string NAME = "TORDENIA_*";
        public const string DESCR = "Base definition for tables of type TordeniaDocumentLine";
        /// <summary>
        /// InternalKey is the identity primary key. DocEntry links a line to its header and LineNum
        /// is meant to be unique within one DocEntry. No unique index on that pair is declared
        /// here.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_*\" objectName=\"TordeniaDocumentLine\" descr=\"Base definition for tables of type TordeniaDocumentLine\"><columnDef name=\"InternalKey\" type=\"INTEGER\" identity=\"true\" primaryKey=\"true\" propertyName=\"InternalKey\" descr=\"Unique key identifying the document\" /><columnDef name=\"DocEntry\" type=\"INTEGER\" propertyName=\"DocEntry\" descr=\"The document this line belongs to.\" /><columnDef name=\"LineNum\" type=\"INTEGER\" propertyName=\"LineNum\" descr=\"Number uniquely identifying this line within the document\" /></TableDefXml>";

        public class Columns
        {
            /// <summary>
            /// Unique key identifying the document
            /// </summary>
            public class InternalKey
            {
                public const string NAME = "InternalKey";
                /// <summary>
                /// Despite this text, InternalKey identifies the line row, not the document.
                /// </summary>
                public const string DESCR = "Unique key identifying the document";
            }

            /// <summary>
            /// The document this line belongs to.
            /// </summary>
            public class DocEntry
            {
                public const string NAME = "DocEntry";
                public const string DESCR = "The document this line belongs to.";
            }

            /// <summary>
            /// Number uniquely identifying this line within the document
            /// </summary>
            public class LineNum
            {
                public const string NAME = "LineNum";
                public const string DESCR = "Number uniquely identifying this line within the document";
            }

        }

    }
}

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// The Tordenia Container line business object definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaContainerLineTable
    {
        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_COLI";

        /// <summary>
        /// The table description shown to the user.
        /// </summary>
        public const string DESCR = "The container line";

        /// <summary>
        /// The archived table name.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_COLI";

        /// <summary>
        /// The table definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_COLI"" objectName=""TordeniaContainerLine"" descr=""The container line"" archivable=""true""><inherits>TordeniaDocumentLine</inherits><columnDef name=""LineStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" /><columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" /><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" propertyName=""BaseType"" descr=""The base type"" /><columnDef name=""BaseEntry"" type=""INTEGER"" propertyName=""BaseEntry"" descr=""The base entry"" /><columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""The base line"" /><columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""The quantity"" /><columnDef name=""OpenQuantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQuantity"" descr=""The open quantity"" /><columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityPerUom"" descr=""The quantity per uom"" /><foreignKey referencedTable=""TORDENIA_COHE"" flags=""Default""><column from=""DocEntry"" to=""DocEntry"" /></foreignKey><index><column name=""BaseEntry"" /></index><index unique=""true""><column name=""DocEntry"" /><column name=""LineNum"" /></index><index><column name=""BaseEntry"" /><column name=""BaseLine"" /></index></TableDefXml>";

        /// <summary>
        /// The base type here must stay in step with the inherits element in TableDefXml, which
        /// names TordeniaDocumentLine. DocEntry is a foreign key to the container header table TORDENIA_COHE,
        /// so a line cannot point to a header that does not exist. The unique index on DocEntry and
        /// LineNum means no two lines of one container may share a line number, and an insert that
        /// repeats a pair fails. BaseEntry has an index of its own and also one together with
        /// BaseLine, which serves lookups by base document alone and by base document and line.
        /// BaseLine, Quantity, OpenQuantity and QuantityPerUom may be null. The quantities use
        /// precision 19 and scale 6, which leaves 13 digits before the decimal point. Because the
        /// table is archivable, rows are moved into TORDENIA_AR_COLI.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDocumentLineTable);

        /// <summary>
        /// Lengths and defaults declared in these nested classes must match TableDefXml, since the
        /// XML is what creates the table. LineStatus is one character with a default of O, meaning
        /// open, and C means closed. BaseType is 20 characters. Version, BaseEntry and BaseLine are
        /// integers and have no length constant.
        /// </summary>
        public class Columns : TordeniaDocumentLineTable.Columns
        {
            /// <summary>
            /// The <see cref="TordeniaContainerLineTable"/> business object column 'LineStatus' information.
            /// </summary>
            public class LineStatus
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "LineStatus";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Status of the line: O - Open, C - Closed";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;

                /// <summary>
                /// The default value.
                /// </summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerLineTable"/> business object column 'Version' information.
            /// </summary>
            public class Version
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Version";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Version of the record, increased on update";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerLineTable"/> business object column 'BaseType' information.
            /// </summary>
            public class BaseType
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "BaseType";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The base type";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerLineTable"/> business object column 'BaseEntry' information.
            /// </summary>
            public class BaseEntry
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "BaseEntry";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The base entry";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerLineTable"/> business object column 'BaseLine' information.
            /// </summary>
            public class BaseLine
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "BaseLine";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The base line";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerLineTable"/> business object column 'Quantity' information.
            /// </summary>
            public class Quantity
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Quantity";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The quantity";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerLineTable"/> business object column 'OpenQuantity' information.
            /// </summary>
            public class OpenQuantity
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "OpenQuantity";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The open quantity";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerLineTable"/> business object column 'QuantityPerUom' information.
            /// </summary>
            public class QuantityPerUom
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "QuantityPerUom";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The quantity per uom";
            }
        }
    }
}

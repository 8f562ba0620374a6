namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// This class represents the object definition of table TORDENIA_TRDT.
    /// <br /><br />
    /// Table description : The time registration down time
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaTimeRegistrationDownTimeTable
    {
        /// <summary>The name of the table.</summary>
        public const string NAME = "TORDENIA_TRDT";

        /// <summary>The description of the table.</summary>
        public const string DESCR = "The time registration down time";

        /// <summary>XML definition of the table.</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_TRDT\" objectName=\"TordeniaTimeRegistrationDownTime\" descr=\"The time registration down time\">" +
                                          "<inherits>TordeniaDocumentLine</inherits>" +
                                          "<columnDef name=\"LineStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"LineStatus\" descr=\"Status of the line: O - Open, C - Closed\" />" +
                                          "<columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, increased on update\" />" +
                                          "<columnDef name=\"Hours\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Hours\" descr=\"The hours the system was down\" />" +
                                          "<columnDef name=\"DownTimeType\" type=\"NVARCHAR\" length=\"30\" propertyName=\"DownTimeType\" descr=\"The type of down time\" />" +
                                          "<foreignKey referencedTable=\"TORDENIA_TRHE\"><column from=\"DocEntry\" to=\"DocEntry\" /></foreignKey>" +
                                          "</TableDefXml>";

        /// <summary>Type of the inherited class.</summary>
        public static Type InheritedType = typeof(TordeniaDocumentLineTable);

        /// <summary>Definition of table columns.</summary>
        public class Columns : TordeniaDocumentLineTable.Columns
        {
            /// <summary>Definition of column Line status.</summary>
            public class LineStatus
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "LineStatus";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Status of the line: O - Open, C - Closed";
            }

            /// <summary>Definition of column Version.</summary>
            public class Version
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Version";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Version of the record, increased on update";
            }

            /// <summary>Definition of column Hours.</summary>
            public class Hours
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Hours";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The hours the system was down";
            }

            /// <summary>Definition of column Down time type.</summary>
            public class DownTimeType
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "DownTimeType";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The type of down time";
            }
        }
    }
}

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// This class represents the object definition of table TORDENIA_TRHE.
    /// <br /><br />
    /// Table description : Time Registration header. This is a Fensanix basic document.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDocument2Table.Columns))]
    public class TordeniaTimeRegistrationTable
    {
        /// <summary>The name of the table.</summary>
        public const string NAME = "TORDENIA_TRHE";

        /// <summary>The description of the table.</summary>
        public const string DESCR = "Time Registration header. This is a Fensanix basic document.";

        /// <summary>XML definition of the table.</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_TRHE\" objectName=\"TordeniaTimeRegistration\" descr=\"Time Registration header. This is a Fensanix basic document.\">" +
                                          "<inherits>TordeniaDocument2</inherits>" +
                                          "<columnDef name=\"DocStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"DocStatus\" descr=\"The document status. O - Open, C - Closed\" />" +
                                          "<columnDef name=\"ObjType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"ObjType\" descr=\"The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)\" />" +
                                          "<columnDef name=\"BaseType\" type=\"NVARCHAR\" length=\"20\" propertyName=\"BaseType\" descr=\"The Base Type\" />" +
                                          "<columnDef name=\"BaseEntry\" type=\"INTEGER\" propertyName=\"BaseEntry\" descr=\"The base entry\" />" +
                                          "<columnDef name=\"BaseLine\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseLine\" descr=\"The base line\" />" +
                                          "<columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"The item code\" />" +
                                          "<columnDef name=\"Hours\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"Hours\" descr=\"The hours\" />" +
                                          "<columnDef name=\"Start\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"Start\" descr=\"The start\" />" +
                                          "<columnDef name=\"Stop\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"Stop\" descr=\"The stop\" />" +
                                          "<columnDef name=\"NumberOfOperators\" type=\"INTEGER\" propertyName=\"NumberOfOperators\" descr=\"The number of operators\" />" +
                                          "</TableDefXml>";

        /// <summary>Type of the inherited class.</summary>
        public static Type InheritedType = typeof(TordeniaDocument2Table);

        /// <summary>Definition of table columns.</summary>
        public class Columns : TordeniaDocument2Table.Columns
        {
            /// <summary>Definition of column Doc status.</summary>
            public class DocStatus
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "DocStatus";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The document status. O - Open, C - Closed";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column.</summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>Definition of column Obj type.</summary>
            public class ObjType
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "ObjType";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 20;
            }

            /// <summary>Definition of column Base type.</summary>
            public class BaseType
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "BaseType";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The Base Type";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 20;
            }

            /// <summary>Definition of column Base entry.</summary>
            public class BaseEntry
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "BaseEntry";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The base entry";
            }

            /// <summary>Definition of column Base line.</summary>
            public class BaseLine
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "BaseLine";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The base line";
            }

            /// <summary>Definition of column Item code.</summary>
            public class ItemCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "ItemCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The item code";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 50;
            }

            /// <summary>Definition of column Hours.</summary>
            public class Hours
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Hours";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The hours";
            }

            /// <summary>Definition of column Start.</summary>
            public class Start
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Start";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The start";
            }

            /// <summary>Definition of column Stop.</summary>
            public class Stop
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Stop";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The stop";
            }

            /// <summary>Definition of column Number of operators.</summary>
            public class NumberOfOperators
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "NumberOfOperators";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The number of operators";
            }
        }
    }
}

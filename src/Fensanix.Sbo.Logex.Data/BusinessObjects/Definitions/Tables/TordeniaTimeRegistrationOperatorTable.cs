namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// This class represents the object definition of table TORDENIA_TROP.
    /// <br /><br />
    /// Table description : The time registration operator
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaTimeRegistrationOperatorTable
    {
        /// <summary>The name of the table.</summary>
        public const string NAME = "TORDENIA_TROP";

        /// <summary>The description of the table.</summary>
        public const string DESCR = "The time registration operator";

        /// <summary>XML definition of the table.</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_TROP\" objectName=\"TordeniaTimeRegistrationOperator\" descr=\"The time registration operator\">" +
                                          "<inherits>TordeniaDocumentLine</inherits>" +
                                          "<columnDef name=\"LineStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"LineStatus\" descr=\"Status of the line: O - Open, C - Closed\" />" +
                                          "<columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, increased on update\" />" +
                                          "<columnDef name=\"EmployeeID\" type=\"INTEGER\" propertyName=\"EmployeeID\" descr=\"The ID of the employee\" />" +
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

            /// <summary>Definition of column Employee ID.</summary>
            public class EmployeeID
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "EmployeeID";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The ID of the employee";
            }
        }
    }
}

/*
 * Defines the glossary master table that both link tables point to through their GlossaryCode
 * foreign keys. Unlike those tables, its XML inherits nothing and lists every column itself, with
 * Code as the primary key. The Columns class repeats each XML column as a name and a description,
 * plus LENGTH for the columns whose XML has a length and DEFAULT_VALUE for the one column with a
 * default. These constants and the XML are kept in step by hand.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaGarritixGlossaryTable
    {
        public const string NAME = "TORDENIA_W_GLOS";

        public const string DESCR = "Glossary Master Data";

        /// <summary>
        /// Five columns are marked nullable: UpdateDate, UpdateTime, Text, ValidFrom and ValidTo.
        /// The rest carry no nullable flag, and only Canceled has a default.
        /// </summary>
        public const string TableDefXml =
            "<TableDefXml name=\"TORDENIA_W_GLOS\" objectName=\"TordeniaGarritixGlossary\" descr=\"Glossary Master Data\"><columnDef name=\"Code\" type=\"NVARCHAR\" length=\"30\" primaryKey=\"true\" propertyName=\"Code\" descr=\"Unique code identifying the record\" /><columnDef name=\"Name\" type=\"NVARCHAR\" length=\"100\" propertyName=\"Name\" descr=\"Name of the object\" /><columnDef name=\"Canceled\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"Canceled\" descr=\"Specifies whether the record was canceled. N - Not canceled, Y - Canceled\" /><columnDef name=\"UserSign\" type=\"INTEGER\" propertyName=\"UserSign\" descr=\"Key of the user that last updated the record\" /><columnDef name=\"CreateDate\" type=\"TIMESTAMP\" propertyName=\"CreateDate\" descr=\"Date of creation of the record\" /><columnDef name=\"CreateTime\" type=\"SMALLINT\" propertyName=\"CreateTime\" descr=\"Time of creation of the record\" /><columnDef name=\"UpdateDate\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"UpdateDate\" descr=\"Date of the last update of the record\" /><columnDef name=\"UpdateTime\" type=\"SMALLINT\" nullable=\"true\" propertyName=\"UpdateTime\" descr=\"Time of the last update of the record\" /><columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, incremented on update\" /><columnDef name=\"Text\" type=\"NVARCHAR\" length=\"-1\" nullable=\"true\" propertyName=\"Text\" descr=\"Text column\" /><columnDef name=\"ValidFrom\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"ValidFrom\" descr=\"Valid from column\" /><columnDef name=\"ValidTo\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"ValidTo\" descr=\"Valid to column\" /></TableDefXml>";


        public class Columns
        {
            public class Code
            {
                public const string NAME = "Code";

                public const string DESCR = "Unique code identifying the record";

                /// <summary>
                /// Length 30 is also the GlossaryCode length in TORDENIA_W_GLBP and
                /// TORDENIA_W_GLIT, so widening Code means widening both of those.
                /// </summary>
                public const int LENGTH = 30;
            }

            public class Name
            {
                public const string NAME = "Name";

                public const string DESCR = "Name of the object";

                public const int LENGTH = 100;
            }

            /// <summary>
            /// The XML declares this column as CHAR of length 1, so it holds one character, N or Y
            /// per its description, with N as the default.
            /// </summary>
            public class Canceled
            {
                public const string NAME = "Canceled";

                public const string DESCR = "Specifies whether the record was canceled. N - Not canceled, Y - Canceled";

                public const int LENGTH = 1;

                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// UserSign, CreateDate, CreateTime, UpdateDate, UpdateTime, Version, ValidFrom and
            /// ValidTo have no length in the XML, so their classes declare no LENGTH. Their types,
            /// INTEGER, TIMESTAMP or SMALLINT, appear only in the XML.
            /// </summary>
            public class UserSign
            {
                public const string NAME = "UserSign";

                public const string DESCR = "Key of the user that last updated the record";
            }

            public class CreateDate
            {
                public const string NAME = "CreateDate";

                public const string DESCR = "Date of creation of the record";
            }

            public class CreateTime
            {
                public const string NAME = "CreateTime";

                public const string DESCR = "Time of creation of the record";
            }

            public class UpdateDate
            {
                public const string NAME = "UpdateDate";

                public const string DESCR = "Date of the last update of the record";
            }

            public class UpdateTime
            {
                public const string NAME = "UpdateTime";

                public const string DESCR = "Time of the last update of the record";
            }

            public class Version
            {
                public const string NAME = "Version";

                public const string DESCR = "Version of the record, incremented on update";
            }

            /// <summary>
            /// LENGTH mirrors the -1 given for Text in the XML. Text, ValidFrom and ValidTo are the
            /// columns that the glossary business object declares as its own properties.
            /// </summary>
            public class Text
            {
                public const string NAME = "Text";

                public const string DESCR = "Text column";

                public const int LENGTH = -1;
            }

            public class ValidFrom
            {
                public const string NAME = "ValidFrom";

                public const string DESCR = "Valid from column";
            }

            public class ValidTo
            {
                public const string NAME = "ValidTo";

                public const string DESCR = "Valid to column";
            }
        }
    }
}

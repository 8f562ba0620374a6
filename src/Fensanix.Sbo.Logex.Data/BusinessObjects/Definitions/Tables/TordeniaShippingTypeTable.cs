/*
 * Describes the table named by NAME and its columns. Unlike the other table classes in these
 * files, it derives from no base definition, and its Columns class is plain rather than hiding an
 * inherited one, so only the columns listed below exist on it. Most are one-character flags
 * defaulting to "N". Code, Name and Website give only a field name, without the U_TORDENIA_
 * prefix.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaShippingTypeTable
    {
        /// <summary>
        /// The table name is given directly here because the class has no base table definition to
        /// inherit one from.
        /// </summary>
        public const string NAME = "OSHP";

        public class Columns
        {
            /// <summary>
            /// The Ask and Automatic flags, CustomerCollect and MailReportOnDoc share one pattern:
            /// Alpha, SIZE 1, no subtype, DEFAULT_VALUE "N".
            /// </summary>
            public static class AskDriverNameDuringShipping
            {
                public const string NAME = "U_TORDENIA_ADRN";
                public const string DESCR = "Ask driver name during shipping?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            public static class AskLicensePlateDuringShipping
            {
                public const string NAME = "U_TORDENIA_ALIP";
                public const string DESCR = "Ask license plate during shipping?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            public static class AskTrackNumberDuringShipping
            {
                public const string NAME = "U_TORDENIA_ATNR";
                public const string DESCR = "Ask tracking number during shipping?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            public static class AskTrailerNumberDuringShipping
            {
                public const string NAME = "U_TORDENIA_ATLN";
                public const string DESCR = "Ask trailer number during shipping?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            public static class AutomaticInvoicing
            {
                public const string NAME = "U_TORDENIA_AUIN";
                public const string DESCR = "Automatic invoicing?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            public static class AutomaticShipping
            {
                public const string NAME = "U_TORDENIA_AUSH";
                public const string DESCR = "Automatic shipping?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Name-only entries without the U_TORDENIA_ prefix. They carry no type or size, so
            /// they serve only to refer to a field by its name.
            /// </summary>
            public static class Code
            {
                public const string NAME = "TrnspCode";
            }
            public static class CustomerCollect
            {
                public const string NAME = "U_TORDENIA_CUCO";
                public const string DESCR = "Is the customer coming to collect goods?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            public static class MailReportOnDoc
            {
                /// <summary>
                /// This name does not follow the four-letter suffix used by the other flags, so
                /// anything that refers to this field must use this exact string.
                /// </summary>
                public const string NAME = "U_TORDENIA_MailReportOD";
                public const string DESCR = "Mail report on document add";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            public static class Name
            {
                public const string NAME = "TrnspName";
            }
            public static class Website
            {
                public const string NAME = "Website";
            }
        }
    }
}

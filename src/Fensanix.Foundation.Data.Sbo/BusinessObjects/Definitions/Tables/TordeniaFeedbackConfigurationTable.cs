/*
 * Describes TORDENIA_FBCG, the settings for sending feedback data, on top of the V2 user master
 * data columns. It holds a scheduled send time and the last time data was sent, both nullable
 * TIMESTAMPs. It also holds two single-character Y/N flags: SendErrorsOnly, which defaults to N,
 * and UsabilityImprovementProgram, which defaults to Y. The Columns nested classes repeat the
 * names, lengths and defaults of TableDefXml as constants.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV2Table.Columns))]
    public class TordeniaFeedbackConfigurationTable
    {
        public const string NAME = "TORDENIA_FBCG";
        public const string DESCR = "Feedback configuration";
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_FBCG\" objectName=\"TordeniaFeedbackConfiguration\" descr=\"Feedback configuration\"><inherits>TordeniaUserTableMasterDataV2</inherits><columnDef name=\"ScheduledTimeToSendData\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"ScheduledTimeToSendData\" descr=\"Scheduled time to send data\" /><columnDef name=\"SendErrorsOnly\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"SendErrorsOnly\" descr=\"Send errors only\" /><columnDef name=\"LastTimeDataWasSent\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"LastTimeDataWasSent\" descr=\"Last time data was sent\" /><columnDef name=\"UsabilityImprovementProgram\" type=\"CHAR\" length=\"1\" default=\"Y\" propertyName=\"UsabilityImprovementProgram\" descr=\"Enable Usability Improvement Program. Y - Enable. N - Disable.\" /></TableDefXml>";

        public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataV2Table);

        public class Columns : TordeniaUserTableMasterDataV2Table.Columns
        {
            /// <summary>
            /// Scheduled time to send data
            /// </summary>
            public class ScheduledTimeToSendData
            {
                /// <summary>
                /// Nullable in TableDefXml, so a row with no schedule holds null here rather than a
                /// placeholder time.
                /// </summary>
                public const string NAME = "ScheduledTimeToSendData";
                public const string DESCR = "Scheduled time to send data";
            }

            /// <summary>
            /// Send errors only
            /// </summary>
            public class SendErrorsOnly
            {
                public const string NAME = "SendErrorsOnly";
                public const string DESCR = "Send errors only";
                public const int LENGTH = 1;
                /// <summary>
                /// A row inserted without this column gets N; the length of 1 leaves room only for
                /// a single flag character.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Last time data was sent
            /// </summary>
            public class LastTimeDataWasSent
            {
                /// <summary>
                /// Nullable, so a row where no send has been recorded holds null here.
                /// </summary>
                public const string NAME = "LastTimeDataWasSent";
                public const string DESCR = "Last time data was sent";
            }

            /// <summary>
            /// Enable Usability Improvement Program. Y - Enable. N - Disable.
            /// </summary>
            public class UsabilityImprovementProgram
            {
                public const string NAME = "UsabilityImprovementProgram";
                public const string DESCR = "Enable Usability Improvement Program. Y - Enable. N - Disable.";
                public const int LENGTH = 1;
                /// <summary>
                /// Defaults to Y, so the program is enabled on any row inserted without this
                /// column; set it to N to disable it.
                /// </summary>
                public const string DEFAULT_VALUE = "Y";
            }

        }

    }
}

/*
 * Defines compile-time constants for a user table of live loading types: the table name, its
 * description, a separate log table name, and each column's name, description, field type and, for
 * the U_ columns, its size, subtype and any default. Callers reach each column's schema by path,
 * such as Columns.DockCode.SIZE.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.RennoVio.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaLiveLoadingDefinitionTableMilarex
    {
        public const string NAME = "@TORDENIA_KF_LLTY";

        public const string DESCR = "Live loading types";

        /// <summary>
        /// Not built from NAME. The log table has its own prefix, so it must be changed here on its
        /// own.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_KF_LLTY";

        public static class Columns
        {
            /// <summary>
            /// Code and Name declare only NAME, DESCR and TYPE. Unlike the U_ columns below, they
            /// carry no SIZE or SUB_TYPE.
            /// </summary>
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Live loading code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "Live loading name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            public static class DockCode
            {
                public const string NAME = "U_TORDENIA_KF_DC";
                public const string DESCR = "Dock code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Is3PL
            {
                public const string NAME = "U_TORDENIA_KF_3PL";
                public const string DESCR = "Is 3PL";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// The one-character size fits the single-character DEFAULT_VALUE "N".
                /// </summary>
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// Is3PL is the only column here that declares a default.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            public static class SboWarehouseCode
            {
                public const string NAME = "U_TORDENIA_KF_WHSC";
                public const string DESCR = "Sbo warehouse code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Set apart from DockCode's SIZE of 50.
                /// </summary>
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}

/*
 * Names the user table that holds a delivery address for each bin location, its change-log table
 * and four column definitions. Each column class pairs a field name with a description and type,
 * plus a size and subtype where given. The doc-gen attribute takes its column descriptions from
 * the shared user-table master data columns.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaGarritixBinDeliveryAddressTable
    {
        /// <summary>
        /// The @ prefix marks a user table in the DI API, unlike the TORDENIA_W tables above, which
        /// have no prefix.
        /// </summary>
        public const string NAME = "@TORDENIA_BDAD";

        public const string DESCR = "Fensanix bin location's delivery address.";

        /// <summary>
        /// The log table name also carries the @ prefix but has a different stem from NAME, so
        /// neither name can be derived from the other.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_BDADD";

        public class Columns
        {
            public static class Address
            {
                public const string NAME = "U_TORDENIA_ADDR";

                public const string DESCR = "Address";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Address is the only column here whose subtype is not None and the only one with
                /// a SIZE of 0; the other sized columns use 50.
                /// </summary>
                public const int SIZE = 0;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Address;
            }

            public static class BinLocationCode
            {
                public const string NAME = "U_TORDENIA_BLOC";

                public const string DESCR = "Bin location code";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 50;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Code and Name keep plain names without the U_ prefix that the two user fields carry;
            /// neither declares a subtype, and Name declares no SIZE.
            /// </summary>
            public static class Code
            {
                public const string NAME = "Code";

                public const string DESCR = "Code";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 50;
            }

            public static class Name
            {
                public const string NAME = "Name";

                public const string DESCR = "Name";

                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }
    }
}

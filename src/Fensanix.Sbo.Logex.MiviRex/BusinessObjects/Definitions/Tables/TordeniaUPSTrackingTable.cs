using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// TORDENIA_LL_UPSN UPS tracking number table
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboUserTableMasterDataColumns))]
    public static class TordeniaUPSTrackingTable
    {
        /// <summary>
        /// Table name and object type share the value "TORDENIA_LL_UPSN"; the SQL table script of the
        /// same name creates it.
        /// </summary>
        public const string NAME = "TORDENIA_LL_UPSN";
        public const string DESCR = "UPS tracking number";

        public static class Columns
        {
            /// <summary>
            /// CreateDateTime, InternalKey, UpdateDateTime, UserSign and Version are the standard
            /// columns of tables whose objects derive from TordeniaDataInternalKey.
            /// </summary>
            public static class CreateDateTime
            {
                public const string NAME = "CreateDateTime";
            }

            public static class InternalKey
            {
                public const string NAME = "InternalKey";
            }

            public static class SalesDeliveryDocEntry
            {
                public const string NAME = "SalesDeliveryDocEntry";
                public const string DESCR = "Sales Delivery Doc Entry";
            }

            public static class UPSTrackingNumber
            {
                public const string NAME = "UPSTrackingNumber";
                public const string DESCR = "UPS Tracking Number";
            }

            public static class UpdateDateTime
            {
                public const string NAME = "UpdateDateTime";
            }

            public static class UserSign
            {
                public const string NAME = "UserSign";
            }

            public static class Version
            {
                public const string NAME = "Version";
            }
        }
    }
}

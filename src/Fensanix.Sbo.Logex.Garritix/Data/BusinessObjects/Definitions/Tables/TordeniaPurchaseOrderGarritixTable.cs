/*
 * Adds three transmission user fields, a date, a status and a stop flag, to the purchase order
 * column set inherited from the base table definition. Both alpha fields have size 1 and a
 * one-character default that fits that size.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
    /// <summary>
    /// Provides SAP table OPOR mapping
    /// </summary>
    public class TordeniaPurchaseOrderGarritixTable : TordeniaPurchaseOrderTable
    {
        /// <summary>
        /// Provides SAP table OPOR column names, descriptions, types, sizes and subtypes
        /// </summary>
        public new class Columns : TordeniaPurchaseOrderTable.Columns
        {
            /// <summary>
            /// Provides User Defined Fields column mapping
            /// </summary>
            public static class TransmissionDate
            {
                public const string NAME = "U_TXDate";

                public const string DESCR = "Transmission date";

                /// <summary>
                /// A Date field that declares no SIZE, SUB_TYPE or DEFAULT_VALUE.
                /// </summary>
                public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Date;
            }

            public static class TransmissionStatus
            {
                /// <summary>
                /// This field name has GT_ after U_, unlike U_TXDate and U_TXStop, so it does not
                /// follow the pattern of the other two names.
                /// </summary>
                public const string NAME = "U_GT_TXStatus";

                public const string DESCR = "Transmission status";

                public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;

                public const int SIZE = 1;

                public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType SUB_TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None;

                /// <summary>
                /// W is one character, matching SIZE 1; any new default for this field must also be
                /// a single character.
                /// </summary>
                public const string DEFAULT_VALUE = "W";
            }

            public static class TransmissionStop
            {
                public const string NAME = "U_TXStop";

                public const string DESCR = "Transmission stop";

                public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;

                public const int SIZE = 1;

                public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType SUB_TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None;

                /// <summary>
                /// The stop flag defaults to N, the same one-character form as the status default.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}

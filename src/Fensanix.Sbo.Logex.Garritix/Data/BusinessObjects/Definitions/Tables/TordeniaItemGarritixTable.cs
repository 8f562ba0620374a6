namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// Provides SAP table OITM mapping
    /// </summary>
    public class TordeniaItemGarritixTable : TordeniaItemTable
    {
        /// <summary>
        /// Provides SAP table OITM column names, descriptions, types, sizes and subtypes
        /// </summary>
        public new class Columns : TordeniaItemTable.Columns
        {
            /// <summary>
            /// Nested under the item column set, so the standard item columns appear here too.
            /// </summary>
            public static class MaxPalletQty
            {
                /// <summary>
                /// Field name as it is stored in the database, with the U_ prefix the DI API adds
                /// to user fields.
                /// </summary>
                public const string NAME = "U_MaxPalletQty";

                public const string NAME_WITHOUT_U = "MaxPalletQty";

                public const string DESCR = "Maximum pallet quantity";

                /// <summary>
                /// Integer with a quantity subtype, so fractional pallet counts cannot be stored.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }
        }
    }
}

/*
 * Holds constant names for columns on the table named by NAME. SupplierPalletNumber carries a user
 * field's name, description, field type, size and subtype, while ToPick carries only its column
 * name.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using System;

namespace Fensanix.Sbo.Logex.Minera.BusinessObjects.Definitions.Tables
{
    public static class TordeniaSalesOrderLineTable
    {
        public const string NAME = "RDR1";

        public static class Columns
        {
            public static class SupplierPalletNumber
            {
                public const string NAME = "U_TORDENIA_SPNR";
                public const string DESCR = "The supplier pallet number";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const Int32 SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            
            public static class ToPick
            {
                public const string NAME = "U_ToPick";
            }
        }
    }
}

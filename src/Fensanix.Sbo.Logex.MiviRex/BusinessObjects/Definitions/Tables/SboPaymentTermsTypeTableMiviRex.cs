/*
 * Extends the payment terms table definition with the name of one added column, U_TORDENIA_LL_COD,
 * which the AddUFDs program creates on OCTG.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Payment terms type table
    /// </summary>
    public class SboPaymentTermsTypeTableMiviRex : SboPaymentTermsTypeTable
    {
        /// <summary>
        /// Deriving from the base Columns class keeps the inherited column names reachable next to
        /// Rembours.
        /// </summary>
        public class Columns : SboPaymentTermsTypeTable.Columns
        {
            public class Rembours
            {
                public const string NAME = "U_TORDENIA_LL_COD";
            }
        }
    }
}

/*
 * Extends the purchase invoice line definition with two user fields. The base line columns are
 * inherited through the nested Columns class.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaPurchaseInvoiceLineTable : SboPurchaseInvoiceLineTable
    {
        public class Columns : SboPurchaseInvoiceLineTable.Columns
        {
            #region Columns

            public static class ReasonFreeText
            {
                /// <summary>
                /// This is given by NAME only, like the credit note line fields. SupplierLineRef
                /// below is the only fully described field in this file.
                /// </summary>
                public const string NAME = "U_TORDENIA_UFTX";
            }

            public static class SupplierLineRef
            {
                public const string NAME = "U_TORDENIA_SULR";
                public const string DESCR = "Supplier line ref.";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 40;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion Columns
        }
    }
}

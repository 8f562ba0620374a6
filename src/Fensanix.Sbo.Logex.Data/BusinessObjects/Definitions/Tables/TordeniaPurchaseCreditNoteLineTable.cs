/*
 * Extends the purchase credit note line table definition with four user fields. Each field is
 * given only by NAME, with no description, type or size. Every field name uses the U_TORDENIA_
 * prefix followed by a four-letter code.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaPurchaseCreditNoteLineTable : SboPurchaseCreditNoteLineTable
    {
        /// <summary>
        /// This derives from the table class itself, not from its Columns class as
        /// TordeniaPurchaseCreditNoteTable does.
        /// </summary>
        public class Columns : SboPurchaseCreditNoteLineTable
        {
            #region Columns

            public static class AllowMultipleBatches
            {
                public const string NAME = "U_TORDENIA_AMBA";
            }

            public static class ReasonFreeText
            {
                /// <summary>
                /// This is the same field name as ReasonFreeText in
                /// TordeniaPurchaseInvoiceLineTable, so both line tables use one name for it.
                /// </summary>
                public const string NAME = "U_TORDENIA_UFTX";
            }

            public static class StorageLocationCode
            {
                public const string NAME = "U_TORDENIA_LOCO";
            }

            public static class SupplierPalletNumber
            {
                public const string NAME = "U_TORDENIA_SPNR";
            }

            #endregion Columns
        }
    }
}

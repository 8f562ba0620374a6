/*
 * Extends the purchase credit note header definition with one date field. Its Columns class
 * derives from the base Columns, so inherited header columns are reachable through it.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaPurchaseCreditNoteTable : SboPurchaseCreditNoteTable
    {
        public class Columns : SboPurchaseCreditNoteTable.Columns
        {
            #region Columns

            public static class ReturnDate
            {
                public const string NAME = "U_TORDENIA_REDA";
                public const string DESCR = "Return date";
                /// <summary>
                /// This is a Date field, so no SIZE is declared.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Date;
            }

            #endregion
        }
    }
}

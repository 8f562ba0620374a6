/*
 * Adds three header user fields to the sales invoice, each read and written by column name through
 * the base indexer. The generic base ties the invoice to TordeniaSalesInvoiceLine, and the
 * attribute names the provider type used for it.
 */
#region Usings

using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.Providers;

#endregion

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Sales invoice with extra TORDENIA header fields and the TORDENIA line type.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaSalesInvoiceProvider), false)]
    public class TordeniaSalesInvoice : SboSalesInvoice<TordeniaSalesInvoiceLine>
    {
        #region User fields

        [SboColumnDefinition("U_TORDENIA_REDA", "Return date", SboFieldType.Date, CanBeNull = true)]
        public DateTime? ReturnDate
        {
            get
            {
                // The value only counts when the stored object is really a DateTime; anything else
                // reads as null.
                return this["U_TORDENIA_REDA"] is DateTime ? Convert.ToDateTime(this["U_TORDENIA_REDA"]) : (DateTime?) null;
            }
            set
            {
                // The nullable value goes to the indexer unchanged, so a cleared date is passed on
                // as null.
                this["U_TORDENIA_REDA"] = value;
            }
        }

        [SboColumnDefinition("U_TORDENIA_3PLP", "3PL Period", SboFieldType.Date, CanBeNull = true)]
        public DateTime? ThreePLPeriod
        {
            // A value of any other type, such as a string holding a date, reads as null here.
            get { return this["U_TORDENIA_3PLP"] is DateTime ? Convert.ToDateTime(this["U_TORDENIA_3PLP"]) : (DateTime?) null; }
            set { this["U_TORDENIA_3PLP"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_PLTY", "Tordenia pick list type", SboFieldType.Alpha, 50, SboFieldSubType.None,
            LinkedTable = "@TORDENIA_PLTY")]
        public string PickListType
        {
            // Converts with the current culture, unlike the invariant conversion elsewhere; a null
            // cell reads as an empty string.
            get { return Convert.ToString(this["U_TORDENIA_PLTY"]); }
            set { this["U_TORDENIA_PLTY"] = value; }
        }

        #endregion
    }
}

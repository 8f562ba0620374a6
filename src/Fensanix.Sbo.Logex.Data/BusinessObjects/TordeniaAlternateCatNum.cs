/*
 * Wraps an SAP Business One alternate catalog number and adds one user field, U_TORDENIA_SIDE,
 * which is read and written through the base indexer.
 */
using System;

using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Alternate catalog number with a TORDENIA substitute description.
    /// </summary>
    public class TordeniaAlternateCatNum : SboAlternateCatNum
    {
        [CLSCompliant(false)]
        protected internal TordeniaAlternateCatNum(IAlternateCatNum altCatNum)
            : base(altCatNum)
        {
        }

        [SboColumnDefinition("U_TORDENIA_SIDE", "Substitute descr.", SboFieldType.Alpha, 100)]
        public string SubstituteItemDescr
        {
            // Converting with the invariant culture keeps the returned text independent of the
            // current thread's culture.
            get { return Convert.ToString(this["U_TORDENIA_SIDE"], System.Globalization.CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_SIDE"] = value; }
        }
    }
}

/*
 * Exposes one open route row as typed properties, converting each named column on every read with
 * the invariant culture.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Open routes with their number of logistic units.
    /// </summary>
    public class TordeniaOpenRoutesView : SboRecordsetWrapper
    {
        public TordeniaOpenRoutesView() : base()
        {
        }

        public int DocEntry
        {
            // DocEntry and NrOfLogUnits are not nullable: a null value reads as 0, and DBNull
            // throws InvalidCastException from Convert.ToInt32.
            get { return Convert.ToInt32(this["DocEntry"], CultureInfo.InvariantCulture); }
        }

        public string Description
        {
            get { return Convert.ToString(this["Description"], CultureInfo.InvariantCulture); }
        }

        public string TordeniaWhsCode
        {
            get { return Convert.ToString(this["TordeniaWhsCode"], CultureInfo.InvariantCulture); }
        }

        public DateTime? RouteDate
        {
            // RouteDate is the only value that may come back empty, because Convertor returns a
            // nullable date.
            get { return Convertor.ConvertToDateTimeNullable(this["RouteDate"]); }
        }

        public int NrOfLogUnits
        {
            get { return Convert.ToInt32(this["NrOfLogUnits"], CultureInfo.InvariantCulture); }
        }
    }
}

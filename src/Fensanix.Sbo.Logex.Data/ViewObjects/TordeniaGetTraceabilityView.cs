/*
 * Reads traceability rows of item and batch: item code, item name, batch number and best before
 * date of the current row.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Traceability rows: item and batch.
    /// </summary>
    public class TordeniaGetTraceabilityView : SboRecordsetWrapper
    {
        public TordeniaGetTraceabilityView() : base()
        {
        }

        public string ItemCode
        {
            get { return Convert.ToString(this["ItemCode"], CultureInfo.InvariantCulture); }
        }

        public string ItemName
        {
            get { return Convert.ToString(this["ItemName"], CultureInfo.InvariantCulture); }
        }

        public string BatchNumber
        {
            get { return Convert.ToString(this["BatchNumber"], CultureInfo.InvariantCulture); }
        }

        public DateTime? BestBeforeDate
        {
            // The date goes through ConvertToDateTimeNullable and is the one nullable value here,
            // while the string getters give an empty string for a missing column.
            get { return Convertor.ConvertToDateTimeNullable(this["BestBeforeDate"]); }
        }
    }
}

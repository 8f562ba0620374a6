/*
 * Maps a row to three read-only string properties, each read through the inherited indexer with
 * the invariant culture, so a null column yields an empty string rather than null.
 */
using System;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    public class TordeniaGetAllOseWarehousesView : Fensanix.Foundation.Data.Sbo.BusinessObjects.SboRecordsetWrapper
    {
        public string Code
        {
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }

        public string Name
        {
            get { return Convert.ToString(this["Name"], CultureInfo.InvariantCulture); }
        }

        public string SboWarehouseCode
        {
            get { return Convert.ToString(this["SboWarehouseCode"], CultureInfo.InvariantCulture); }
        }
    }
}

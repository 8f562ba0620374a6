/*
 * Wraps one recordset row as read-only typed properties, and each getter reads its column again
 * through the inherited indexer on every call.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    public class TordeniaActiveStorageLocationsView : SboRecordsetWrapper
    {
        public string Code
        {
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }

        public string Name
        {
            get { return Convert.ToString(this["Name"], CultureInfo.InvariantCulture); }
        }

        public bool IsPickLoc
        {
            // Only an exact, case-sensitive "Y" gives true; "y", "N" or a null column (which
            // Convert.ToString turns into an empty string) all give false.
            get { return "Y" == Convert.ToString(this["IsPickLoc"], CultureInfo.InvariantCulture); }
        }
    }
}

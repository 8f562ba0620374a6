/*
 * Recordset view over the dock query that returns each row's Code and Name columns as strings,
 * converted with the invariant culture.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System;

namespace Fensanix.Sbo.Logex.Garritix.Data.ViewObjects
{
    public class GarritixGetAllSelectableDocksView : SboRecordsetWrapper
    {
        public String Code { get { return Convert.ToString(this["Code"], System.Globalization.CultureInfo.InvariantCulture); } }

        public String Name { get { return Convert.ToString(this["Name"], System.Globalization.CultureInfo.InvariantCulture); } }
    }
}

/*
 * Recordset view that returns each row's U_ContNo column as a string, converted with the invariant
 * culture.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System;

namespace Fensanix.Sbo.Logex.Garritix.Data.ViewObjects
{
    public class GarritixGetAllSelectableContainersView : SboRecordsetWrapper
    {
        public String ContainerCode { get { return Convert.ToString(this["U_ContNo"], System.Globalization.CultureInfo.InvariantCulture); } }
    }
}

/*
 * Reads a row's InternalKey and Description columns as invariant-culture strings, keeping
 * InternalKey as text, and Convert.ToString turns a null column into an empty string.
 */
using System;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    public class TordeniaGetAllProductionOrderStepListsOfItemView : Fensanix.Foundation.Data.Sbo.BusinessObjects.SboRecordsetWrapper
    {
        public string InternalKey
        {
            get { return Convert.ToString(this["InternalKey"], CultureInfo.InvariantCulture); }
        }

        public string Description
        {
            get { return Convert.ToString(this["Description"], CultureInfo.InvariantCulture); }
        }
    }
}

/*
 * Exposes the Code and Name columns of the current recordset row of quality statuses as
 * invariant-culture strings.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Quality statuses, code and name.
    /// </summary>
    public class TordeniaGetAllQualityStatusesView : SboRecordsetWrapper
    {
        public TordeniaGetAllQualityStatusesView() : base()
        {
        }

        public string Code
        {
            // Convert.ToString turns a null or DBNull column into an empty string, so this getter
            // never returns null.
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }

        public string Name
        {
            get { return Convert.ToString(this["Name"], CultureInfo.InvariantCulture); }
        }
    }
}

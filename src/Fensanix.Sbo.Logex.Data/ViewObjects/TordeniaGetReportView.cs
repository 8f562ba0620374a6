/*
 * Exposes the internal key, code and localized name of the current report row with
 * invariant-culture conversion.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Reports with their localized name.
    /// </summary>
    public class TordeniaGetReportView : SboRecordsetWrapper
    {
        public TordeniaGetReportView() : base()
        {
        }

        public int InternalKey
        {
            // Convert.ToInt32 throws on DBNull, so every report row must carry an InternalKey.
            get { return Convert.ToInt32(this["InternalKey"], CultureInfo.InvariantCulture); }
        }

        public string Code
        {
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }

        public string Name
        {
            get { return Convert.ToString(this["Name"], CultureInfo.InvariantCulture); }
        }
    }
}

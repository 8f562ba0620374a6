/*
 * Reads a route template's Code and Name columns as invariant-culture strings, and a null column
 * becomes an empty string.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
	public class TordeniaGetRouteTemplatesForCardCodeShipToCodeAndWeekdayView : SboRecordsetWrapper
	{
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

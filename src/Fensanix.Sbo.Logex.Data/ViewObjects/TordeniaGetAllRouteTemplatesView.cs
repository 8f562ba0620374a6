/*
 * Reads a route template row. Code and Name go through Convert, so null becomes an empty string,
 * while Weekday is read as a string through GetTypedValue.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
	public class TordeniaGetAllRouteTemplatesView : SboRecordsetWrapper
	{
        public string Code
        {
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }
        
		public string Name
		{
            get { return Convert.ToString(this["Name"], CultureInfo.InvariantCulture); }
		}

        public string Weekday
        {
            get { return GetTypedValue<string>("Weekday"); }
        }

        public TordeniaGetAllRouteTemplatesView() : base()
		{
 
		}
	}
}

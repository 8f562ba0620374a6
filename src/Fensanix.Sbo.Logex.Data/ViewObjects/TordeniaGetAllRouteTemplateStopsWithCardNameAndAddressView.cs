/*
 * Reads a route template stop row as typed properties. Sequence comes from Convert.ToInt32, so a
 * null column reads as 0, and the customer columns become empty strings when null.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
	public class TordeniaGetAllRouteTemplateStopsWithCardNameAndAddressView : SboRecordsetWrapper
	{
	    public TordeniaGetAllRouteTemplateStopsWithCardNameAndAddressView() : base()
		{
 
		}

        /// <summary>
        /// The property is spelled with a lower-case k, but it reads the column InternalKey.
        /// </summary>
        public string Internalkey
        {
            get { return Convert.ToString(this["InternalKey"], CultureInfo.InvariantCulture); }
        }
        
		public int Sequence
		{
            get { return Convert.ToInt32(this["Sequence"], CultureInfo.InvariantCulture); }
		}

		public string CardCode
		{
            get { return Convert.ToString(this["CardCode"], CultureInfo.InvariantCulture); }
		}

		public string CardName
		{
            get { return Convert.ToString(this["CardName"], CultureInfo.InvariantCulture); }
		}

        public string ShipToCode
        {
            // ShipToCode and ShipToAddress use GetTypedValue, so unlike the Convert-based columns
            // above, a null value is not turned into an empty string here.
            get { return GetTypedValue<string>("ShipToCode"); }
        }
        
		public string ShipToAddress
		{
            get { return GetTypedValue<string>("ShipToAddress"); }
		}
	}
}

using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// Ship-to addresses of a business partner (CRD1), as SboCommands.GetQueryGetShipToAddresses and GetQueryGetDefaultShipToAddress select them.
    /// </summary>
    public class SboGetShipToAddressesView
        : SboRecordsetWrapper
    {
        public SboGetShipToAddressesView() { }

        public string Code
        {
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }

        public string Address
        {
            get { return Convert.ToString(this["Address"], CultureInfo.InvariantCulture); }
        }
    }
}

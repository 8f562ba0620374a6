using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// The distinct ship-to addresses on the open documents of a customer, as SboCommands.GetQueryGetDistinctShipToAddressesForCustomer selects them.
    /// </summary>
    public class SboGetDistinctShipToAddressesForCustomerView
        : SboRecordsetWrapper
    {
        public SboGetDistinctShipToAddressesForCustomerView() { }

        public string Address
        {
            get { return Convert.ToString(this["ShipToAddress"], CultureInfo.InvariantCulture); }
        }
    }
}

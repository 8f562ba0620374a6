/*
 * Serializable set of delivery details for a business partner: card code and name, ship-to address
 * code and text, and a warehouse to move to; every value starts null.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class CustomerDeliveryInfo
    {
        public CustomerDeliveryInfo()
        {

        }

        public string CardCode { get; set; }

        public string CardName { get; set; }

        public string ShipToAddressCode { get; set; }

        public string ShipToAddress { get; set; }

        public string MoveToWarehouse { get; set; }
    }
}

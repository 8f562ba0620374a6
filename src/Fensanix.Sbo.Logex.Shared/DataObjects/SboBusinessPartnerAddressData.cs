/*
 * Plain address record that AddSalesOrderParams uses for ShipTo and BillTo. Every property is a
 * string with no validation attribute, so any of them can be null.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class SboBusinessPartnerAddressData
    {
        public string CardCode { get; set; }

        public string CardName { get; set; }

        public string AddressType { get; set; }

        public string ContactName { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public string PostalCode { get; set; }

        public string CountryCode { get; set; }

        public string Address { get; set; }

        public string GLN { get; set; }
    }
}

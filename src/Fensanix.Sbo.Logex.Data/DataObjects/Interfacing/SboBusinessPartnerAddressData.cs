/*
 * Carries a business partner address for interfacing. It converts implicitly from the
 * Shared.DataObjects type of the same name by copying all ten properties into a new instance.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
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

        /// <summary>
        /// Lets a Shared instance be assigned straight to this type, for example in a variable
        /// declaration. A null source yields null instead of an empty object. Each conversion
        /// creates a separate object, so later changes to the source are not seen.
        /// </summary>
        public static implicit operator SboBusinessPartnerAddressData(Shared.DataObjects.SboBusinessPartnerAddressData sboBusinessPartnerAddressData)
        {
            return sboBusinessPartnerAddressData == null
                       ? null
                       : new SboBusinessPartnerAddressData
                             {
                                 Address = sboBusinessPartnerAddressData.Address, 
                                 AddressType = sboBusinessPartnerAddressData.AddressType, 
                                 CardCode = sboBusinessPartnerAddressData.CardCode,
                                 CardName = sboBusinessPartnerAddressData.CardName, 
                                 City = sboBusinessPartnerAddressData.City,
                                 ContactName = sboBusinessPartnerAddressData.ContactName,
                                 CountryCode = sboBusinessPartnerAddressData.CountryCode,
                                 GLN = sboBusinessPartnerAddressData.GLN,
                                 PostalCode = sboBusinessPartnerAddressData.PostalCode, 
                                 Street = sboBusinessPartnerAddressData.Street
                             };
        }
    }
}

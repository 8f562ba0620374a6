/*
 * Key names for an address in interface documents: city, country code, GLN, street with number and
 * zip code. Each is a nested class with a NAME and a DESCR. The same key strings appear as
 * constants under DefaultDocumentHeader.BillTo and ShipTo, so a rename must be made in both
 * places.
 */
namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing.Definitions
{
    public static class Address
    {
        public static class Columns
        {
            public static class City
            {
                public const string NAME = "City";
                public const string DESCR = "The city name";
            }
            
            public static class CountryCode
            {
                public const string NAME = "CountryCode";
                public const string DESCR = "The country code";
            }
            
            public static class GLN
            {
                public const string NAME = "GLN";
                public const string DESCR = "The GLN code";
            }

            public static class Street
            {
                public const string NAME = "Street";
                public const string DESCR = "Street name and number";
            }

            /// <summary>
            /// The class is spelled Zipcode, but its key is "ZipCode".
            /// </summary>
            public static class Zipcode
            {
                public const string NAME = "ZipCode";
                public const string DESCR = "The zipCode of the city";
            }
        }
    }
}

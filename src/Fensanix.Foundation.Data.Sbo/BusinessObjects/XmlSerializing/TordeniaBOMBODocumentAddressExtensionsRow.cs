/*
 * Carries the ship-to and bill-to address parts of a document as plain string properties for
 * XmlSerializer. Every member is a direct read and write of its backing field. There is no
 * presence flag, no Specified property and no ShouldSerialize method, so whether an element is
 * written depends only on null versus non-null. Values are never trimmed, validated or copied
 * between the ship-to and bill-to sides.
 */
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentAddressExtensionsRow
    {
        /// <summary>
        /// Ship-to parts: street, number, block, building, city, zip code, county, state, country
        /// and address type. Each is an independent string that may be null.
        /// </summary>
        private string shipToStreetField;

        private string shipToStreetNoField;

        private string shipToBlockField;

        private string shipToBuildingField;

        private string shipToCityField;

        private string shipToZipCodeField;

        private string shipToCountyField;

        private string shipToStateField;

        private string shipToCountryField;

        private string shipToAddressTypeField;

        /// <summary>
        /// Bill-to parts mirror the ship-to list field for field. Setting a ship-to value does not
        /// fill its bill-to counterpart.
        /// </summary>
        private string billToStreetField;

        private string billToStreetNoField;

        private string billToBlockField;

        private string billToBuildingField;

        private string billToCityField;

        private string billToZipCodeField;

        private string billToCountyField;

        private string billToStateField;

        private string billToCountryField;

        private string billToAddressTypeField;

        /// <summary>
        /// Global location numbers are held as strings, so leading zeros and long digit runs are
        /// written exactly as assigned.
        /// </summary>
        private string shipToGlobalLocationNumberField;

        private string billToGlobalLocationNumberField;

        /// <summary>
        /// Extra address lines two and three exist for both sides and follow the same plain string
        /// handling.
        /// </summary>
        private string shipToAddress2Field;

        private string shipToAddress3Field;

        private string billToAddress2Field;

        private string billToAddress3Field;

        /// <summary>
        /// A single place-of-supply string, not split into ship-to and bill-to variants.
        /// </summary>
        private string placeOfSupplyField;

        /// <summary>
        /// A null street is omitted from the XML. An empty string is written as an empty element,
        /// so the two states reach the serialized output differently.
        /// </summary>
        public string ShipToStreet
        {
            get
            {
                return this.shipToStreetField;
            }
            set
            {
                this.shipToStreetField = value;
            }
        }

        /// <summary>
        /// The street number is a string, so values such as "12a" are stored and written unchanged.
        /// </summary>
        public string ShipToStreetNo
        {
            get
            {
                return this.shipToStreetNoField;
            }
            set
            {
                this.shipToStreetNoField = value;
            }
        }

        public string ShipToBlock
        {
            get
            {
                return this.shipToBlockField;
            }
            set
            {
                this.shipToBlockField = value;
            }
        }

        public string ShipToBuilding
        {
            get
            {
                return this.shipToBuildingField;
            }
            set
            {
                this.shipToBuildingField = value;
            }
        }

        public string ShipToCity
        {
            get
            {
                return this.shipToCityField;
            }
            set
            {
                this.shipToCityField = value;
            }
        }

        /// <summary>
        /// Held as a string rather than a number, so a zip code such as "01234" keeps its leading
        /// zero.
        /// </summary>
        public string ShipToZipCode
        {
            get
            {
                return this.shipToZipCodeField;
            }
            set
            {
                this.shipToZipCodeField = value;
            }
        }

        public string ShipToCounty
        {
            get
            {
                return this.shipToCountyField;
            }
            set
            {
                this.shipToCountyField = value;
            }
        }

        public string ShipToState
        {
            get
            {
                return this.shipToStateField;
            }
            set
            {
                this.shipToStateField = value;
            }
        }

        /// <summary>
        /// The country is stored as given, with no check against any list of codes.
        /// </summary>
        public string ShipToCountry
        {
            get
            {
                return this.shipToCountryField;
            }
            set
            {
                this.shipToCountryField = value;
            }
        }

        /// <summary>
        /// The address type is free text here, with no check or default.
        /// </summary>
        public string ShipToAddressType
        {
            get
            {
                return this.shipToAddressTypeField;
            }
            set
            {
                this.shipToAddressTypeField = value;
            }
        }

        public string BillToStreet
        {
            get
            {
                return this.billToStreetField;
            }
            set
            {
                this.billToStreetField = value;
            }
        }

        public string BillToStreetNo
        {
            get
            {
                return this.billToStreetNoField;
            }
            set
            {
                this.billToStreetNoField = value;
            }
        }

        public string BillToBlock
        {
            get
            {
                return this.billToBlockField;
            }
            set
            {
                this.billToBlockField = value;
            }
        }

        public string BillToBuilding
        {
            get
            {
                return this.billToBuildingField;
            }
            set
            {
                this.billToBuildingField = value;
            }
        }

        public string BillToCity
        {
            get
            {
                return this.billToCityField;
            }
            set
            {
                this.billToCityField = value;
            }
        }

        public string BillToZipCode
        {
            get
            {
                return this.billToZipCodeField;
            }
            set
            {
                this.billToZipCodeField = value;
            }
        }

        public string BillToCounty
        {
            get
            {
                return this.billToCountyField;
            }
            set
            {
                this.billToCountyField = value;
            }
        }

        public string BillToState
        {
            get
            {
                return this.billToStateField;
            }
            set
            {
                this.billToStateField = value;
            }
        }

        public string BillToCountry
        {
            get
            {
                return this.billToCountryField;
            }
            set
            {
                this.billToCountryField = value;
            }
        }

        public string BillToAddressType
        {
            get
            {
                return this.billToAddressTypeField;
            }
            set
            {
                this.billToAddressTypeField = value;
            }
        }

        /// <summary>
        /// Stored without any length or digit check.
        /// </summary>
        public string ShipToGlobalLocationNumber
        {
            get
            {
                return this.shipToGlobalLocationNumberField;
            }
            set
            {
                this.shipToGlobalLocationNumberField = value;
            }
        }

        public string BillToGlobalLocationNumber
        {
            get
            {
                return this.billToGlobalLocationNumberField;
            }
            set
            {
                this.billToGlobalLocationNumberField = value;
            }
        }

        /// <summary>
        /// Like every other member in this class, it has no Specified pair and is governed only by
        /// null.
        /// </summary>
        public string ShipToAddress2
        {
            get
            {
                return this.shipToAddress2Field;
            }
            set
            {
                this.shipToAddress2Field = value;
            }
        }

        public string ShipToAddress3
        {
            get
            {
                return this.shipToAddress3Field;
            }
            set
            {
                this.shipToAddress3Field = value;
            }
        }

        public string BillToAddress2
        {
            get
            {
                return this.billToAddress2Field;
            }
            set
            {
                this.billToAddress2Field = value;
            }
        }

        public string BillToAddress3
        {
            get
            {
                return this.billToAddress3Field;
            }
            set
            {
                this.billToAddress3Field = value;
            }
        }

        /// <summary>
        /// Plain string with the same null-omission behaviour as the address parts.
        /// </summary>
        public string PlaceOfSupply
        {
            get
            {
                return this.placeOfSupplyField;
            }
            set
            {
                this.placeOfSupplyField = value;
            }
        }
    }
}

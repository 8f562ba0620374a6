using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Represents a shelf life item business partner business object
    /// </summary>
    [SboObjectType("TORDENIA_ICSL")]
    [SboTableDefinition("TORDENIA_ICSL")]
    [SboBusinessObject(typeof(TordeniaShelfLifeItemBusinessPartnerProvider), true)]
    public class TordeniaShelfLifeItemBusinessPartner : TordeniaDataInternalKey
    {
        private string m_itemCode;
        private string m_countryCode;
        private string m_cardCode;
        /// <summary>
        /// Non-nullable with CanBeNull = false, so an unset record stores zero days rather than
        /// null.
        /// </summary>
        private int m_shelfLifeInDays;

        /// <summary>
        /// Gets or sets shelf life in days
        /// </summary>
        [SboColumnDefinition("ShelfLife", CanBeNull = false)]
        public int ShelfLifeInDays
        {
            get { return m_shelfLifeInDays; }
            set { m_shelfLifeInDays = value; }
        }

        /// <summary>
        /// Gets or sets item's country code
        /// </summary>
        [SboColumnDefinition("CountryCode", CanBeNull = true)]
        public string CountryCode
        {
            // Nullable column; a null country code leaves the record unrestricted by country.
            get { return m_countryCode; }
            set { m_countryCode = value; }
        }

        /// <summary>
        /// Gets or sets the customer or vendor identifier
        /// </summary>
        [SboColumnDefinition("CardCode", CanBeNull = true)]
        public string CardCode
        {
            // Nullable column; a null card code means the record is not tied to one business
            // partner.
            get { return m_cardCode; }
            set { m_cardCode = value; }
        }

        /// <summary>
        /// Gets or sets the item identifier
        /// </summary>
        [SboColumnDefinition("ItemCode", CanBeNull = false)]
        public string ItemCode
        {
            // Required column; saving with a null item code breaks the CanBeNull = false mapping.
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }
    }
}

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;


namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Class representing packaging type information for a location.
    /// </summary>
    [JsonObject]
    public class PackagingTypeInfo
    {
        /// <summary>
        /// Defaults to 1 so a pack never starts at zero units, which keeps any quantity-per-pack
        /// product at the plain quantity until a real pack size is set.
        /// </summary>
        [JsonIgnore]
        double m_quantityPerPack = 1;

        /// <summary>
        /// Gets or sets the packaging type code.
        /// </summary>
        [JsonIgnore]
        string m_packagingTypeCode;

        /// <summary>
        /// Gets or sets the packaging type name.
        /// </summary>
        [JsonIgnore]
        string m_packagingTypeName;

        /// <summary>
        /// Gets or sets the barcodes associated with the packaging type.
        /// </summary>
        [JsonIgnore]
        Collection<string> m_barcode;

        /// <summary>
        /// Gets or sets the quantity of packages.
        /// </summary>
        [JsonIgnore]
        double m_quantity;

        /// <summary>
        /// Gets or sets the initial quantity of packages.
        /// </summary>
        [JsonIgnore]
        double? m_initialQuantity;

        /// <summary>
        /// Gets or sets a value indicating whether to show the packaging type on the screen.
        /// </summary>
        [JsonIgnore]
        bool m_showOnScreen;

        /// <summary>
        /// Gets or sets the number of decimals for the quantity.
        /// </summary>
        [JsonIgnore]
        int m_numberOfDecimals;

        /// <summary>
        /// Gets or sets a value indicating whether the quantity should be hidden.
        /// </summary>
        [JsonIgnore]
        bool m_hideDuringEnteringQuantity;

        /// <summary>
        /// Gets or sets the packaging type code.
        /// </summary>
        public string PackagingTypeCode
        {
            get
            {
                return m_packagingTypeCode;
            }
            set
            {
                m_packagingTypeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the packaging type name.
        /// </summary>
        public string PackagingTypeName
        {
            get
            {
                return m_packagingTypeName;
            }
            set
            {
                m_packagingTypeName = value;
            }
        }

        /// <summary>
        /// Gets or sets the barcodes associated with the packaging type.
        /// </summary>
        public Collection<string> Barcode
        {
            // The getter creates an empty collection on first read, so callers can add barcodes
            // without a null check. A setter given null is undone by the next get.
            get
            {
                if (m_barcode == null)
                {
                    m_barcode = new Collection<string>();
                }
                return m_barcode;
            }
            set
            {
                m_barcode = value;
            }
        }

        /// <summary>
        /// Gets or sets the quantity of packages.
        /// </summary>
        public double Quantity
        {
            // The count is in packages, not base units. Base units are this count times
            // QuantityPerPack: 3 packs at 12 per pack give 36.
            get
            {
                return m_quantity;
            }
            set
            {
                m_quantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the quantity per pack.
        /// </summary>
        public double QuantityPerPack
        {
            get
            {
                return m_quantityPerPack;
            }
            set
            {
                m_quantityPerPack = value;
            }
        }

        /// <summary>
        /// Gets or sets the initial quantity of packages.
        /// </summary>
        public double? InitialQuantity
        {
            // Null means no initial quantity was recorded, which is not the same as a recorded
            // zero.
            get
            {
                return m_initialQuantity;
            }
            set
            {
                m_initialQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the packaging type on the screen.
        /// </summary>
        public bool ShowOnScreen
        {
            get
            {
                return m_showOnScreen;
            }
            set
            {
                m_showOnScreen = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of decimals for the quantity.
        /// </summary>
        public int NumberOfDecimals
        {
            // This sets only how many decimals are shown or entered. The stored double keeps its
            // full precision.
            get
            {
                return m_numberOfDecimals;
            }
            set
            {
                m_numberOfDecimals = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the quantity should be hidden.
        /// </summary>
        public bool HideDuringEnteringQuantity
        {
            // This is separate from ShowOnScreen, so a packaging type can be listed yet have its
            // quantity hidden during entry.
            get
            {
                return m_hideDuringEnteringQuantity;
            }
            set
            {
                m_hideDuringEnteringQuantity = value;
            }
        }
    }
}

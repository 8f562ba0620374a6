/*
 * Quantity of an item held in one packaging type, exposed to JSON through public properties that
 * wrap private fields.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class ItemTransactionalPackagingTypeInfo
    {
        /// <summary>
        /// The backing fields carry JsonIgnore, so Json.NET reads and writes these values only
        /// through the public properties below, and the JSON names are the property names.
        /// </summary>
        [JsonIgnore]
        private string m_itemCode;
        
        [JsonIgnore]
        private string m_packagingTypeCode;
        
        [JsonIgnore]
        private double m_quantity;
        
        [JsonIgnore]
        private int? m_itriKey;

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        [Required]
        public string PackagingTypeCode
        {
            get { return m_packagingTypeCode; }
            set { m_packagingTypeCode = value; }
        }

        /// <summary>
        /// A plain double, so a JSON body without Quantity leaves it at 0.
        /// </summary>
        [Required]
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        public int? ItriKey
        {
            get { return m_itriKey; }
            set { m_itriKey = value; }
        }
    }
}

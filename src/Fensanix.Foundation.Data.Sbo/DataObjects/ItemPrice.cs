/*
 * Mutable pair of a numeric price and its currency text. Both properties simply read and write
 * backing fields, with no conversion or validation.
 */
namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    public class ItemPrice
    {
        private string m_currency;
        public double Price { 
            get { 
                return m_price; 
            }
            set {
                m_price = value;
            } 
        }
        private double m_price;
        public string Currency { 
            get { 
                return m_currency; 
            }
            set {
                m_currency = value;
            } 
        }
    }
}

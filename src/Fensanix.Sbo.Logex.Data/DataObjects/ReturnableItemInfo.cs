/*
 * Describes a returnable item's code, price, currency, sales and purchase VAT groups and
 * warehouse. Equality is overridden so two instances with the same six values compare equal and
 * hash alike.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;

using System.Text;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class ReturnableItemInfo
    {
        private string m_itemCode;
        private double m_price;
        private string m_currency;
        private string m_vatGroupSales;
        private string m_vatGroupPurchase;
        
        public string Currency
        {
            get { return m_currency; }
            set { m_currency = value; }
        }

        public double Price
        {
            get { return m_price; }
            set { m_price = value; }
        }

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        public string VatGroupSales
        {
            get { return m_vatGroupSales; }
            set { m_vatGroupSales = value; }
        }

        public string VatGroupPurchase
        {
            get { return m_vatGroupPurchase; }
            set { m_vatGroupPurchase = value; }
        }

        public string SapWhs { get; set; }

        public override bool Equals(object obj)
        {
            ReturnableItemInfo other = obj as ReturnableItemInfo;
            if (other == null)
            {
                return false;
            }

            // A null or non-ReturnableItemInfo argument gives false; strings use ordinal,
            // case-sensitive comparison, and double.Equals treats two NaN prices as equal.
            return string.Equals(ItemCode, other.ItemCode) && Price.Equals(other.Price) && string.Equals(Currency, other.Currency) && string.Equals(VatGroupSales, other.VatGroupSales) && string.Equals(VatGroupPurchase, other.VatGroupPurchase) && string.Equals(SapWhs, other.SapWhs);
        }

        public override int GetHashCode()
        {
            // Joins the same six properties with a § separator and hashes the text, so equal
            // objects produce equal strings. The separator keeps "A1" and "B" in VatGroupPurchase
            // and VatGroupSales apart from "A" and "1B", which would otherwise produce the same
            // text.
            var sbGetHashCode = new StringBuilder();

            sbGetHashCode.Append(ItemCode);
            sbGetHashCode.Append("§");
            sbGetHashCode.Append(Price);
            sbGetHashCode.Append("§");
            sbGetHashCode.Append(Currency);
            sbGetHashCode.Append("§");
            sbGetHashCode.Append(VatGroupPurchase);
            sbGetHashCode.Append("§");
            sbGetHashCode.Append(VatGroupSales);
            sbGetHashCode.Append("§");
            sbGetHashCode.Append(SapWhs);

            // A null property appends nothing, so null and an empty string hash alike though
            // Equals tells them apart; the hash is recomputed on each call from mutable
            // properties.
            return sbGetHashCode.ToString().GetHashCode();
        }
    }
}

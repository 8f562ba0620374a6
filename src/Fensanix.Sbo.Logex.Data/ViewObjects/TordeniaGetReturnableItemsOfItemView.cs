using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    public class TordeniaGetReturnableItemsOfItemView : SboRecordsetWrapper
    {
        public string ItemCode
        {
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }

        public string TreeType
        {
            get { return Convert.ToString(this["TreeType"], CultureInfo.InvariantCulture); }
        }

        public string ParentItemCode
        {
            get { return Convert.ToString(this["Father"], CultureInfo.InvariantCulture); }
        }

        public double Quantity
        {
            get { return Convert.ToDouble(this["Quantity"], CultureInfo.InvariantCulture); }
        }

        public double Price
        {
            get { return Convert.ToDouble(this["Price"], CultureInfo.InvariantCulture); }
        }

        public string Currency
        {
            get { return Convert.ToString(this["Currency"], CultureInfo.InvariantCulture); }
        }

        public bool IsReturnableItem
        {
            // The U_TORDENIA_RETR column goes through a new SboBooleanConvertor, and the result is
            // unboxed to bool, which throws if the convertor returns null or a non-bool value.
            get { return (bool)(new SboBooleanConvertor()).ConvertColumnToBOProperty(this["U_TORDENIA_RETR"]); }
        }

        public string VatGroupSales
        {
            get { return Convert.ToString(this["VatGourpSa"], CultureInfo.InvariantCulture); }
        }

        public string VatGroupPurchase
        {
            get { return Convert.ToString(this["VatGroupPu"], CultureInfo.InvariantCulture); }
        }
    }
}

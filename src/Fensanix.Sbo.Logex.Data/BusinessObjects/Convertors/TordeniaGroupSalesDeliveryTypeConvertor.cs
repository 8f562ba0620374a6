using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// "C" means the setting is taken from the company, not decided on this record.
    /// </summary>
    [SboColumnValue("C", "Take setting from company")]
    [SboColumnValue("Y", "Group delivery")]
    [SboColumnValue("N", "Do not group delivery")]
    public class TordeniaGroupSalesDeliveryTypeConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Only "Y" and "N" are matched. An empty string or any other code reads as
            // TakeSettingFromCompany.
            switch (columnValue as string)
            {
                case "Y":
                    return TordeniaGroupSalesDeliveryTypes.GroupDelivery;
                case "N":
                    return TordeniaGroupSalesDeliveryTypes.DoNotGroupDelivery;
                default:
                    return TordeniaGroupSalesDeliveryTypes.TakeSettingFromCompany;
            }

        }

        /// <summary>
        /// Converts value from business object property to corresponding value of table column.
        /// </summary>
        /// <param name="propertyValue">Value of business object's property.</param>
        /// <returns>Value of table column.</returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaGroupSalesDeliveryTypes));

            switch ((TordeniaGroupSalesDeliveryTypes)propertyValue)
            {
                case TordeniaGroupSalesDeliveryTypes.GroupDelivery:
                    return "Y";
                case TordeniaGroupSalesDeliveryTypes.DoNotGroupDelivery:
                    return "N";
                // TakeSettingFromCompany and any undefined enum value are both written as "C". A
                // round trip of an unknown value therefore becomes the company setting.
                default:
                    return "C";
            }
        }
    }
    #endregion
}

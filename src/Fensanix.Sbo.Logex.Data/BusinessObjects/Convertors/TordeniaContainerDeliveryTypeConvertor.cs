/*
 * Converts the container delivery type between the column codes "N" and "E" and the Normal and
 * Express enum values. Both directions require a non-null value of the expected type. Both treat
 * Normal as the fallback, so unknown input becomes Normal or "N".
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("N", "Normal")]
    [SboColumnValue("E", "Express")]
    public class TordeniaContainerDeliveryTypeConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            switch (columnValue as string)
            {
                case "N":
                    return TordeniaContainerDeliveryType.Normal;
                case "E":
                    return TordeniaContainerDeliveryType.Express;
                // An unknown code such as "X" reads as Normal and is saved back as "N".
                default:
                    return TordeniaContainerDeliveryType.Normal;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaContainerDeliveryType));

            switch ((TordeniaContainerDeliveryType) propertyValue)
            {
                case TordeniaContainerDeliveryType.Normal:
                    return "N";
                case TordeniaContainerDeliveryType.Express:
                    return "E";
                // Values outside Normal and Express, such as an undefined number cast to the enum,
                // are stored as "N".
                default:
                    return "N";
            }
        }

        #endregion
    }
}

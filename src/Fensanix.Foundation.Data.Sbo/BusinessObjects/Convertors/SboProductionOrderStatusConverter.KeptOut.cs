/*
 * Converts production order status in both directions between single-letter column codes and
 * SboProductionOrderStatus values. The class also declares the same four codes as SboColumnValue
 * attributes, so SboColumnDefinitionAttribute.ValidColumnValues can list them. Both methods pass
 * their input through Validate for null and runtime type before switching on it.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue("P", "Planned")]
    [SboColumnValue("R", "Released")]
    [SboColumnValue("L", "Closed")]
    [SboColumnValue("C", "Cancelled")]
    public class SboProductionOrderStatusConverter : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Fensanix.Foundation.Validate.IsNotNull(columnValue, nameof(columnValue));
            Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            switch (columnValue as string)
            {
                case "P":
                    return SboProductionOrderStatus.Planned;

                case "R":
                    return SboProductionOrderStatus.Released;

                case "L":
                    return SboProductionOrderStatus.Closed;

                case "C":
                    return SboProductionOrderStatus.Cancelled;

                // Any unknown code, including an empty string or a lowercase letter, maps to
                // Planned. So converting "X" to a status and back yields "P".
                default:
                    return SboProductionOrderStatus.Planned;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Fensanix.Foundation.Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(SboProductionOrderStatus));

            switch ((SboProductionOrderStatus)propertyValue)
            {
                case SboProductionOrderStatus.Planned: return "P";
                case SboProductionOrderStatus.Released: return "R";
                case SboProductionOrderStatus.Closed: return "L";
                case SboProductionOrderStatus.Cancelled: return "C";
                // An enum value outside the four named members is written as "P", matching the
                // read side's fallback to Planned.
                default: return "P";
            }
        }
    }
}

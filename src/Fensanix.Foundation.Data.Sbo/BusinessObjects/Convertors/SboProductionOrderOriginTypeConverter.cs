/*
 * Converts the Sbo production-order origin letters "M", "R" and "S" to the
 * SboProductionOrderOriginTypes values Manual, MRP and SalesOrder and back, with Manual as the
 * fallback in both directions.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValueAttribute("M", "Manual")]
    [SboColumnValueAttribute("R", "From MRP")]
    [SboColumnValueAttribute("S", "From Sales order")]
    public class SboProductionOrderOriginTypeConverter : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Null and non-string column values are refused by Validate before any mapping takes
            // place.
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Every branch below assigns returnValue, so this initial Manual never reaches the
            // caller on its own.
            SboProductionOrderOriginTypes returnValue = SboProductionOrderOriginTypes.Manual;
            switch (columnValue as string)
            {
                case "M":
                    returnValue = SboProductionOrderOriginTypes.Manual;
                    break;
                case "R":
                    returnValue = SboProductionOrderOriginTypes.MRP;
                    break;
                case "S":
                    returnValue = SboProductionOrderOriginTypes.SalesOrder;
                    break;
                // An unrecognised letter such as "X" is read as Manual and would be stored as "M"
                // if written back.
                default:
                    returnValue = SboProductionOrderOriginTypes.Manual;
                    break;
            }
            return returnValue;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboProductionOrderOriginTypes));

            // Same pattern as the read side: the start value is replaced in every branch of the
            // switch.
            string returnValue = "M";
            switch ((SboProductionOrderOriginTypes)propertyValue)
            {
                case SboProductionOrderOriginTypes.Manual:
                    returnValue = "M";
                    break;
                case SboProductionOrderOriginTypes.MRP:
                    returnValue = "R";
                    break;
                case SboProductionOrderOriginTypes.SalesOrder:
                    returnValue = "S";
                    break;
                // Only an enum value outside the three named members reaches this branch and is
                // stored as "M".
                default:
                    returnValue = "M";
                    break;
            }
            return returnValue;
        }
    }
}

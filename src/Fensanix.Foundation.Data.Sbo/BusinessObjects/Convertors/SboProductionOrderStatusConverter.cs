/*
 * Converts production order status between the one-letter codes in the database column and
 * SboProductionOrderStatus values, in both directions. The SboColumnValue attributes list the same
 * four code and label pairs that the switches use, so a new status must be added in all three
 * places.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValueAttribute("P", "Planned")]
    [SboColumnValueAttribute("R", "Released")]
    [SboColumnValueAttribute("L", "Closed")]
    [SboColumnValueAttribute("C", "Cancelled")]
    public class SboProductionOrderStatusConverter : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Both Validate calls run before the switch, on null and on the run-time type, and
            // only then is the value read as a string.
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            SboProductionOrderStatus returnValue = SboProductionOrderStatus.Planned;
            switch (columnValue as string)
            {
                case "P":
                    returnValue = SboProductionOrderStatus.Planned;
                    break;
                case "R":
                    returnValue = SboProductionOrderStatus.Released;
                    break;
                // Closed is stored as "L", not "C", because "C" already belongs to Cancelled.
                case "L":
                    returnValue = SboProductionOrderStatus.Closed;
                    break;
                case "C":
                    returnValue = SboProductionOrderStatus.Cancelled;
                    break;
                // Any other code, such as "X", an empty string or a lower-case "p", is read as
                // Planned instead of raising an error.
                default:
                    returnValue = SboProductionOrderStatus.Planned;
                    break;
            }
            return returnValue;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboProductionOrderStatus));

            string returnValue = "P";
            // This is the reverse of ConvertColumnToBOProperty, so the four codes make a round
            // trip: "L" reads as Closed and is written back as "L".
            switch ((SboProductionOrderStatus)propertyValue)
            {
                case SboProductionOrderStatus.Planned:
                    returnValue = "P";
                    break;
                case SboProductionOrderStatus.Released:
                    returnValue = "R";
                    break;
                case SboProductionOrderStatus.Closed:
                    returnValue = "L";
                    break;
                case SboProductionOrderStatus.Cancelled:
                    returnValue = "C";
                    break;
                // Only reached by a value that matches none of the four named members, and such a
                // value is written as "P".
                default:
                    returnValue = "P";
                    break;
            }
            return returnValue;
        }
    }
}

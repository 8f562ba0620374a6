/*
 * Converts a time-format column code to an AMPMTypes value and back through the two
 * ISboBOPropertyColumnConvertor methods. Each method validates its argument before switching. Both
 * directions fall back to Hours24 or "24", so Am and Pm keep their value on a round trip.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// "24" selects 24-hour format; any code other than "AM" or "PM" also reads as Hours24.
    /// </summary>
    [SboColumnValue("24", "24")]
    [SboColumnValue("AM", "AM")]
    [SboColumnValue("PM", "PM")]
    public class TordeniaAMPMConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Null is checked first because calling GetType on null in the next line would throw.
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // The string match is exact and case-sensitive, so "am" or "Pm" reads as Hours24, not
            // as Am or Pm.
            switch (columnValue as string)
            {
                case "AM":
                    return AMPMTypes.Am;
                case "PM":
                    return AMPMTypes.Pm;
                default:
                    return AMPMTypes.Hours24;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            // The enum cast in the switch below depends on this type check having passed.
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(AMPMTypes));

            // Values other than Am and Pm are stored as "24".
            switch ((AMPMTypes)propertyValue)
            {
                case AMPMTypes.Am:
                    return "AM";
                case AMPMTypes.Pm:
                    return "PM";
                default:
                    return "24";
            }
        }
    }
}

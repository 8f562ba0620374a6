/*
 * Converts the Sbo issue-method letters "B" and "M" to SboIssueMethod and back, with Manual as the
 * fallback in both directions, so neither method throws once its argument passes validation.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValueAttribute("M", "Manual")]
    [SboColumnValueAttribute("B", "Backflush")]
    public class SboIssueMethodConverter : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // This initial Manual is overwritten by every branch of the switch below.
            SboIssueMethod returnValue = SboIssueMethod.Manual;
            switch (columnValue as string)
            {
                case "B":
                    returnValue = SboIssueMethod.Backflush;
                    break;
                case "M":
                    returnValue = SboIssueMethod.Manual;
                    break;
                // An unknown letter such as "X" reads as Manual and is later written back as "M",
                // so the original letter is lost on a round trip.
                default:
                    returnValue = SboIssueMethod.Manual;
                    break;
            }
            return returnValue;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboIssueMethod));

            string returnValue = "M";
            switch ((SboIssueMethod)propertyValue)
            {
                case SboIssueMethod.Backflush:
                    returnValue = "B";
                    break;
                case SboIssueMethod.Manual:
                    returnValue = "M";
                    break;
                // Enum values other than Backflush and Manual are stored as "M".
                default:
                    returnValue = "M";
                    break;
            }
            return returnValue;
        }
    }
}

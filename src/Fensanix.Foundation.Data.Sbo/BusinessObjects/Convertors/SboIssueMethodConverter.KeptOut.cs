/*
 * Converts the issue method column between the letters B and M and SboIssueMethod, after Validate
 * rejects null or mistyped input in either direction. Neither direction throws on an unknown
 * value; both fall back to Manual.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue("B", "Backflush")]
    [SboColumnValue("M", "Manual")]
    public class SboIssueMethodConverter : ISboBOPropertyColumnConvertor
    {
        #region IBBConvertor
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            switch ((columnValue as string))
            {
                case "B":
                    return SboIssueMethod.Backflush;
                case "M":
                    return SboIssueMethod.Manual;
                // An unrecognised code such as "X" reads as Manual, so writing it back gives "M"
                // and the original letter is lost.
                default:
                    return SboIssueMethod.Manual;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboIssueMethod));
            switch (((SboIssueMethod)propertyValue))
            {
                case SboIssueMethod.Backflush:
                    return "B";
                case SboIssueMethod.Manual:
                    return "M";
                // Enum values outside the two named members are written as "M".
                default:
                    return "M";
            }
        }
        #endregion
    }
}

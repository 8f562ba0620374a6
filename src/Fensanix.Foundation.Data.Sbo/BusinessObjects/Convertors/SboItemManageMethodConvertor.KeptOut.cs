/*
 * Converts the item management method column between "A"/"R" and SboItemManageMethod, checking for
 * null and wrong types first. Both directions default to OnEveryTransaction and its code "A"
 * instead of throwing. As a result, any unknown input becomes "A" after being read and written
 * back.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue("A", "On Every Transaction")]
    [SboColumnValue("R", "On Release Only")]
    public class SboItemManageMethodConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISAPConvertor
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            switch ((columnValue as string))
            {
                case "R":
                    return SboItemManageMethod.OnReleaseOnly;
                case "A":
                    return SboItemManageMethod.OnEveryTransaction;
                // Any other string, including lowercase "r" or the empty string, reads as
                // OnEveryTransaction.
                default:
                    return SboItemManageMethod.OnEveryTransaction;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboItemManageMethod));

            SboItemManageMethod method = (SboItemManageMethod)propertyValue;
            switch (method)
            {
                case SboItemManageMethod.OnEveryTransaction:
                    return "A";
                case SboItemManageMethod.OnReleaseOnly:
                    return "R";
            }
            // Reached only by enum values with no case above, which are written as "A", the same
            // code as OnEveryTransaction.
            return "A";
        }
        #endregion
    }
}

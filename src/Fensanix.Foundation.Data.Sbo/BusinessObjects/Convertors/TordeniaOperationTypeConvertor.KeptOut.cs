/*
 * Converts an operation type column between the letters A, D and U and TordeniaOperationType,
 * without SboColumnValue attributes on the class. Validate rejects null and wrong types, and
 * Update is the fallback in both directions.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    public class TordeniaOperationTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            switch ((columnValue as string))
            {
                case "A":
                    return TordeniaOperationType.Add;
                case "D":
                    return TordeniaOperationType.Delete;
                // "U" is handled here along with any unknown string, so "X" also reads as Update.
                default:
                    return TordeniaOperationType.Update;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaOperationType));
            switch (((TordeniaOperationType)propertyValue))
            {
                case TordeniaOperationType.Add:
                    return "A";
                case TordeniaOperationType.Delete:
                    return "D";
                // Update and every unnamed enum value are written as "U".
                default:
                    return "U";
            }
        }
    }
}

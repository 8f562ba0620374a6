using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Represents a convertor for converting <see cref="TordeniaOperationType"/> objects from and to SBO values.
    /// </summary>
    public class TordeniaOperationTypeConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Converts an SBO column value to a BO property value.
        /// </summary>
        /// <param name="columnValue">The column value.</param>
        /// <returns>The BO property value</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="columnValue"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">Thrown if <paramref name="columnValue"/> doesn't match the type expected by the convertor.</exception>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Only "A" and "D" are matched; "U" and any unknown or empty code become Update.
            switch ((string) columnValue)
            {
                case "A":
                    return TordeniaOperationType.Add;
                case "D":
                    return TordeniaOperationType.Delete;
                default:
                    return TordeniaOperationType.Update;
            }
        }

        /// <summary>
        /// Converts a BO property value to and SBO column value.
        /// </summary>
        /// <param name="propertyValue">The BO property value.</param>
        /// <returns>The SBO column value.</returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaOperationType));

            // Any value other than Add or Delete is written as "U", which reads back as Update.
            switch ((TordeniaOperationType) propertyValue)
            {
                case TordeniaOperationType.Add:
                    return "A";
                case TordeniaOperationType.Delete:
                    return "D";
                default:
                    return "U";
            }
        }
    }
}

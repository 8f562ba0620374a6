using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Represents a convertor for converting <see cref="SboItemManageMethod"/> objects from and to SBO values.
    /// </summary>
    [SboColumnValue("A", "On Every Transaction")]
    [SboColumnValue("R", "On Release Only")]
    public class SboItemManageMethodConvertor : ISboBOPropertyColumnConvertor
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
            // Null and non-string values throw; only strings reach the switch.
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // A value other than "R" or "A", including an empty string, maps to
            // OnEveryTransaction, so "A" and unknown codes read the same.
            switch ((string)columnValue)
            {
                case "R":
                    return SboItemManageMethod.OnReleaseOnly;

                case "A":
                    return SboItemManageMethod.OnEveryTransaction;

                default:
                    return SboItemManageMethod.OnEveryTransaction;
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
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboItemManageMethod));

            // Any enum value other than OnReleaseOnly is written as "A", so reading it back gives
            // OnEveryTransaction.
            SboItemManageMethod value = (SboItemManageMethod)propertyValue;
            switch (value)
            {
                case SboItemManageMethod.OnEveryTransaction:
                    return "A";
                case SboItemManageMethod.OnReleaseOnly:
                    return "R";
            }

            return "A";
        }
    }
}

using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Convertor between TordeniaAuditLog type  
    /// </summary>
    [SboColumnValue("I", "Information")]
    [SboColumnValue("W", "Warning")]
    [SboColumnValue("E", "Error")]
    public class TordeniaAuditLogTypeConvertor : ISboBOPropertyColumnConvertor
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

            // Only "I" and "W" are matched; every other code, including an empty string, becomes
            // Error.
            switch ((string)columnValue)
            {
                case "I":
                    return TordeniaAuditLogType.Information;
                case "W":
                    return TordeniaAuditLogType.Warning;
                default:
                    return TordeniaAuditLogType.Error;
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
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaAuditLogType));

            // Any value other than Information or Warning, including an undefined enum value, is
            // written as "E".
            switch ((TordeniaAuditLogType)propertyValue)
            {
                case TordeniaAuditLogType.Information:
                    return "I";
                case TordeniaAuditLogType.Warning:
                    return "W";
                default:
                    return "E";
            }
        }
    }
}

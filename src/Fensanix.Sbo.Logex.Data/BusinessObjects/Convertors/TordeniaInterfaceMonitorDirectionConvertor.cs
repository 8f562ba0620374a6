using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// Codes for the direction of an interface monitor entry.
    /// </summary>
    [SboColumnValue("I", "Import")]
    [SboColumnValue("E", "Export")]
    [SboColumnValue("M", "MailReport")]
    public class TordeniaInterfaceMonitorDirectionConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // An exact, case-sensitive match. Lowercase codes fall to the default.
            switch (columnValue as string)
            {
                case "I":
                    return TordeniaInterfaceMonitorDirection.Import;
                case "E":
                    return TordeniaInterfaceMonitorDirection.Export;
                case "M":
                    return TordeniaInterfaceMonitorDirection.MailReport;
                // Unknown or empty codes read as Import, the same as "I". An invalid stored value
                // cannot be told apart from a real import.
                default:
                    return TordeniaInterfaceMonitorDirection.Import;
            }

        }

        /// <summary>
        /// Converts value from business object property to corresponding value of table column.
        /// </summary>
        /// <param name="propertyValue">Value of business object's property.</param>
        /// <returns>Value of table column.</returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaInterfaceMonitorDirection));

            switch ((TordeniaInterfaceMonitorDirection)propertyValue)
            {
                case TordeniaInterfaceMonitorDirection.Import:
                    return "I";
                case TordeniaInterfaceMonitorDirection.Export:
                    return "E";
                case TordeniaInterfaceMonitorDirection.MailReport:
                    return "M";
                // An undefined enum value is written as "I". Reading it back gives Import.
                default:
                    return "I";
            }
        }
    }
    #endregion
}

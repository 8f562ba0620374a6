using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// This status has no Reprocessing code, unlike the process type convertor, which shares the
    /// "N", "P" and "E" letters.
    /// </summary>
    [SboColumnValue("N", "New")]
    [SboColumnValue("P", "Processed")]
    [SboColumnValue("E", "Error")]
    public class TordeniaInterfaceMonitorStatusConvertor : ISboBOPropertyColumnConvertor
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

            // Only "N" and "P" are matched. "E", an empty string and any other code read as Error.
            switch (columnValue as string)
            {
                case "N":
                    return TordeniaInterfaceMonitorStatus.New;
                case "P":
                    return TordeniaInterfaceMonitorStatus.Processed;
                default:
                    return TordeniaInterfaceMonitorStatus.Error;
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
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaInterfaceMonitorStatus));

            switch ((TordeniaInterfaceMonitorStatus)propertyValue)
            {
                case TordeniaInterfaceMonitorStatus.New:
                    return "N";
                case TordeniaInterfaceMonitorStatus.Processed:
                    return "P";
                // Error and any undefined enum value are both written as "E".
                default:
                    return "E";
            }
        }
    }
    #endregion
}

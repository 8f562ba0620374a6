using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// Codes for the processing state of an interface monitor entry.
    /// </summary>
    [SboColumnValue("N", "New")]
    [SboColumnValue("R", "Reprocessing")]
    [SboColumnValue("E", "Error")]
    [SboColumnValue("P", "Processed")]
    public class TordeniaInterfaceMonitorProcessTypeConvertor : ISboBOPropertyColumnConvertor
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

            // "E" has no case of its own. It and any unknown or empty code read as Error.
            switch (columnValue as string)
            {
                case "N":
                    return TordeniaInterfaceMonitorProcessType.New;
                case "P":
                    return TordeniaInterfaceMonitorProcessType.Processed;
                case "R":
                    return TordeniaInterfaceMonitorProcessType.Reprocessing;
                default:
                    // Because Error is the fallback, a corrupt value shows up as an error entry,
                    // not as New.
                    return TordeniaInterfaceMonitorProcessType.Error;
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
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaInterfaceMonitorProcessType));

            switch ((TordeniaInterfaceMonitorProcessType)propertyValue)
            {
                case TordeniaInterfaceMonitorProcessType.New:
                    return "N";
                case TordeniaInterfaceMonitorProcessType.Processed:
                    return "P";
                case TordeniaInterfaceMonitorProcessType.Reprocessing:
                    return "R";
                default:
                    // Error and any undefined enum value are both written as "E".
                    return "E";
            }
        }
    }
    #endregion
}

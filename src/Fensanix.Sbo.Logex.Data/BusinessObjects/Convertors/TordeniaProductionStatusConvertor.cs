using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// Codes for the production status.
    /// </summary>
    [SboColumnValue("C", "Closed")]	//'C'
    [SboColumnValue("P", "Planned")]//'P'
    [SboColumnValue("S", "Started")]//'S'
    [SboColumnValue("H", "On hold")]//'H'
    public class TordeniaProductionStatusConvertor : ISboBOPropertyColumnConvertor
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

            // "P" has no case of its own. It and any unknown or empty code read as Planned.
            switch (columnValue as string)
            {
                case "C":
                    return TordeniaProductionStatusCodes.Closed;

                case "S":
                    return TordeniaProductionStatusCodes.Started;

                case "H":
                    return TordeniaProductionStatusCodes.OnHold;

                // An unreadable status is shown as Planned, not Closed.
                default:
                    return TordeniaProductionStatusCodes.Planned;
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
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaProductionStatusCodes));

            // Planned is handled only by the default branch, together with any undefined enum
            // value. Both are written as "P".
            switch ((TordeniaProductionStatusCodes)propertyValue)
            {
                case TordeniaProductionStatusCodes.Started:
                    return "S";

                case TordeniaProductionStatusCodes.OnHold:
                    return "H";

                case TordeniaProductionStatusCodes.Closed:
                    return "C";

                default:
                    return "P";
            }
        }
    }
    #endregion
}

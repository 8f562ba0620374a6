using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Converts the status column of a production order to a <see cref="SboProductionOrderStatus"/> and back.
    /// </summary>
    [SboColumnValue("P", "Planned")]
    [SboColumnValue("R", "Released")]
    [SboColumnValue("L", "Closed")]
    [SboColumnValue("C", "Cancelled")]
    public class SboProductionOrderStatusConverter : ISboBOPropertyColumnConvertor
    {
        #region Public Methods

        /// <summary>
        /// Converts the column value to the business object property value.
        /// </summary>
        /// <param name="columnValue">The column value.</param>
        /// <returns></returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Column value must be a non-null string; other types are rejected before conversion.
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Closed is "L" and Cancelled is "C"; any unknown or lowercase code reads as Planned,
            // so a round trip can change stored data.
            switch (columnValue as string)
            {
                case "P":
                    return SboProductionOrderStatus.Planned;
                case "R":
                    return SboProductionOrderStatus.Released;
                case "L":
                    return SboProductionOrderStatus.Closed;
                case "C":
                    return SboProductionOrderStatus.Cancelled;
                default:
                    return SboProductionOrderStatus.Planned;
            }
        }

        /// <summary>
        /// Converts the business object property value to the column value.
        /// </summary>
        /// <param name="propertyValue">The property value.</param>
        /// <returns></returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboProductionOrderStatus));

            // An enum value outside the four members is written as "P", matching Planned.
            switch ((SboProductionOrderStatus)propertyValue)
            {
                case SboProductionOrderStatus.Planned:
                    return "P";
                case SboProductionOrderStatus.Released:
                    return "R";
                case SboProductionOrderStatus.Closed:
                    return "L";
                case SboProductionOrderStatus.Cancelled:
                    return "C";
                default:
                    return "P";
            }
        }

        #endregion
    }
}

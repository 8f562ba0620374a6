using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Converts the origin column of a production order to a <see cref="SboProductionOrderOriginTypes"/> and back.
    /// </summary>
    [SboColumnValue("M", "Manual")]
    [SboColumnValue("R", "From MRP")]
    [SboColumnValue("S", "From Sales order")]
    public class SboProductionOrderOriginTypeConverter : ISboBOPropertyColumnConvertor
    {
        #region Public Methods

        /// <summary>
        /// Converts the column value to the business object property value.
        /// </summary>
        /// <param name="columnValue">The column value.</param>
        /// <returns></returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Null or a non-string column value fails validation here and does not fall through to
            // the default.
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Only exact uppercase codes match; an unknown code becomes Manual, so "X" reads back
            // as Manual and then writes as "M".
            switch (columnValue as string)
            {
                case "M":
                    return SboProductionOrderOriginTypes.Manual;
                case "R":
                    return SboProductionOrderOriginTypes.MRP;
                case "S":
                    return SboProductionOrderOriginTypes.SalesOrder;
                default:
                    return SboProductionOrderOriginTypes.Manual;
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
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboProductionOrderOriginTypes));

            // An undefined enum value is stored as "M", the same as Manual.
            switch ((SboProductionOrderOriginTypes)propertyValue)
            {
                case SboProductionOrderOriginTypes.Manual:
                    return "M";
                case SboProductionOrderOriginTypes.MRP:
                    return "R";
                case SboProductionOrderOriginTypes.SalesOrder:
                    return "S";
                default:
                    return "M";
            }
        }

        #endregion
    }
}

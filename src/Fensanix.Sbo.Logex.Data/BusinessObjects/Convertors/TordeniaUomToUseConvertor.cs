using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// Converts from string to <see cref="TordeniaUomToUse"/>.
    /// </summary>
    [SboColumnValue(TordeniaUomToUseConvertor.UOM1_Value, TordeniaUomToUseConvertor.UOM1_Description)]
    [SboColumnValue(TordeniaUomToUseConvertor.UOM2_Value, TordeniaUomToUseConvertor.UOM2_Description)]
    [SboColumnValue(TordeniaUomToUseConvertor.UOM1AndUOM2_Value, TordeniaUomToUseConvertor.UOM1AndUOM2_Description)]
    public class TordeniaUomToUseConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// These constants serve both as the attribute arguments above and as the switch labels
        /// below. Changing one changes both the declared codes and the mapping.
        /// </summary>
        public const string UOM1_Value = "1";
        public const string UOM1_Description = "Pieces (UOM1)";
        public const string UOM2_Value = "2";
        public const string UOM2_Description = "Weight (UOM2)";
        public const string UOM1AndUOM2_Value = "A";
        public const string UOM1AndUOM2_Description = "UOM1 and UOM2";

        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // This is the only convertor here that accepts null. It does not throw, so a column
            // with no value reads as UOM1.
            if (columnValue == null)
            {
                return TordeniaUomToUse.UOM1; // if the field is not populated, the default is UOM1
            }

            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // "1" has no case of its own. It and any unknown or empty string read as UOM1.
            switch (columnValue as string)
            {
                case UOM2_Value:
                    return TordeniaUomToUse.UOM2;

                case UOM1AndUOM2_Value:
                    return TordeniaUomToUse.UOM1AndUOM2;

                default:
                    return TordeniaUomToUse.UOM1;
            }
        }

        /// <summary>
        /// Converts value from business object property to corresponding value of table column.
        /// </summary>
        /// <param name="propertyValue">Value of business object's property.</param>
        /// <returns>Value of table column.</returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            // Writing still rejects null, so nothing passed through this method can produce an
            // unpopulated column.
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaUomToUse));

            switch ((TordeniaUomToUse)propertyValue)
            {
                case TordeniaUomToUse.UOM2:
                    return UOM2_Value;

                case TordeniaUomToUse.UOM1AndUOM2:
                    return UOM1AndUOM2_Value;

                // UOM1 and any undefined enum value are both written as "1".
                default:
                    return UOM1_Value;
            }
        }
    }
    #endregion
}

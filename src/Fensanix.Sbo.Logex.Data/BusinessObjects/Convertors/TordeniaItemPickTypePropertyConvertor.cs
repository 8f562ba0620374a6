/*
 * Maps the item pick type column, which holds "1" or "2", to TordeniaItemPickTypeProperty and
 * back. ItemPickType1 is the fallback in both directions.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// Any code other than "2" reads as ItemPickType1.
    /// </summary>
    [SboColumnValue("2", "ItemPickType2")]
    [SboColumnValue("1", "ItemPickType1")]
    public class TordeniaItemPickTypePropertyConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // A null column is not defaulted here and goes to validation instead.
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // Matching is exact, so "02" or " 2" falls to the default and reads as ItemPickType1.
            switch (columnValue as string)
            {
                case "2":
                    return TordeniaItemPickTypeProperty.ItemPickType2;
                case "1":
                    return TordeniaItemPickTypeProperty.ItemPickType1;
                // This returns the same value as case "1", so an empty string also reads as
                // ItemPickType1.
                default:
                    return TordeniaItemPickTypeProperty.ItemPickType1;
            }
        }

        /// <summary>
        /// For example, ItemPickType2 writes "2" and reads back as ItemPickType2, while an
        /// undefined value writes "1" and reads back as ItemPickType1.
        /// </summary>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaItemPickTypeProperty));

            // Values other than ItemPickType2 are stored as "1".
            switch ((TordeniaItemPickTypeProperty)propertyValue)
            {
                case TordeniaItemPickTypeProperty.ItemPickType1:
                    return "1";
                case TordeniaItemPickTypeProperty.ItemPickType2:
                    return "2";
                default:
                    return "1";
            }
        }
    }
}

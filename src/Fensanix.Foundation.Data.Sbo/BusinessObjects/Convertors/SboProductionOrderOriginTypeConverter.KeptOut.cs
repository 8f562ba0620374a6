/*
 * Converts the production order origin column between the letters M, R and S and
 * SboProductionOrderOriginTypes. After Validate rejects null or mistyped input, both directions
 * map unknown values to Manual instead of throwing. Manual and its code "M" therefore also serve
 * as the fallback.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue("M", "Manual")]
    [SboColumnValue("R", "From MRP")]
    [SboColumnValue("S", "From Sales order")]
    public class SboProductionOrderOriginTypeConverter : ISboBOPropertyColumnConvertor
    {
        #region IBBConvertor
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            switch ((columnValue as string))
            {
                case "M":
                    return SboProductionOrderOriginTypes.Manual;
                case "R":
                    return SboProductionOrderOriginTypes.MRP;
                case "S":
                    return SboProductionOrderOriginTypes.SalesOrder;
                // Strings other than the three codes, such as "r" or "", read as Manual, which is
                // then written back as "M".
                default:
                    return SboProductionOrderOriginTypes.Manual;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboProductionOrderOriginTypes));

            switch (((SboProductionOrderOriginTypes)propertyValue))
            {
                case SboProductionOrderOriginTypes.Manual:
                    return "M";
                case SboProductionOrderOriginTypes.MRP:
                    return "R";
                case SboProductionOrderOriginTypes.SalesOrder:
                    return "S";
                // Enum values without a named case are written as "M", matching the reading
                // fallback so that both directions agree on Manual.
                default:
                    return "M";
            }
        }
        #endregion
    }
}

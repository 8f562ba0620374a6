/*
 * Maps the production line type in both directions between the column strings "WMS" and "Beas" and
 * the enum members with those names. Inputs must be non-null and of the expected type. Anything
 * unmatched becomes WMS.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("WMS", "WMS")]
    [SboColumnValue("Beas", "Beas")]
    public class TordeniaOseProductionLineTypeConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            string value = Convert.ToString(columnValue);
            // Matching is exact and case-sensitive: "Beas" gives Beas, but "BEAS" and "beas" do
            // not.
            switch (value)
            {
                case "WMS":
                    return TordeniaOseProductionLineType.WMS;
                case "Beas":
                    return TordeniaOseProductionLineType.Beas;
            }

            // This is the fallback for unmatched text, so an unknown code reads as WMS and is
            // later written as "WMS".
            return TordeniaOseProductionLineType.WMS;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaOseProductionLineType));

            switch ((TordeniaOseProductionLineType) propertyValue)
            {
                case TordeniaOseProductionLineType.WMS:
                    return "WMS";
                case TordeniaOseProductionLineType.Beas:
                    return "Beas";
            }

            // Undefined enum values are written as "WMS".
            return "WMS";
        }

        #endregion
    }
}

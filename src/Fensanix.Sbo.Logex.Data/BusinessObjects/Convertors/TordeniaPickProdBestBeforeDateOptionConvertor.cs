/*
 * Maps the one-letter best-before date option for production picking between its SBO column code
 * and TordeniaPickProdBestBeforeDateOption. "P" and "B" select pick date and finished-product
 * best-before date. "D" and every other code read as DueDateAndShelfLife, and any unlisted enum
 * value is also written back as "D".
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("D", "Due date and shelf life")]
    [SboColumnValue("P", "Pick date")]
    [SboColumnValue("B", "Beste before date of finished product and shelf life")]
    public class TordeniaPickProdBestBeforeDateOptionConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // Matching is case-sensitive and on the full string, so "p" or "PB" falls to the
            // due-date default rather than failing.
            switch (Convert.ToString(columnValue))
            {
                case "P":
                    return TordeniaPickProdBestBeforeDateOption.PickDate;
                case "B":
                    return TordeniaPickProdBestBeforeDateOption.BestBeforeDateFinishedProductAndShelfLife;
                // Because default shares its section with "D", a new code needs its own case above
                // this section. Without one it is read as the due-date option.
                default:
                case "D":
                    return TordeniaPickProdBestBeforeDateOption.DueDateAndShelfLife;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaPickProdBestBeforeDateOption));

            switch ((TordeniaPickProdBestBeforeDateOption)propertyValue)
            {
                case TordeniaPickProdBestBeforeDateOption.PickDate:
                    return "P".ToString();
                case TordeniaPickProdBestBeforeDateOption.BestBeforeDateFinishedProductAndShelfLife:
                    return "B".ToString();
                default:
                case TordeniaPickProdBestBeforeDateOption.DueDateAndShelfLife:
                    return "D".ToString();
            }
        }
    }
}

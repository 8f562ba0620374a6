/*
 * Maps the check-to-add-returnable-items setting between a column code and its enum. "Y" is Yes,
 * "N" is No, and anything else, including "C", means take the setting from the company. Reading
 * and writing each start by requiring a non-null value of the expected type.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("C", "Take setting from company")]
    [SboColumnValue("N", "No")]
    [SboColumnValue("Y", "Yes")]
    public class TordeniaCheckToAddReturnableItemsTypeConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            switch (columnValue as string)
            {
                case "Y":
                    return TordeniaCheckToAddReturnableItemsTypes.Yes;
                case "N":
                    return TordeniaCheckToAddReturnableItemsTypes.No;
                // "C" has no case of its own. It and every unrecognised code, such as an empty
                // string, end here as TakeSettingFromCompany.
                default:
                    return TordeniaCheckToAddReturnableItemsTypes.TakeSettingFromCompany;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaCheckToAddReturnableItemsTypes));

            switch ((TordeniaCheckToAddReturnableItemsTypes)propertyValue)
            {
                case TordeniaCheckToAddReturnableItemsTypes.Yes:
                    return "Y";
                case TordeniaCheckToAddReturnableItemsTypes.No:
                    return "N";
                // TakeSettingFromCompany and any other value write "C", which matches the default
                // used when reading.
                default:
                    return "C";
            }
        }

        #endregion
    }
}

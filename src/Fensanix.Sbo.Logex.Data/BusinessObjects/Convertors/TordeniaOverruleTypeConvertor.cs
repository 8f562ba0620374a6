/*
 * Converts the scale overrule type between its enum and a column holding the member name as text.
 * The four names handled are SelectDifferentScale, WeighLess, WeighMore and SetDefaultScale. Both
 * directions require a non-null input of the expected type and match names exactly. Both use
 * SelectDifferentScale as the fallback for anything they do not recognise.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("SelectDifferentScale", "Select different scale")]
    [SboColumnValue("WeighLess", "Weigh less")]
    [SboColumnValue("WeighMore", "Weigh more")]
    public class TordeniaOverruleTypeConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            string value = Convert.ToString(columnValue);
            switch (value)
            {
                case "SelectDifferentScale":
                    return TordeniaOverruleType.SelectDifferentScale;
                case "WeighLess":
                    return TordeniaOverruleType.WeighLess;
                case "WeighMore":
                    return TordeniaOverruleType.WeighMore;
                // SetDefaultScale is converted here and in ConvertBOPropertyToColumn, although the
                // class attributes pair descriptions only with the other three codes.
                case "SetDefaultScale":
                    return TordeniaOverruleType.SetDefaultScale;
            }

            // Unrecognised or empty text reads as SelectDifferentScale. For example, "WeighLes"
            // becomes SelectDifferentScale and is written back as "SelectDifferentScale".
            return TordeniaOverruleType.SelectDifferentScale;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaOverruleType));

            switch ((TordeniaOverruleType) propertyValue)
            {
                case TordeniaOverruleType.SelectDifferentScale:
                    return "SelectDifferentScale";
                case TordeniaOverruleType.WeighLess:
                    return "WeighLess";
                case TordeniaOverruleType.WeighMore:
                    return "WeighMore";
                case TordeniaOverruleType.SetDefaultScale:
                    return "SetDefaultScale";
            }

            // Undefined enum values are stored as "SelectDifferentScale".
            return "SelectDifferentScale";
        }

        #endregion
    }
}

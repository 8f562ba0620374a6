/*
 * Converts the value-entry option column between the upper-case codes REQUIRED, OPTIONAL and
 * HIDDEN and TordeniaValueEntryOption. Each method checks its argument for null and for type
 * before switching. Both fall back to Optional, so each of the three listed codes and its enum
 * member map to each other one to one.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// Codes are upper-case words and matching is case-sensitive, so "required" reads as Optional.
    /// </summary>
    [SboColumnValue("REQUIRED", "Required")]
    [SboColumnValue("OPTIONAL", "Optional")]
    [SboColumnValue("HIDDEN", "Hidden")]
    public class TordeniaValueEntryOptionConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Null is rejected here, so an empty column must arrive as a string; the empty string
            // "" then reads as Optional.
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // An unknown code reads as Optional, the least strict choice, rather than Required.
            switch (columnValue as string)
            {
                // HIDDEN comes before OPTIONAL here, unlike in the attributes, but label order has
                // no effect on which case matches.
                case "REQUIRED":
                    return TordeniaValueEntryOption.Required;
                case "HIDDEN":
                    return TordeniaValueEntryOption.Hidden;
                case "OPTIONAL":
                    return TordeniaValueEntryOption.Optional;
                default:
                    return TordeniaValueEntryOption.Optional;
            }
        }

        /// <summary>
        /// For example, Hidden writes "HIDDEN", and ConvertColumnToBOProperty turns that back into
        /// Hidden.
        /// </summary>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaValueEntryOption));

            // An undefined enum value is stored as "OPTIONAL", matching the read default.
            switch ((TordeniaValueEntryOption)propertyValue)
            {
                case TordeniaValueEntryOption.Required:
                    return "REQUIRED";
                case TordeniaValueEntryOption.Hidden:
                    return "HIDDEN";
                case TordeniaValueEntryOption.Optional:
                    return "OPTIONAL";
                default:
                    return "OPTIONAL";
            }
        }
    }
}

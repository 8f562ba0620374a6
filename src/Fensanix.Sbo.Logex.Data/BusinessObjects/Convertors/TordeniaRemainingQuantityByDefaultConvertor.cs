/*
 * Converts the remaining-quantity-by-default setting between the one-letter column codes Y, N and
 * C and enum members with the same names, so a code and its member name always match. Both
 * directions require a non-null input of the expected type. The class has no access modifier and
 * is therefore internal to its assembly. Unknown input falls back to C, the company default, in
 * both directions.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("Y", "Yes")]
    [SboColumnValue("N", "No")]
    [SboColumnValue("C", "Company default")]
    class TordeniaRemainingQuantityByDefaultConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            switch (columnValue as string)
            {
                case "Y":
                    return TordeniaRemainingQuantityByDefault.Y;
                case "N":
                    return TordeniaRemainingQuantityByDefault.N;
                case "C":
                    return TordeniaRemainingQuantityByDefault.C;
                // Unrecognised codes, such as "" or "y", read as C, the same result as an explicit
                // "C".
                default:
                    return TordeniaRemainingQuantityByDefault.C;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaRemainingQuantityByDefault));

            switch ((TordeniaRemainingQuantityByDefault) propertyValue)
            {
                case TordeniaRemainingQuantityByDefault.Y:
                    return "Y";
                case TordeniaRemainingQuantityByDefault.N:
                    return "N";
                case TordeniaRemainingQuantityByDefault.C:
                    return "C";
                // Undefined enum values are written as "C".
                default:
                    return "C";
            }
        }

        #endregion
    }
}

/*
 * Translates the cycle-count other-operation column, stored as "1", "2" or "3", into
 * TordeniaOtherOperationForCycleCountType and back. Both methods validate their argument before
 * switching. Both fall back to Picking or "1", so each of the three members reads back as itself,
 * and an undefined value comes back as Picking.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// Codes are numeric strings, and the integer value is never parsed; " 1" or "01" read as
    /// Picking only through the default.
    /// </summary>
    [SboColumnValue("1", "Picking")]
    [SboColumnValue("2", "AdHocPickingTransport")]
    [SboColumnValue("3", "AdHocPickingCollect")]
    public class TordeniaOtherOperationForCycleCountTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Null is checked before the type test because GetType on null would throw.
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // Any unknown code falls back to Picking.
            switch (columnValue as string)
            {
                // The labels follow the attribute numbering: 1 is Picking, 2 is
                // AdHocPickingTransport and 3 is AdHocPickingCollect.
                case "1":
                    return TordeniaOtherOperationForCycleCountType.Picking;
                case "2":
                    return TordeniaOtherOperationForCycleCountType.AdHocPickingTransport;
                case "3":
                    return TordeniaOtherOperationForCycleCountType.AdHocPickingCollect;
                default:
                    return TordeniaOtherOperationForCycleCountType.Picking;
            }
        }

        /// <summary>
        /// For example, AdHocPickingCollect writes "3", and reading "3" gives AdHocPickingCollect
        /// back.
        /// </summary>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaOtherOperationForCycleCountType));
            // An undefined enum value is written as "1", so it reads back as Picking.
            switch ((TordeniaOtherOperationForCycleCountType)propertyValue)
            {
                case TordeniaOtherOperationForCycleCountType.Picking:
                    // ToString on a string returns the same text, so this result equals the plain
                    // "1" returned by the default.
                    return "1".ToString();
                case TordeniaOtherOperationForCycleCountType.AdHocPickingTransport:
                    return "2".ToString();
                case TordeniaOtherOperationForCycleCountType.AdHocPickingCollect:
                    return "3".ToString();
                default:
                    return "1";
            }
        }
    }
}

/*
 * Converts a scale command type between its enum and a text column holding the member name. It
 * covers eight commands: GetWeight, SetTare, SetZero, the three Return variants,
 * ItemCodeFromDisplay and PiecesCountFromDisplay. Each direction first requires a non-null value
 * of the expected type and then maps by exact name. The fallback for unknown input is SetTare, not
 * GetWeight, in both directions.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// Each attribute pairs a stored code with a spaced description. The conversion methods compare
    /// and return the code, not the description.
    /// </summary>
    [SboColumnValue("GetWeight", "Get Weight")]
    [SboColumnValue("SetTare", "Set Tare")]
    [SboColumnValue("SetZero", "Set Zero")]
    [SboColumnValue("WeightReturn", "Weight Return")]
    [SboColumnValue("TareReturn", "Tare Return")]
    [SboColumnValue("ZeroReturn", "Zero Return")]
    [SboColumnValue("ItemCodeFromDisplay", "Item Code From Display")]
    [SboColumnValue("PiecesCountFromDisplay", "Pieces Count From Display")]
    public class TordeniaScaleCommandTypeConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Matching is ordinal and case-sensitive, so "getweight" is not recognised, and
            // neither is the description text "Get Weight".
            string value = Convert.ToString(columnValue);
            switch (value)
            {
                case "GetWeight":
                    return TordeniaScaleCommandType.GetWeight;
                case "SetTare":
                    return TordeniaScaleCommandType.SetTare;
                case "SetZero":
                    return TordeniaScaleCommandType.SetZero;
                case "WeightReturn":
                    return TordeniaScaleCommandType.WeightReturn;
                case "TareReturn":
                    return TordeniaScaleCommandType.TareReturn;
                case "ZeroReturn":
                    return TordeniaScaleCommandType.ZeroReturn;
                case "ItemCodeFromDisplay":
                    return TordeniaScaleCommandType.ItemCodeFromDisplay;
                case "PiecesCountFromDisplay":
                    return TordeniaScaleCommandType.PiecesCountFromDisplay;
            }

            // Any unmatched text reads as SetTare. For example, a stored "Get Weight" becomes
            // SetTare and is then saved as "SetTare", so the original command is lost.
            return TordeniaScaleCommandType.SetTare;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaScaleCommandType));

            // Every case returns the member name verbatim, so each of the eight members
            // round-trips through the column unchanged.
            switch ((TordeniaScaleCommandType) propertyValue)
            {
                case TordeniaScaleCommandType.GetWeight:
                    return "GetWeight";
                case TordeniaScaleCommandType.SetTare:
                    return "SetTare";
                case TordeniaScaleCommandType.SetZero:
                    return "SetZero";
                case TordeniaScaleCommandType.WeightReturn:
                    return "WeightReturn";
                case TordeniaScaleCommandType.TareReturn:
                    return "TareReturn";
                case TordeniaScaleCommandType.ZeroReturn:
                    return "ZeroReturn";
                case TordeniaScaleCommandType.ItemCodeFromDisplay:
                    return "ItemCodeFromDisplay";
                case TordeniaScaleCommandType.PiecesCountFromDisplay:
                    return "PiecesCountFromDisplay";
            }

            // Undefined enum values are written as "SetTare", which matches the read fallback.
            return "SetTare";
        }

        #endregion
    }
}

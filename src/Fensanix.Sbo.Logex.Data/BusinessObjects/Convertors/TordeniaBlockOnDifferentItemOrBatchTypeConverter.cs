/*
 * Translates the block-on-different-item-or-batch setting between its enum value and a one-letter
 * column code in both directions: N for None, Y for Warn and B for Block. Each direction first
 * requires a non-null value of the expected type and then switches on it. Any code or value
 * outside the three known ones falls back to None or "N".
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("N", "None")]
    [SboColumnValue("Y", "Warn")]
    [SboColumnValue("B", "Block")]
    public class TordeniaBlockOnDifferentItemOrBatchTypeConverter : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        /// <summary>
        /// In this direction Warn becomes "Y", so the letter is not the first letter of the member
        /// name. A value outside the three members is written as "N".
        /// </summary>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaBlockOnDifferentItemOrBatch));

            switch ((TordeniaBlockOnDifferentItemOrBatch) propertyValue)
            {
                case TordeniaBlockOnDifferentItemOrBatch.None:
                    return "N";
                case TordeniaBlockOnDifferentItemOrBatch.Warn:
                    return "Y";
                case TordeniaBlockOnDifferentItemOrBatch.Block:
                    return "B";
                default:
                    return "N";
            }
        }

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            switch (columnValue as string)
            {
                case "N":
                    return TordeniaBlockOnDifferentItemOrBatch.None;
                case "Y":
                    return TordeniaBlockOnDifferentItemOrBatch.Warn;
                case "B":
                    return TordeniaBlockOnDifferentItemOrBatch.Block;
                // An unknown code such as "X" reads as None and is written back as "N", so it does
                // not survive a read and write round trip.
                default:
                    return TordeniaBlockOnDifferentItemOrBatch.None;
            }
        }

        #endregion
    }
}

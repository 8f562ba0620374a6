/*
 * Converts the document status column between "O"/"C" and SboDocStatus. Validate rejects null or
 * non-string input on read and null or non-SboDocStatus input on write.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue("O", "Open document")]
    [SboColumnValue("C", "Closed document")]
    public class SboDocStatusConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISBOBOPropertyColumnConvertor
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            var val = columnValue as string;
            // Only an exact "O" is Open; "C" and every other string, including "o" or the empty
            // string, read as Closed.
            return ("O".Equals(val) ? SboDocStatus.Open : SboDocStatus.Closed);
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboDocStatus));

            // Every value other than Open, including any unnamed enum number, is written as "C".
            if ((SboDocStatus)propertyValue == SboDocStatus.Open)
            {
                return "O";
            }
            else
            {
                return "C";
            }
        }
        #endregion
    }
}

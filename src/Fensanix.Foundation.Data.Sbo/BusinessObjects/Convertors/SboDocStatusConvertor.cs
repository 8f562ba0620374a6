/*
 * Converts the Sbo document status letters "O" and "C" to SboDocStatus and back.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValueAttribute("O", "Open document")]
    [SboColumnValueAttribute("C", "Closed document")]
    public class SboDocStatusConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            
            string value = columnValue as string;
            // Only "O" means Open; "C" and any other string, including "", read as Close.
            return ("O".Equals(value)) ? SboDocStatus.Open : SboDocStatus.Close;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboDocStatus));

            // Every value other than Open, not just Close, is written as "C", so writing never
            // fails once validation passes.
            if ((SboDocStatus)propertyValue == SboDocStatus.Open)
            {
                return "O";
            }
            else
            {
                return "C";
            }
        }
    }
}

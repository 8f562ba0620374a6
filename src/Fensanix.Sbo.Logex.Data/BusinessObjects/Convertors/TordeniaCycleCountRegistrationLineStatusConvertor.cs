/*
 * Maps a cycle count registration line status to and from a one-character column code: 'O' for
 * Open, 'R' for RecountNeeded and 'C' for Closed. The column is validated as a string, read as a
 * single char and written back as a one-character string.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;



namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue('O', "Open")]
    [SboColumnValue('R', "Recount Needed")]
    [SboColumnValue('C', "Closed")]
    public class TordeniaCycleCountRegistrationLineStatusConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Convert.ToChar on a string needs exactly one character. An empty or longer string
            // such as "CL" raises a FormatException instead of reaching the default.
            switch (Convert.ToChar(columnValue))
            {
                case 'C': return TordeniaCycleCountRegistrationLineStatusCodes.Closed;
                case 'R': return TordeniaCycleCountRegistrationLineStatusCodes.RecountNeeded;
                // 'O' and any other single character, such as 'X', read as Open.
                default: return TordeniaCycleCountRegistrationLineStatusCodes.Open;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaCycleCountRegistrationLineStatusCodes));
            switch ((TordeniaCycleCountRegistrationLineStatusCodes)propertyValue)
            {
                case TordeniaCycleCountRegistrationLineStatusCodes.RecountNeeded:
                    return ('R').ToString();
                case TordeniaCycleCountRegistrationLineStatusCodes.Closed:
                    return ('C').ToString();
                // Open and any unlisted value are written as "O".
                default:
                    return ('O').ToString();
            }
        }

        #endregion
    }
}

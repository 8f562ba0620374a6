/*
 * Converts a one-character document line status column to TordeniaDocumentLineStatus. "O" reads as
 * Open and any other character as Close, and these are written back as "O" or "C". The shared
 * static instance Me lets callers reuse one stateless convertor.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue('O', "Open")]
    [SboColumnValue('C', "Closed")]
    public class TordeniaDocumentLineStatusConvertor : ISboBOPropertyColumnConvertor
    {
        public static readonly TordeniaDocumentLineStatusConvertor Me = new TordeniaDocumentLineStatusConvertor();

        #region ISBOEnumValuesConvertor
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Convert.ToChar needs a string of exactly one character, so "" or "OK" throw a
            // FormatException before the comparison is reached.
            char chrValue = Convert.ToChar(columnValue);
            return ('O'.Equals(chrValue) ? TordeniaDocumentLineStatus.Open : TordeniaDocumentLineStatus.Close);
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaDocumentLineStatus));

            // Anything other than Open, including an unnamed enum number, is written as "C".
            if (((TordeniaDocumentLineStatus)propertyValue) == TordeniaDocumentLineStatus.Open)
            {
                return ('O').ToString();
            }
            else
            {
                return ('C').ToString();
            }
        }
        #endregion
    }
}

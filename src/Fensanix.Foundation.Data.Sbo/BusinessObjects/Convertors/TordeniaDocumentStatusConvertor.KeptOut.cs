/*
 * Reads and writes a document status column as TordeniaDocumentStatus, using the same
 * one-character O/C scheme as the line status convertor. "O" reads as Open and any other single
 * character as Close. Me is a shared instance of this stateless convertor.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue('O', "Open")]
    [SboColumnValue('C', "Closed")]
    public class TordeniaDocumentStatusConvertor : ISboBOPropertyColumnConvertor
    {
        public static readonly TordeniaDocumentStatusConvertor Me = new TordeniaDocumentStatusConvertor();

        #region ISBOEnumValuesConvertor
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Text longer or shorter than one character makes Convert.ToChar throw a
            // FormatException, so "" never reads as Close.
            char chrValue = Convert.ToChar(columnValue);
            return ('O'.Equals(chrValue) ? TordeniaDocumentStatus.Open : TordeniaDocumentStatus.Close);
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaDocumentStatus));

            // Every value other than Open is written as "C".
            if (((TordeniaDocumentStatus)propertyValue) == TordeniaDocumentStatus.Open)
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

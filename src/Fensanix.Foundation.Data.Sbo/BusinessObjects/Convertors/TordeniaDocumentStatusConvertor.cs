using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Convertor between TordeniaDocumentStatus 
    /// </summary>
    [SboColumnValue('O', "Open")]
    [SboColumnValue('C', "Closed")]
    public class TordeniaDocumentStatusConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Me
        /// </summary>
        public static readonly TordeniaDocumentStatusConvertor Me = new TordeniaDocumentStatusConvertor();

        #region Implementation of ISboBOPropertyColumnConvertor

        /// <summary>
        /// Converts an SBO column value to a BO property value.
        /// </summary>
        /// <param name="columnValue">The column value.</param>
        /// <returns>
        /// The BO property value
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="columnValue"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">Thrown if <paramref name="columnValue"/> doesn't match the type expected by the convertor.</exception>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // The value must be a single-character string, otherwise Convert.ToChar throws a
            // FormatException.
            char sboValue = Convert.ToChar(columnValue);
            // Only 'O' means Open; every other character reads as Closed, including codes that do
            // not mean closed.
            return ('O'.Equals(sboValue) ? TordeniaDocumentStatus.Open : TordeniaDocumentStatus.Closed);
        }

        /// <summary>
        /// Converts a BO property value to and SBO column value.
        /// </summary>
        /// <param name="propertyValue">The BO property value.</param>
        /// <returns>
        /// The SBO column value.
        /// </returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaDocumentStatus));

            // Any value other than Open is written as "C", so it reads back as Closed.
            return ((TordeniaDocumentStatus)propertyValue == TordeniaDocumentStatus.Open ? 'O'.ToString() : 'C'.ToString());
        }
        #endregion
    }
}

using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Convertor between TordeniaDocumentLineStatus 
    /// </summary>
    [SboColumnValue('O', "Open")]
    [SboColumnValue('C', "Closed")]
    public class TordeniaDocumentLineStatusConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Me
        /// </summary>
        public static readonly TordeniaDocumentLineStatusConvertor Me = new TordeniaDocumentLineStatusConvertor();

        /// <summary>
        /// Converts an SBO column value to a BO property value.
        /// </summary>
        /// <param name="columnValue">The column value.</param>
        /// <returns>The BO property value</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="columnValue"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">Thrown if <paramref name="columnValue"/> doesn't match the type expected by the convertor.</exception>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Convert.ToChar on a string needs exactly one character; an empty or longer string
            // throws a FormatException.
            char sboValue = Convert.ToChar(columnValue);
            // Only 'O' means Open; every other single character, for example 'X', is read as
            // Closed.
            return('O'.Equals(sboValue) ? TordeniaDocumentLineStatus.Open : TordeniaDocumentLineStatus.Closed);
        }

        /// <summary>
        /// Converts a BO property value to and SBO column value.
        /// </summary>
        /// <param name="propertyValue">The BO property value.</param>
        /// <returns>The SBO column value.</returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaDocumentLineStatus));

            // Writes a one-character string, "O" or "C", so it reads back through the same
            // convertor.
            return((TordeniaDocumentLineStatus)propertyValue == TordeniaDocumentLineStatus.Open ? 'O'.ToString() : 'C'.ToString());
        }
    }
}

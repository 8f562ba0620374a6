using System;
using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// Each code is a letter taken from the caption, such as "A" from Packing and "R" from pRint,
    /// so it is not always the first letter.
    /// </summary>
    [SboColumnValue('P', "Picking")]	//'P'
    [SboColumnValue('A', "Packing")]	//'A'
    [SboColumnValue('S', "Skip First Location Ad Hoc Picking")]	//'S'
    [SboColumnValue('R', "pRint")]	//'R'
    public class TordeniaPickOperationTypeConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Convert.ToChar throws FormatException for an empty or multi-character string. Only
            // single characters reach the switch.
            switch (Convert.ToChar(columnValue))
            {
                case 'A':			//'A'
                    return TordeniaPickOperationType.Pack;

                case 'P':			//'P'
                    return TordeniaPickOperationType.Pick;

                case 'S':			//'S'
                    return TordeniaPickOperationType.SkipFirstLocationAdHocPicking;

                case 'R':			//'R'
                    return TordeniaPickOperationType.Print;

                // Any unrecognised single character reads as Pick, the same as "P".
                default:
                    return TordeniaPickOperationType.Pick;
            }
        }

        /// <summary>
        /// Converts value from business object property to corresponding value of table column.
        /// </summary>
        /// <param name="propertyValue">Value of business object's property.</param>
        /// <returns>Value of table column.</returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaPickOperationType));

            switch ((TordeniaPickOperationType)propertyValue)
            {
                case TordeniaPickOperationType.Pack:
                    // The char is written as a string because the column is read back as a string.
                    return 'A'.ToString();

                case TordeniaPickOperationType.Pick:
                    return 'P'.ToString();

                case TordeniaPickOperationType.SkipFirstLocationAdHocPicking:
                    return 'S'.ToString();

                case TordeniaPickOperationType.Print:
                    return 'R'.ToString();

                // An undefined enum value is written as "P", which reads back as Pick.
                default:
                    return 'P'.ToString();
            }
        }
    }
    #endregion
}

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
    /// Three-way flag: the move cannot, can, or must be done in one time.
    /// </summary>
    [SboColumnValue('N', "Cannot be move in one time")]	//'N'
    [SboColumnValue('Y', "Can be moved in one time")]	//'Y'
    [SboColumnValue('M', "Must be moved in one time")]	//'M'
    public class TordeniaMoveInOneTimeConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Shared instance for callers that use the convertor directly.
        /// </summary>
        public static readonly TordeniaMoveInOneTimeConvertor Me = new TordeniaMoveInOneTimeConvertor();

        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Convert.ToChar throws FormatException for an empty or multi-character string.
            switch (Convert.ToChar(columnValue))
            {
                case 'M':			//'M'
                    return TordeniaMoveInOneTime.MustBeMovedInOneTime;

                case 'Y':			//'Y'
                    return TordeniaMoveInOneTime.CanBeInOneTime;

                // "N" and any other single character read as CannotBeMovedInOneTime.
                default:
                    return TordeniaMoveInOneTime.CannotBeMovedInOneTime;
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
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaMoveInOneTime));

            switch ((TordeniaMoveInOneTime)propertyValue)
            {
                case TordeniaMoveInOneTime.MustBeMovedInOneTime:
                    return 'M'.ToString();

                case TordeniaMoveInOneTime.CanBeInOneTime:
                    return 'Y'.ToString();

                // CannotBeMovedInOneTime and any undefined enum value are both written as "N".
                default:
                    return 'N'.ToString();
            }

        }
    }
    #endregion
}

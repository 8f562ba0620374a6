using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// A pass-through convertor. The value is not translated in either direction, so the business
    /// object property holds the raw column code.
    /// </summary>
    public class TordeniaProdOrderStartConditionComponentConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// This list supplies the allowed codes and captions in place of SboColumnValue attributes.
        /// Nothing here checks values against it.
        /// </summary>
        public static readonly SboValidValue[] SboValidValues = new SboValidValue[]
        {
            new SboValidValue( "N", "No condition" ),
            new SboValidValue( "Q", "Component part. weighed" ),	//'Q'
            new SboValidValue( "W", "Component weighed" ),	//'W'
        };


        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Null and unlisted codes are returned unchanged.
            return columnValue;
        }


        /// <summary>
        /// Converts value from business object property to corresponding value of table column.
        /// </summary>
        /// <param name="propertyValue">Value of business object's property.</param>
        /// <returns>Value of table column.</returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            return propertyValue;
        }
    }
    #endregion
}

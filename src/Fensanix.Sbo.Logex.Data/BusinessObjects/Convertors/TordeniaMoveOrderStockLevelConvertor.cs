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
    /// These codes are declared as chars, but the column is still read and written as one-character
    /// strings.
    /// </summary>
    [SboColumnValue( 'D', "Detail" )]
    [SboColumnValue( 'I', "Item" )]
    [SboColumnValue( 'M', "Master LUID" )]
    public class TordeniaMoveOrderStockLevelConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Shared instance for callers that use the convertor directly instead of through the
        /// attribute mapping.
        /// </summary>
        public static readonly TordeniaMoveOrderStockLevelConvertor Me = new TordeniaMoveOrderStockLevelConvertor();

        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty( object columnValue )
        {
            Validate.IsNotNull( columnValue, "columnValue" );
            Validate.IsOfType( columnValue.GetType(), "columnValue", typeof( string ) );

            // Convert.ToChar needs a string of exactly one character. An empty or longer string
            // throws FormatException instead of reaching the default branch.
            switch ( Convert.ToChar( columnValue ) )
            {
                case 'I':
                    return TordeniaMoveOrderStockLevel.Item;
                case 'M':
                    return TordeniaMoveOrderStockLevel.MasterLuid;
                // 'D' has no case of its own. It and every other single character read as Detail.
                default:
                    return TordeniaMoveOrderStockLevel.Detail;
            }
        }

        /// <summary>
        /// Converts value from business object property to corresponding value of table column.
        /// </summary>
        /// <param name="propertyValue">Value of business object's property.</param>
        /// <returns>Value of table column.</returns>
        public object ConvertBOPropertyToColumn( object propertyValue )
        {
            Validate.IsNotNull( propertyValue, "propertyValue" );
            Validate.IsOfType( propertyValue.GetType(), "propertyValue", typeof( TordeniaMoveOrderStockLevel ) );

            switch ( (TordeniaMoveOrderStockLevel)propertyValue )
            {
                case TordeniaMoveOrderStockLevel.Item:
                    return 'I'.ToString();
                case TordeniaMoveOrderStockLevel.MasterLuid:
                    return 'M'.ToString();
                default:
                    // Detail and any undefined enum value are both written as "D".
                    return 'D'.ToString();
            }
        }
    }
    #endregion
}

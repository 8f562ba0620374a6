using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    /// <summary>
    /// Maps the single-letter codes of the container status column to TordeniaContainerStatus and
    /// back. The attribute list gives the codes and captions the column accepts.
    /// </summary>
    [SboColumnValue( "O", "Open" )]
    [SboColumnValue( "T", "In transit" )]
    [SboColumnValue( "D", "Delivered" )]
    [SboColumnValue( "C", "Closed" )]
    public class TordeniaContainerStatusConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty( object columnValue )
        {
            Validate.IsNotNull( columnValue, "columnValue" );
            Validate.IsOfType( columnValue.GetType(), "columnValue", typeof( string ) );

            // Matching is exact and case-sensitive, so "o" or " O" falls to the default branch.
            switch ( columnValue as string )
            {
                case "O":
                    return TordeniaContainerStatus.Open;
                case "T":
                    return TordeniaContainerStatus.InTransit;
                case "C":
                    return TordeniaContainerStatus.Closed;
                case "D":
                    return TordeniaContainerStatus.Delivered;
                // Any unknown code, including an empty string, reads as Open, so reading a bad
                // value never fails.
                default:
                    return TordeniaContainerStatus.Open;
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
            Validate.IsOfType( propertyValue.GetType(), "propertyValue", typeof( TordeniaContainerStatus ) );

            switch ( (TordeniaContainerStatus)propertyValue )
            {
                case TordeniaContainerStatus.Open:
                    return "O";
                case TordeniaContainerStatus.InTransit:
                    return "T";
                case TordeniaContainerStatus.Closed:
                    return "C";
                case TordeniaContainerStatus.Delivered:
                    return "D";
                // An undefined enum value is written as "O". Reading that back gives Open, not the
                // value that was passed in.
                default:
                    return "O";
            }
        }
    }
    #endregion
}

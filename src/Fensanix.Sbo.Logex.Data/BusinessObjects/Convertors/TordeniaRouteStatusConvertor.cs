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
    /// Codes for the stages of a route. "P" is the POD pending state.
    /// </summary>
    [SboColumnValue('N', "Not released")]	//'N'
    [SboColumnValue('R', "Released")]	//'R'
    [SboColumnValue('P', "POD Pending")]	//'P'
    [SboColumnValue('C', "Closed")]	//'C'
    public class TordeniaRouteStatusConvertor : ISboBOPropertyColumnConvertor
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

            // Convert.ToChar needs exactly one character. An empty or longer string throws
            // FormatException and does not fall back to NotReleased.
            switch (Convert.ToChar(columnValue))
            {
                case 'N':            //'N'
                    return TordeniaRouteStatus.NotReleased;

                case 'R':            //'R'
                    return TordeniaRouteStatus.Released;

                case 'P':            //'P'
                    return TordeniaRouteStatus.PODPending;

                case 'C':            //'C'
                    return TordeniaRouteStatus.Closed;

                // An unknown single character reads as NotReleased, the same as "N".
                default:
                    return TordeniaRouteStatus.NotReleased;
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
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaRouteStatus));

            // The switch lists every status, so only an undefined enum value reaches the default.
            switch ((TordeniaRouteStatus)propertyValue)
            {
                case TordeniaRouteStatus.NotReleased:
                    return 'N'.ToString();                 //'N'

                case TordeniaRouteStatus.Released:
                    return 'R'.ToString();                 //'R'

                case TordeniaRouteStatus.PODPending:
                    return 'P'.ToString();                 //'P'

                case TordeniaRouteStatus.Closed:
                    return 'C'.ToString();                 //'C'

                // An undefined enum value is written as "N", so it reads back as NotReleased.
                default:
                    return 'N'.ToString();
            }
        }
    }
    #endregion
}

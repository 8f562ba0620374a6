/*
 * Converts the pick source object type between the name stored in an SBO column and
 * TordeniaPickObjectType. Each direction handles Production, WhsTransfer, WhsTransferProd and
 * Sales by the same name, so these four round-trip unchanged. Sales is the fallback on read and on
 * write.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("Sales", "Sales: Order or reserve invoice")]
    [SboColumnValue("WhsTransfer", "Warehouse transfer request")]
    [SboColumnValue("Production", "Production")]
    public class TordeniaPickObjectTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // For a string argument, Convert.ToString returns that same string. The switch also
            // recognizes "WhsTransferProd", which has no SboColumnValue entry above.
            switch (Convert.ToString(columnValue))
            {
                case "Production":
                    return TordeniaPickObjectType.Production;
                case "WhsTransfer":
                    return TordeniaPickObjectType.WhsTransfer;
                case "WhsTransferProd":
                    return TordeniaPickObjectType.WhsTransferProd;
                // default shares its section with "Sales", so any unmatched name reads as Sales.
                // For example, lower-case "sales" or "Transfer" both become Sales.
                default:
                case "Sales":
                    return TordeniaPickObjectType.Sales;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaPickObjectType));
            switch ((TordeniaPickObjectType)propertyValue)
            {
                case TordeniaPickObjectType.Production:
                    return "Production".ToString();
                case TordeniaPickObjectType.WhsTransfer:
                    return "WhsTransfer".ToString();
                case TordeniaPickObjectType.WhsTransferProd:
                    return "WhsTransferProd".ToString();
                // Likewise, any enum value not named above is written as "Sales". The .ToString()
                // calls on these literals return the literal unchanged.
                default:
                case TordeniaPickObjectType.Sales:
                    return "Sales".ToString();
            }
        }
    }
}

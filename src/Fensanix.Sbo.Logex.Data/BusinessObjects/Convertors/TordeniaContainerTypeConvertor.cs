/*
 * Converts the container type column between stored object-type codes and TordeniaContainerType.
 * Two of the codes come from SboObjectTypes constants, and the route code is a literal. Reading
 * and writing share Sales as the fallback, so Sales, Purchase and Route round-trip, and any other
 * value comes back as Sales.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// "17" and "22" are stored as strings and matched exactly, not parsed as numbers.
    /// </summary>
    [SboColumnValue(SboObjectTypes.SalesOrder, "Sales")]
    [SboColumnValue(SboObjectTypes.PurchaseOrder, "Purchase")]
    [SboColumnValue("TORDENIA_RTHE", "Route")]
    public class TordeniaContainerTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Unlike the catch-weight convertor, a null column is not given a default here and
            // goes to validation instead.
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // An unknown code reads as Sales, the same as "17".
            switch (columnValue as string)
            {
                // SboObjectTypes members can serve as case labels only while they remain
                // compile-time constants.
                case SboObjectTypes.SalesOrder:
                    return TordeniaContainerType.Sales;
                case SboObjectTypes.PurchaseOrder:
                    return TordeniaContainerType.Purchase;
                // The route literal appears in the attribute, here and in
                // ConvertBOPropertyToColumn, so all three must change together.
                case "TORDENIA_RTHE":
                    return TordeniaContainerType.Route;
                default:
                    return TordeniaContainerType.Sales;
            }
        }

        /// <summary>
        /// For example, Purchase is written as SboObjectTypes.PurchaseOrder, and reading that code
        /// gives Purchase back.
        /// </summary>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaContainerType));

            // An undefined enum value is written as "17", so it reads back as Sales.
            switch ((TordeniaContainerType)propertyValue)
            {
                case TordeniaContainerType.Sales:
                    return SboObjectTypes.SalesOrder;
                case TordeniaContainerType.Purchase:
                    return SboObjectTypes.PurchaseOrder;
                case TordeniaContainerType.Route:
                    return "TORDENIA_RTHE";
                default:
                    return SboObjectTypes.SalesOrder;
            }
        }
    }
}

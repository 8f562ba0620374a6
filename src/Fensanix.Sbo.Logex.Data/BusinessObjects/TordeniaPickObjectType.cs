/*
 * Enumerates what a picklist serves, each member carrying a readable Description attribute.
 * NotDefined is 4 rather than zero, so a default value is Sales.
 */
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Header PickObjectType
    /// </summary>
    public enum TordeniaPickObjectType
    {
        [Description("Sales order")]
        Sales = 0,

        [Description("Warehouse transfer request")]
        WhsTransfer = 1,

        [Description("Production order")]
        Production = 2,

        [Description("Warehouse transfer request for production")]
        WhsTransferProd = 3,

        [Description("Not defined")]
        NotDefined = 4,
    }
}

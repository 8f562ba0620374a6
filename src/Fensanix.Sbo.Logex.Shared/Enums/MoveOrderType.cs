using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fensanix.Sbo.Logex.Shared.Enums
{
    /// <summary>
    /// PutAwayProduction is 12, which is PutAway plus WarehouseTransfer's bits (4|8 in value). A
    /// bitwise test for WarehouseTransfer is therefore also true for it.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MoveOrderType
    {
        /// <summary>
        /// Move
        /// </summary>
        Move = 1,

        /// <summary>
        /// PutAway
        /// </summary>
        PutAway = 2,

        /// <summary>
        /// Replenish
        /// </summary>
        Replenish = 4,

        /// <summary>
        /// Warehouse transfer
        /// </summary>
        WarehouseTransfer = 8,

        /// <summary>
        /// Puts along goods receipt PO created for production order picking list lines
        /// </summary>
        PutAwayProduction = 12
    }
}

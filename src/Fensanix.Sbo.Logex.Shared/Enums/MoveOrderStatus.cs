/*
 * Move order status, written to JSON by name through StringEnumConverter rather than as 1, 2 or 4.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Fensanix.Sbo.Logex.Shared.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MoveOrderStatus
    {
        NothingMoved = 1,

        Closed = 2,

        PartiallyMoved = 4
    }
}

/*
 * Move order stock level, written to JSON by name (Detail, Item, MasterLuid) through
 * StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fensanix.Sbo.Logex.Shared.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MoveOrderStockLevel
    {
        Detail = 1,

        Item = 2,

        MasterLuid = 4
    }
}

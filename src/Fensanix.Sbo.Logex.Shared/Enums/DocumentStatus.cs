/*
 * Document status. StringEnumConverter makes JSON carry the names Open and Closed instead of 1 and
 * 2.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fensanix.Sbo.Logex.Shared.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DocumentStatus
    {
        Open = 1,

        Closed = 2
    }
}

/*
 * Defines a two-value enum used in JSON payloads.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fensanix.Sbo.Logex.Shared.Enums
{
    /// <summary>
    /// Written as the text "Start" or "End" instead of 0 or 1.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TordeniaMomentOfCapture
    {
        Start,
        End
    }
}

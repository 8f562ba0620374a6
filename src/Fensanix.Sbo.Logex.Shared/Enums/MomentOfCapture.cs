using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Fensanix.Sbo.Logex.Shared.Enums
{
    /// <summary>
    /// Start is 0, the default, so an unset value reads as Start.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MomentOfCapture
    {
        /// <summary>
        /// Start of an operation
        /// </summary>
        Start = 0,

        /// <summary>
        /// End of an operation
        /// </summary>
        End = 1
    }
}

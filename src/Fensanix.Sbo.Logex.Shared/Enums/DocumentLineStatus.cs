using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fensanix.Sbo.Logex.Shared.Enums
{
    /// <summary>
    /// Serialized as names, so renaming a member breaks stored or exchanged JSON. The numbers
    /// matter only in code.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DocumentLineStatus
    {
        /// <summary>
        /// Line can be closed.
        /// </summary>
        Open = 1,

        /// <summary>
        /// Quantity remains 0. Can not be closed or canceled.
        /// </summary>
        Closed = 2
    }
}

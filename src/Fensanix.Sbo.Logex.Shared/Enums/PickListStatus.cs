using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Fensanix.Sbo.Logex.Shared.Enums
{
    /// <summary>
    /// Each status is a separate bit, up to 2048. The order of values follows the pick list
    /// lifecycle.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PickListStatus
    {
        /// <summary>
        /// Can be closed or force closed
        /// </summary>
        NotReady = 1,

        /// <summary>
        /// Can not be closed, forced or canceled.
        /// </summary>
        Closed = 2,

        /// <summary>
        /// The partial states each sit one bit below their full state.
        /// </summary>
        PartiallyReady = 4,

        Ready = 8,

        PartiallyPicked = 16,

        /// <summary>
        /// Can be delivered - only for Released baseType
        /// </summary>
        Picked = 32,

        PartiallyDelivered = 64,

        PartiallyPacked = 128,

        Packed = 256,

        /// <summary>
        /// This is kept apart from Closed so a forced close stays distinguishable.
        /// </summary>
        ForcedClosed = 512,

        PartiallyShipped = 1024,

        Shipped = 2048
    }
}

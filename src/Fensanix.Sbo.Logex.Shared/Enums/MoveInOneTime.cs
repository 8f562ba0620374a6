using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fensanix.Sbo.Logex.Shared.Enums
{
    /// <summary>
    /// The values are powers of two but there is no [Flags] attribute. StringEnumConverter writes a
    /// combined value as its number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MoveInOneTime
    {
        /// <summary>
        /// Invalid.
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// Cannot be moved in one time
        /// </summary>
        CannotBeMovedInOneTime = 0x1,

        /// <summary>
        /// Can be in one time
        /// </summary>
        CanBeInOneTime = 0x2,

        /// <summary>
        /// Must be moved in one time
        /// </summary>
        MustBeMovedInOneTime = 0x4
    }
}

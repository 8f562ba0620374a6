/*
 * Result holding the generated pick list's DocEntry, which may be null.
 */
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GeneratePickListResult : ResultBase
    {
        public int? DocEntry { get; set; }
    }
}

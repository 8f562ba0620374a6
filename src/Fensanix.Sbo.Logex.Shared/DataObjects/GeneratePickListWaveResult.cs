/*
 * Result listing the DocEntry values produced for a pick list wave.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GeneratePickListWaveResult : ResultBase
    {
        public Collection<int> DocEntries { get; set; }
    }
}
